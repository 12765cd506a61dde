using UnityEngine;
using System.Collections;

/// <summary>
/// Room transition that starts as soon as any collider enters.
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
        // Nothing filters by tag or by isFading, so every entry starts a new sequence.
        StartCoroutine(FadeSequence());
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
