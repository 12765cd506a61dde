/*
 * Switches the player's Rigidbody2D constraints. One method locks vertical position and rotation,
 * and the other unlocks vertical position while keeping rotation locked. Each assignment replaces
 * all earlier constraints, and nothing happens if the player has no Rigidbody2D.
 */
using UnityEngine;

public class EndScene : MonoBehaviour
{
    public GameObject player;
    public void FreezePositionY()
    {
        Rigidbody2D rb = player.GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            rb.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        }
    }
    public void UnfreezePositionY()
    {
        Rigidbody2D rb = player.GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
    }
}
