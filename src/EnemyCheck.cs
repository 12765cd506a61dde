/*
 * Tracks whether a collider tagged Player is inside this object's trigger. Entering sets isChasing
 * and leaving clears it.
 */
using UnityEngine;

public class EnemyCheck : MonoBehaviour
{
    public bool isChasing = false;

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isChasing = true;
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isChasing = false;
        }
    }
}
