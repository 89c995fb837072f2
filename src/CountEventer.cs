/*
 * Counts calls to eventCall and fires the first enabled entry whose count equals the new total.
 * The first call makes the total 1, so an entry with count 3 fires on the third call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CountEventer : MonoBehaviour
{
    public int callCount = 0;
    [System.Serializable]
    public class EventInfo
    {
        public int count;
        public UnityEvent eventCall;
        public bool isEnable = true;
        public bool isMany = true;
    }
    public List<EventInfo> eventList = new List<EventInfo>();

    public void eventCall()
    {
        callCount++;
        var info = eventList.Find(x => x.count == callCount && x.isEnable);

        if (info != null)
        {
            info.isEnable = info.isMany;
            info.eventCall?.Invoke();
        }
    }
}
