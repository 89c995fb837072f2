/*
 * Keeps a growing list of inventory slots: new items fill the first free slot, and a slot is
 * appended only when none is free. Removing an item just clears its slot, so RemoveEmpty is what
 * shrinks the list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvenParent
{
    public List<InvenSlot> slotList = new List<InvenSlot>(); // 인벤토리 슬롯 리스트
    public InvenSlot AddEmpty()
    {
        var newSlot = new InvenSlot();
        slotList.Add(newSlot);
        return newSlot;
    }
    public void AddItem(ItemInfo itemInfo)
    {
        // A slot is free only when it exists and holds no item; null entries are skipped, not
        // reused.
        bool check(InvenSlot slot)
        {
            if (slot != null && slot.itemInfo == null)
            {
                return true;
            }
            return false;
        };
        var emptySlot = Find(check);

        if (emptySlot == null)
        {
            emptySlot = AddEmpty();
        }

        emptySlot.itemInfo = itemInfo;
    }

    public void RemoveItem(ItemInfo itemInfo)
    {
        // Only the first matching slot is cleared; duplicates of the same item stay.
        var slot = Find(slot => slot != null && slot.itemInfo == itemInfo);
        if (slot != null)
        {
            slot.itemInfo = null;
        }
    }

    public void RemoveEmpty()
    {
        // Drops null entries as well as cleared slots.
        slotList.RemoveAll(x => x == null || x.itemInfo == null);
    }

    public InvenSlot Find(System.Func<InvenSlot, bool> check)
    {
        for (int i = 0; i < slotList.Count; i++)
        {
            if (check.Invoke(slotList[i]))
            {
                return slotList[i];
            }
        }

        // Returns null when nothing matches, including on an empty list.
        return null;
    }
}
