/*
 * Shows one quest on the quest board. setQuest fills in the icon, the name and the board colour,
 * taking questBoardColor[1] for a finished quest and [0] otherwise. Pointer enter and exit show
 * and hide the GameManager's tooltip under the quest's tag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class QuestUI_Slot : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public QuestInfo questInfo;
    public Image board; // 퀘스트 판 (진행중, 성공 색)
    public Image icon;
    public Text nameText;

    public void setQuest(QuestInfo questInfo)
    {
        this.questInfo = questInfo;
        // A null quest is stored but leaves the previous icon, name and colour on screen.
        if (questInfo != null)
        {
            icon.sprite = questInfo.questIcon;
            nameText.text = questInfo.QuestName;
            board.color = SingletonComponent<QuestManager>.Instance.questBoardColor[questInfo.isSuccess ? 1 : 0];
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (questInfo != null)
        {
            SingletonComponent<GameManager>.Instance.toolTipOn(questInfo.QuestTag, transform.position, Vector2.zero, questInfo.QuestContent, questInfo.QuestName);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (questInfo != null)
        {
            SingletonComponent<GameManager>.Instance.toolTipOff(questInfo.QuestTag);
        }
    }
}
