using UnityEngine;
public class FF_CarAudio : MonoBehaviour
{
    // Audio clips.
    public AudioClip idleClip;
    [Header("Audio Source")]
    [Space(10)]
    public AudioSource EngineSource;    

    [Header("RPM Needle")]
    [Space(10)]
    public UISprite GasFill;

    void FixedUpdate()
    {
        // The pitch follows the fill of the rev meter.
        EngineSource.pitch = (GasFill.fillAmount * 1.65f);
    }
}
