/*
 * Plays the mini-game's sound effects through one source. At start it applies the stored music and
 * effects settings, pausing the music source or muting the effects source when a setting is off.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class MiniGameSoundManager : MonoBehaviour
{
    public AudioClip shurikenCreateSound;
    public AudioClip buyBtn;
    public AudioSource SFXAS;
    public AudioSource AS;

    public void Start()
    {
        StartSetting();
    }

    void StartSetting()
    {
        // Both settings default to on when no value is stored.
        ObscuredBool ISBGM = ObscuredPrefs.GetBool("ISBGM", true);
        if (!ISBGM)
        {
            ObscuredPrefs.SetBool("ISBGM", ISBGM);
            AS.Pause();
        }

        ObscuredBool ISSFX = ObscuredPrefs.GetBool("ISSFX", true);

        if (!ISSFX)
        {
            SFXAS.mute = true;
            ObscuredPrefs.SetBool("ISSFX", ISSFX);
        }
    }
    public void BuyBTN()
    {
        SFXAS.PlayOneShot(buyBtn);
    }

    public void ShurikenCreateSound()
    {
        SFXAS.PlayOneShot(shurikenCreateSound);
    }
}
