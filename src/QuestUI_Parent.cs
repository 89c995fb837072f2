/*
 * Uses the same pooling as the inventory popup, but for quests. Slots are created from the
 * QuestManager prefab as needed and rebound on every update, and surplus slots get a null quest
 * and are hidden. The pool is private and never shrinks.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestUI_Parent : MonoBehaviour
{
    private List<QuestUI_Slot> uiSlotList = new List<QuestUI_Slot>();
    public void uiUpdate(List<QuestInfo> questList) // 퀘스트 ui 갱신
    {
        for (int i = 0; i < questList.Count; i++)
        {
            if (uiSlotList.Count <= i)
            {
                uiSlotList.Add(Instantiate(SingletonComponent<QuestManager>.Instance.uiQuestSlotPrefab, transform)); // 슬롯갯수가 uislot갯수 보다 클 경우 
            }
            uiSlotList[i].setQuest(questList[i]);
            uiSlotList[i].gameObject.SetActive(true);
        }

        for (int i = questList.Count; i < uiSlotList.Count; i++)
        {
            uiSlotList[i].setQuest(null);
            uiSlotList[i].gameObject.SetActive(false);
        }
    }
}
