/*
 * Turns a boss to face the player and checks its attack circle. isLookAtPlayer rotates 180 degrees
 * about Y and inverts the scale's z only when the player is on the side opposite to isFlipped.
 * Repeated calls therefore do nothing until the player crosses over. Attack only logs once per
 * player collider within range of attackPoint.
 */
using UnityEngine;

public class bossRotation : MonoBehaviour
{
    public Transform player;

    public bool isFlipped = false;
    public Transform attackPoint;

    public float range = 3f;

    private bossRotation boss;

    public LayerMask playerLayer;
    public void isLookAtPlayer()
    {
        Vector3 flipped = transform.localScale;
        flipped.z *= -1f;

        if (transform.position.x > player.position.x && isFlipped)
        {
            transform.localScale = flipped;
            transform.Rotate(0f, 180f, 0f);
            isFlipped = false;
        }
        else if (transform.position.x < player.position.x && !isFlipped)
        {
            transform.localScale = flipped;
            transform.Rotate(0f, 180f, 0f);
            isFlipped = true;
        }
    }

    public void Attack()
    {   
        
        Collider2D[] hitPlayer = Physics2D.OverlapCircleAll(attackPoint.position, range, playerLayer);

        foreach (Collider2D player in hitPlayer)
        {
            Debug.Log("hit!!");

        }
    }
    public void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(attackPoint.position, range);
    }
}
