/*
 * Fires the fade-in or fade-out trigger on the assigned animator when called.
 */
using UnityEngine;

public class BlackFade : MonoBehaviour
{
    public Animator anim;
    public void FadeIn()
    {
        anim.SetTrigger("FadeIn");
    }
    public void FadeOut()
    {
        anim.SetTrigger("FadeOut");
    }
}
