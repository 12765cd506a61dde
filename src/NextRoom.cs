using UnityEngine;
using System.Collections;

/// <summary>
/// Room transition that starts as soon as the player enters.
/// </summary>
public class NextRoom : MonoBehaviour
{
    public GameObject player;
    public Vector3 newPosition = new Vector3(58.861f, -21f, 0f);
    public Animator anim;
    public bool isFading;
    public bool doorOpen;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the player starts it, and not again while a sequence is running.
        if (other.CompareTag("Player") && !isFading)
        {
            StartCoroutine(FadeSequence());
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
    }

    private IEnumerator FadeSequence()
    {
        isFading = true;
        anim.SetTrigger("FadeOut");

        yield return new WaitForSeconds(2f);

        // The player is moved while the screen is black, 2 s after the fade-out began.
        player.transform.position = newPosition;

        anim.SetTrigger("FadeIn");

        yield return new WaitForSeconds(2f);
        isFading = false;
    }
    private void Update()
    {

    }
}
