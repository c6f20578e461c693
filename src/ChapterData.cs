// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChapterData
{
    public GameModeData[] gameModes;
    public int ModeCount { get; }
    public void Refresh() { throw new System.NotImplementedException(); }
    public GameModeData FindMode(Predicate<GameModeData> match) { throw new System.NotImplementedException(); }
}
