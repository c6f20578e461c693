/*
 * Drives left and right spark particles from collisions with any collider whose shared physic
 * material is the project's wall or car material. A hit picks the side from the contact's local x
 * and bursts sparks there. Contact that continues plays or stops them depending on how sideways
 * the motion is, and leaving the collider stops both sides and clears the side flags.
 */
using UnityEngine;

public class SparkController : MonoBehaviour
{
    public ParticleSystem leftSparkles;
    public ParticleSystem rightSparkles;
    private bool leftSparklesOn = false;
    private bool rightSparklesOn = false;

    PhysicMaterial wallMaterial;
    PhysicMaterial carMaterial;

    void Start()
    {
        wallMaterial = ProjectMaterials.physicWalls;
        carMaterial = ProjectMaterials.physicCar;
        // Starts silent, so nothing plays before the first hit.
        StopSparkles();
    }

    void PlaySparkles()
    {
        if (rightSparklesOn)
        {
            if (!rightSparkles.isPlaying)
                rightSparkles.Play();
        }

        if (leftSparklesOn)
            if (!leftSparkles.isPlaying)
                leftSparkles.Play();
    }

    void ExplodeSparkles()
    {
        if(rightSparklesOn)
            rightSparkles.Emit(60);

        if(leftSparklesOn)
            leftSparkles.Emit(60);
    }

    void StopSparkles()
    {
            rightSparkles.Stop();
            leftSparkles.Stop();
    }

    void OnCollisionEnter(Collision collInfo)
    {
        if (collInfo.contacts.Length > 0)
        {
            PhysicMaterial hitMaterial = collInfo.contacts[0].otherCollider.sharedMaterial;

            if (hitMaterial == wallMaterial || hitMaterial == carMaterial)
            {
                // find out if this is on our left or right side
                Vector3 cpoint = collInfo.contacts[0].point;
                Vector3 locPoint = transform.InverseTransformPoint(cpoint);

                // A contact within 0.2 of the centre line sets neither side, so no sparks show for
                // it.
                if (locPoint.x > 0.2f)
                {
                    rightSparklesOn = true;
                }
                else if (locPoint.x < -0.2f)
                {
                    leftSparklesOn = true;
                }
                ExplodeSparkles();
            }
        }
    }

    void OnCollisionExit(Collision collInfo)
    {
        // An exit carries no contacts, so the material is read from the collider left.
        if (collInfo.collider)
        {
            PhysicMaterial hitMaterial = collInfo.collider.sharedMaterial;

            if (hitMaterial == wallMaterial || hitMaterial == carMaterial)
            {
                StopSparkles();
                // Side flags are set only on entry, so after this no side plays again until a new
                // hit.
                rightSparklesOn = false;
                leftSparklesOn = false;
            }
        }
    }

    void OnCollisionStay(Collision collInfo)
    { // find out if we have low friction against whatever we're hitting
        if (collInfo.contacts.Length > 0)
        {
            PhysicMaterial hitMaterial = collInfo.contacts[0].otherCollider.sharedMaterial;

            if (hitMaterial == wallMaterial || hitMaterial == carMaterial)
            { // then our dot product should be high. lateral movement.
                float fact = 0.0f;
                if (collInfo.contacts.Length > 0)
                    fact = 1 - Mathf.Abs(Vector3.Dot(collInfo.contacts[0].normal, collInfo.relativeVelocity.normalized));
                if (fact > 0.5f)
                {
                    PlaySparkles();
                }
                else
                {
                   StopSparkles();
                }
            }
        }
    }
    
    void UpdateSparkles(Collision collInfo, float factor = 1.0f)
    {
        // 400 is 20 squared, so sparks play when the other body moves faster than 20 units per
        // second.
        if (collInfo.rigidbody.velocity.sqrMagnitude > 400.0f)
        {
            PlaySparkles();
        }
        else
        {
            StopSparkles();
        }
    }
}
