// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class QualityLevel
{
    public const int Low = 0;
    public const int Med = 0;
}
