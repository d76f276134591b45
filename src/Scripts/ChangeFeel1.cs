/*
 * Changes the scene's mood the first time the player enters this trigger. It plays AudioController
 * clip2, tints three lights with Clr, shakes the camera, swaps PP for PP2, and after falltime
 * seconds has Dialogue type voice1. HeavenWay calls SetColorBack, which plays clip5 and tints the
 * lights with Clr2.
 */
using UnityEngine;

public class ChangeFeel1 : MonoBehaviour
{
    public GameObject AM;
    public Light Light1;
    public Light Light2;
    public Light Light3;
    public Color Clr;
    public Color Clr2;
    public GameObject PP;
    public GameObject PP2;
    public GameObject MainCam;
    public GameObject DialogM;
    public float falltime;
    public bool ReadyToChange = true;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag =="Player" && ReadyToChange)
        {
            AM.GetComponent<AudioController>().clip2();
            // Cleared at once, so later entries into the trigger do nothing.
            ReadyToChange = false;
            Light1.color = Clr;
            Light2.color = Clr;
            Light3.color = Clr;
            MainCam.GetComponent<CameraMove>().Shake(0.3f, 0.5f);
            PP.SetActive(false);
            PP2.SetActive(true);
            Invoke("GetV1", falltime);
        }
    }

    public void GetV1()
    {
        DialogM.GetComponent<Dialogue>().GetVoice1();

    }

    public void SetColorBack()
    {
        AM.GetComponent<AudioController>().clip5();
            Light1.color = Clr2;
            Light2.color = Clr2;
            Light3.color = Clr2;

    }


}
