/*
 * Builds the example scene through GameScene, drives it the way a player would (world clicks at
 * object positions, inventory and wardrobe slot clicks, and frames that carry a mouse position and
 * an optional button), then asserts on inventory contents, worn outfit, walls, quest board,
 * tooltip and cutscene. Most cases start from PickedUp, which collects all four pickups. Worn,
 * Walls and Logs turn scene state into plain values that the asserts compare. The last three cases
 * check the reusable event components, the camera and teleport, and the singleton lookup on their
 * own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using Xunit;
using Object = UnityEngine.Object;

// Each test builds the example's scene anew; the managers are static singletons, so the tests of this one class run one at a time.
public class GameTests
{
    [Fact]
    public void StartHasEmptyInventoryBaseOutfitStandingWallsAndOpenQuests()
    {
        var scene = new GameScene();
        var inventory = scene.inventory;

        // Exactly four active inventory slots are empty at start, and wardrobe slot 0 holds the
        // base outfit, which is the one worn.
        Assert.Equal(4, inventory.uiInvenPopup.uiSlotList.Count(s => s.gameObject.activeSelf && s.slot.itemInfo == null));
        Assert.Same(scene.baseClothes, inventory.uiClothesPopup.uiSlotList[0].slot.itemInfo);
        Assert.Equal(ItemKind.C_Nomarl, inventory.nowClothes);
        // Outfit order is 0 base, 1 guard, 2 chef, 3 woman, 4 glasses, so only index 0 is active
        // here.
        Assert.Equal(new[] { true, false, false, false, false }, scene.player.clothes.Select(c => c.activeSelf));
        Assert.Equal(new[] { true, true, true }, Walls(scene));
        var board = scene.quests.uiQuestParent.transform;
        // Each quest gets one board child, in questList order, and it shows questBoardColor[0]
        // while the quest is open.
        Assert.Equal(scene.quests.questList.Count, board.childCount);
        for (int i = 0; i < board.childCount; i++)
        {
            var slot = board.GetChild(i).GetComponent<QuestUI_Slot>();
            Assert.Same(scene.quests.questList[i], slot.questInfo);
            Assert.False(slot.questInfo.isSuccess);
            Assert.Equal(scene.quests.questBoardColor[0], slot.board.color);
        }
        Assert.False(scene.game.tooltipPopup.gameObject.activeSelf);
    }

    // the four things picked up: the Hellmet and the MopHead in the inventory, the glasses and the woman's outfit in the wardrobe
    static GameScene PickedUp()
    {
        var scene = new GameScene();
        // Pickup order is Hellmet, MopHead, glasses, woman's outfit. The first two fill inventory
        // slots 0 and 1, and the outfits fill wardrobe slots 1 and 2 after the base outfit.
        foreach (var pickup in scene.pickups)
        {
            scene.ClickWorld(pickup.transform.position);
        }
        return scene;
    }

    /// <summary>
    /// Index of the first active outfit, or -1 if none is active. For example, 3 means the woman's
    /// outfit.
    /// </summary>
    static int Worn(GameScene scene) => Array.FindIndex(scene.player.clothes, c => c.activeSelf);

    /// <summary>
    /// Fixed order toilet, cook, hide. For example, {false, true, true} means only the toilet wall
    /// is down.
    /// </summary>
    static bool[] Walls(GameScene scene) => new[] { scene.inventory.wallToilet, scene.inventory.wallCook, scene.inventory.wallHide }.Select(w => w.activeSelf).ToArray();

    /// <summary>
    /// The event's single listener appends entry, so the number of entries in log counts how often
    /// the event was invoked.
    /// </summary>
    static UnityEvent Logs(List<string> log, string entry)
    {
        var unityEvent = new UnityEvent();
        unityEvent.AddListener(() => log.Add(entry));
        return unityEvent;
    }

    [Fact]
    public void ClickInTheWorldPicksThingsUpOnceAndUiClicksReachNoWorldObject()
    {
        var scene = new GameScene();
        var inventory = scene.inventory;
        scene.ClickWorld(scene.pickups[0].transform.position);
        scene.ClickWorld(scene.pickups[1].transform.position);
        // Items fill slots in click order, and the other two of the four slots stay null.
        Assert.Equal(new[] { scene.hellmet, scene.mopHead, null, null }, inventory.invenParent.slotList.Select(s => s.itemInfo));
        Assert.Same(scene.mopHead.IconSprite, inventory.uiInvenPopup.uiSlotList[1].icon.sprite);
        Assert.False(scene.pickups[0].gameObject.activeSelf);
        // A world pickup plays objClickClip on the inventory's audio source.
        Assert.True(inventory.audioSource.isPlaying);
        Assert.Same(inventory.objClickClip, inventory.audioSource.clip);

        // The Hellmet is inactive now, so clicking its spot again adds nothing and the count stays
        // at two.
        scene.ClickWorld(scene.pickups[0].transform.position);
        Assert.Equal(2, inventory.invenParent.slotList.Count(s => s.itemInfo != null));
        scene.ClickWorld(scene.pickups[3].transform.position);
        // Picked first among the outfits here, the woman's outfit lands in wardrobe slot 1.
        Assert.Same(scene.woman, inventory.clothesParent.slotList[1].itemInfo);
        Assert.Same(scene.woman.IconSprite, inventory.uiClothesPopup.uiSlotList[1].icon.sprite);

        var glasses = scene.pickups[2];
        glasses.transform.position = inventory.uiInvenPopup.transform.position; // under the inventory panel
        // The stub camera maps a screen point to camera position plus that point, so passing
        // glasses position minus camera position clicks exactly on the glasses. The inventory
        // panel takes the click instead: the glasses stay and uiClickClip plays.
        scene.Frame(glasses.transform.position - scene.mainCam.transform.position, 0);
        Assert.True(glasses.gameObject.activeSelf);
        Assert.Same(inventory.uiClickClip, inventory.audioSource.clip);
    }

    [Fact]
    public void SlotClickLiftsItemThatFollowsTheMouseAndRightClickDropsIt()
    {
        var scene = PickedUp();
        var inventory = scene.inventory;
        var inven = inventory.uiInvenPopup.uiSlotList;
        scene.ClickSlot(inven[0]);
        // Lifting copies the item into selectItemInfo and the select slot's icon, but the item
        // stays in slot 0.
        Assert.Same(scene.hellmet, inventory.selectItemInfo);
        Assert.Same(scene.hellmet.IconSprite, inventory.uiSelectSlot.icon.sprite);
        // A frame without a button moves the lifted icon to the mouse, here to (30, 40, 0).
        scene.Frame(new Vector3(30, 40, 0));
        Assert.Equal(new Vector3(30, 40, 0), inventory.uiSelectSlot.Rect.position);
        // Button 1, a right click, clears the selection and hides the select slot, and the Hellmet
        // remains in slot 0.
        scene.Frame(new Vector3(30, 40, 0), 1);
        Assert.Null(inventory.selectItemInfo);
        Assert.False(inventory.uiSelectSlot.gameObject.activeSelf);
        Assert.Same(scene.hellmet, inven[0].slot.itemInfo);

        // Slot 2 is empty, so clicking it lifts nothing.
        scene.ClickSlot(inven[2]);
        Assert.Null(inventory.selectItemInfo);
    }

    [Fact]
    public void HellmetAndMopHeadCombineEitherWayAndOtherItemsStay()
    {
        // Both orders are tried, lifting Hellmet onto MopHead and the reverse. Each time the slot
        // list ends with one entry, the general's head, and one active UI slot.
        foreach (var (lifted, dropOn) in new[] { (0, 1), (1, 0) })
        {
            var scene = PickedUp();
            var inven = scene.inventory.uiInvenPopup.uiSlotList;
            scene.ClickSlot(inven[lifted]);
            scene.ClickSlot(inven[dropOn]);
            Assert.Equal(new[] { scene.generalHead }, scene.inventory.invenParent.slotList.Select(s => s.itemInfo));
            Assert.Equal(new[] { scene.generalHead.IconSprite }, inven.Where(s => s.gameObject.activeSelf).Select(s => s.icon.sprite));
            Assert.Null(scene.inventory.selectItemInfo);
        }

        var other = PickedUp();
        // With a third item added, dropping the Hellmet on the general's head must leave all three
        // items and three active slots as they were.
        other.inventory.EventAddItem(other.generalHead);
        var slots = other.inventory.uiInvenPopup.uiSlotList;
        other.ClickSlot(slots[0]);
        other.ClickSlot(slots[2]);
        Assert.Equal(new[] { other.hellmet, other.mopHead, other.generalHead }, other.inventory.invenParent.slotList.Select(s => s.itemInfo));
        Assert.Equal(3, slots.Count(s => s.gameObject.activeSelf));
    }

    [Fact]
    public void OutfitsChangeThePlayerAndTakeDownTheirWall()
    {
        var scene = PickedUp();
        var inventory = scene.inventory;
        var toiletClick = inventory.toiletClick[0];
        // Wardrobe slot 2 is the woman's outfit, because the glasses were picked up before it.
        // Wearing it lowers only the toilet wall and enables the toilet click.
        scene.ClickSlot(inventory.uiClothesPopup.uiSlotList[2]);
        Assert.Equal(ItemKind.C_Woman, inventory.nowClothes);
        Assert.Equal(3, Worn(scene));
        Assert.Equal(new[] { false, true, true }, Walls(scene));
        Assert.True(toiletClick.isEnable);

        // Changing to the chef outfit restores the toilet wall and disables its click, so only the
        // worn outfit's wall is down. The chef lowers the cook wall, and the guard lowers the hide
        // wall.
        inventory.changeCloths(ItemKind.C_Chef);
        Assert.Equal(2, Worn(scene));
        Assert.Equal(new[] { true, false, true }, Walls(scene));
        Assert.False(toiletClick.isEnable);
        inventory.changeCloths(ItemKind.C_Guard);
        Assert.Equal(1, Worn(scene));
        Assert.Equal(new[] { true, true, false }, Walls(scene));
        scene.ClickSlot(inventory.uiClothesPopup.uiSlotList[1]);
        Assert.Equal(4, Worn(scene));
    }

    [Fact]
    public void GeneralTakesOnlyHisHeadWhichIsUsedUpAndTheBoardShowsTheQuestDone()
    {
        var scene = PickedUp();
        var inven = scene.inventory.uiInvenPopup.uiSlotList;
        var general = scene.general.transform.position;
        // Clicking the general with nothing selected, and then with the Hellmet, changes nothing,
        // and the Hellmet stays in its slot.
        scene.ClickWorld(general);
        scene.ClickSlot(inven[0]);
        scene.ClickWorld(general);
        Assert.False(scene.general.isSuccess);
        Assert.Same(scene.hellmet, inven[0].slot.itemInfo);

        // The first two clicks combine Hellmet and MopHead into the general's head in slot 0, and
        // the third click lifts it.
        scene.ClickSlot(inven[0]);
        scene.ClickSlot(inven[1]);
        scene.ClickSlot(inven[0]);
        // Giving the general's head empties slot 0 and its icon, sets the Success trigger, marks
        // the quest done, hides the general and disables his click.
        scene.ClickWorld(general);
        Assert.True(scene.general.isSuccess);
        Assert.False(scene.general.clickEventer.isEnable);
        Assert.Null(scene.inventory.invenParent.slotList[0].itemInfo);
        Assert.Null(inven[0].icon.sprite);
        Assert.True(scene.generalAnimator.GetBool("Success"));
        Assert.True(scene.general.questInfo.isSuccess);
        Assert.False(scene.general.gameObject.activeSelf);
        var board = scene.quests.uiQuestParent.transform.GetChild(0).GetComponent<QuestUI_Slot>();
        // The general's quest is board child 0, which now shows questBoardColor[1].
        Assert.Equal(scene.quests.questBoardColor[1], board.board.color);
    }

    [Fact]
    public void QuestRulesAnyClickStepGlassesForKoopaFinishedAndReset()
    {
        var scene = PickedUp();
        var log = new List<string>();
        scene.toilet.successEvent.AddListener(() => log.Add("toilet"));
        scene.inventory.changeCloths(ItemKind.C_Woman);
        // In the woman's outfit, clicking the toilet fires successEvent once and marks the quest
        // done.
        scene.ClickWorld(scene.toilet.transform.position);
        Assert.Equal(new[] { "toilet" }, log);
        Assert.True(scene.toilet.questInfo.isSuccess);
        // Checking again after success does not fire a second time.
        scene.toilet.eventCheck();
        Assert.Single(log);
        // Enabling the click again resets isSuccess, so the next click fires successEvent again
        // and the log count becomes 2.
        scene.toilet.clickEventer.eventEnableToggle(true);
        Assert.False(scene.toilet.isSuccess);
        scene.toilet.clickEventer.OnClickEvent();
        Assert.Equal(2, log.Count);

        // Koopa's quest needs the glasses. Once they are worn, clicking Koopa succeeds and starts
        // the cutscene's director.
        scene.ClickWorld(scene.koopa.transform.position);
        Assert.False(scene.koopa.isSuccess);
        scene.inventory.changeCloths(ItemKind.C_Glasses);
        scene.ClickWorld(scene.koopa.transform.position);
        Assert.True(scene.koopa.questInfo.isSuccess);
        Assert.Equal(PlayState.Playing, scene.cutscene.GetComponent<PlayableDirector>().state);
    }

    [Fact]
    public void TooltipShowsAtTheSlotAndHidesOnlyForItsTag()
    {
        var scene = PickedUp();
        var game = scene.game;
        var tip = game.tooltipPopup;
        var slot = scene.inventory.uiInvenPopup.uiSlotList[0];
        // Entering a slot shows the tooltip at the slot's position, with the item's name and
        // content.
        slot.OnPointerEnter(null);
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal(("Hellmet", scene.hellmet.content, true), (tip.nameText.text, tip.contentText.text, tip.nameText.gameObject.activeSelf));
        Assert.Equal(slot.Rect.position, tip.Rect.position);
        // A tag other than the shown one leaves the tooltip open.
        game.toolTipOff("MopHead");
        Assert.True(tip.gameObject.activeSelf);
        slot.OnPointerExit(null);
        Assert.False(tip.gameObject.activeSelf);

        // An empty item name hides the name text but still shows the tooltip. Passing a null tag
        // hides the tooltip.
        scene.hellmet.itemName = "";
        slot.OnPointerEnter(null);
        Assert.False(tip.nameText.gameObject.activeSelf);
        game.toolTipOff(null);
        Assert.False(tip.gameObject.activeSelf);

        // Board child 1 is Koopa's quest, whose tooltip shows the quest name and QuestContent.
        var quest = scene.quests.uiQuestParent.transform.GetChild(1).GetComponent<QuestUI_Slot>();
        quest.OnPointerEnter(null);
        Assert.Equal(("Koopa", scene.koopa.questInfo.QuestContent), (tip.nameText.text, tip.contentText.text));
        quest.OnPointerExit(null);
        Assert.False(tip.gameObject.activeSelf);
    }

    [Fact]
    public void SceneHelpersFireTheirEventsByTheirRules()
    {
        var log = new List<string>();
        var go = new GameObject("Helpers");
        var click = go.AddComponent<ClickEventer>();
        click.clickEvent = Logs(log, "click");
        // Calls that log: 2 while isMany is on, then 1 after it is turned off, then none. A later
        // click still logs nothing after eventEnd, even with isEnable set back to true, so the
        // total is 3.
        click.OnClickEvent();
        click.OnClickEvent();
        click.isMany = false;
        click.OnClickEvent();
        click.OnClickEvent();
        click.eventEnd();
        click.isEnable = true;
        click.OnClickEvent();
        Assert.Equal(3, log.Count(e => e == "click"));

        var count = go.AddComponent<CountEventer>();
        count.eventList.Add(new CountEventer.EventInfo { count = 2, eventCall = Logs(log, "count") });
        // With count 2, nothing fires after one call, and exactly one entry exists after three
        // calls.
        count.eventCall();
        Assert.DoesNotContain("count", log);
        count.eventCall();
        count.eventCall();
        Assert.Single(log, "count");

        // The Animator is added before the AnimetorEventer.
        go.AddComponent<Animator>();
        var anim = go.AddComponent<AnimetorEventer>();
        anim.eventList.Add(new AnimetorEventer.EventInfo { eventTag = "a", isMany = false, eventCall = Logs(log, "once") });
        anim.eventList.Add(new AnimetorEventer.EventInfo { eventTag = "b", eventCall = Logs(log, "many") });
        anim.eventList.Add(new AnimetorEventer.EventInfo { eventTag = "c", isEnable = false, eventCall = Logs(log, "off") });
        // Tag a fires once because isMany is false, b fires on both calls, and c is disabled.
        // Skip(4) passes over the 3 click entries and the 1 count entry.
        foreach (var tag in new[] { "a", "a", "b", "b", "c" })
        {
            go.SendMessage("eventCall", tag);
        }
        Assert.Equal(new[] { "once", "many", "many" }, log.Skip(4));
        // The stub's GetBool reports whether a trigger was set.
        anim.triggerCall("Jump");
        Assert.True(go.GetComponent<Animator>().GetBool("Jump"));

        var scene = new GameScene();
        var director = scene.cutscene.GetComponent<PlayableDirector>();
        scene.cutscene.Play();
        Assert.True(scene.cutscene.gameObject.activeSelf);
        Assert.True(scene.koopa.questInfo.isSuccess); // EnableEventer, then CountEventer's entry for 1
        // Stop pauses the director and hides the cutscene. Playing again restarts at time 0, and
        // after two Plays the quest counter stands at 2.
        director.time = 3;
        scene.cutscene.Stop();
        Assert.Equal(PlayState.Paused, director.state);
        Assert.False(scene.cutscene.gameObject.activeSelf);
        scene.cutscene.Play();
        Assert.Equal((0d, PlayState.Playing), (director.time, director.state));
        Assert.Equal(2, scene.questCounter.callCount);
    }

    [Fact]
    public void CameraFollowsThePlayerAndTheTeleportMovesOnlyThePlayer()
    {
        var scene = new GameScene();
        scene.player.transform.position = new Vector3(4, 2, 0);
        // The camera keeps z at -10 and moves toward the player each frame. With the player at (4,
        // 2), x goes 2 then 3, which fits a start at (0, 0) and half of the remaining gap per
        // frame.
        scene.Frame(Vector2.zero);
        Assert.Equal(new Vector3(2, 1, -10), scene.mainCam.transform.position);
        scene.Frame(Vector2.zero);
        Assert.Equal(new Vector3(3, 1.5f, -10), scene.mainCam.transform.position);

        var thing = scene.pickups[0].transform;
        // A pickup standing on the teleporter is not moved, but the player is moved to the
        // teleporter's first child.
        thing.position = scene.tel.transform.position;
        scene.Frame(Vector2.zero);
        Assert.Equal(scene.tel.transform.position, thing.position);
        scene.player.transform.position = scene.tel.transform.position;
        scene.Frame(Vector2.zero);
        Assert.Equal(scene.tel.transform.GetChild(0).position, scene.player.transform.position);
    }

    [Fact]
    public void SingletonFindsTheScenesManagerOrMakesOne()
    {
        var scene = new GameScene();
        // Instance returns the manager already in the scene.
        Assert.Same(scene.inventory, SingletonComponent<InventoryManager>.Instance);
        // With the scene's player destroyed, Instance creates a new Player named "Player".
        Object.Destroy(scene.player.gameObject);
        var made = SingletonComponent<Player>.Instance;
        Assert.NotSame(scene.player, made);
        Assert.Equal("Player", made.name);
    }
}
