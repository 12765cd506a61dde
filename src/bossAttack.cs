/*
 * Carries out the boss's attacks. Attack checks a circle around the attack point and, for a player
 * inside, stops the boss and after 0.1 seconds deals 0 damage if succsesParry is set, also hiding
 * bossForrest, or 100 otherwise. RangeAttack dashes the boss the way it faces and arms rangeAt.
 * While armed, FixedUpdate checks a wider circle each physics step and calls Attack on the first
 * Player-tagged hit. RangeAttack, Stan, BossWait, OpenParryWindow and Parry are not called within
 * this class.
 */
using UnityEngine;

public class bossAttack : MonoBehaviour
{
    public LayerMask playerLayer;
    public float range = 10f;
    public float attackRate = 2f;
    public float forceAmount = 5f;
    public float speed = 10f;
    public float longRange = 4f;
    public Transform boss;
    public GameObject main;
    public bool canAttack;
    /// <summary>
    /// Set true only from outside; cleared after each resolved hit.
    /// </summary>
    public bool succsesParry;
    public GameObject bossForrest;
    public Transform attackPoint;
    public Transform rangeAttackPoint;
    public Rigidbody2D bossRb;
    public bossLookAtPlayer isLooked;
    public float nextAttackTime;
    public Transform player;
    public Animator anim;
    private bool rangeAt;
    public SpriteRenderer spriteRenderer;

    private void Start()
    {
        rangeAt = false;
    }

    private void FixedUpdate()
    {
        // The wide-circle check runs only while a dash is armed.
        if (rangeAt == true)
        {
            Collider2D[] longHit = Physics2D.OverlapCircleAll(rangeAttackPoint.position, longRange, playerLayer);
            Debug.Log($"Found {longHit.Length} players in range");
            // A player with several colliders on the layer matches more than once; the first hit
            // ends the loop.
            foreach (Collider2D player in longHit)
            {
                if (player.CompareTag("Player"))
                {
                    Debug.Log("Hit player: " + player.name);
                    Attack();
                    Debug.Log("!!!!rangeAt = " + rangeAt.ToString());
                    // Disarmed at once, so one dash delivers at most one hit.
                    rangeAt = false;
                    StartCoroutine(WaitTimeRangeAttack());
                    break;
                }

            }
            // The dash is over once the boss has stopped, so a dash that missed hits no one later.
            if (bossRb.velocity.x == 0) rangeAt = false;
        }
        Debug.Log("rangeAt = " + rangeAt.ToString());
    }

    private System.Collections.IEnumerator WaitTimeRangeAttack()
    {
        yield return new WaitForSeconds(4f);
    }
    public void Attack()
    {
        // One damage coroutine starts for the first matching collider, so a player with two
        // colliders on the layer is hit once.
        Collider2D[] hitPlayers = Physics2D.OverlapCircleAll(attackPoint.position, range, playerLayer);
        foreach (Collider2D player in hitPlayers)
        {
            StartCoroutine(StopAndResumeMovement());
            break;
        }
    }

    public void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(attackPoint.position, range);
        Gizmos.DrawWireSphere(rangeAttackPoint.position, longRange);
    }

    private System.Collections.IEnumerator StopAndResumeMovement()
    {


        // Stops the boss, ending any dash, before the damage resolves.
        bossRb.velocity = Vector2.zero;
        canAttack = false;
        yield return new WaitForSeconds(0.1f);
        // Checked after 0.1 seconds, so succsesParry must be set within that time to turn the hit
        // into 0 damage.
        if (succsesParry)
        {
            Debug.Log("Parry!!");
            main.GetComponent<attackManager>().TakeDamageEnemy(0);
            bossForrest.SetActive(false);
        }
        else
        {
            Debug.Log("hit!!");
            main.GetComponent<attackManager>().TakeDamageEnemy(100);
        }
        canAttack = true;
        // Cleared so that a parry counts only for the hit it answered.
        succsesParry = false;
    }

    public void OpenParryWindow()
    {
        // Opens the parry window on the main object's attackManager; the hit itself resolves in
        // StopAndResumeMovement.
        main.GetComponent<attackManager>().StartParryWindow();
    }
    public void Parry()
    {
        bossForrest.SetActive(false);
    }

    public void RangeAttack()
    {
        // isFlipped true, meaning facing larger x, gives +1, so the 17-unit impulse pushes the
        // boss the way it faces; facing left, it is (-17, 0).
        float direction = isLooked.isFlipped ? 1 : -1;
        bossRb.AddForce(new Vector2(17 * direction, 0), ForceMode2D.Impulse);
        rangeAt = true;
    }

    public void Stan()
    {
        Debug.Log("stan!!!!!!!!!!!!!");
        anim.SetTrigger("Stan");
        // Opposite sign to RangeAttack: a 3-unit impulse away from the facing direction, for
        // example (-3, 0) when isFlipped is true.
        float direction = isLooked.isFlipped ? -1 : 1;
        bossRb.AddForce(new Vector2(3 * direction, 0), ForceMode2D.Impulse);
    }

    public void BossWait()
    {
        Debug.Log("BOSSWAIT");
        // The wait flag stays true until WaitSome clears it six seconds later.
        anim.SetBool("wait", true);
        StartCoroutine(WaitSome(1f));
    }
    private System.Collections.IEnumerator WaitSome(float delay)
    {
        yield return new WaitForSeconds(6f);
        anim.SetBool("wait", false);
    }
}
