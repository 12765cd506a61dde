/*
 * Drives a melee enemy that chases and attacks the player once the player enters its trigger.
 * While chasing, Update moves the enemy toward the target and calls Attack on a timer. Attack
 * looks for players in a circle around the attack point, opens the player's parry window and
 * starts a coroutine. After half a second that coroutine deals 0 or 100 damage through the main
 * object's attackManager, depending on whether SuccsesParry was called in between. canAttack gates
 * both movement and attacks, and StopFollow and CanFollow let other code pause and resume the
 * chase.
 */
using UnityEngine;

public class EnemyChaseStealth : MonoBehaviour
{

    public Transform player;
    public Collider2D look;
    public float speed = 2f;
    private bool isChasing;
    private Animator anim;
    public Transform target;
    public GameObject enemy;
    public enemyFight enemyD;
    public float range = 3f;
    public Transform attackPoint;
    public LayerMask playerLayer;
    public GameObject main;

    public float attackRate = 2f;
    private float nextAttackTime = 0f;
    public Rigidbody2D rb;
    public float fixedX;
    /// <summary>
    /// Only StopAndResumeMovement sets this true, so it must start true, for example from the
    /// Inspector, or the enemy never moves or attacks.
    /// </summary>
    public bool canAttack;
    public bool succsesParry;
    public bool IsVis;
    public bool isFacingRight = true;
    public bool isFlipped;

    void Awake()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
        // Found by the Player tag at start; if no object carries the tag, GetComponent is called
        // on null and throws.
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    void OnTriggerEnter2D(Collider2D look)
    {
        if (look.CompareTag("Player"))
        {
            isChasing = true;
            anim.SetBool("isRunning", true);
        }
    }

    void OnTriggerExit2D(Collider2D look)
    {
        if (look.CompareTag("Player"))
        {
            isChasing = false;
            anim.SetBool("isRunning", false);
        }
    }

    void Update()
    {
        if (isChasing)
        {
            if (canAttack)
            {


                // Moves the enemy object but measures from this component's transform, so the step
                // aims correctly only when this script sits on that same object.
                enemy.transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
                if (Time.time >= nextAttackTime)
                {
                    Attack();

                    // With attackRate 2 the wait is 2 / 2 = 1 second between attacks; a higher
                    // rate shortens it.
                    nextAttackTime = Time.time + 2f / attackRate;
                }
            }
            // Facing updates while chasing even when canAttack has paused movement during a blow.
            isLookAtPlayer();
        }
        if (canAttack)
        {
            Debug.Log("canAttack");
        }
        Debug.Log("IsVis: " + IsVis.ToString());
    }

    public void isLookAtPlayer()
    {
        Vector3 flipped = transform.localScale;
        flipped.z *= -1f;
        // Turns only when the player is on the side the enemy isn't facing; isFlipped true means
        // it faces toward larger x. Each turn rotates 180 degrees about Y and negates scale z, and
        // it reads the player field rather than target, so both must be assigned.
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
        Collider2D[] hitPlayers = Physics2D.OverlapCircleAll(attackPoint.position, range, playerLayer);
        // For the first hit collider, the player's parry window opens before the damage resolves.
        foreach (Collider2D player in hitPlayers)
        {
            canAttack = false;
            // The collider that was hit must carry an attackManager, while the damage itself later
            // goes to the main object's attackManager.
            player.GetComponent<attackManager>().StartParryWindow();
            StartCoroutine(StopAndResumeMovement());
            break;
        }
    }

    private System.Collections.IEnumerator StopAndResumeMovement()
    {
        canAttack = false;
        anim.SetTrigger("TriggerAttack");

        // SuccsesParry must be called within this half second to turn the blow into 0 damage.
        yield return new WaitForSeconds(0.5f);
        if (succsesParry)
        {
            Debug.Log("Parry!!");
            main.GetComponent<attackManager>().TakeDamageEnemy(0);
        }
        else
        {
            Debug.Log("hit!!");
            main.GetComponent<attackManager>().TakeDamageEnemy(100);
        }
        canAttack = true;
        // Cleared so that a parry counts only for the attack it answered.
        succsesParry = false;
    }
    public void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(attackPoint.position, range);
    }

    public void SuccsesParry() { succsesParry = true; }
    public void StopFollow()
    {
        isChasing = false;
    }
    public void CanFollow()
    {
        isChasing = true;
    }
}
