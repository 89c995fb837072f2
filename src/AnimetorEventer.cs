/*
 * Maps string tags to UnityEvents set in the inspector so that animation events or other callers
 * can fire them. It also forwards trigger names to the Animator that Awake finds on the same
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AnimetorEventer : MonoBehaviour
{
    public Animator ani;
    [System.Serializable]
    public class EventInfo
    {
        public string eventTag;
        public UnityEvent eventCall;
        public bool isEnable = true;
        public bool isMany = true;
    }
    public List<EventInfo> eventList = new List<EventInfo>();

    private void Awake()
    {
        ani = GetComponent<Animator>();
    }

    public void eventCall(string eventTag)
    {
        // Only the first enabled entry with this tag fires, and when isMany is false that entry
        // switches itself off after one call.
        var info = eventList.Find(x => x.eventTag.Equals(eventTag) && x.isEnable);

        if (info != null)
        {
            info.isEnable = info.isMany;
            info.eventCall?.Invoke();
        }
    }

    public void triggerCall(string trigger)
    {
        ani.SetTrigger(trigger);
    }
}
