/*
 * Displays an integer as grouped text and can count it toward a new value over time. The
 * component's enabled flag doubles as the animation switch: SetAnimated turns Update on, and
 * Update or StopAnimation turns it off once the final value is shown.
 */
using System.Globalization;
using UnityEngine;

public class PlayerInfoBarItem : MonoBehaviour
{
    public TextMesh display;
    int val;
    int prevVal;
    int nextVal;
    float speed = 1;
    float animProgress;
    bool isBeingAnimated;

    #region Value Formatting

    NumberFormatInfo numberFormatter;

    #endregion

    #region Lifecycle

    void Awake()
    {
        this.enabled = isBeingAnimated;

        numberFormatter = NumberFormatInfo.InvariantInfo.Clone() as NumberFormatInfo;
        // Uses the invariant format with a space as the group separator, so 1234567 shows as 1 234
        // 567.
        numberFormatter.NumberGroupSeparator = " ";
    }

    #endregion

    #region Setting

    public void SetImmediate(int newVal)
    {
        this.enabled = false;
        val = newVal;
        Refresh();
    }

    public void SetAnimated(int newVal)
    {
        // Setting the value already shown starts no animation.
        if (val != newVal)
        {
            animProgress = 0;
            nextVal = newVal;
            prevVal = val;
            this.enabled = true;
        }
    }

    #endregion

    #region Refresh

    void Update()
    {
        if (animProgress < 1)
        {
            // With speed 1 the count takes about one second. The lerped value is truncated, so the
            // exact target is written only in the else branch.
            animProgress += Time.deltaTime * speed;
            val = (int)Mathf.Lerp(prevVal, nextVal, animProgress);
            Refresh();
        }
        else
        {
            val = nextVal;
            Refresh();
            this.enabled = false;
        }
    }

    public void StopAnimation()
    {
        if (enabled)
        {
            val = nextVal;
            this.enabled = false;
            Refresh();
        }
    }

    void Refresh()
    {
        // Format
        display.text = val.ToString("n0", numberFormatter);
    }

    #endregion
}
