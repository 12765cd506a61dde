/*
 * Makes the assigned sprite half transparent while the player is inside this trigger and fully
 * opaque again on exit, changing only alpha.
 */
using UnityEngine;

public class FenceCollider : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Color tmp = spriteRenderer.color;
            tmp.a = 0.5f;
            spriteRenderer.color = tmp;

        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Color tmp = spriteRenderer.color;
            // Alpha goes back to 1 rather than to whatever value it had before entry.
            tmp.a = 1f;
            spriteRenderer.color = tmp;

        }
    }
}
