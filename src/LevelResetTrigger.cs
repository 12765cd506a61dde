/*
 * When the player enters the trigger, plays the fade-in animation and, after two seconds, reloads
 * the active scene by its build index, restarting the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LevelResetTrigger : MonoBehaviour
{
    public Animator anim;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            anim.SetTrigger("FadeIn");
            StartCoroutine(RestartLevelAfterDelay(2f)); 
        }
    }

    private IEnumerator RestartLevelAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
