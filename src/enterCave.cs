using UnityEngine;
using System.Collections;

/// <summary>
/// Cave door: pressing F inside the trigger fades out, moves the player and fades back in.
/// </summary>
public class enterCave : MonoBehaviour
{
    public GameObject player;
    public Vector3 newPosition = new Vector3(-33f, -3.72f, 0f);
    public Animator anim;
    public Animator MarkerAnim;
    public bool isFading;
    public bool doorOpen;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the player opens the door.
        if (!other.CompareTag("Player")) return;
        doorOpen = true;
        MarkerAnim.SetBool("MarkerOn", true);
    }
       private void OnTriggerExit2D(Collider2D other)
    {
        if (!other.CompareTag("Player")) return;
        doorOpen = false;
        MarkerAnim.SetBool("MarkerOn", false);
    }

    private IEnumerator FadeSequence()
    {
        MarkerAnim.SetBool("MarkerOn", false);
        isFading = true;
        anim.SetTrigger("FadeOut");

        // Waits for the fade-out, so the move happens off screen.
        yield return new WaitForSeconds(2f);

        player.transform.position = newPosition;

        anim.SetTrigger("FadeIn");

        yield return new WaitForSeconds(2f);
        isFading = false;
    }
    private void Update()
    {
        // F again during a fade starts nothing.
        if (doorOpen == true && !isFading && Input.GetKeyDown(KeyCode.F))
        {
         StartCoroutine(FadeSequence());
        }
    }
}
