/*
 * Turns a vertical drag into brake and nitro flags. The first touch sets the start point, and once
 * a drag crosses the threshold one flag stays set until every touch is lifted.
 */
using UnityEngine;

public class SwipeControl : MultiTouchable {

    private int touchCount;
    private float initCoord;
    private float coordFactor;

    public float treshold = .2f;

    public bool brake;
    public bool nitro;

    private void Awake(){
        // Normalizes pixel deltas to screen heights, so the 0.2 threshold means a fifth of the
        // screen height.
        coordFactor =  1f/Screen.height;
    }

    void Start () {

    }

    public override void OnTouchDown(Vector2 position){
        touchCount++;

        // Only the first touch records the start point; extra fingers do not reset it.
        if (touchCount == 1) {
            initCoord = position.y;
        }
    }

    public override void OnTouchDrag(Vector2 position){

        // After either flag is set, further drags are ignored, so brake and nitro can't both
        // become true.
        if (!brake && !nitro) {
            float coordPos = (position.y - initCoord) * coordFactor;

            // For example, on a 1000-pixel screen a drag from y = 300 to y = 550 gives 0.25, which
            // sets brake; a drag to y = 50 gives -0.25, which sets nitro.
            if (coordPos > treshold) {
                brake = true;
            } else if (coordPos < -treshold) {
                nitro = true;
            }
        }
    }

    public override void OnTouchUp(){
        touchCount--;

        // Flags clear only when the touch count returns to zero.
        if (touchCount == 0) {
            brake = false;
            nitro = false;
        }
    }
}
