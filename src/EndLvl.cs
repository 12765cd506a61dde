/*
 * When the player enters the trigger, plays the level-end animation and, two seconds later, calls
 * the level manager's NextLevel.
 */
using UnityEngine;

public class EndLvl : MonoBehaviour
{
    public Animator anim;
    public LevelManager lvlManager;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            anim.SetTrigger("EndLvl");
            StartCoroutine(WaitAnim());
        }
    }

    private System.Collections.IEnumerator WaitAnim()
    {
        yield return new WaitForSeconds(2f);
        lvlManager.NextLevel();
    }
}
