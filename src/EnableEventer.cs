/*
 * Invokes enableEvent each time this component becomes enabled.
 */
using UnityEngine;
using UnityEngine.Events;


public class EnableEventer : MonoBehaviour
{
    public UnityEvent enableEvent;

    private void OnEnable()
    {
        enableEvent?.Invoke();
    }
}
