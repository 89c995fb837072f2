/*
 * Item data asset created from the editor menu. CheckItemKind is the kind test that quests use and
 * it accepts null: a null item never matches, so an empty hand fails every item requirement.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "New ItemInfo", menuName = "Solid/Data/ItemInfo")] // 메뉴 Data에 생성
public class ItemInfo : ScriptableObject
{
    public string itemName; // 아이템 이름
    [TextArea(1, 3)]
    public string content; // 아이템 설명
    public ItemKind itemKind;
    public ItemType itemType;
    public Sprite IconSprite; // 아이템 이미지

    public static bool CheckItemKind(ItemInfo itemInfo, ItemKind itemKind)
    {
        if (itemInfo != null)
        {
            if (itemInfo.itemKind == itemKind)
            {
                return true;
            }
        }
        return false;
    }

    public string itemTag
    {
        get
        {
            return itemName;
        }
    }
}
