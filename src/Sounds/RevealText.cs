/*
 * Sets the Appear 0 bool on SpriteKill to true while an object tagged Player is inside this
 * trigger and to false when it leaves.
 */
using UnityEngine;

public class RevealText : MonoBehaviour
{
    public Animator SpriteKill;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag =="Player")
        {
            SpriteKill.SetBool("Appear 0", true);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag =="Player")
        {
            SpriteKill.SetBool("Appear 0", false);
        }
    }
}
