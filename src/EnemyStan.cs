/*
 * Animator state behaviour that calls StopFollow on the object's EnemyChase every frame while the
 * state runs. On exit it zeroes the Rigidbody2D velocity before calling CanFollow, so the chase
 * resumes from a standstill.
 */
using UnityEngine;

public class EnemyStan : StateMachineBehaviour
{
    public EnemyChase enemyFollow;
    public Rigidbody2D EnemyRb;


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        enemyFollow = animator.GetComponent<EnemyChase>();
        EnemyRb = animator.GetComponent<Rigidbody2D>();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        enemyFollow.StopFollow();
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        EnemyRb.velocity = Vector2.zero;
        enemyFollow.CanFollow();
    }
}
