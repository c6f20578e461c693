// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChapterDataManager
{
    public ChapterData Default { get; }
    public int Count { get; }
    public ChapterData this[int index] { get { throw new System.NotImplementedException(); } }
}
