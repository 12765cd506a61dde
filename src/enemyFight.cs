/*
 * Holds a regular enemy's health and reactions. TakeDamage subtracts until health reaches zero,
 * then Die plays the death animation and, 0.1 s later, switches off the components of the enemy
 * and its direct children. Stan, called from a parry, plays a stun, knocks the enemy back and
 * blocks its EnemyChase movement and attacks for 2 seconds. Both are ignored once the enemy is
 * dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyFight : MonoBehaviour
{
    public LayerMask layer;
    public int currHealth;
    private Transform player;
    public int health = 50;
    public float attDamage = 30f;
    public float speed = 4f;
    public Animator anim;
    public Rigidbody2D enemyRb;
    public EnemyChase isLookAtPlayer;
    private bool isDead = false;
    void Awake()
    {   
        // With the default health of 50, one 50-damage player hit kills.
        currHealth = health;
    }
    public void TakeDamage(int damage)
    {
        // A dead enemy takes no more hits.
        if (isDead) return;

        currHealth -= damage;

        if (currHealth <= 0)
        {
            Die();
        }
    }

    public void Die()
    {   
        isDead = true;
        anim.SetTrigger("isDead");
        StartCoroutine(DisableComponentsAfterAnimation());
        
    }

    public void Stan() {

        if (isDead) return;

        anim.SetTrigger("Stan");
        // The knockback direction follows EnemyChase.isFlipped. When it is set, meaning the player
        // was to the right, an impulse of 3 pushes the enemy left.
        float knockDirection = isLookAtPlayer.isFlipped ? -1f : 1f;
        enemyRb.velocity = Vector2.zero;
        enemyRb.AddForce(new Vector2(3f * knockDirection, 0f), ForceMode2D.Impulse);

        StartCoroutine(StanCoroutine());
        
    }


    IEnumerator StanCoroutine()
    {
        isLookAtPlayer.canAttack = false;

        yield return new WaitForSeconds(2f);

        isLookAtPlayer.canAttack = true;
        Debug.Log("Враг снова может двигаться");
    }

IEnumerator DisableComponentsAfterAnimation()
{
    yield return new WaitForSeconds(0.1f);

    foreach (Component comp in GetComponents<Component>())
    {
        // Transform, SpriteRenderer and Animator stay on, so the body stays drawn with its
        // animation. Scripts and colliders are disabled, and rigidbodies stop being simulated.
        if (!(comp is Transform) && !(comp is SpriteRenderer) && !(comp is Animator))
        {
            if (comp is Behaviour) ((Behaviour)comp).enabled = false;
            else if (comp is Collider2D) ((Collider2D)comp).enabled = false;
            else if (comp is Rigidbody2D) ((Rigidbody2D)comp).simulated = false;
        }
    }

    foreach (Transform child in transform)
    {
        foreach (Component comp in child.GetComponents<Component>())
        {
            if (!(comp is Transform) && !(comp is SpriteRenderer) && !(comp is Animator))
            {
                if (comp is Behaviour) ((Behaviour)comp).enabled = false;
                else if (comp is Collider2D) ((Collider2D)comp).enabled = false;
                else if (comp is Rigidbody2D) ((Rigidbody2D)comp).simulated = false;
            }
        }
    }

}
}
