using System.Collections;
using UnityEngine;

/// <summary>
/// Shows a door marker while the player is in the trigger; pressing F fades out, moves the player to
/// newPosition and fades in.
/// </summary>
public class EnterHouseTrigger : MonoBehaviour
{
    public GameObject player;
    public Animator anim;
    public Vector3 newPosition = new Vector3(24f, -21f, 0f);
    public bool isFading = false;

    public bool doorOpen = false;

    public Animator MarkerAnim;
    

    /// <summary>
    /// Reacts to the player only.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Player")) return;
        MarkerAnim.SetBool("MarkerOn", true);

        doorOpen = true;

    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (!other.CompareTag("Player")) return;
        MarkerAnim.SetBool("MarkerOn", false);

        doorOpen = false;

    }

    IEnumerator FadeSequence()
    {
        isFading = true;
        anim.SetTrigger("FadeOut");
        // The teleport waits 2s so it happens while the fade-out covers the screen.
        yield return new WaitForSeconds(2f);

        player.transform.position = newPosition;

        anim.SetTrigger("FadeIn");
        yield return new WaitForSeconds(2f);

        isFading = false;
        MarkerAnim.SetBool("MarkerOn", false);
    }

    void Update()
    {

        // F again during the fade starts nothing.
        if (doorOpen && !isFading && Input.GetKeyDown(KeyCode.F))
        {   
            StartCoroutine(FadeSequence());
        }
    }
}
