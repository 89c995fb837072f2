/*
 * Holds the tooltip's texts and pivot; Rect requires the object to carry a RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;

public class TooltipPopup : MonoBehaviour
{
    public Text nameText;
    public Text contentText;
    public RectTransform pivotTran;

    public RectTransform Rect
    {
        get
        {
            return (RectTransform)transform;
        }
    }
}
