/*
 * Holds the chapters in order with indexed access; Default is the first.
 */
using UnityEngine;

public class ChapterDataManager : MonoBehaviour
{
    public ChapterData[] chapters;

    public ChapterData Default { get { return chapters[0]; } }

    public int Count { get { return chapters.Length; } }

    public ChapterData this[int index] { get { return chapters[index]; } }
}
