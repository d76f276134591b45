/*
 * Handles a one-time interaction: while the player is inside this trigger, pressing e runs
 * CutChild once. The first entry types the voiceCoin line, and each entry shows ButtonOff until
 * the interaction has happened. CutChild plays AudioController clip3 and shakes the camera. It
 * swaps several objects between off and on sets and fires the Open, Zmizení and Dies triggers.
 * Half a second later it disables Gates2, AltarNaVypnutí2 and DitenaVypnuti.
 */
using UnityEngine;

public class SetnoutDítě : MonoBehaviour
{
    public bool ChildAlive = true;
    public GameObject AD;
    public bool PlayerNearby;
    public GameObject DM;
    public bool PrvniNearby;
    public GameObject Head;
    public GameObject Body;
    public GameObject PP1;
    public GameObject PP2;
    public GameObject SekeraNaVypnutí;
    public GameObject SekeraNaZapnutí;
    public GameObject AltarNaVypnutí;
    public GameObject AltarNaVypnutí2;
    public GameObject AltarNaZapnutí;
    public GameObject ButtonOff;
    /// <summary>
    /// Becomes false in the same press that clears ChildAlive, but only decides whether entering
    /// shows ButtonOff.
    /// </summary>
    public bool notKilled = true;
    public GameObject Gates2;

    public GameObject DitenaVypnuti;

    public GameObject Cam;
    public Animator AnimChild;
    public Animator Altar;
    public Animator Gates;

    void Start()
    {
        PrvniNearby = true;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            PlayerNearby = true;


            if (notKilled) {
            ButtonOff.SetActive(true);}


            if (PrvniNearby)
            {
                DM.GetComponent<Dialogue>().GetVoiceCoin();
                PrvniNearby = false;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            PlayerNearby = false;
            ButtonOff.SetActive(false);
        }
    }
    void Update()
    {
        if (Input.GetKey("e") && ChildAlive && PlayerNearby)
        {
            // Cleared before CutChild runs, so a held key triggers it only once.
            ChildAlive = false;
            CutChild();
        }
    }

    private void CutChild() {
        AD.GetComponent<AudioController>().clip3();
        Cam.GetComponent<CameraMove>().Shake(0.1f, 0.2f);
        Head.SetActive(true);
        Body.SetActive(true);
        SekeraNaVypnutí.SetActive(false);
        SekeraNaZapnutí.SetActive(true);
        PP1.SetActive(false);
        PP2.SetActive(true);
        AltarNaVypnutí.SetActive(false);
        ButtonOff.SetActive(false);
        notKilled = false;
        AltarNaZapnutí.SetActive(true);
        Gates.SetTrigger("Open");
        Altar.SetTrigger("Zmizení");
        AnimChild.SetTrigger("Dies");
        // The objects that DestroyGates disables stay active for half a second while the triggered
        // animations begin.
        Invoke("DestroyGates",0.5f);

    }

    void DestroyGates() {
        AltarNaVypnutí2.SetActive(false);
        Gates2.SetActive(false);
        DitenaVypnuti.SetActive(false);
    }
    

}
