/*
 * Runs a one-time cutscene when the player enters the trigger. It freezes MovementMain, fires
 * Trigger1 on DCAnim, and after DurationOfCutscene seconds starts the Dialogue. Dialogue calls
 * PlayerCanMove when its click count is reached; that fires Trigger2, restores movement, and hides
 * DarkCape about two seconds later.
 */
using UnityEngine;
using TMPro;

public class CutSceneScript1 : MonoBehaviour
{
    public GameObject Player;
    public GameObject DarkCape;
    public GameObject DialogueManager;
    public Animator DCAnim;
    public float DurationOfCutscene;
    /// <summary>
    /// Has no default value, so it must be true at start for the cutscene to run at all.
    /// </summary>
    public bool CutsceneNotDone;

    private void OnTriggerEnter2D(Collider2D other)
    {
        
        if (other.tag =="Player" && CutsceneNotDone)
        {
            CutsceneNotDone = false;
            
            DCAnim.SetTrigger("Trigger1");
            Player.GetComponent<MovementMain>().StartCutscene();


            Invoke("StartDialogue",DurationOfCutscene);

            
        }
    }

    public void PlayerCanMove() {
        DCAnim.SetTrigger("Trigger2");     
        Invoke("SetOffDC",1.999f);
        Player.GetComponent<MovementMain>().EndCutscene();
            
    }

    void SetOffDC() {
        DarkCape.SetActive(false);
    }

    public void StartDialogue()
    {
        DialogueManager.GetComponent<Dialogue>().StartDialogue();
    }
}
