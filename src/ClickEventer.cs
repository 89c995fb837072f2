/*
 * Click target that InventoryManager calls when the player clicks a world object. When it is
 * enabled and not locked, it runs its linked Event_Base check and then its clickEvent. When isMany
 * is false it fires only once, and eventEnd switches it off and locks it.
 */
using UnityEngine;
using UnityEngine.Events;

public class ClickEventer : MonoBehaviour
{
    public bool isEnable = true;
    public bool isMany = true;

    public Event_Base eventChecker;
    public UnityEvent clickEvent;
    public bool isLock = false;

    private void Awake()
    {
        if (eventChecker != null)
        {
            eventChecker.clickEventer = this;
        }
    }

    public void OnClickEvent()
    {
        if (isEnable && !isLock)
        {
            // This is set before eventCheck runs, so a checker that writes isEnable = false keeps
            // that value.
            isEnable = isMany;
            eventChecker?.eventCheck();
            clickEvent?.Invoke();
        }
    }

    public void eventEnableToggle(bool isEnable)
    {
        this.isEnable = isEnable;
        eventChecker.eventEnableToggle(isEnable);
    }

    public void eventEnd()
    {
        isMany = false;
        isEnable = false; 
        isLock = true;
    }
}
