/*
 * Scene singleton that shows and hides one shared tooltip. Each show records its caller's tag. A
 * hide takes effect only for the same tag or for a null or empty tag, so a late hide from an
 * earlier source cannot close a newer tooltip. Awake hides the tooltip at start.
 */
using UnityEngine;

public class GameManager : SingletonComponent<GameManager>
{
    public string toolTipTag;
    public TooltipPopup tooltipPopup;
    private void Awake()
    {
        toolTipOff(null);
    }

    #region GameFunc
    public void toolTipOn(string nowToolTipTag, Vector3 pos, Vector2 pivot, string content, string name = null)
    {
        toolTipTag = nowToolTipTag;
        tooltipPopup.nameText.text = name;
        tooltipPopup.nameText.gameObject.SetActive(!string.IsNullOrEmpty(name));
        tooltipPopup.contentText.text = content;
        tooltipPopup.Rect.position = pos;
        tooltipPopup.pivotTran.pivot = pivot;
        tooltipPopup.pivotTran.anchoredPosition = Vector2.zero;
        tooltipPopup.gameObject.SetActive(true);
    }

    public void toolTipOff(string nowToolTipTag)
    {
        if (string.IsNullOrEmpty(nowToolTipTag) || toolTipTag == nowToolTipTag)
        {
            toolTipTag = null;
            tooltipPopup.gameObject.SetActive(false);
        }
    }
    #endregion
}
