/*
 * Shows the race position as ordinal text with a pop effect. Set changes the text, jumps the scale
 * to 1.5 times base and enables the component. Update then eases the scale back to base over half
 * a second and disables itself. Init must run first to capture the base scale.
 */
using UnityEngine;

public class PositionDisplay : MonoBehaviour {

    public TextMesh display;
    int currentPosition = -1;

    Vector3 baseScale;
    Vector3 fromScale;
    float currentTime;

    float time = .5f;

    public void Init(int positionCount){
        baseScale = transform.localScale;
        fromScale = baseScale * 1.5f;

        // Starts by showing positionCount, while currentPosition stays -1 so the first Set always
        // updates the display.
        display.text = Helper.IntToOrdinal (positionCount);
    }

    public void Set(int position) {
        if (currentPosition != position) {
            currentPosition = position;
            // Positions are zero-based, so 0 is shown as the ordinal of 1.
            display.text = Helper.IntToOrdinal (currentPosition + 1);

            transform.localScale = fromScale;

            currentTime = 0f;
            enabled = true;
        }
    }

    public void Toggle(bool enable){
        gameObject.SetActive (enable);
    }

    void Update() {
        if (currentTime < time) {
            // easeInSine(1.5, 1, t) reduces to 1 + 0.5cos(tπ/2): at t = 0 the factor is 1.5, at t
            // = 0.5 about 1.35, and at t = 1 it is 1.
            transform.localScale = baseScale * easeInSine(1.5f, 1f, currentTime / time);
            currentTime += Time.deltaTime;
        }
        else {
            // Snaps to the exact base scale, because the last eased frame stops short of t = 1.
            // Disabling the component then stops Update until the next Set.
            transform.localScale = baseScale;
            enabled = false;
        }
    }

    float easeInBack(float start, float end, float value){
        end -= start;
        value /= 1;
        float s = 1.70158f;
        return end * (value) * value * ((s + 1) * value - s) + start;
    }
    float easeInCirc(float start, float end, float value){
        end -= start;
        return -end * (Mathf.Sqrt(1 - (value) * value) - 1) + start;
    }
    float easeInSine(float start, float end, float value){
        end -= start;
        return -end * Mathf.Cos(value / 1 * (Mathf.PI * 0.5f)) + end + start;
    }
}
