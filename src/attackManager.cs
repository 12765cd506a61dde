/*
 * Handles the player's combat and health. Once the cooldown has passed, a left click runs a front
 * attack when a horizontal key is held and a standing attack otherwise. Both deal 50 to every
 * enemy and boss collider in their circle and shake the camera. Enemies call StartParryWindow when
 * they strike, and pressing E while the window is open counters. Reaching zero health in
 * TakeDamageEnemy runs Die, which calls the boss, MainRun and RestartLvl in turn.
 */
using System.Collections;
using UnityEngine;

public class attackManager : MonoBehaviour
{
    public Rigidbody2D playerRb;
    public Transform attackPoint;
    public float range;
    public float frontRange;
    public LayerMask enemyLayer;
    public LayerMask bossLayer;
    public Animator anim;
    private float nextAttackTime;
    public GameObject player;
    public float currHealth;
    public bool enemyRunning = false;
    public MainRun mainRun;
    public float jumpForce = 10f;
    public Rigidbody2D rb;
    public float attackRate = 2f;
    public float playerHealth = 100f;
    public float force = 10f;
    public bool isParryWindowOpen = false;
    public float parryWindowDuration = 0.7f;
    public EnemyChase enemyChase;
    public bossAttack boss;
    public BossHelth bossHelth;
    public Transform frontAttackPoint;
    public RestartLvl restartLvl;
    private float attackTime;

    void Awake()
    {
        currHealth = playerHealth;
    }

    void Update()
    {   
        Debug.Log("playerHelth " + currHealth);

        if (Time.time >= nextAttackTime)
        {   
            if(Input.GetMouseButtonDown(0) )
            {   
                // The 0.1 threshold is checked on the smoothed axis, so the front attack may still
                // fire just after the key is released.
                if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0.1f)
                {
                    FrontAttack();
                    attackTime = 2f;
                }
                else
                {
                    Attack();
                    attackTime = 1.5f;
                }

                // The cooldown is attackTime / attackRate. With attackRate 2, the front attack
                // waits 1 second and the standing attack 0.75 seconds.
                nextAttackTime = Time.time + attackTime / attackRate;


            }
        }

        // E is only checked while the window is open, so pressing it at any other time does
        // nothing. Each further press within the same window counters again.
        if (isParryWindowOpen && Input.GetKeyDown(KeyCode.E))
        {
            CounterAttack();
            anim.SetTrigger("Stan");
        }

        
    }

    public void StartParryWindow()
    {
        StartCoroutine(OpenParryWindow());
    }

    /// <summary>
    /// Each call starts its own coroutine. When two overlap, the first to finish closes the window
    /// while the second is still running.
    /// </summary>
    IEnumerator OpenParryWindow()
    {
        isParryWindowOpen = true;
        yield return new WaitForSeconds(parryWindowDuration);
        isParryWindowOpen = false;
    }

    public void Attack()
    {
        anim.SetTrigger("attack_trigger");
        Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(attackPoint.position, range, enemyLayer);

        // Each collider in range is handled separately, so an enemy with several colliders inside
        // the circle takes 50 once per collider.
        foreach (Collider2D enemy in hitEnemies)
        {
            enemyFight enemyScript = enemy.GetComponent<enemyFight>();

            if (enemyScript != null)
            {
                enemyScript.TakeDamage(50);
                CameraShake.Instance.ShakeCamara(5f, 0.1f);

            }
        }

        Collider2D[] hitBoss = Physics2D.OverlapCircleAll(attackPoint.position, range, bossLayer);

        foreach (Collider2D boss in hitBoss)
        {
            BossHelth bossScript = boss.GetComponent<BossHelth>();
            
            if(bossScript != null){

                bossScript.TakeDamage(50);
                CameraShake.Instance.ShakeCamara(5f, 0.1f);

            }
        }
    }
public void FrontAttack()
{
    anim.SetTrigger("frontAttack_trigger");
    Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(frontAttackPoint.position, frontRange, enemyLayer);

    foreach (Collider2D enemy in hitEnemies)
    {
        enemyFight enemyScript = enemy.GetComponent<enemyFight>();

        if (enemyScript != null)
        {
            enemyScript.TakeDamage(50);
            CameraShake.Instance.ShakeCamara(5f, 0.1f);
        }
    }

    Collider2D[] hitBoss = Physics2D.OverlapCircleAll(frontAttackPoint.position, frontRange, bossLayer);

    foreach (Collider2D boss in hitBoss)
    {
        BossHelth bossScript = boss.GetComponent<BossHelth>();

        if (bossScript != null)
        {
            bossScript.TakeDamage(50);
            CameraShake.Instance.ShakeCamara(5f, 0.1f);
        }
    }
}

    public void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(attackPoint.position, range);
        Gizmos.DrawWireSphere(frontAttackPoint.position, frontRange);
    }

    public void TakeDamageEnemy(int damage)
    {
        currHealth -= damage;

        // Death needs health at or below zero; for example, 100 minus an unparried hit of 100
        // leaves 0, which kills. The knockback is a 1-unit impulse against the direction MainRun
        // faces.
        if (currHealth <= 0)
        {   
            float knockDirection = mainRun.isFacingRight ? -1f : 1f;
            rb.AddForce(Vector2.right * knockDirection * 1f, ForceMode2D.Impulse);
            anim.SetTrigger("Death");    
            Die();
        }
    }
    /// <summary>
    /// Runs in order: boss.BossWait, then freezing MainRun input, then the restart. All three
    /// references must be set.
    /// </summary>
    public void Die()
    {   
        boss.BossWait();
        mainRun.isDead();
        restartLvl.Restart();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {

        GameObject obj = other.gameObject;

        if (obj.tag == "PlayerIn")
        {
            Debug.Log("PlayerIn entered");
        }
    }

    public void CounterAttack()
    {
        // The parry is recorded on the single linked EnemyChase, whichever enemy actually struck,
        // so that enemy's next AnimAttack deals 0.
        enemyChase.SuccsesParry();
        Debug.Log("Парирование успешно!");

        Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(attackPoint.position, range, enemyLayer);
        foreach (Collider2D enemy in hitEnemies)
        {
            enemyFight enemyScript = enemy.GetComponent<enemyFight>();
            if (enemyScript != null)
            {
                enemyScript.Stan();
            }
        }

        Collider2D[] hitBoss = Physics2D.OverlapCircleAll(attackPoint.position, range, bossLayer);
        foreach (Collider2D boss in hitBoss)
        {
            bossAttack bossScript = boss.GetComponent<bossAttack>();

            if (bossScript != null)
            {
                bossScript.Stan();
            }
        }
    }

    public void ResetPlayerHelth()
    {
        currHealth = 100;
    }

    public void CurrentHelthPlus()
    {
        currHealth += 100;
    }

    public void BsWait()
    {
        boss.BossWait();
    }
}
