/*
 * Wraps the PlayableDirector on this object. Play activates the object and restarts the timeline
 * from time zero, and Stop halts the timeline and deactivates the object.
 */
using UnityEngine;
using UnityEngine.Playables;

public class TimeLinePlayer : MonoBehaviour
{
    [SerializeField]
    PlayableDirector timeLine;

    private void Awake()
    {
        timeLine = GetComponent<PlayableDirector>();
    }

    public void Play()
    {
       gameObject.SetActive(true);
       timeLine.Stop();
       timeLine.time = 0;
       timeLine.Play();
    }

    public void Stop()
    {
        timeLine.Stop();
        gameObject.SetActive(false);
    }
}
