/*
 * On the player's first entry, types the voiceMustMaybeIShouldTurnBack line, enables WTH, disables
 * DOOR1 through DOOR3 and finally disables This. Nesebrano is cleared, so a repeat entry does
 * nothing.
 */
using UnityEngine;

public class TakeKey : MonoBehaviour
{
    public bool Nesebrano = true;
    public GameObject DM;
    public GameObject WTH;
    public GameObject This;
    public GameObject DOOR1;
    public GameObject DOOR2;
    public GameObject DOOR3;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && Nesebrano)
        {
            DM.GetComponent<Dialogue>().GetVoiceMustMaybeIShouldTurnBack();
            Nesebrano = false;
            WTH.SetActive(true);
            DOOR1.SetActive(false);
            DOOR2.SetActive(false);
            DOOR3.SetActive(false);
            This.SetActive(false);
        }
        
    }
}
