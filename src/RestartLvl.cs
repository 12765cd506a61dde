/*
 * Handles player death. Before any checkpoint it reloads the current scene after 3 seconds;
 * afterwards it runs a checkpoint restart. The checkpoint restart fades to black, resets boss and
 * player health, triggers the player's reset animation, restores saved positions and fades back
 * in. It then returns control to MainRun, taking about 6 seconds in all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLvl : MonoBehaviour
{
    public bool checkpointsTrue;
    public BossHelth bossHelth;
    public attackManager playerHelth;
    public ObjectPositionSaver resetPos;
    public Animator playerAnim;
    public Animator FadeAnim;
    public MainRun mainRun;
    public Animator bossAnim;
    public bossAttack bossWait;
   private void Start()
   {
    // Starts true, meaning "no checkpoint reached yet"; CheckPointReached flips it once positions
    // are saved.
    checkpointsTrue = true;
    // Whatever bossAttack the scene search finds replaces any value set in the inspector.
    bossWait = FindObjectOfType<bossAttack>();
   }
    public void Restart()
    {
        if (checkpointsTrue)
        {
            StartCoroutine(RestartLevelAfterDelay(3f));  // Задержка 3 секунды
        }else
        {
            StartCoroutine(RestartPointAfterDelay(1f));
        }
    }

    IEnumerator RestartLevelAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay); // Ждём 3 секунды
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

        IEnumerator RestartPointAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        FadeAnim.SetBool("Black", true);
        // Health is reset while the screen is black and before any positions are restored.
        bossHelth.ResetHelth();
        playerHelth.ResetPlayerHelth();
        yield return new WaitForSeconds(2f);
        playerAnim.SetTrigger("Reset");
        resetPos.RestorePositions();
        yield return new WaitForSeconds(2f);
        FadeAnim.SetBool("Black", false);
        yield return new WaitForSeconds(1f);
        mainRun.ResetMove();
    }

    public void CheckPointReached()
    {
        checkpointsTrue = false;
    }

}
