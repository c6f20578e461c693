/*
 * Makes this object follow a bone's motion away from its starting pose, adding the bone's change
 * in position and rotation on top of this object's own starting pose.
 */
using UnityEngine;

public class SteeringWheelMover : MonoBehaviour {
    public Transform bone;

    Transform tf;
    Vector3 basePos;
    Quaternion baseRot;
    Vector3 offsetPos;
    Quaternion offsetRot;

    void Start () {
        tf = transform;
        basePos = tf.localPosition;
        baseRot = tf.localRotation;
        offsetPos = bone.localPosition;
        offsetRot = Quaternion.Inverse(bone.localRotation);
	}

	void Update () {
        tf.localPosition = bone.localPosition - offsetPos + basePos;
        tf.localRotation = bone.localRotation * offsetRot * baseRot;
	}
}
