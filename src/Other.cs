/*
 * While the coroutine runs, clears the BorderAnim flag after 1.4 seconds and sets it again after 5
 * more, repeating every 6.4 seconds.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.UI;

public class Other : MonoBehaviour
{
    public Animator anim;
    public void Start()
    {
        StartCoroutine(BorderAnim());
    }

    public IEnumerator BorderAnim()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.4f);
            anim.SetBool("BorderAnim", false);

            yield return new WaitForSeconds(5f);
            anim.SetBool("BorderAnim", true);
        }
    }
}
