/*
 * Holds the quest list and draws it through QuestUI_Parent. Awake first clears isSuccess on every
 * QuestInfo asset, because those shared assets are written when quests end.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestManager : SingletonComponent<QuestManager>
{
    public QuestUI_Slot uiQuestSlotPrefab;
    public QuestUI_Parent uiQuestParent;

    public List<QuestInfo> questList;

    public Color[] questBoardColor = new Color[2] { Color.white, Color.green };

    private void Awake()
    {
        for (int i = 0; i < questList.Count; i++)
        {
            questList[i].isSuccess = false;
        }
        uiUpdate();
    }
    public void uiUpdate()
    {
        uiQuestParent.uiUpdate(questList);
    }
}
