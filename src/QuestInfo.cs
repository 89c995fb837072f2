using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "New QuestInfo", menuName = "Solid/Data/QuestInfo")] // 메뉴 Data에 생성
public class QuestInfo : ScriptableObject
{
    public QuestKind questKind;
    public string QuestName; // 퀘스트 이름
    [TextArea(1, 3)]
    public string QuestContent; // 퀘스트 설명
    public Sprite questIcon; // 퀘스트 이미지
    public bool isSuccess;

    public string QuestTag
    {
        get
        {
            return QuestName;
        }
    }
}
