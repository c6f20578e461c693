/*
 * Makes its object blink and gives its MeshCollider child layer 30 only once no other layer-30
 * collider overlaps it. Awake adds a 3×1×6 trigger box whose enter and exit events count
 * overlapping layer-30 colliders. PulseStart hides the renderers and a scene projector, toggling
 * every half second, and after four seconds tries ChangeCarLayerBack, which retries each second
 * while the count is positive. Once clear, the trigger is removed, the child is set to layer 30,
 * visibility is restored and the component destroys itself.
 */
using UnityEngine;

public class AfterRestartCheck : MonoBehaviour
{
    public bool stop;
    private MeshRenderer[] meshes;
    private Projector projector;
    private bool isCol;

    private GameObject carToChange;

    private BoxCollider col;
    public int trigCnt;

    void Awake()
    {
        col = gameObject.AddComponent<BoxCollider>();
        col.isTrigger = true;
        col.size = new Vector3(3, 1, 6);
        col.center = new Vector3(0, 0.2f, 0);

        meshes = gameObject.GetComponentsInChildren<MeshRenderer>();
        // FindObjectOfType returns an active Projector anywhere in the scene, not necessarily one
        // on this object.
        projector = FindObjectOfType<Projector>();

        carToChange = gameObject.GetComponentInChildren<MeshCollider>().gameObject;
    }

    void OnTriggerEnter(Collider other)
    {
        // Our own object is excluded; each qualifying collider adds one to the count.
        if (other.gameObject.layer == 30 && other.gameObject != gameObject)
        {
            isCol = true;
            trigCnt++;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == 30 && other.gameObject != gameObject)
        {
            trigCnt--;
            // The count is floored at 0, so an exit without a matching enter cannot leave it
            // negative.
            if (trigCnt <= 0)
            {
                trigCnt = 0;
                isCol = false;
            }
        }
    }

    void Update()
    {
        if (trigCnt <= 0)
        {
            trigCnt = 0;
            isCol = false;
        }
    }

    private void ChangeCarLayerBack()
    {
        PerformLayerChange();
    }

    public void ChangeCarLayerBack(GameObject carToChange)
    {
        // Find current car - something went wrong in the beginning and car is saved to this var.
        carToChange = gameObject.GetComponentInChildren<MeshCollider>().gameObject;

        // set current car, if it is not null, just like it was always supposed to work
        if (carToChange != null)
        {
            this.carToChange = carToChange;
        }

        PerformLayerChange();
    }

    public void PulseStart()
    {
        stop = false;

        meshes = gameObject.GetComponentsInChildren<MeshRenderer>();
        projector = FindObjectOfType<Projector>();

        if (meshes != null && meshes.Length != 0)
        {
            PulseOff();
        }

        // String-based Invoke calls the method by name after four seconds.
        Invoke("ChangeCarLayerBack", 4f);
    }

    public void PulseStop()
    {
        CancelInvoke("PulseOff");
        CancelInvoke("PulseOn");
        CancelInvoke("ChangeCarLayerBack");

        for (int i = 0; i < meshes.Length; i++)
        {
            meshes[i].enabled = true;
        }

        if (projector != null)
        {
            projector.enabled = true;
        }

        Destroy(col);
        carToChange.gameObject.GetComponentInChildren<MeshCollider>().gameObject.layer = 30;

        stop = true;
    }

    private void PerformLayerChange()
    {
        // While something overlaps the trigger, retry in one second instead of switching the
        // layer.
        if (isCol)
        {
            Invoke("ChangeCarLayerBack", 1f);
            return;
        }

        Destroy(col);
        carToChange.gameObject.GetComponentInChildren<MeshCollider>().gameObject.layer = 30;

        stop = true;
        PulseStop();
        // PulseStop has already cancelled pending invokes and made everything visible before the
        // component is removed.
        Destroy(this);
    }

    private void PulseOn()
    {
        if (meshes == null || (meshes != null && meshes.Length == 0))
        {
            meshes = gameObject.GetComponentsInChildren<MeshRenderer>();
            projector = FindObjectOfType<Projector>();
        }

        for (int i = 0; i < meshes.Length; i++)
        {
            meshes[i].enabled = true;
        }

        if (projector != null)
        {
            projector.enabled = true;
        }

        if (!stop)
        {
            // With stop set, PulseOn keeps rescheduling itself, so the renderers stay on and the
            // cycle idles instead of ending.
            Invoke("PulseOff", 0.5f);
        }
        else
        {
            Invoke("PulseOn", 0.5f);
        }
    }

    private void PulseOff()
    {
        if (meshes == null || (meshes != null && meshes.Length == 0))
        {
            meshes = gameObject.GetComponentsInChildren<MeshRenderer>();
            projector = FindObjectOfType<Projector>();
        }

        for (int i = 0; i < meshes.Length; i++)
        {
            meshes[i].enabled = false;
        }

        if (projector != null)
        {
            projector.enabled = false;
        }

        if (!stop)
        {
            Invoke("PulseOn", 0.5f);
        }
        else
        {
            Invoke("PulseOn", 0.5f);
        }
    }
}
