/*
 * Loads scenes by build index and swaps menu canvases. Escape held in any scene with this
 * component, or Menu, loads 0; Play loads 1; LoadDarkEnd loads 2; HolyEnd loads 3. When the player
 * enters this object's trigger, it stops the camera following, fires End on EndScene and loads
 * scene 2 two seconds later. SwitchCanvas and SwitchCanvasBack toggle which of Canvas1 and Canvas2
 * is visible.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Scenemanager : MonoBehaviour
{
    public GameObject Canvas1;
    public GameObject Canvas2;
    public Animator EndScene;
    public int ThisSceneInd;
    public GameObject Cam;
    // Start is called before the first frame update
    void Start()
    {
        _ = SceneManager.GetActiveScene().buildIndex;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("escape"))
        {
             SceneManager.LoadScene(0);
        }
        
    }

    public void Play()
    {
        SceneManager.LoadScene(1);
    }

    public void Exit()
    {
        Application.Quit();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag =="Player")
        {
            Cam.GetComponent<CameraMove>().CanFollowOff();
            EndScene.SetTrigger("End");
            Invoke("LoadDarkEnd", 2f);
        }
    }

    public void HolyEnd() {

        SceneManager.LoadScene(3);

    }

    public void LoadDarkEnd() {

        SceneManager.LoadScene(2);

    }

    public void Menu() {

        SceneManager.LoadScene(0);

    }

    public void SwitchCanvas() {
        Canvas1.SetActive(false);
        Canvas2.SetActive(true);
    }
    public void SwitchCanvasBack() {
        Canvas1.SetActive(true);
        Canvas2.SetActive(false);
    }

}
