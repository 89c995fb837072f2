/*
 * Central controller for the inventory and for clicks. It owns two InvenParent containers, one for
 * items and one for clothes, each drawn by an InvenUI_Parent popup, and a floating uiSelectSlot
 * for the slot being dragged. Update moves that slot with the mouse, plays click sounds, and sends
 * left clicks on world objects in itemLayer to their ClickEventer before it drops the selection.
 * Dropping one item on another can combine them, and changeCloths switches the outfit, which opens
 * one of three walls and can enable the toilet clickers again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryManager : SingletonComponent<InventoryManager>
{
    public Camera uiCam;
    public AudioSource audioSource;
    public AudioClip uiClickClip;
    public AudioClip objClickClip;
    [Space(10)]
    public LayerMask itemLayer;
    public InvenUI_Slot uiSlotPrefab; // ui 슬롯 프리팹

    /// <summary>
    /// Floating slot that follows the cursor; its slot is non-null only while an inventory slot is
    /// picked up.
    /// </summary>
    public InvenUI_Slot uiSelectSlot;

    /// <summary>
    /// The outfit worn now; Event_Quest reads it for the Koopa quest.
    /// </summary>
    public ItemKind nowClothes;

    /// <summary>
    /// Catalog searched by kind when a combination creates a new item; the first GeneralHead entry
    /// is used.
    /// </summary>
    public ItemInfo[] AllItem;

    public InvenParent clothesParent;
    public InvenUI_Parent uiClothesPopup;

    public InvenParent invenParent;
    public InvenUI_Parent uiInvenPopup;

    public GameObject wallToilet;
    public GameObject wallCook;
    public GameObject wallHide;
    /// <summary>
    /// These clickers are enabled only while C_Woman is worn.
    /// </summary>
    public ClickEventer[] toiletClick;

    /// <summary>
    /// The item held by the floating slot, or null when nothing is picked up or the picked slot is
    /// empty.
    /// </summary>
    public ItemInfo selectItemInfo
    {
        get
        {
            if (uiSelectSlot.slot != null && uiSelectSlot.slot.itemInfo != null)
            {
                return uiSelectSlot.slot.itemInfo;
            }
            return null;
        }
    }
    public ItemInfo baseClothes;

    /// <summary>
    /// Creates four empty slots in each container before anything is added. EventAddItem then puts
    /// baseClothes in whichever container its itemType selects.
    /// </summary>
    private void Awake()
    {
        nowClothes = ItemKind.C_Nomarl;

        uiSlotPrefab.gameObject.SetActive(false); // 슬롯 비활서화
        for (int i = 0; i < 4; i++)
        {
            invenParent.AddEmpty();
            clothesParent.AddEmpty();
        }

        // If a popup's inven is not set yet, the redraw inside EventAddItem does nothing, so the
        // popups are linked and drawn below.
        EventAddItem(baseClothes);
        changeCloths(ItemKind.C_Nomarl);
        uiInvenPopup.inven = invenParent;
        uiInvenPopup.uiUpdate(); // 인벤 ui 슬롯 갱신

        uiClothesPopup.inven = clothesParent;
        uiClothesPopup.uiUpdate(); // 인벤 ui 슬롯 갱신

        // Starts with nothing picked up, so selectItemInfo returns null.
        uiSelectSlot.gameObject.SetActive(false);
        uiSelectSlot.setSlot(null);
    }

    /// <summary>
    /// First restores the default state, with every toilet clicker off and all three walls shown,
    /// then applies the chosen outfit, so switching outfits never leaves an earlier wall open. The
    /// number passed to ChageClothes follows the case: C_Nomarl 0, C_Guard 1, C_Chef 2, C_Woman 3,
    /// C_Glasses 4.
    /// </summary>
    public void changeCloths(ItemKind clothes)
    {
        nowClothes = clothes;
        for (int i = 0; i < toiletClick.Length; i++)
        {
            // When a checker is an Event_Quest, disabling keeps its isSuccess, while enabling it
            // again under C_Woman resets it.
            toiletClick[i].eventEnableToggle(false);
        }

        wallCook.gameObject.SetActive(true);
        wallHide.gameObject.SetActive(true);
        wallToilet.gameObject.SetActive(true);

        switch (clothes)
        {
            case ItemKind.C_Glasses:
                SingletonComponent<Player>.Instance.ChageClothes(4);
                break;
            case ItemKind.C_Woman:
                SingletonComponent<Player>.Instance.ChageClothes(3);
                wallToilet.gameObject.SetActive(false);
                for (int i = 0; i < toiletClick.Length; i++)
                {
                    toiletClick[i].eventEnableToggle(true);
                }
                break;
            case ItemKind.C_Chef:
                SingletonComponent<Player>.Instance.ChageClothes(2);
                wallCook.gameObject.SetActive(false);
                break;
            case ItemKind.C_Guard:
                SingletonComponent<Player>.Instance.ChageClothes(1);
                wallHide.gameObject.SetActive(false);
                break;
            case ItemKind.C_Nomarl:
                SingletonComponent<Player>.Instance.ChageClothes(0);
                break;
            // Other kinds keep the default state and do not call Player.
            default:
                break;
        }
    }

    /// <summary>
    /// Removes the held item from the item container; the floating slot and the popup are left
    /// unchanged.
    /// </summary>
    public void selectSlotUse()
    {
        if (uiSelectSlot.slot != null && uiSelectSlot.slot.itemInfo != null)
        {
            invenParent.RemoveItem(uiSelectSlot.slot.itemInfo);
        }
    }

    /// <summary>
    /// Drag takes two clicks. The first click picks up any non-null slot, even an empty one, and
    /// the next click drops it onto whatever slot was clicked.
    /// </summary>
    public void selectSlotClick(InvenSlot clickSlot)
    {
        if (uiSelectSlot.slot != null)// 첫 슬롯 선택 됬을 때
        {
            selectSlotEnd(clickSlot);
        }
        else // 첫 슬롯 선택 안됬을 때
        {
            if (clickSlot == null)
                return;

            uiSelectSlot.setSlot(clickSlot);
            uiSelectSlot.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Drops the held slot. A combination is tried only when the target is a different slot and
    /// both slots hold items. Otherwise, including the null target from a right-click or a world
    /// click, the selection is simply cleared.
    /// </summary>
    public void selectSlotEnd(InvenSlot dropSlot)
    {
        if (uiSelectSlot.slot == null)
        {
            return;
        }

        // dropSlot.itemInfo uses Unity's Object-to-bool conversion, which is true while the
        // reference is set.
        if (dropSlot != null && 
            uiSelectSlot.slot != dropSlot && 
            uiSelectSlot.slot.itemInfo != null &&
             dropSlot.itemInfo)
        {

            // Only Hellmet and MopHead combine, in either order: both are removed and the first
            // GeneralHead in AllItem is added. Every other kind passes through unchanged.
            switch (uiSelectSlot.slot.itemInfo.itemKind)
            {
                case ItemKind.Hellmet:
                    if (dropSlot.itemInfo.itemKind == ItemKind.MopHead)
                    {
                        invenParent.RemoveItem(dropSlot.itemInfo);
                        invenParent.RemoveItem(uiSelectSlot.slot.itemInfo);
                        for (int i = 0; i < AllItem.Length; i++)
                        {
                            if(AllItem[i].itemKind == ItemKind.GeneralHead)
                            {
                                invenParent.AddItem(AllItem[i]);
                                break;
                            }
                        }
                    }
                    break;
                case ItemKind.MopHead:
                    if (dropSlot.itemInfo.itemKind == ItemKind.Hellmet)
                    {
                        invenParent.RemoveItem(dropSlot.itemInfo);
                        invenParent.RemoveItem(uiSelectSlot.slot.itemInfo);
                        for (int i = 0; i < AllItem.Length; i++)
                        {
                            if (AllItem[i].itemKind == ItemKind.GeneralHead)
                            {
                                invenParent.AddItem(AllItem[i]);
                                break;
                            }
                        }
                    }
                    break;
                case ItemKind.C_Glasses:
                    break;
                case ItemKind.C_Woman:
                    break;
                case ItemKind.C_Chef:
                    break;
                case ItemKind.C_Guard:
                    break;
                case ItemKind.C_Nomarl:
                    break;
                case ItemKind.None:
                    break;
                case ItemKind.Cocktail:
                    break;
                case ItemKind.Powder:
                    break;
                case ItemKind.GlassSlipper:
                    break;
                case ItemKind.Clipper:
                    break;
                case ItemKind.Toy:
                    break;
                case ItemKind.SilverSpoon:
                    break;
                case ItemKind.GeneralHead:
                    break;
                case ItemKind.Dishcloth:
                    break;
                case ItemKind.Ranmen:
                    break;
                case ItemKind.Dumbbell:
                    break;
                case ItemKind.MopStick:
                    break;
                case ItemKind.PrisonKey:
                    break;
                case ItemKind.Candy:
                    break;
                case ItemKind.PoisonFood:
                    break;
                case ItemKind.Drass:
                    break;
                case ItemKind.Memo:
                    break;
            }

            // Runs after every drop between two filled slots, whether they combined or not, and
            // then the item popup is redrawn.
            invenParent.RemoveEmpty();
            uiInvenPopup.uiUpdate(); // 인벤 ui 슬롯 갱신
        }
        // The selection is released at the end in every case where something was held.
        uiSelectSlot.setSlot(null);
        uiSelectSlot.gameObject.SetActive(false);
    }

    public void Update()
    {
        if (uiSelectSlot.slot != null && uiSelectSlot.slot.itemInfo != null)
        {
            // uiCam turns the cursor into a point in UI space, and the slot keeps its own z so its
            // depth does not change.
            Vector3 mousePosition = uiCam.ScreenToWorldPoint(Input.mousePosition);

            mousePosition.z = uiSelectSlot.Rect.position.z;
            uiSelectSlot.Rect.position = mousePosition;

            // A right-click drops with no target, which only clears the selection.
            if (Input.GetMouseButtonDown(1))
            {
                selectSlotEnd(null);
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            // A click over UI plays the UI sound and stops here, so a click on an inventory slot
            // does not also reach world objects.
            if (EventSystem.current.IsPointerOverGameObject()) // UI
            {
                // Pausing, rewinding and playing restarts the clip even when the previous one is
                // still sounding.
                audioSource.Pause();
                audioSource.clip = uiClickClip;
                audioSource.time = 0;
                audioSource.Play();
                return;
            }
            // A zero direction makes this a point test at the cursor's world position, limited to
            // itemLayer.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 100f, itemLayer);
            if (hit)
            {
                var clickObj = hit.transform.GetComponent<ClickEventer>();

                // A hit without a ClickEventer plays no sound and keeps the selection.
                if (clickObj != null)
                {
                    // Order matters: OnClickEvent runs while the item is still held, and then the
                    // selection is released whether or not the item was used.
                    clickObj.OnClickEvent();
                    selectSlotEnd(null);
                    audioSource.Pause();
                    audioSource.clip = objClickClip;
                    audioSource.time = 0;
                    audioSource.Play();
                }

            }
        }
    }
    /// <summary>
    /// Routes by itemType: an Item goes to the item container and Clothes to the clothes container,
    /// each followed by a redraw of its popup; other types are ignored.
    /// </summary>
    public void EventAddItem(ItemInfo itemInfo)
    {
        switch (itemInfo.itemType)
        {
            case ItemType.Item:
                invenParent.AddItem(itemInfo);
                uiInvenPopup.uiUpdate(); // 인벤 ui 슬롯 갱신
                break;
            case ItemType.Clothes:
                clothesParent.AddItem(itemInfo);
                uiClothesPopup.uiUpdate(); // 인벤 ui 슬롯 갱신
                break;
            default:
                break;
        }
    }
}
