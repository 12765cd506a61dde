using UnityEngine;

/// <summary>
/// Forwards movement flags to the animator every frame; the flags are write-only from outside.
/// </summary>
public class CharacterAnim : MonoBehaviour
{
    public Animator anim;
    public bool isRunning { private get; set; }
    public bool isWalking { private get; set; }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetBool("isRunning", isRunning);
        anim.SetBool("isWalking", isWalking);
    }
}
