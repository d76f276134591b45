/*
 * Disables Dira whenever an object tagged Player enters this trigger while Nesebrano is true.
 */
using UnityEngine;

public class TurnDiraOff : MonoBehaviour
{
    public bool Nesebrano = true;
    public GameObject Dira;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && Nesebrano)
        {
            Dira.SetActive(false);
        }
        
    }
}
