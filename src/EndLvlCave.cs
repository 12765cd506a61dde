/*
 * Ends the level on request. While the player stands in the trigger, a marker animation shows, and
 * pressing F plays the level-end animation and then calls the level manager's NextLevel after two
 * seconds.
 */
using UnityEngine;

public class EndLvlCave : MonoBehaviour
{
    public Animator anim;
    public LevelManager lvlManager;
    public bool canEndLvl;
    public Animator MarkerAnim;
    public void Start()
    {
        canEndLvl = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            canEndLvl = true;
            MarkerAnim.SetBool("MarkerOn", true);
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            canEndLvl = false;
            MarkerAnim.SetBool("MarkerOn", false);
        }
    }

    private System.Collections.IEnumerator WaitAnim()
    {
        yield return new WaitForSeconds(2f);
        lvlManager.NextLevel();
    }
    public void EndLvlC()
    {
        anim.SetTrigger("EndLvl");
        StartCoroutine(WaitAnim());
    }
    private void Update()
    {
        // canEndLvl is set only by the trigger callbacks, so F does nothing outside the zone;
        // EndLvlC is public and skips this check when called directly.
        if (canEndLvl == true && Input.GetKeyDown(KeyCode.F))
        {
            EndLvlC();
        }
    }
}
