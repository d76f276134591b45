/*
 * Moves a 2D player from keyboard input on each physics step while CanMove is set. The a and d
 * keys translate it at MovementSpeed, and w jumps when onGround is true. The Horizontal axis
 * drives sprite flipping and the run animation. Ground contact comes from triggers tagged Ground.
 * CutSceneScript1 calls StartCutscene and EndCutscene to turn CanMove off and on.
 */
using UnityEngine;



public class MovementMain : MonoBehaviour
{
    public GameObject AS;
    public bool FacingR;
    public bool onGround;
    public bool CanMove;
    public float MovementSpeed;
    public float Jump;
    private float Horizontal;
    public Rigidbody2D rb;
    public Animator Anim;
    // Start is called before the first frame update
    void Start()
    {
        FacingR = true;
        CanMove = true;
    }
    private void Flip(float Horizontal) {

        // Flips only when the sign of the input disagrees with FacingR; zero input leaves the
        // facing unchanged.
        if (Horizontal > 0 && !FacingR || Horizontal < 0 && FacingR)
        {
            FacingR = !FacingR;
            Vector3 theScale = transform.localScale;
            // Negating the x scale mirrors the sprite together with any child objects.
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }
    private void FixedUpdate()
    {
        if (CanMove)
        {
        Horizontal = Input.GetAxis("Horizontal");
        Flip(Horizontal);

        if (Input.GetKey("d"))
        {
            transform.Translate(new Vector3(MovementSpeed,0f,0f)*Time.deltaTime);
        }
        if (Input.GetKey("a"))
        {
            transform.Translate(new Vector3(-MovementSpeed,0f,0f)*Time.deltaTime);
        }

        Anim.SetFloat("Horizontal", Mathf.Abs(Horizontal));

        if (onGround && Input.GetKey("w"))
            {
                AS.GetComponent<AudioController>().PlayJump();
                // Cleared before the force is applied, so holding w adds no further jump force on
                // the next steps while still inside the ground trigger.
                onGround = false;
            rb.AddForce(transform.up * Jump);
            Anim.SetTrigger("Jump");
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ground")
        {
            
            
            onGround = true;
            Invoke("OnGroundDelayed", 0.001f);
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag =="Ground")
        {
            onGround = false;
            Anim.SetBool("OnGround", false);
        }
    }

    private void OnGroundDelayed() {

        Anim.SetBool("OnGround", true);
    }

    public void EndCutscene()
    {
        CanMove = true;
    }

    public void StartCutscene()
    {
        // Zeroing Horizontal and passing it to the animator stops the run animation while input is
        // ignored.
        Horizontal = 0f;
        Anim.SetFloat("Horizontal", Mathf.Abs(Horizontal));
        
        CanMove = false;
    }
    
}
