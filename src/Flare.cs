using UnityEngine;

public class Flare : MonoBehaviour {

    public float colorAmpMin, colorAmpMax;

    Material mat;

    int step=0;

    // Use this for initialization
    void Start () {

        mat = renderer.material;
	}
	
	// Update is called once per frame
	void Update () {

        // Switches between the two amplitudes on every rendered frame, giving a flicker tied to
        // the frame rate.
        mat.SetFloat("_ColorAmp", step == 0 ? colorAmpMin : colorAmpMax);

        step = (step == 0) ? 1 : 0;
    }
}
