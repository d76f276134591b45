/*
 * Plays a timed sequence: two seconds after Start, each step enables Tecka1, Tecka2, then Tecka3
 * and schedules the next step. Two seconds after Tecka3 appears, it calls Menu on SM's
 * Scenemanager, which loads scene 0.
 */
using UnityEngine;

public class BeginEnd : MonoBehaviour
{
    public GameObject Tecka1;
    public GameObject Tecka2;
    public GameObject Tecka3;
    public GameObject SM;
    

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Step1",2f);
    }

    void Step1(){
        Tecka1.SetActive(true);
        Invoke("Step2",2f);
    }

    void Step2() {
        Tecka2.SetActive(true);
        Invoke("Step3",2f);
    }
    void Step3() {
        Tecka3.SetActive(true);
        Invoke("Step4",2f);
    }

    void Step4() {
        SM.GetComponent<Scenemanager>().Menu();
    }
}
