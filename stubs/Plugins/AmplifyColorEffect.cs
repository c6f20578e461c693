// Stand-in for Amplify Color's camera effect: keeps the blend amount the cameras set; draws nothing.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
    public float BlendAmount;
}
