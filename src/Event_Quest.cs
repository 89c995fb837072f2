/*
 * Runs quest checks for a clickable object. When its ClickEventer is clicked, eventCheck picks a
 * branch by the QuestInfo's questKind, and for staged quests by questNum, and tests it against the
 * item the player is dragging or the clothes they wear. A match calls questSuccess, which latches
 * isSuccess, disables the clicker and fires successEvent. Logic wired to that event can later call
 * questEnd, which marks the shared QuestInfo as done and redraws the quest list. Enabling the
 * clicker again through ClickEventer clears isSuccess, so the check can pass again.
 */
using UnityEngine;
using UnityEngine.Events;

public class Event_Quest : Event_Base
{
    [TextArea(2, 3)]
    [SerializeField] string contentLog;
    /// <summary>
    /// This is a shared asset: questEnd writes its isSuccess, and the quest list shows the change
    /// after QuestManager.uiUpdate.
    /// </summary>
    public QuestInfo questInfo;
    public UnityEvent successEvent;
    /// <summary>
    /// Stage of a staged quest. For ManWoman, Terrace, Jackpot and Princess, stage 0 needs an item
    /// and stage 1 passes on any click; other values do nothing.
    /// </summary>
    public int questNum;
    /// <summary>
    /// Latch for this object only, separate from questInfo.isSuccess; while it is true, a click
    /// only disables the clicker again.
    /// </summary>
    public bool isSuccess;

    #region OverrideFunc

    /// <summary>
    /// Called from ClickEventer.eventEnableToggle. Enabling clears the latch so the quest can be
    /// solved again; disabling leaves the latch as it is.
    /// </summary>
    public override void eventEnableToggle(bool isEnable)
    {
        if (isEnable)
        {
            questReset();
        }
    }

    #endregion

    #region Func

    public void questReset()
    {
        isSuccess = false;
    }

    /// <summary>
    /// This overrides the isEnable value that ClickEventer set just before it called eventCheck, so
    /// further clicks are ignored until the clicker is enabled again.
    /// </summary>
    public void questSuccess()
    {
        isSuccess = true;
        clickEventer.isEnable = false;
        successEvent?.Invoke();
    }

    /// <summary>
    /// Finishes the quest: it marks the asset, redraws the quest list so the entry updates, and
    /// hides this object.
    /// </summary>
    public void questEnd()
    {
        questInfo.isSuccess = true;
        SingletonComponent<QuestManager>.Instance.uiUpdate();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs inside ClickEventer.OnClickEvent, so selectItemInfo still returns the dragged item;
    /// InventoryManager clears the selection only after the click handler returns.
    /// </summary>
    public override void eventCheck()
    {
        // The quest is already solved, so keep the clicker off and skip every check.
        if (isSuccess)
        {
            clickEventer.isEnable = false;
            return;
        }

        // When no QuestInfo is assigned, a click does nothing here.
        if (questInfo != null)
        {
            switch (questInfo.questKind)
            {
                case QuestKind.None:
                    break;
                // Staged quest: stage 0 needs a Cocktail in hand, and stage 1 passes on any click.
                case QuestKind.ManWoman:
                    switch (questNum)
                    {
                        case 0:
                            // CheckItemKind returns false for a null item, so clicking with
                            // nothing selected never passes an item check.
                            if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.Cocktail))
                            {
                                questSuccess();
                            }
                            break;
                        case 1:
                            questSuccess();
                            break;
                        default:
                            break;
                    }
                    break;
                case QuestKind.ClownMakeup:
                    if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.Powder))
                    {
                        questSuccess();
                    }
                    break;
                // Hairpiece, Slap, Babary, Mbti_I, Prizon, Clover and HealthGirl pass on any
                // click.
                case QuestKind.Hairpiece:
                    questSuccess();
                    break;
                case QuestKind.Terrace:
                    switch (questNum)
                    {
                        case 0:
                            if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.Memo))
                            {
                                questSuccess();
                            }
                            break;
                        case 1:
                            questSuccess();
                            break;
                        default:
                            break;
                    }
                    break;
                case QuestKind.Slap:
                    questSuccess();
                    break;
                case QuestKind.Jackpot:
                    switch (questNum)
                    {
                        case 0:
                            if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.PoisonFood))
                            {
                                questSuccess();
                            }
                            break;
                        case 1:
                            questSuccess();
                            break;
                        default:
                            break;
                    }
                    break;
                case QuestKind.Puppycut:
                    if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.Clipper))
                    {
                        questSuccess();
                    }
                    break;
                case QuestKind.GlassSlipper:
                    if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.Drass))
                    {
                        questSuccess();
                    }
                    break;
                case QuestKind.StinkSlippe:
                    if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.GlassSlipper))
                    {
                        questSuccess();
                    }
                    break;
                case QuestKind.Babary:
                    questSuccess();
                    break;
                case QuestKind.Mbti_I:
                    questSuccess();
                    break;
                case QuestKind.Oldbody:
                    if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.Toy))
                    {
                        questSuccess();
                    }
                    break;
                case QuestKind.Mamamia:
                    if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.Candy))
                    {
                        questSuccess();
                    }
                    break;
                case QuestKind.Prizon:
                    questSuccess();
                    break;
                case QuestKind.Poison:
                    if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.SilverSpoon))
                    {
                        questSuccess();
                    }
                    break;
                case QuestKind.Clover:
                    questSuccess();
                    break;
                // Koopa tests the worn clothes instead of the held item, so it passes only while
                // changeCloths has set C_Glasses.
                case QuestKind.Koopa:
                    if (SingletonComponent<InventoryManager>.Instance.nowClothes == ItemKind.C_Glasses)
                    {
                        questSuccess();
                    }
                    break;
                case QuestKind.Princess:
                    switch (questNum)
                    {
                        case 0:
                            if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.Cocktail))
                            {
                                questSuccess();
                            }
                            break;
                        case 1:
                            questSuccess();
                            break;
                        default:
                            break;
                    }
                    break;
                case QuestKind.RamenDev:
                    if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.Ranmen))
                    {
                        questSuccess();
                    }
                    break;
                case QuestKind.HellCode:
                    if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.Dumbbell))
                    {
                        questSuccess();
                    }
                    break;
                case QuestKind.HealthGirl:
                    questSuccess();
                    break;
                case QuestKind.LifeStatue:
                    // Only stage 0 can pass; with any other questNum, LifeStatue stays unsolved.
                    if (questNum == 0 && ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.Dishcloth))
                    {
                        questSuccess();
                    }
                    break;
                case QuestKind.General:
                    if (ItemInfo.CheckItemKind(SingletonComponent<InventoryManager>.Instance.selectItemInfo, ItemKind.GeneralHead))
                    {
                        questSuccess();
                    }
                    break;
                // Kinds with no case here leave the quest unchanged.
                default:
                    break;
            }
        }
    }

    #endregion
}
