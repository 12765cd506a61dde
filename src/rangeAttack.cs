using UnityEngine;

/// <summary>
/// Animator state behaviour that stops the Rigidbody2D when the state is left.
/// </summary>
public class rangeAttack : StateMachineBehaviour
{

    public Rigidbody2D rb;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        rb = animator.GetComponent<Rigidbody2D>();
    }
    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // rb is set on enter, so exit relies on enter having run for the same animator.
        rb.velocity = Vector2.zero;
    }
}
