using System.Linq;
using UnityEngine;
using Xunit;

// Each test builds the example's scene anew; the managers are static singletons, so the tests of this one class run one at a time.
public class GameTests
{
    [Fact]
    public void StartHasEmptyInventoryBaseOutfitStandingWallsAndOpenQuests()
    {
        var scene = new GameScene();
        var inventory = scene.inventory;

        Assert.Equal(4, inventory.uiInvenPopup.uiSlotList.Count(s => s.gameObject.activeSelf && s.slot.itemInfo == null));
        Assert.Same(scene.baseClothes, inventory.uiClothesPopup.uiSlotList[0].slot.itemInfo);
        Assert.Equal(ItemKind.C_Nomarl, inventory.nowClothes);
        Assert.Equal(new[] { true, false, false, false, false }, scene.player.clothes.Select(c => c.activeSelf));
        Assert.True(inventory.wallToilet.activeSelf && inventory.wallCook.activeSelf && inventory.wallHide.activeSelf);
        var board = scene.quests.uiQuestParent.transform;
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
}
