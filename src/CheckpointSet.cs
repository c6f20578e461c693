using UnityEngine;

/// <summary>
/// The checkpoints of a checkpoint race, in driving order. From the race start the player has the
/// timeout to reach the first one, and the timeout again after each one passed; the race ends when
/// time runs out or the last one is passed.
/// </summary>
public class CheckpointSet : MonoBehaviour
{
    public Transform[] checkpoints;
    // A checkpoint counts as passed within this distance on the ground plane.
    public float passRadius = 8f;

    float timeout;
    float timeLeft;
    int passedCount;
    bool running;
    Transform player;

    public int CheckpointCount { get { return checkpoints.Length; } }

    public void Init(float checkpointTimeout)
    {
        timeout = checkpointTimeout;
        timeLeft = timeout;
    }

    public void RaceStarted()
    {
        player = GameController.instance.cars[0].transform;
        running = true;
    }

    void Update()
    {
        if (!running)
            return;

        Vector3 offset = checkpoints[passedCount].position - player.position;
        offset.y = 0;
        if (offset.magnitude < passRadius)
        {
            checkpoints[passedCount].gameObject.SetActive(false);
            passedCount++;
            timeLeft = timeout;
        }
        else
        {
            timeLeft -= Time.deltaTime;
        }

        if (passedCount == CheckpointCount || timeLeft <= 0)
        {
            running = false;
            PlayerHUD.instance.SetRaceTimer(null);
            GameController.instance.CheckpointRaceFinished(passedCount);
        }
        else
        {
            PlayerHUD.instance.SetRaceTimer("CHECKPOINT " + (passedCount + 1) + "/" + CheckpointCount + "  " + Timer.FormatSeconds(Mathf.CeilToInt(timeLeft)));
        }
    }
}
