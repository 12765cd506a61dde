using System.Collections;
using UnityEngine;

/// <summary>
/// Shows a door marker while something is in the trigger; pressing F fades out, moves the player to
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
    /// Reacts to any collider, not only the player.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        MarkerAnim.SetBool("MarkerOn", true);

        doorOpen = true;

    }

    void OnTriggerExit2D(Collider2D other)
    {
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

        // Not checked against isFading, so pressing F again during the fade starts a second
        // sequence.
        if (doorOpen && Input.GetKeyDown(KeyCode.F))
        {   
            StartCoroutine(FadeSequence());
        }
    }
}
