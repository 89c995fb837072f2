/*
 * Each physics step moves the camera the fraction smoothing of the way toward the target's x and
 * y, while it keeps its own z.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField]
    private Transform target;
    [SerializeField]
    private float smoothing;

    private void FixedUpdate()
    {
        if (transform.position != target.position)
        {
            Vector3 goPos = new Vector3(target.position.x, target.position.y, transform.position.z);
            transform.position = Vector3.Lerp(transform.position, goPos, smoothing);
        }
    }
}
