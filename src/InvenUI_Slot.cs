/*
 * Connects one inventory or wardrobe slot to its UI. setSlot shows or hides the icon for the
 * slot's item. A click on a Clothes item changes the outfit; any other click hands the slot to the
 * InventoryManager's selection. Pointer enter and exit show and hide the GameManager's tooltip
 * under the item's tag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InvenUI_Slot : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public InvenSlot slot;
    public Image icon; // 아이템 이미지

    public RectTransform Rect
    {
        get
        {
            return (RectTransform)transform;
        }
    }

    public void setSlot(InvenSlot slot)
    {
        this.slot = slot;
        // A null slot, or a slot with no item, clears the sprite and hides the icon object.
        bool isItem = slot != null && slot.itemInfo != null;
        icon.sprite = isItem ? slot.itemInfo.IconSprite : null;
        icon.gameObject.SetActive(isItem);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (slot != null && slot.itemInfo != null && slot.itemInfo.itemType == ItemType.Clothes) // 옷 갈아입기
        {
            SingletonComponent<InventoryManager>.Instance.changeCloths(slot.itemInfo.itemKind);
        }
        else
        {
            // A null slot also reaches selectSlotClick, because only the Clothes case is filtered
            // out above.
            SingletonComponent<InventoryManager>.Instance.selectSlotClick(slot);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (slot != null && slot.itemInfo != null)
        {
            SingletonComponent<GameManager>.Instance.toolTipOn(slot.itemInfo.itemTag, Rect.position, Vector2.zero, slot.itemInfo.content, slot.itemInfo.itemName);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (slot != null && slot.itemInfo != null)
        {
            SingletonComponent<GameManager>.Instance.toolTipOff(slot.itemInfo.itemTag);
        }
    }
}
