// The start: plays the game in the scene that Unity would load, with mouse clicks and pointer events,
// and prints what the game holds after each step.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

var scene = new GameScene();
var inventory = scene.inventory;
Show("start");

// Clicks each pickup at its world position, in the order Hellmet, MopHead, glasses, woman.
foreach (var pickup in scene.pickups)
{
    scene.ClickWorld(pickup.transform.position);
    Show("click the " + pickup.name + " in the world");
}
// Clicks the first pickup's position a second time.
scene.ClickWorld(scene.pickups[0].transform.position);
Show("click the same spot again");

// Slot indices follow the order in which items entered the inventory.
scene.ClickSlot(inventory.uiInvenPopup.uiSlotList[0]);
Show("click the Hellmet's slot");
scene.ClickSlot(inventory.uiInvenPopup.uiSlotList[1]);
Show("drop it on the MopHead");

scene.ClickSlot(inventory.uiInvenPopup.uiSlotList[0]);
scene.ClickWorld(scene.general.transform.position);
Show("give the GeneralHead to the General");

scene.ClickSlot(Wardrobe(ItemKind.C_Woman));
Show("put on the woman's outfit");
scene.ClickWorld(scene.toilet.transform.position);
Show("click the toilet");

scene.ClickWorld(scene.koopa.transform.position);
Show("talk to Koopa without the glasses");
scene.ClickSlot(Wardrobe(ItemKind.C_Glasses));
scene.ClickWorld(scene.koopa.transform.position);
Show("put on the glasses and talk to Koopa");

// Pointer enter and exit are called directly, without running a frame.
Wardrobe(ItemKind.C_Glasses).OnPointerEnter(new PointerEventData(EventSystem.current));
Show("point at the glasses' slot");
Wardrobe(ItemKind.C_Glasses).OnPointerExit(new PointerEventData(EventSystem.current));

for (int i = 0; i < 6; i++)
{
    // Each step moves the player one unit left and runs a frame with no button, so the camera
    // follows and the trigger pass can find the teleport.
    scene.player.transform.position += new Vector3(-1, 0, 0);
    scene.Frame(Vector2.zero);
}
Show("walk six steps left, into the teleport");

// First throws if no wardrobe slot holds that kind, so the item must already be in the wardrobe.
InvenUI_Slot Wardrobe(ItemKind kind) =>
    inventory.uiClothesPopup.uiSlotList.First(s => s.slot.itemInfo != null && s.slot.itemInfo.itemKind == kind);

// Only active slot objects are listed, and a slot whose icon has no sprite prints as -.
string Slots(InvenUI_Parent view) =>
    "[" + string.Join(", ", view.uiSlotList.Where(s => s.gameObject.activeSelf).Select(s => s.icon.sprite ? s.icon.sprite.name : "-")) + "]";

void Show(string step)
{
    Console.WriteLine("== " + step);
    Console.WriteLine("inventory " + Slots(inventory.uiInvenPopup) + " | wardrobe " + Slots(inventory.uiClothesPopup) +
        " | selected: " + (inventory.selectItemInfo ? inventory.selectItemInfo.itemName : "-"));
    var walls = new[] { inventory.wallToilet, inventory.wallCook, inventory.wallHide }.Where(w => w.activeSelf).Select(w => w.name);
    // First throws when no outfit object is active.
    Console.WriteLine("outfit: " + scene.player.clothes.First(c => c.activeSelf).name + " | walls standing: " + string.Join(", ", walls));
    Console.WriteLine("quest board: " + string.Join(", ", scene.quests.questList.Select(q => q.QuestName + (q.isSuccess ? " done" : " open"))));
    var tip = scene.game.tooltipPopup;
    if (tip.gameObject.activeSelf)
    {
        Console.WriteLine("tooltip: " + tip.nameText.text + ": " + tip.contentText.text + " at " + tip.Rect.position);
    }
    // The sound is printed only while the source reports that it is playing.
    Console.WriteLine("player " + scene.player.transform.position + " | camera " + scene.mainCam.transform.position +
        (inventory.audioSource.isPlaying ? " | sound: " + inventory.audioSource.clip.name : ""));
}
