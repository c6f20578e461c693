// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum PaneType
{
    Garage,
    Achievements,
    ChooseChapter,
}
