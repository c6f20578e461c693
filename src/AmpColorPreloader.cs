using System.Collections;
using UnityEngine;

/// <summary>
/// Use this to preload Image Effects added to scene as disabled gameobject, so it can be activated later from code. Works for Gallery.
/// </summary>
public class AmpColorPreloader : MonoBehaviour
{

    /// <summary>
    /// Waits one frame with the object active before turning it off.
    /// </summary>
    private IEnumerator Start()
    {
        //wait for shaders to load
        yield return null;
        //disable effect
        gameObject.SetActive(false);
    }

}
