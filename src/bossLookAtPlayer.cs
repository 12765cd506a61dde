/*
 * Turns the boss to face the player. LookAtPlayer rotates it 180 degrees about Y only when the
 * player is on the side it isn't facing, with isFlipped true meaning it faces larger x; bossAttack
 * reads that flag for dash and knockback directions. CutSceneFlip rotates without updating
 * isFlipped.
 */
using UnityEngine;

public class bossLookAtPlayer : MonoBehaviour
{
    public Transform player;
    public bool isFlipped;
    public void LookAtPlayer()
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
    public void CutSceneFlip()
    {
        transform.Rotate(0f, 180f, 0f);
    }
}
