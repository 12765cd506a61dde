/*
 * Drives a melee enemy that chases the player while the player is inside its trigger and IsVis is
 * true. It turns to face the player and attacks on a cooldown. An attack opens the player's parry
 * window through attackManager, and the damage is applied later in AnimAttack. Movement and
 * attacks both wait on canAttack. Attack clears it, and AnimAttack or enemyFight's stun coroutine
 * sets it again.
 */
using UnityEngine;
using System.Collections;

public class EnemyChase : MonoBehaviour
{
    public float speed = 2f;
    public Transform player;
    public Collider2D look;
    public float range = 3f;
    public float attackRate = 2f;
    public bool isFlipped = false;

    private bool isChasing = false;
    private Animator anim;
    public Transform target;
    public GameObject enemy;
    public enemyFight enemyD;
    public Transform attackPoint;
    public LayerMask playerLayer;
    public GameObject main;
    public Rigidbody2D rb;

    private float nextAttackTime;

    public float fixedX;
    public bool canAttack;

    public bool IsVis = true;
    public bool alreadySee = true;
    public bool isFacingRight = true;
    public bool succsesParry = false;

    void Awake()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }

    private void Start(){
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    void OnTriggerEnter2D(Collider2D look)
    {
        if (look.CompareTag("Player"))
        {
            isChasing = true;
        }
    }

    /// <summary>
    /// Leaving the trigger also turns off the run animation, because Update only ever sets it to
    /// true.
    /// </summary>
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
        if (isChasing && IsVis)
        {   
            isLookAtPlayer();
            anim.SetBool("isRunning", true);
            
            if (canAttack){
                // The enemy moves only while canAttack holds, so it stands still between a strike
                // and its AnimAttack.
                enemy.transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
                if(Time.time >= nextAttackTime ){
                    Attack();
                    // The cooldown is 2 / attackRate seconds, so an attackRate of 2 gives a next
                    // attack at least 1 second later. The cooldown restarts even when Attack finds
                    // nobody in range.
                    nextAttackTime = Time.time + 2.0f / attackRate;
                }
            }
        }

        if (canAttack){
            Debug.Log("canAttack");
        }
        
        if (!IsVis)
        {
            anim.SetBool("isRunning", false);
        }

        Debug.Log(alreadySee);
    }
    /// <summary>
    /// Turns only when the player is on the side opposite to isFlipped, so repeated calls do
    /// nothing until the player crosses over. isFlipped becomes true when the player was to the
    /// right.
    /// </summary>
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

        // For each player collider in range, this stops movement, opens that player's parry window
        // and starts the attack animation 0.1 s later.
        foreach (Collider2D player in hitPlayer)
        {   
            canAttack = false;
            player.GetComponent<attackManager>().StartParryWindow();
            StartCoroutine(StopAndResumeMovement());
            
        }
    }
    IEnumerator StopAndResumeMovement(){

        yield return new WaitForSeconds(0.1f);
        canAttack = false;
        anim.SetTrigger("TriggerAttack");

    }

    public void OnDrawGizmosSelected()
    {   
        Gizmos.DrawWireSphere(attackPoint.position, range);
    }

    public void SuccsesParry() {
        succsesParry = true;
    }
    public void StopFollow()
    {
        isChasing = false;
    }

    public void CanFollow()
    {
        isChasing = true;
    }

    public void TrySetVisibility(bool hide)
    {
        // IsVis can change only while alreadySee is true. Once alreadySee is false, IsVis stays as
        // it is.
        if (!alreadySee) // Если враг уже видел игрока, ничего не меняем
        {
            Debug.Log("Враг уже видел игрока, IsVis не меняется.");
            return;
        }

        IsVis = !hide;
        Debug.Log($"IsVis изменён: {IsVis}");
    }

    /// <summary>
    /// Damage to main's attackManager is 0 after a parry and 100 otherwise. An unparried hit at the
    /// default 100 health therefore kills. Afterwards the parry flag is cleared and the enemy may
    /// move and attack again.
    /// </summary>
    public void AnimAttack()
    {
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
        succsesParry = false;
    }
    
}
