/*
 * Moves the player horizontally from input each frame, turns the sprite to match direction, and
 * jumps from the ground on Space, all only while noDie is true. attackManager calls isDead to
 * freeze control on death, and RestartLvl calls ResetMove to give it back after a checkpoint
 * restart. Run state goes to CharacterAnim, and jump state goes directly to the Animator.
 */
using UnityEngine;

public class MainRun : MonoBehaviour
{
    public float speed = 0.5f;
    public GameObject player;
    public float jumpForce = 10f;
    public bool isFacingRight = true;
    public Transform groundCheck;
    public LayerMask groundMask;
    private Rigidbody2D rb;
    public Animator anim;
    private bool isGrounded;
    public Vector3 input;
    private CharacterAnim animations;
    private bool _isMoving;
    public bool isFacingLeft;
    public bool noDie;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        animations = GetComponent<CharacterAnim>();
        noDie = true;
    }

    void Update()
    {   
        if(noDie){
            float horizontalInput = Input.GetAxisRaw("Horizontal");
                    // Facing uses the raw axis, so turning is instant. Positive input sets a Y
                    // rotation of 180, negative sets 0, and zero keeps the last facing.
                    if (horizontalInput > 0)
                    {
                        transform.eulerAngles = new Vector3(0, 180, 0);
                    }
                    else if (horizontalInput < 0)
                    {
                        transform.eulerAngles = new Vector3(0, 0, 0);
                    }

            // The player counts as grounded when a 0.2-unit circle at groundCheck overlaps
            // groundMask.
            isGrounded = Physics2D.OverlapCircle(groundCheck.position, 0.2f, groundMask);
            input = new Vector2(Input.GetAxis("Horizontal"), 0.0f);
            // Position is changed directly rather than through velocity, so only the jump goes
            // through physics.
            transform.position += input * speed * Time.deltaTime;
            _isMoving = input.x != 0;
            animations.isRunning = _isMoving;

            if (isGrounded)
            {
                anim.SetBool("jump", false);

                if (Input.GetKeyDown(KeyCode.Space))
                {
                    rb.velocity = Vector2.up * jumpForce;
                }
            }
            else
            {
                anim.SetBool("jump", true);
                anim.SetBool("isRunning", false);
            }

        }


    }

    public void Flip()
    {
        isFacingRight = !isFacingRight;

        transform.Rotate(0f, 180f, 0f);
    }

    public void isDead()
    {
        noDie = false;
    }

    public void ResetMove()
    {
        noDie = true;
    }
}
