/*
 * Walks a character horizontally from smoothed input while canMove is true. It flips the character
 * with a 180 degree Y rotation whenever the input direction opposes isFacingRight. StopMove and
 * CanMove gate all of this, and the walking state is passed to CharacterAnim.
 */
using UnityEngine;

public class MainWalk : MonoBehaviour
{
    public Rigidbody2D rb;
    public Animator anim;
    public bool isFacingLeft = false;
    public bool isFacingRight = true;
    public float speed = 2f;
    private bool isGrounded;
    private bool _isMoving;
    public Transform groundCheck;
    public Vector3 input;
    public LayerMask groundMask;
    private CharacterAnim animations;
    private bool canMove;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        animations = GetComponent<CharacterAnim>();
        CanMove();
    }

    void Update()
    {   
        
        if(canMove){
            float horizontalInput = Input.GetAxis("Horizontal");

        // Flip fires only when the input sign differs from the current facing, so holding a
        // direction does not flip every frame.
        if (horizontalInput < 0 && isFacingRight)
        {
            Flip();
            isFacingLeft = true;
        }
        else if (horizontalInput > 0 && !isFacingRight)
        {
            Flip();
            isFacingLeft = false;
        }

        isGrounded = Physics2D.OverlapCircle(groundCheck.position, 0.1f, groundMask);
        input = new Vector2(Input.GetAxis("Horizontal"), 0.0f);
        transform.position += input * speed * Time.deltaTime;

        // Any nonzero axis value counts as walking, including while the smoothed axis is easing
        // back to zero.
        _isMoving = input.x != 0;
        animations.isWalking = _isMoving;
        }
        
        
    }

        public void Flip()
    {
        isFacingRight = !isFacingRight;

        transform.Rotate(0f, 180f, 0f);
    }

    public void StopMove()
    {
       canMove = false;
    }

    public void CanMove()
    {
        canMove = true;
    }
}
