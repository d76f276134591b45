/*
 * Plays game sounds. clip2 through clip5 replace the clip on AS and start it, while PlayJump and
 * ButtonClick play one-shot clips at Camera's position without touching AS.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public GameObject Camera;
    public AudioSource AS;
    public AudioClip AC1;
    public AudioClip AC2;
    public AudioClip AC3;
    public AudioClip AC4;
    public AudioClip AC5;
    public AudioClip Jump;
    public AudioClip ButtonClickSound;
    // Start is called before the first frame update
    void Start()
    {
        // Assigns AC1 without calling Play, so AC1 sounds only if something else plays AS.
        AS.clip = AC1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void clip2()
    {
        AS.clip = AC2;
        AS.Play();
    }
    public void clip3()
    {
        AS.clip = AC3;
        AS.Play();
    }
    public void clip4()
    {
        AS.clip = AC4;
        AS.Play();
    }
    public void clip5()
    {
        AS.clip = AC5;
        AS.Play();
    }

    public void PlayJump() {
        // PlayClipAtPoint uses its own temporary source, so a jump sound can overlap whatever AS
        // is playing.
        AudioSource.PlayClipAtPoint(Jump, Camera.transform.position);
    }

    public void ButtonClick() {
        AudioSource.PlayClipAtPoint(ButtonClickSound, Camera.transform.position);
    }
}
