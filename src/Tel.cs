/*
 * Moves any collider tagged Player that enters this trigger to the position of this object's first
 * child.
 */
using UnityEngine;

public class Tel : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            collision.transform.position = transform.GetChild(0).position;
        }
    }
}
