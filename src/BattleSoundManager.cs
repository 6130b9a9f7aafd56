using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Plays the boss-battle sounds, applying the saved music and effect switches at start.
/// </summary>
public class BattleSoundManager : MonoBehaviour
{
    public AudioClip shurikenThrowSound;
    public AudioSource SFXAS;
    public AudioSource AS;

    public void Start()
    {
        StartSetting();
    }

    void StartSetting()
    {
        ObscuredBool ISBGM = ObscuredPrefs.GetBool("ISBGM", true);
        if (!ISBGM)
        {
            AS.Pause();
        }

        ObscuredBool ISSFX = ObscuredPrefs.GetBool("ISSFX", true);
        if (!ISSFX)
        {
            SFXAS.mute = true;
        }
    }

    public void ShurikenThrowSound()
    {
        SFXAS.PlayOneShot(shurikenThrowSound);
    }
}
