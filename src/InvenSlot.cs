/*
 * Serializable holder for the item in one inventory slot; null means the slot is empty.
 */
using UnityEngine;

[System.Serializable]
public class InvenSlot
{
    public ItemInfo itemInfo;
}
