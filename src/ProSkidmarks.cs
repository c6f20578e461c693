using UnityEngine;
/// <summary>
/// Holds skidmark tuning values only. Nothing in this class reads them.
/// </summary>
public class ProSkidmarks : MonoBehaviour
{
     public int maxMarks = 128;    // The maximum number of marks per skidpiece, if there are more marks, 
											// the skidpiece from was longest ago will be reused
	 public float markWidth = 0.33f;   // Specify the width of the skidmarks
	 public float groundOffset = 0.02f;    // Specify how high off the ground to put the skidmarks, keep this small
								// but large enough not to clip into the ground
	 public float minDistance = 0.1f;      // The minimum distance a new skidmark must be from the previous in 
											// order to actually be drawn
     public bool loggingEnabled = false;
}
