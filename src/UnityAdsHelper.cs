/*
 * Runs two rewarded-ad buttons with per-index cooldowns stored in ObscuredPrefs. AdsBtn records
 * the chosen index in adsNum, and ShowRewardedAd and HandleShowResult read it. A finished ad, or
 * the NoAdsBuy flag that skips the ad, sets that index's ADS flag and locks its button. TimeCount
 * counts each locked index's ADSTIMECOUNT down once per second from 300 and unlocks the button
 * after it passes zero. UnityAdsCheckCo polls every five seconds to enable or disable the buttons
 * depending on whether an ad is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;

public class UnityAdsHelper : MonoBehaviour
{
    public Prefs pf;

    /// <summary>
    /// Index of the chosen button. Start leaves it at the last index of BtnArr until AdsBtn
    /// overwrites it.
    /// </summary>
    ObscuredInt adsNum;

    public Button[] BtnArr;
    public GameObject[] BtnArr2;

    /// <summary>
    /// Scratch values written by TextCreate for the cooldown label.
    /// </summary>
    ObscuredFloat minute;
    ObscuredFloat second;
    public Text[] BtnText;
    public Text[] rubyText;

    public CanvasGroup coinDoubleCanvas;


    [SerializeField]
    string androidGameId = "YOUR_ANDROID_GAME_ID";
    [SerializeField]
    string iosGameId = "YOUR_IOS_GAME_ID";
    [SerializeField]
    bool testMode = false;


    void Start()
    {
        string gameId = null;


        gameId = androidGameId;

        // Initialization is skipped when ads are unsupported or already initialized, for example
        // when the scene loads a second time.
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameId, testMode);
        }

        // Restores lock state after a restart. Any index whose ADS flag is saved as true starts
        // disabled with its overlay shown. For index 0, coinDoubleCanvas is also set fully opaque.
        for (int i = 0; i < BtnArr.Length; i++)
        {
            bool isLocked = ObscuredPrefs.GetBool("ADS" + i, false);
            adsNum = i;

            if (isLocked == true)
            {
                BtnArr[i].interactable = false;
                BtnArr2[i].SetActive(true);

                if (i == 0)
                {
                    coinDoubleCanvas.alpha = 1;
                }
            }
        }

        StartCoroutine(TimeCount());
        StartCoroutine(UnityAdsCheckCo());
    }


    IEnumerator UnityAdsCheckCo() {

        while (true)
        {
            yield return new WaitForSeconds(5.0f);
            UnityAdsCheck();
        }
    }

    /// <summary>
    /// Does nothing once NoAdsBuy is set. When an ad is ready, only buttons without an active ADS
    /// lock are enabled, so a running cooldown is not cut short. When no ad is ready, both buttons
    /// are disabled whatever their cooldown.
    /// </summary>
    public void UnityAdsCheck()//전면 광고 체크
    {
        bool nowAdsBtn = ObscuredPrefs.GetBool("NoAdsBuy", false);
        if (nowAdsBtn == false)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                rubyText[0].text = "무료";
                rubyText[1].text = "무료";
                bool coinAdLocked = ObscuredPrefs.GetBool("ADS" + 0, false);
                if (coinAdLocked == false)
                {
                    BtnArr[0].interactable = true;
                    BtnArr2[0].SetActive(false);
                }
                bool rubyAdLocked = ObscuredPrefs.GetBool("ADS" + 1, false);
                if (rubyAdLocked == false)
                {
                    BtnArr[1].interactable = true;
                    BtnArr2[1].SetActive(false);
                }
            }
            else
            {
                BtnArr[0].interactable = false;
                BtnArr2[0].SetActive(true);
                BtnArr[1].interactable = false;
                BtnArr2[1].SetActive(true);
                rubyText[0].text = "광고 대기중";
                rubyText[1].text = "광고 대기중";
            }
        }
    }

    /// <summary>
    /// Each tick reads, decrements and saves the counter, so a cooldown resumes from the saved
    /// value after a restart but does not advance while the app is closed. Example: a fresh lock
    /// reads the default 300 and stores 299. On the 301st tick the value reaches -1, the lock
    /// clears and the counter resets to 300.
    /// </summary>
    IEnumerator TimeCount() {

        while (true)
        {
            yield return new WaitForSeconds(1.0f);


            bool coinAdLocked = ObscuredPrefs.GetBool("ADS" + 0, false);
            if (coinAdLocked == true)
            {
                ObscuredInt timeCountCoin = (ObscuredInt)ObscuredPrefs.GetInt("ADSTIMECOUNT" + 0, 300);
                timeCountCoin -= 1;
                ObscuredPrefs.SetInt("ADSTIMECOUNT" + 0, timeCountCoin);

                if ((int)timeCountCoin < 0)
                {
                    ObscuredPrefs.SetBool("ADS" + 0, false);
                    ObscuredPrefs.SetInt("ADSTIMECOUNT" + 0, 300);
                    BtnArr[0].interactable = true;
                    BtnArr2[0].SetActive(false);
                    coinDoubleCanvas.alpha = 0.5f;
                }
                // TextCreate rereads the saved value, so after a reset the label shows the
                // 300-second value rather than the -1 passed in.
                TextCreate(0, (int)timeCountCoin);
                ObscuredPrefs.Save();
            }

            bool rubyAdLocked = ObscuredPrefs.GetBool("ADS" + 1, false);
            if (rubyAdLocked == true)
            {
                ObscuredInt timeCountDia = (ObscuredInt)ObscuredPrefs.GetInt("ADSTIMECOUNT" + 1, 300);
                timeCountDia -= 1;
                ObscuredPrefs.SetInt("ADSTIMECOUNT" + 1, timeCountDia);

                if ((int)timeCountDia < 0)
                {
                    ObscuredPrefs.SetBool("ADS" + 1, false);
                    ObscuredPrefs.SetInt("ADSTIMECOUNT" + 1, 300);
                    BtnArr[1].interactable = true;
                    BtnArr2[1].SetActive(false);
                }
                TextCreate(1, (int)timeCountDia);
                ObscuredPrefs.Save();

            }
        }
    }


    /// <summary>
    /// Minutes and seconds come from the saved counter for that index; for example, 125 gives
    /// minute 2 and second 5. An index other than 0 or 1 changes nothing.
    /// </summary>
    public void TextCreate(int btnIndex, int timeCount)
    {
        if (btnIndex == 0)
        {
            minute = Mathf.FloorToInt(ObscuredPrefs.GetInt("ADSTIMECOUNT" + btnIndex, 300) / 60);
            second = ObscuredPrefs.GetInt("ADSTIMECOUNT" + btnIndex, 300) % 60;

            BtnText[btnIndex].text = "<s" + "ize=45>" + "5분동안 골드 2배" + "</size>" + "\n" +
                                               "쿨타임 " + string.Format("{0:00}:{1:00}", minute, second) + "\n" +
                                               "골드 2배를 위해 광고시청";
        }
        else if (btnIndex == 1)
        {
            minute = Mathf.FloorToInt(ObscuredPrefs.GetInt("ADSTIMECOUNT" + btnIndex, 300) / 60);
            second = ObscuredPrefs.GetInt("ADSTIMECOUNT" + btnIndex, 300) % 60;
            BtnText[btnIndex].text = "<s" + "ize=45>" + "루비 5개 받기" + "</size>" + "\n" +
                                                    "쿨타임 " + string.Format("{0:00}:{1:00}", minute, second) + "\n" +
                                                    "루비 5개를 위해 광고시청";
        }
    }


    /// <summary>
    /// With NoAdsBuy set, no ad is shown and the reward path runs at once, matching the Finished
    /// branch of HandleShowResult. Without the flag, nothing happens unless a rewardedVideo
    /// placement is ready.
    /// </summary>
    public void ShowRewardedAd()
    {
        bool nowAdsBtn = ObscuredPrefs.GetBool("NoAdsBuy", false);
        if (nowAdsBtn == false)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                // The reward waits for HandleShowResult, which reads adsNum when the ad ends, so
                // the index must be set before this call.
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
           
        }
        else
        {
            if ((int)adsNum == 0)
            {
                ObscuredPrefs.SetBool("ADS" + adsNum, true);
                ObscuredPrefs.Save();
                BtnArr[adsNum].interactable = false;
                BtnArr2[adsNum].SetActive(true);
                coinDoubleCanvas.alpha = 1;
            }
            else if ((int)adsNum == 1)
            {
                ObscuredPrefs.SetBool("ADS" + adsNum, true);
                ObscuredPrefs.Save();
                BtnArr[adsNum].interactable = false;
                BtnArr2[adsNum].SetActive(true);

                // Only index 1 passes 5 with the key RUBY to pf.CountPlus. Index 0 gets only the
                // lock and the canvas alpha change.
                pf.CountPlus("RUBY", 5);
                pf.RubyTextUpdate();
              
            }
            
        }
    }

        /// <summary>
        /// Only a Finished result locks the button and starts its cooldown. Skipped or failed ads
        /// leave the button usable.
        /// </summary>
        private void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
            case ShowResult.Finished:
                if ((int)adsNum == 0)
                {
                    ObscuredPrefs.SetBool("ADS" + adsNum, true);
                    ObscuredPrefs.Save();
                    BtnArr[adsNum].interactable = false;
                    BtnArr2[adsNum].SetActive(true);
                    coinDoubleCanvas.alpha = 1;
                }
                else if ((int)adsNum == 1)
                {
                    ObscuredPrefs.SetBool("ADS" + adsNum, true);
                    ObscuredPrefs.Save();
                    BtnArr[adsNum].interactable = false;
                    BtnArr2[adsNum].SetActive(true);
                    pf.CountPlus("RUBY", 5);
                    pf.RubyTextUpdate();
                }
                break;
            case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
                    break;
            }
        }

    /// <summary>
    /// Stores which button is active. A later call overwrites it, and the reward goes to whatever
    /// index is stored when the ad ends.
    /// </summary>
    public void AdsBtn(int btnIndex)
    {
        adsNum = btnIndex;
    }
}
