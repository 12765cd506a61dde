/*
 * On player contact, moves the target object to the destination point and disables the assigned
 * collider; when that collider is this trigger, it cannot fire again.
 */
using UnityEngine;

public class EnemyCom : MonoBehaviour
{
    public Transform targetObject;
    public Transform destinationPoint;
    public Collider2D triggerCollider;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            targetObject.position = destinationPoint.position;
            triggerCollider.enabled = false;
        }
    }
}
