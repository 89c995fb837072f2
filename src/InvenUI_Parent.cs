/*
 * Draws an InvenParent into a pool of UI slots. It instantiates slots from the InventoryManager
 * prefab only when the container has more slots than the pool, binds each one, and hides the extra
 * slots with a null binding. It does nothing while inven is null.
 */
using System.Collections.Generic;
using UnityEngine;

public class InvenUI_Parent : MonoBehaviour
{
    public InvenParent inven;
    public List<InvenUI_Slot> uiSlotList = new List<InvenUI_Slot>();
    public void uiUpdate() // 인벤 ui 갱신
    {
        if (inven != null)
        {
            for (int i = 0; i < inven.slotList.Count; i++)
            {
                if (uiSlotList.Count <= i)
                {
                    uiSlotList.Add(Instantiate(SingletonComponent<InventoryManager>.Instance.uiSlotPrefab, transform)); // 슬롯갯수가 uislot갯수 보다 클 경우 
                }
                uiSlotList[i].setSlot(inven.slotList[i]);
                uiSlotList[i].gameObject.SetActive(true);
            }

            for (int i = inven.slotList.Count; i < uiSlotList.Count; i++)
            {
                uiSlotList[i].setSlot(null);
                uiSlotList[i].gameObject.SetActive(false);
            }
        }
    }
}
