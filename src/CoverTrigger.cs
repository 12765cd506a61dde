/*
 * Sets a public flag while a collider tagged Player is inside this trigger and clears it when that
 * collider leaves.
 */
using UnityEngine;

public class CoverTrigger : MonoBehaviour
{
    public bool isInCover; // Флаг, указывающий, находится ли игрок в укрытии

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isInCover = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isInCover = false;
        }
    }
}
