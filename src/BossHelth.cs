/*
 * Tracks the boss's health. Each hit subtracts its damage and plays a block animation while health
 * stays above zero. Once health reaches zero or below, it marks the animator as dead and plays the
 * death cutscene, at most once.
 */
using UnityEngine;
using UnityEngine.Playables;

public class BossHelth : MonoBehaviour
{
    public PlayableDirector bossDeathCutScene; 
    public GameObject boss;
    public Animator anim;
    public float bossHelth = 500;
    private bool canDie;
    private void Start()
    {
        // Die sets it false, so the cutscene cannot replay.
        canDie = true;
    }
    public void TakeDamage(int damage)
    {
        bossHelth -= damage;
        Debug.Log("BOSS TAKE" + bossHelth.ToString());
        // Example: at 50 health a 60-point hit leaves -10, so the death branch runs instead of
        // Block; later hits only lower health further.
        if (bossHelth <= 0)
        {
            if (canDie == true)
            {
                Die();
            }
        }
        else
        {
            Block();
        }
    }

    public void Die()
    {
        anim.SetBool("AlreadyDead", true);
        bossDeathCutScene.Play();
        canDie = false;
    }

    public void Block()
    {

        anim.SetTrigger("Block");
    }
    public void ResetHelth()
    {
        bossHelth = 300;
    }

}
