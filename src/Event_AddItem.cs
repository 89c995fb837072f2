/*
 * Hands its item to the inventory once when clicked, then clears the item, disables the clicker
 * and hides the object.
 */
using UnityEngine;

public class Event_AddItem : Event_Base
{
    public ItemInfo itemInfo;

    public override void eventCheck()
    {
        if (itemInfo != null)
        {
            SingletonComponent<InventoryManager>.Instance.EventAddItem(itemInfo);
            itemInfo = null;
            clickEventer.isEnable = false;
            gameObject.SetActive(false);
        }
    }
}
