/*
 * Keeps background music and sound effects on or off across launches using two ObscuredPrefs
 * flags, ISBGM and ISSFX, both true by default. Start applies the saved state to the two
 * AudioSources and their toggle icons. BGMBtn and SFXBtn reread a flag, flip it, update the source
 * and icon, then save. The remaining methods play one-shot clips on SFXAS, which stay silent while
 * it is muted.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SoundManager : MonoBehaviour {

    public AudioClip buyBtn, createSound, levelUpSound, diaSound;

    bool isBGM;

    bool isSfx;

    public AudioSource SFXAS, AS;

    

    public Image bgmSprite;

    /// <summary>
    /// Index 0 is shown for on and index 1 for off; sfxSr follows the same order.
    /// </summary>
    public Sprite[] bgmSr;

    public Image sfxSprite;

    public Sprite[] sfxSr;

    void Start()
    {
        StartSetting();
    }

    void StartSetting()
    {
        // Only the off state needs work here, because on is the default. The music is paused
        // rather than stopped, so UnPause resumes it where it was.
        isBGM = ObscuredPrefs.GetBool("ISBGM", true);
        if (isBGM == false)
        {
            ObscuredPrefs.SetBool("ISBGM", isBGM);
            AS.Pause();
            bgmSprite.sprite = bgmSr[1];

        }

        isSfx = ObscuredPrefs.GetBool("ISSFX", true);
        if (isSfx == false)
        {
            SFXAS.mute = true;
            ObscuredPrefs.SetBool("ISSFX", isSfx);
            sfxSprite.sprite = sfxSr[1];
        }
    }

    public void BGMBtn()
    {
        // Reads the saved flag rather than the field, so the toggle always flips the stored value.
        isBGM = ObscuredPrefs.GetBool("ISBGM", true);
        if (isBGM == true)
        {
            isBGM = false;
            ObscuredPrefs.SetBool("ISBGM", isBGM);
            AS.Pause();
            bgmSprite.sprite = bgmSr[1];
        }
        else if (isBGM == false)
        {
            isBGM = true;
            ObscuredPrefs.SetBool("ISBGM", isBGM);
            AS.UnPause();
            bgmSprite.sprite = bgmSr[0];
        }
        ObscuredPrefs.Save();
    }

    public void SFXBtn()
    {
        isSfx = ObscuredPrefs.GetBool("ISSFX", true);
        if (isSfx == true)
        {
            isSfx = false;
            SFXAS.mute = true;
            ObscuredPrefs.SetBool("ISSFX", isSfx);
            sfxSprite.sprite = sfxSr[1];

        }
        else if (isSfx == false)
        {
            isSfx = true;
            SFXAS.mute = false;
            ObscuredPrefs.SetBool("ISSFX", isSfx);
            sfxSprite.sprite = sfxSr[0];
        }

        ObscuredPrefs.Save();
    }

    public void BuyBTN()//구입버튼소리
    {
        SFXAS.PlayOneShot(buyBtn);
    }

    public void CreateSound()//생성 소리
    {
        SFXAS.PlayOneShot(createSound);
    }
    public void LevelUpSound()//레벨업 소리
    {
        SFXAS.PlayOneShot(levelUpSound);
    }

    public void DiaSound()
    {
        SFXAS.PlayOneShot(diaSound);
    }

}
