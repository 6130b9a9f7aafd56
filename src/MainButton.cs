/*
 * Runs the lobby screen: it opens and closes a set of popup panels, tints the navigation button of
 * the open panel, unlocks stage buttons from saved flags and starts scene transitions. Progress,
 * cooldowns and reward flags live in ObscuredPrefs. Start reads them once to set up the buttons,
 * and the TimeCount coroutine then counts the cooldowns down and saves them every second. Each
 * popup method calls AllClose before showing its own panel, and the Escape key either closes
 * whatever is open or shows the exit popup. Some popup methods also feed a persisted press counter
 * that calls am.AddmobShow on every fiftieth press unless NoAdsBuy is set.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainButton : MonoBehaviour
{
    /// <summary>
    /// Replaced in Awake by the component found on the scene object named "Admob", so any Inspector
    /// value is overwritten; AdMobCounting is its only user here.
    /// </summary>
    public AdMob am;
    public SoundManager sm;
    /// <summary>
    /// Used only by the more-games reward methods, to add 20 RUBY and then refresh the ruby text.
    /// </summary>
    public Prefs pf;

    [Header("Ui")]
    //상점강화
    public GameObject shurikenLevelUpUi;
    /// <summary>
    /// Every panel field is checked in two places: the Escape test in Update and the close test in
    /// AllClose. A new panel must be added to both, or Escape and AllClose will ignore it.
    /// </summary>
    public GameObject itemUi;
    public GameObject warUi;
    public GameObject inAppUi;
    public GameObject shurikenDogamUi;
    public GameObject monsterDogamUi;
    public GameObject miniGameUi;
    public GameObject selectStageUi;
    public GameObject questUi;
    public GameObject artifactUi;
    public GameObject reviewUi;
    public GameObject giftUi;
    /// <summary>
    /// Start copies settingAndroid into settingUi, so SettingPopupOn, Escape and AllClose all work
    /// on the Android panel.
    /// </summary>
    public GameObject settingAndroid;
    public GameObject settingiOS;
    public GameObject settingUi;
    public GameObject exitUi;
    public GameObject creditUi;
    public GameObject moreGameUi;
    public GameObject cloudUi;
    public GameObject rubyResultUi;
    /// <summary>
    /// Dim backdrop shown by BossBtn, StageBtn and SelectStagePopupOn. It counts as an open panel,
    /// so Escape closes it like any popup.
    /// </summary>
    public GameObject blackUi;

    [Header("UiBtn")]
    [Space]
    //ui버튼을 누르면 나오는 ui 버튼 색 바뀌게 하기.
    public Image shurikenLevelUpUiBtn;
    public Image itemUiBtn;
    public Image warUiBtn;
    public Image inAppUiBtn;
    public Image shurikenDogamUiBtn;
    /// <summary>
    /// Disabled while the saved "MiniGame" cooldown flag is true; TimeCount enables it again when
    /// the cooldown runs out, and miniGameSecond shows the remaining mm:ss.
    /// </summary>
    public Button miniGameStartBtn;
    public Text miniGameSecond;
    public Image selectStageUiBtn;
    public Image questUiBtn;
    public Image artifactUiBtn;
    public Image giftUiBtn;
    public Image settingUiBtn;
    public Image miniGameUiBtn;

    [Space]
    public Canvas canvas;
    /// <summary>
    /// Parallel arrays: index i belongs to the saved key "Stage" + 10*(i+1). StageUnLock uses
    /// indices up to 31, so both arrays need 32 entries.
    /// </summary>
    public Button[] stageBtn;
    public GameObject[] stageLock;
    public Text moreGameDoveText;
    public Text moreGameBlockText;
    public GameObject moreGameNotice;
    /// <summary>
    /// Its content is swapped between stageSelect and bossSelect; SelectStagePopupOn reads which
    /// one is current to recolour the tabs.
    /// </summary>
    public ScrollRect battleScrollRect;
    public RectTransform stageSelect;
    public RectTransform bossSelect;
    public Image battleBtn;
    public Image bossBtn;

    /// <summary>
    /// Slime boss entry widgets: a countdown or availability text, a button enabled only when entry
    /// is allowed, and a status image and text coloured green or red.
    /// </summary>
    public Text slimeBossTime;
    public Button slimeBtn;
    public Text slimeCheckText;
    public Image slimeCheckImg;

    public Text dinoBossTime;
    public Button dinoBtn;
    public Text dinoCheckText;
    public Image dinoCheckImg;
    [Space]
    [Header("UiBtn")]
    /////버튼 눌렀을때 나타날 ui버튼색 바뀐거 다시 되돌리기
    Color btnBasicColor = new Color(145f / 255f, 149f / 255f, 161f / 255f);
    Color btnRedColor = new Color(201f / 255f, 121f / 255f, 121f / 255f);
    Color battleBlueColor = new Color(96f / 255f, 161f / 255f, 199f / 255f);
    /// <summary>
    /// The selected battle/boss tab is shown plain gray, and the other tab gets its own colour:
    /// blue for battle, red for boss.
    /// </summary>
    Color bossRedColor = new Color(227f / 255f, 88f / 255f, 88f / 255f);


    /// <summary>
    /// Set true whenever a popup method opens a panel, and false when AllClose actually closes
    /// something.
    /// </summary>
    public ObscuredBool isPanel = false;

    /// <summary>
    /// Status colours for the boss entry image: green when entry is allowed, red while on cooldown.
    /// </summary>
    Color greenColor = new Color(170f / 255f, 1f, 163f / 255f);
    Color redColor = new Color(170f / 255f, 101f / 255f, 101f / 255f);

    private void Awake()
    {
        // Awake runs before Start and before any button handler, so am is ready by the time
        // AdMobCounting needs it. If no object with that name exists, this line throws.
        am = GameObject.Find("Admob").GetComponent<AdMob>();
    }
    void Start()
    {
        // Overrides the Inspector value for settingUi; this must run before the first Escape press
        // or AllClose, because both read settingUi.
        settingUi = settingAndroid;
        StageUnLock();
        MoreGameCheck();
        // This only ever disables the button. When the flag is false, the button keeps the state
        // set in the scene.
        bool miniGameOnCooldown = ObscuredPrefs.GetBool("MiniGame", false);
        if (miniGameOnCooldown)
        {
            miniGameStartBtn.interactable = false;
        }

        //슬라임 보스 시간
        bool sBossCheck = ObscuredPrefs.GetBool("SlimeBoss", false);

        // In the locked branch, slimeBossTime is left untouched, so it keeps its scene text until
        // the first TimeCount tick, about a second later, writes the countdown.
        if (!sBossCheck)
        {
            slimeBossTime.text = "입장 가능";
            slimeCheckImg.color = greenColor;
            slimeBtn.interactable = true;
            slimeCheckText.text = "입장 가능";
        }
        else
        {
            slimeCheckImg.color = redColor;
            slimeBtn.interactable = false;
            slimeCheckText.text = "입장 불가";
        }

        //다이노 보스 시간
        bool dBossCheck = ObscuredPrefs.GetBool("DinoBoss", false);
        // Same setup as the slime boss, driven by the "DinoBoss" flag.
        if (!dBossCheck)
        {
            dinoBossTime.text = "입장 가능";
            dinoCheckImg.color = greenColor;
            dinoBtn.interactable = true;
            dinoCheckText.text = "입장 가능";
        }
        else
        {
            dinoCheckImg.color = redColor;
            dinoBtn.interactable = false;
            dinoCheckText.text = "입장 불가";
        }

        // Started once. A coroutine stops when its GameObject is deactivated or destroyed, so
        // cooldowns only count down while this lobby object is active.
        StartCoroutine(TimeCount());
    }

    void Update()
    {
        //백키
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Unity reports the Android back key as KeyCode.Escape. This condition is the exact
            // negation of the test in AllClose: with nothing open, back shows the exit popup, and
            // otherwise it closes everything.
            if (!shurikenLevelUpUi.activeSelf && !itemUi.activeSelf && !warUi.activeSelf && !inAppUi.activeSelf && !shurikenDogamUi.activeSelf && !monsterDogamUi.activeSelf && !miniGameUi.activeSelf && !selectStageUi.activeSelf && !questUi.activeSelf && !artifactUi.activeSelf && !reviewUi.activeSelf && !giftUi.activeSelf && !settingUi.activeSelf && !exitUi.activeSelf && !creditUi.activeSelf && !moreGameUi.activeSelf && !cloudUi.activeSelf && !rubyResultUi.activeSelf && !blackUi.activeSelf)
            {
                ExitPopupOn();
            }
            else
            {
                AllClose();
            }
        }
    }

    public void BossBtn()
    {
        // Switches the battle list to boss entries and marks the boss tab gray as selected.
        // blackUi is turned on in case the list was reached without SelectStagePopupOn.
        blackUi.SetActive(true);
        battleScrollRect.content = bossSelect;
        bossSelect.gameObject.SetActive(true);
        stageSelect.gameObject.SetActive(false);
        battleBtn.color = battleBlueColor;
        bossBtn.color = Color.gray;
    }

    public void StageBtn()
    {
        blackUi.SetActive(true);
        // Mirror of BossBtn: shows the stage list, marks the battle tab gray and gives the boss
        // tab its red colour.
        battleScrollRect.content = stageSelect;
        bossSelect.gameObject.SetActive(false);
        stageSelect.gameObject.SetActive(true);
        battleBtn.color = Color.gray;
        bossBtn.color = bossRedColor;
    }

    //입장가능 시
    public void StageUnLock()
    {
        // Flag "StageN" unlocks index N/10 - 1. For example, Stage150 enables stageBtn[14] and
        // hides stageLock[14]. Nothing here locks a stage again, so locked buttons must start
        // locked in the scene.
        if (ObscuredPrefs.GetBool("Stage10", false))
        {
            stageBtn[0].interactable = true;
            stageLock[0].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage20", false))
        {
            stageBtn[1].interactable = true;
            stageLock[1].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage30", false))
        {
            stageBtn[2].interactable = true;
            stageLock[2].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage40", false))
        {
            stageBtn[3].interactable = true;
            stageLock[3].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage50", false))
        {
            stageBtn[4].interactable = true;
            stageLock[4].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage60", false))
        {
            stageBtn[5].interactable = true;
            stageLock[5].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage70", false))
        {
            stageBtn[6].interactable = true;
            stageLock[6].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage80", false))
        {
            stageBtn[7].interactable = true;
            stageLock[7].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage90", false))
        {
            stageBtn[8].interactable = true;
            stageLock[8].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage100", false))
        {
            stageBtn[9].interactable = true;
            stageLock[9].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage110", false))
        {
            stageBtn[10].interactable = true;
            stageLock[10].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage120", false))
        {
            stageBtn[11].interactable = true;
            stageLock[11].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage130", false))
        {
            stageBtn[12].interactable = true;
            stageLock[12].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage140", false))
        {
            stageBtn[13].interactable = true;
            stageLock[13].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage150", false))
        {
            stageBtn[14].interactable = true;
            stageLock[14].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage160", false))
        {
            stageBtn[15].interactable = true;
            stageLock[15].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage170", false))
        {
            stageBtn[16].interactable = true;
            stageLock[16].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage180", false))
        {
            stageBtn[17].interactable = true;
            stageLock[17].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage190", false))
        {
            stageBtn[18].interactable = true;
            stageLock[18].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage200", false))
        {
            stageBtn[19].interactable = true;
            stageLock[19].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage210", false))
        {
            stageBtn[20].interactable = true;
            stageLock[20].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage220", false))
        {
            stageBtn[21].interactable = true;
            stageLock[21].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage230", false))
        {
            stageBtn[22].interactable = true;
            stageLock[22].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage240", false))
        {
            stageBtn[23].interactable = true;
            stageLock[23].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage250", false))
        {
            stageBtn[24].interactable = true;
            stageLock[24].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage260", false))
        {
            stageBtn[25].interactable = true;
            stageLock[25].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage270", false))
        {
            stageBtn[26].interactable = true;
            stageLock[26].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage280", false))
        {
            stageBtn[27].interactable = true;
            stageLock[27].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage290", false))
        {
            stageBtn[28].interactable = true;
            stageLock[28].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage300", false))
        {
            stageBtn[29].interactable = true;
            stageLock[29].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage310", false))
        {
            stageBtn[30].interactable = true;
            stageLock[30].SetActive(false);
        }
        if (ObscuredPrefs.GetBool("Stage320", false))
        {
            stageBtn[31].interactable = true;
            stageLock[31].SetActive(false);
        }
    }

    public void ReviewReward()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ShurikenGame");

        // The flag is saved right away, so it persists even if the app goes to the background when
        // the store page opens.
        ObscuredPrefs.SetBool("REVIEW", true);
        ObscuredPrefs.Save();
    }

    public void FacebookBtn()
    {
        Application.OpenURL("https://social.example/studiopage/");
    }
    public void HomepageBtn()
    {
        Application.OpenURL("http://cafe.example/studio");
    }
    public void ReviewBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ShurikenGame");
    }
    public void DoveGameBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.DoveGame");
    }

    public void MoreGameDoveBtn()
    {
        // The flag is set before the 20 RUBY are granted, so later presses only open the page. The
        // reward is paid once per install of the saved data.
        if (!ObscuredPrefs.GetBool("DoveGameCheck", false))
        {
            ObscuredPrefs.SetBool("DoveGameCheck", true);
            pf.CountPlus("RUBY", 20);
            pf.RubyTextUpdate();
        }
        // Runs after the grant so the label switches to the completed text in the same press,
        // before the page opens.
        MoreGameCheck();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.DoveGame");
    }
    public void MoreGameBlockGameBtn()
    {
        // Same one-time 20 RUBY rule as MoreGameDoveBtn, using its own "BlockGameCheck" flag.
        if (!ObscuredPrefs.GetBool("BlockGameCheck", false))
        {
            ObscuredPrefs.SetBool("BlockGameCheck", true);
            pf.CountPlus("RUBY", 20);
            pf.RubyTextUpdate();
        }
        MoreGameCheck();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.BOG");
    }

    public void MoreGameCheck()
    {
        // Labels are only ever set to the completed text; an unrewarded label keeps its scene
        // text.
        if (ObscuredPrefs.GetBool("BlockGameCheck", false))
        {
            moreGameBlockText.text = "보상 완료";
        }
        if (ObscuredPrefs.GetBool("DoveGameCheck", false))
        {
            moreGameDoveText.text = "보상 완료";
        }
        // The notice is hidden only when both rewards have been claimed; with one claimed, it
        // stays visible.
        if (ObscuredPrefs.GetBool("DoveGameCheck", false) && ObscuredPrefs.GetBool("BlockGameCheck", false))
        {
            moreGameNotice.SetActive(false);
        }
    }

    /// <summary>
    /// Loops forever, once per second. Each of the three blocks runs only while its cooldown flag
    /// is true. It decrements and saves its counter, and on dropping below zero it clears the flag
    /// and restores the full duration.
    /// </summary>
    IEnumerator TimeCount()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            //미니게임
            if (ObscuredPrefs.GetBool("MiniGame", false))
            {
                // The artifact value is a percentage cut off the 600-second cooldown. With integer
                // math, 15 gives 600 - 600*15/100 = 600 - 90 = 510 seconds. The fallback only
                // matters when "MiniGameTime" has never been saved.
                int artifactTime = ObscuredPrefs.GetInt("ArtifactMiniGameTime", 0);

                ObscuredInt timeCount = ObscuredPrefs.GetInt("MiniGameTime", 600 - (600 * artifactTime / 100));

                timeCount--;
                ObscuredPrefs.SetInt("MiniGameTime", timeCount);

                // The reset happens on the tick that takes the counter from 0 to -1. A counter
                // starting at 510 re-enables the button on the 511th tick.
                if (timeCount < 0)
                {
                    ObscuredPrefs.SetBool("MiniGame", false);
                    ObscuredPrefs.SetInt("MiniGameTime", 600 - (600 * artifactTime / 100));
                    miniGameStartBtn.interactable = true;
                }
                ObscuredPrefs.Save();

                // The division is integer division, so FloorToInt changes nothing. For example,
                // 125 seconds gives minute 2 and second 5, formatted "02:05". On the reset tick,
                // this shows the full duration that was just stored.
                float minute = Mathf.FloorToInt(ObscuredPrefs.GetInt("MiniGameTime", 600) / 60);
                float second = ObscuredPrefs.GetInt("MiniGameTime", 600) % 60;
                miniGameSecond.text = "쿨타임 " + string.Format("{0:00}:{1:00}", minute, second);
            }
            //슬라임 보스
            if (ObscuredPrefs.GetBool("SlimeBoss", false))
            {
                // This counter has the same tick and reset rules as the mini game counter, but with a
                // fixed 600 seconds and no artifact reduction; after the reset the label stays on
                // the available text.
                ObscuredInt timeCount = ObscuredPrefs.GetInt("SlimeBossTime", 600);

                timeCount--;
                // The value is decremented as an ObscuredInt and written back straight away, so a
                // restart resumes from the saved remaining seconds.
                ObscuredPrefs.SetInt("SlimeBossTime", timeCount);

                if (timeCount < 0)
                {
                    ObscuredPrefs.SetBool("SlimeBoss", false);
                    ObscuredPrefs.SetInt("SlimeBossTime", 600);
                    slimeBossTime.text = "입장 가능";
                    slimeCheckImg.color = greenColor;
                    slimeBtn.interactable = true;
                    slimeCheckText.text = "입장 가능";
                }
                ObscuredPrefs.Save();

                float minute = Mathf.FloorToInt(ObscuredPrefs.GetInt("SlimeBossTime", 600) / 60);
                float second = ObscuredPrefs.GetInt("SlimeBossTime", 600) % 60;
                if (timeCount >= 0)
                    slimeBossTime.text = "입장까지 남은 시간 : " + string.Format("{0:00}:{1:00}", minute, second);
            }

            //다이노 보스
            if (ObscuredPrefs.GetBool("DinoBoss", false))
            {
                // Mirrors the slime boss block with its own "DinoBoss" and "DinoBossTime" keys.
                // The 600 appears as the read fallback, the reset value and the display fallback,
                // so a duration change must touch all three.
                ObscuredInt timeCount = ObscuredPrefs.GetInt("DinoBossTime", 600);

                timeCount--;
                ObscuredPrefs.SetInt("DinoBossTime", timeCount);

                if (timeCount < 0)
                {
                    ObscuredPrefs.SetBool("DinoBoss", false);
                    ObscuredPrefs.SetInt("DinoBossTime", 600);
                    dinoBossTime.text = "입장 가능";
                    dinoCheckImg.color = greenColor;
                    dinoBtn.interactable = true;
                    dinoCheckText.text = "입장 가능";
                }
                ObscuredPrefs.Save();

                float minute = Mathf.FloorToInt(ObscuredPrefs.GetInt("DinoBossTime", 600) / 60);
                float second = ObscuredPrefs.GetInt("DinoBossTime", 600) % 60;
                if (timeCount >= 0)
                    dinoBossTime.text = "입장까지 남은 시간 : " + string.Format("{0:00}:{1:00}", minute, second);
            }
        }
    }

    //유물 팝업 켜기
    public void ArtifactPopupOn()
    {
        // Counted before the toggle, so both opening and closing the artifact panel advance the ad
        // counter.
        AdMobCounting();
        // Toggle pattern used by every popup method: if hidden, close everything, show this panel,
        // tween its nav button to gray over 0.2 s and set isPanel. If already shown, the same
        // press closes it.
        if (!artifactUi.activeSelf)
        {
            AllClose();
            artifactUi.SetActive(true);
            artifactUiBtn.DOColor(Color.gray, 0.2f);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }
    //선물 팝업 켜기
    public void GiftPopupOn()
    {
        if (!giftUi.activeSelf)
        {
            AllClose();
            giftUi.SetActive(true);
            giftUiBtn.DOColor(Color.gray, 0.2f);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }

    //종료 팝업 켜기
    public void ExitPopupOn()
    {
        // Has no nav button to tint. Update calls this when the back key is pressed with nothing
        // open.
        if (!exitUi.activeSelf)
        {
            AllClose();
            exitUi.SetActive(true);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }

    //루비 결과 팝업 켜기
    public void RubyResultPopupOn()
    {
        // Opened like the other popups, without a button tint; pressing again while it is shown
        // closes it.
        if (!rubyResultUi.activeSelf)
        {
            AllClose();
            rubyResultUi.SetActive(true);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }
    //클라우드 팝업 켜기
    public void CloudPopupOn()
    {
        if (!cloudUi.activeSelf)
        {
            AllClose();
            cloudUi.SetActive(true);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }

    //더보기 팝업 켜기
    public void MoreGamePopupOn()
    {
        if (!moreGameUi.activeSelf)
        {
            AllClose();
            moreGameUi.SetActive(true);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }

    //크레딧 팝업 켜기
    public void CreditPopupOn()
    {
        if (!creditUi.activeSelf)
        {
            AllClose();
            creditUi.SetActive(true);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }

    //환경설정 팝업 켜기
    public void SettingPopupOn()
    {
        // settingUi is the panel chosen in Start, so this shows the Android setting panel.
        if (!settingUi.activeSelf)
        {
            AllClose();
            settingUi.SetActive(true);
            settingUiBtn.DOColor(Color.gray, 0.2f);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }


    //미니게임 팝업 켜기
    public void MiniGamePopupOn()
    {
        if (!miniGameUi.activeSelf)
        {
            AllClose();
            miniGameUi.SetActive(true);
            miniGameUiBtn.DOColor(Color.gray, 0.2f);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }
    //리뷰 팝업
    public void ReviewPopupOn()
    {
        if (!reviewUi.activeSelf)
        {
            AllClose();
            reviewUi.SetActive(true);
            isPanel = true;
        }
        else
        {
            AllClose();
        }

    }
    //퀘스트 팝업 켜기
    public void QuestPopupOn()
    {
        if (!questUi.activeSelf)
        {
            AllClose();
            questUi.SetActive(true);
            questUiBtn.DOColor(Color.gray, 0.2f);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }

    //전투하기 팝업 켜기
    public void SelectStagePopupOn()
    {
        if (!selectStageUi.activeSelf)
        {
            AllClose();
            // Turned on after AllClose, because AllClose would otherwise hide the backdrop that
            // belongs with this panel.
            blackUi.SetActive(true);
            selectStageUi.SetActive(true);
            selectStageUiBtn.DOColor(Color.gray, 0.2f);
            isPanel = true;

            // Restores the tab colours for whichever list was last shown, using the same scheme as
            // BossBtn and StageBtn.
            if (battleScrollRect.content == bossSelect)
            {
                battleBtn.color = battleBlueColor;
                bossBtn.color = Color.gray;
            }
            else
            {
                battleBtn.color = Color.gray;
                bossBtn.color = bossRedColor;
            }
        }
        else
        {
            AllClose();
        }
    }

    //상점 팝업 켜기
    public void InAppUiOn()
    {
        if (!inAppUi.activeSelf)
        {
            AllClose();
            inAppUi.SetActive(true);
            inAppUiBtn.DOColor(Color.gray, 0.2f);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }

    //애드몹 카운팅
    public void AdMobCounting()
    {
        // The counter is persisted, so presses carry over between sessions.
        int CountTimes = ObscuredPrefs.GetInt("touchCount", 0);
        ObscuredPrefs.SetInt("touchCount", ++CountTimes);

        ObscuredPrefs.Save();

        // With a stored 49, this press makes 50 and triggers the ad call. The >= also catches any
        // stored value above 50.
        if (CountTimes >= 50)
        {
            if (!ObscuredPrefs.GetBool("NoAdsBuy", false))
            {
                am.AddmobShow();
            }
            // Reset to 0 whether or not the ad call happened, so owners of NoAdsBuy still cycle
            // every 50 presses.
            ObscuredPrefs.SetInt("touchCount", 0);
            ObscuredPrefs.Save();
        }
    }



    //닌자 강화 팝업 켜기
    public void ShurikenLevelUpUiOn()
    {
        //광고.
        AdMobCounting();

        if (!shurikenLevelUpUi.activeSelf)
        {
            AllClose();
            shurikenLevelUpUi.SetActive(true);
            shurikenLevelUpUiBtn.DOColor(Color.gray, 0.2f);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }

    //아이템 팝업 켜기
    public void ItemUiOn()
    {
        //광고.
        AdMobCounting();

        if (!itemUi.activeSelf)
        {
            AllClose();
            itemUi.SetActive(true);
            itemUiBtn.DOColor(Color.gray, 0.2f);

            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }

    //게임 종료
    public void GameExitButton()
    {
        // Application.Quit has no effect in the Unity editor; it only closes a built player.
        Application.Quit();
    }


    //전투하기 팝업 켜기
    public void WarUiOn()
    {
        //광고.
        AdMobCounting();

        if (!warUi.activeSelf)
        {
            AllClose();
            warUi.SetActive(true);
            warUiBtn.DOColor(Color.gray, 0.2f);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }

    //닌자 도감 팝업 켜기
    public void ShurikenDogamUiOn()
    {
        if (!shurikenDogamUi.activeSelf)
        {
            AllClose();
            shurikenDogamUi.SetActive(true);
            shurikenDogamUiBtn.DOColor(Color.gray, 0.2f);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }

    //몬스터 도감 팝업 켜기
    public void MonsterDogamUiOn()
    {
        if (!monsterDogamUi.activeSelf)
        {
            AllClose();
            monsterDogamUi.SetActive(true);
            // Tints the same image as ShurikenDogamUiOn, and ResetBtnColor restores it along with
            // that one.
            shurikenDogamUiBtn.DOColor(Color.gray, 0.2f);
            isPanel = true;
        }
        else
        {
            AllClose();
        }
    }

    //전체 종료
    public void AllClose()
    {
        // The sound plays on every call, even when nothing is open. Opening a popup therefore
        // plays it once through this call.
        sm.BuyBTN();

        // Same panel list as the Escape test in Update. The body runs only if at least one panel
        // is visible, so isPanel and the button colours stay as they are when nothing is open.
        if (shurikenLevelUpUi.activeSelf || itemUi.activeSelf || warUi.activeSelf || inAppUi.activeSelf || shurikenDogamUi.activeSelf || monsterDogamUi.activeSelf || miniGameUi.activeSelf || selectStageUi.activeSelf || questUi.activeSelf || artifactUi.activeSelf || reviewUi.activeSelf || giftUi.activeSelf || settingUi.activeSelf || exitUi.activeSelf || creditUi.activeSelf || moreGameUi.activeSelf || cloudUi.activeSelf || rubyResultUi.activeSelf || blackUi.activeSelf)
        {
            itemUi.SetActive(false);
            shurikenLevelUpUi.SetActive(false);
            warUi.SetActive(false);
            inAppUi.SetActive(false);
            shurikenDogamUi.SetActive(false);
            monsterDogamUi.SetActive(false);
            miniGameUi.SetActive(false);
            selectStageUi.SetActive(false);
            questUi.SetActive(false);
            artifactUi.SetActive(false);
            reviewUi.SetActive(false);
            giftUi.SetActive(false);
            settingUi.SetActive(false);
            exitUi.SetActive(false);
            creditUi.SetActive(false);
            moreGameUi.SetActive(false);
            cloudUi.SetActive(false);
            rubyResultUi.SetActive(false);
            blackUi.SetActive(false);
            // Called last so the tint of the panel being closed is also tweened back.
            ResetBtnColor();
            isPanel = false;
        }
    }

    //버튼 색 원상 복귀.
    public void ResetBtnColor()
    {
        // Each button returns to its own rest colour: btnBasicColor or white. The battle/boss tab
        // colours are set directly elsewhere and are not touched here.
        shurikenLevelUpUiBtn.DOColor(btnBasicColor, 0.2f);
        itemUiBtn.DOColor(btnBasicColor, 0.2f);
        warUiBtn.DOColor(btnBasicColor, 0.2f);
        inAppUiBtn.DOColor(Color.white, 0.2f);
        shurikenDogamUiBtn.DOColor(Color.white, 0.2f);
        questUiBtn.DOColor(Color.white, 0.2f);
        selectStageUiBtn.DOColor(btnBasicColor, 0.2f);
        artifactUiBtn.DOColor(btnBasicColor, 0.2f);
        giftUiBtn.DOColor(Color.white, 0.2f);
        settingUiBtn.DOColor(Color.white, 0.2f);
        miniGameUiBtn.DOColor(btnBasicColor, 0.2f);
    }

    //배틀씬으로 이동
    public void BattleSceneMove(int stage)
    {


        // The chosen stage number is saved before the transition starts, so it is already stored
        // when the battle scene loads.
        ObscuredPrefs.SetInt("Stage", stage);
        ObscuredPrefs.Save();

        // Resources.Load returns null for a missing path, and Instantiate would then throw. The
        // prefab must stay under a Resources folder at this path.
        GameObject prefabTransition = (GameObject)Resources.Load("Transitions/SMNinjaTransition");
        GameObject transition = Instantiate(prefabTransition);
        SMTransition trans = transition.GetComponent<SMTransition>();
        trans.screenId = "BattleScene";

        // 트랜지션 실행 도중 버튼을 누를 수 도 있으니까
        // 씬 전환 실행하자마자 GraphicRaycaster를 꺼버림.
        canvas.GetComponent<GraphicRaycaster>().enabled = false;
    }

    //보스씬으로 이동
    public void BossSceneMove(int stage)
    {
        // Same transition steps as BattleSceneMove but aimed at "BossScene". No "Stage" value is
        // written.
        GameObject prefabTransition = (GameObject)Resources.Load("Transitions/SMNinjaTransition");
        GameObject transition = Instantiate(prefabTransition);
        SMTransition trans = transition.GetComponent<SMTransition>();
        trans.screenId = "BossScene";

        // Input is blocked here for the same reason as in BattleSceneMove.
        canvas.GetComponent<GraphicRaycaster>().enabled = false;
    }
    //보스씬2으로 이동
    public void BossSceneMove2(int stage)
    {
        GameObject prefabTransition = (GameObject)Resources.Load("Transitions/SMNinjaTransition");
        GameObject transition = Instantiate(prefabTransition);
        SMTransition trans = transition.GetComponent<SMTransition>();
        // Only the screen id differs from BossSceneMove.
        trans.screenId = "BossScene2";

        canvas.GetComponent<GraphicRaycaster>().enabled = false;
    }

    //미니게임씬으로 이동
    public void MiniGameSceneMove()
    {
        // Same transition steps, aimed at "MiniGameScene". The mini game cooldown flag is not
        // touched here.
        GameObject prefabTransition = (GameObject)Resources.Load("Transitions/SMNinjaTransition");
        GameObject transition = Instantiate(prefabTransition);
        SMTransition trans = transition.GetComponent<SMTransition>();
        trans.screenId = "MiniGameScene";

        canvas.GetComponent<GraphicRaycaster>().enabled = false;
    }
}
