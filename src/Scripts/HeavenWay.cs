/*
 * On the player's first entry, types the voiceWTH line, enables DOOR1 through DOOR3, turns PS1 on
 * and PS2 off, and has ChangeFeel1 play clip5 and tint its lights with Clr2.
 */
using UnityEngine;

public class HeavenWay : MonoBehaviour
{
    public GameObject DM;
    public GameObject PS1;
    public GameObject PS2;
    public GameObject CHF;
    public GameObject DOOR1;
    public GameObject DOOR2;
    public GameObject DOOR3;
    /// <summary>
    /// Set false after the first entry, so these effects fire only once.
    /// </summary>
    public bool Nesebrano = true;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && Nesebrano)
        {
            DM.GetComponent<Dialogue>().GetVoiceWTH();
            Nesebrano = false;

            DOOR1.SetActive(true);
            DOOR2.SetActive(true);
            DOOR3.SetActive(true);

            PS1.SetActive(true);
            PS2.SetActive(false);
            CHF.GetComponent<ChangeFeel1>().SetColorBack();
        }

    }
        
    
}
