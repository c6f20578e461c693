// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameModeDisplay : MonoBehaviour
{
    public static GameModeDisplay Create() { throw new System.NotImplementedException(); }
    public void Load(GameModePane pane, GameModeData gameMode, HorizontalScrollList scrollList, bool refresh) { throw new System.NotImplementedException(); }
    public void Refresh() { throw new System.NotImplementedException(); }
}
