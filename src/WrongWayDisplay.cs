/*
 * Blinks the wrong-way text by switching its alpha between 0.5 and 1 once per second through a
 * repeating Tick started in Start; Toggle shows or hides the whole object.
 */
using UnityEngine;

public class WrongWayDisplay : MonoBehaviour {

    public TextMesh display;
    bool even;

    void Start(){
        this.InvokeRepeating(Tick, 1.0f, 1.0f);
    }

    void Tick() {
        Color c = display.color;
        c.a = even ? .5f : 1f;
        even = !even;
        display.color = c;
    }

    public void Toggle(bool enable) {
        gameObject.SetActive (enable);
    }
}
