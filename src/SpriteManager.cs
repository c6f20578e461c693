// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteManager
{
    public static SpriteManager Instance { get; }
    public Material grayscaleMaterial;
    public Sprite menuButtonLongGray;
    public Sprite menuGoldDark;
    public Sprite menuGoldLight;
    public Sprite menuVipDark;
    public Sprite menuVipLight;
    public Sprite menuLightGreen;
    public Sprite menuLightOrange;
    public Sprite menuLightRed;
    public Sprite GetLongButton(MenuButtonColor color) { throw new System.NotImplementedException(); }
    public Sprite GetTrophyIcon(GoalTrophy trophy) { throw new System.NotImplementedException(); }
}
