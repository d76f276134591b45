/*
 * When an object tagged Player enters this trigger, fires End on EndScene and, two seconds later,
 * calls HolyEnd on SM's Scenemanager, which loads scene 3.
 */
using UnityEngine;

public class EndHoly : MonoBehaviour
{
    public Animator EndScene;
    public GameObject SM;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag =="Player")
        {
            EndScene.SetTrigger("End");
            Invoke("LoadSceneHolyEnd", 2f);
        }
    }

    private void LoadSceneHolyEnd() {

        
        SM.GetComponent<Scenemanager>().HolyEnd();
        

    }
}
