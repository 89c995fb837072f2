/*
 * Base class for click checks; ClickEventer sets clickEventer in its Awake.
 */
using UnityEngine;

public abstract class Event_Base : MonoBehaviour
{
    public ClickEventer clickEventer;

    public abstract void eventCheck();
    public virtual void eventEnableToggle(bool isEnable)
    {

    }
}
