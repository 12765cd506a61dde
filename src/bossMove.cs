/*
 * Animator state behaviour for the boss's walk. Each frame it turns the boss toward the player,
 * walks it horizontally toward the player's x and may pick an attack. Within 2.2 units it fires a
 * random upAttack or frontAttack trigger at most every 2 seconds. At 4 to 4.1 units it fires
 * rangeAttack and holds off for 5 seconds. Both attacks share nextAttackTime, so a range attack
 * also delays the melee ones.
 */
using UnityEngine;


public class bossMove : StateMachineBehaviour
{
    private float speed = 0.5f;
    private float attackRange = 2.2f;
    public float nextAttackTime = 0;
    public float nextRangeAttackTime = 0;

    private Transform playerTransform;
    private Rigidbody2D rb;
    private bossLookAtPlayer lookAtPlayer;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        rb = animator.GetComponent<Rigidbody2D>();
        lookAtPlayer = animator.GetComponent<bossLookAtPlayer>();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        lookAtPlayer.LookAtPlayer();
        // Keeps the boss's own y, so it walks only along x.
        Vector2 target = new Vector2(playerTransform.position.x, rb.position.y);
        // Scaled by the frame's time, so the boss walks 0.5 units a second.
        Vector2 newPos = Vector2.MoveTowards(rb.position, target, speed * Time.deltaTime);
        rb.MovePosition(newPos);
        // Distance includes any height difference, although the boss moves only horizontally.
        float distanceToPlayer = Vector2.Distance(playerTransform.position, rb.position);
        if (distanceToPlayer <= attackRange)
        {
            if (Time.time >= nextAttackTime)
            {
                // Integer Random.Range excludes the upper bound, so 0 and 1 are equally likely.
                int random = Random.Range(0, 2);
                if (random == 1)
                {
                    animator.SetTrigger("upAttack");
                }
                else if (random == 0)
                {
                    animator.SetTrigger("frontAttack");
                }
                nextAttackTime = Time.time + 2f;
            }
        }
        else if (distanceToPlayer >= 4f && distanceToPlayer <= 4.1f)
        {

            if (Time.time >= nextAttackTime)
            {

                animator.SetTrigger("rangeAttack");
                nextAttackTime = Time.time + 5f;
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clears melee triggers that were set but not consumed, so they cannot fire after the boss
        // leaves this state.
        animator.ResetTrigger("frontAttack");
        animator.ResetTrigger("upAttack");
    }
}
