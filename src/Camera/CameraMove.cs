/*
 * Keeps the camera trailing the player and adds short random shakes. While CanFollow is set,
 * Update eases x and y toward PlayerTransform, with y offset by Y, pins z to Z, and records the
 * result in resetVectorOfCamera. Shake jitters the position every 0.01 s until StopShake cancels
 * the jitter and snaps back to that recorded position. CanFollowOff leaves the camera where it is.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public float SmoothTimeX = 0.3f;
    private Vector3 velocity = Vector3.zero;
    public Transform PlayerTransform;
    public float Y;
    public float Z;
    public float Síla_Otřesu;
    private Vector3 resetVectorOfCamera;
    public bool CanFollow;
    // Start is called before the first frame update
    void Start()
    {
        CanFollow = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (CanFollow) {
        Vector3 pos = transform.position;
        // SmoothDamp carries each axis's speed in velocity from frame to frame, so the camera
        // takes roughly SmoothTimeX seconds to catch up.
        pos.x = Mathf.SmoothDamp(transform.position.x, PlayerTransform.position.x, ref velocity.x, SmoothTimeX);
        pos.y = Mathf.SmoothDamp(transform.position.y, PlayerTransform.position.y + Y, ref velocity.y, SmoothTimeX);
        pos.z = Z;
        
        transform.position = pos;
        resetVectorOfCamera = transform.position; }

    }
    public void Shake(float amt, float length)
    {
        Síla_Otřesu = amt;
        InvokeRepeating("BeginShake", 0, 0.01f);
        Invoke("StopShake", length);
    }

    public void BeginShake()
    {
        if (Síla_Otřesu>0)
        {
            Vector3 camPos = transform.position;
            // Random.value lies in [0,1], so the offset falls in [-Síla_Otřesu, Síla_Otřesu]; for
            // example, a strength of 0.3 moves each axis by up to ±0.3 units per call.
            float offsetX = Random.value * Síla_Otřesu * 2 - Síla_Otřesu;
            float offsetY = Random.value * Síla_Otřesu * 2 - Síla_Otřesu;
            camPos.x += offsetX;
            camPos.y += offsetY;
            transform.position = camPos;
            
        }
        
    }
    public void StopShake()
    {
        CancelInvoke("BeginShake");
        transform.localPosition = resetVectorOfCamera;
    }

    public void CameraFocusBack() {
        SmoothTimeX = 0.2f;
        Invoke("CameraFocusBackReset", 0.2f);
    }

    public void CameraFocusBackReset() {
        SmoothTimeX = 0f;
    }

    public void ShakeFromButton() {
        Shake(0.05f, 0.1f);
    }

    public void CanFollowOff() {
        CanFollow = false;
    }

}
