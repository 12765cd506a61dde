/*
 * Keeps the animator's AlreadyDead flag true by setting it again every frame.
 */
using UnityEngine;

public class EnemyAlreadyDead : MonoBehaviour
{
    public Animator anim;
    void Start()
    {

    }

    void Update()
    {
        anim.SetBool("AlreadyDead", true);
    }
}
