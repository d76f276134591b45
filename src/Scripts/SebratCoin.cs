/*
 * Lets the player pick up a coin once by pressing e inside this trigger. Entering shows Coin2 and
 * the ButtonE prompt while the coin is still there, and the first entry also types the
 * voiceMustKill line. Leaving hides the prompt and Coin2. Pickup hides the coin and prompt, shakes
 * the camera, fires Open on Gates and disables Gates2 half a second later.
 */
using UnityEngine;

public class SebratCoin : MonoBehaviour
{
    public bool Nesebrano = true;
    public GameObject ButtonE;
    public GameObject Coin;
    public GameObject Coin2;
    public GameObject Gates2;
    public GameObject Cam;
    public bool PrvniNearby;
    public GameObject DM;
    public Animator Gates;
    public bool PlayerNearby;


    void Start()
    {
        PrvniNearby = true;
    }


    void Update()
    {
        if (Input.GetKey("e") && PlayerNearby && Nesebrano)
        {
            // Cleared before Sebrat runs, so holding e over several frames picks the coin up only
            // once.
            Nesebrano = false;
            Sebrat();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        
        if (other.tag == "Player")
        {
            PlayerNearby = true;

            if (Nesebrano) {
                Coin2.SetActive(true);
                ButtonE.SetActive(true);
            }

            if (PrvniNearby)
            {
                DM.GetComponent<Dialogue>().GetVoiceMustKill();
                PrvniNearby = false;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag =="Player")
        {
            Coin2.SetActive(false);
            PlayerNearby = false;
            ButtonE.SetActive(false);
        }
        
    }
    public void Sebrat()
    {
        
        Coin.SetActive(false);
        Coin2.SetActive(false);
        ButtonE.SetActive(false);
        Cam.GetComponent<CameraMove>().Shake(0.1f, 0.2f);
        Gates.SetTrigger("Open");
        Invoke("DestroyGates",0.5f);
    }

    void DestroyGates()
    {
        Gates2.SetActive(false);
    }


}
