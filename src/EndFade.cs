/*
 * Deactivates the assigned fade object when EndBlackFade is called.
 */
using UnityEngine;

public class EndFade : MonoBehaviour
{
    public GameObject fade;
    public void EndBlackFade()
    {
        fade.SetActive(false);
    }
}
