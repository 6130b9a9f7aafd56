/*
 * Drives twelve quests: shuriken, monster, throw and time, each with basic, intermediate and
 * advanced tiers. Progress lives in ObscuredPrefs under "Quest…" keys. The CountUp methods redraw
 * text, gauge fill and button state from those keys, and Notice reads the gauges to toggle the
 * notice object. A claim button re-checks the stored count, subtracts the target through
 * pf.CountSub, redraws, refreshes Notice and flies a ruby reward to the UI. Start draws everything
 * once, then starts two endless coroutines: one re-runs Notice every five seconds, and one calls
 * pf.CountPlus on the time keys each second and redraws the time quests.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
    public MainButton mb;
    public GoogleManager gm;
    public Prefs pf;
    public ItemManager im;

    public GameObject ruby;
    public Transform[] rubyPos;

    public GameObject notice;

    public ObscuredInt questBasicShurikenCount = 0;
    public ObscuredInt questIntermediateShurikenCount = 0;
    public ObscuredInt questAdvancedShurikenCount = 0;

    //-------------

    public ObscuredInt questBasicMonsterCount = 0;
    public ObscuredInt questIntermediateMonsterCount = 0;
    public ObscuredInt questAdvancedMonsterCount = 0;

    //-------------

    public ObscuredInt questBasicThrowCount = 0;
    public ObscuredInt questIntermediateThrowCount = 0;
    public ObscuredInt questAdvancedThrowCount = 0;

    //-------------

    public ObscuredInt questBasicTimeCount = 0;
    public ObscuredInt questIntermediateTimeCount = 0;
    public ObscuredInt questAdvancedTimeCount = 0;

    //-------------

    public Image shurikenBasicGageBar;
    public Image shurikenIntermediateGageBar;
    public Image shurikenAdvancedGageBar;

    public Text shurikeBasicText;
    public Text shurikenIntermediateText;
    public Text shurikenAdvancedText;

    public Button shurikenBasicBtn;
    public Button shurikenIntermediateBtn;
    public Button shurikenAdvancedBtn;

    //Material off

    public GameObject shurikenBasicBtnOff;
    public GameObject shurikenIntermediateBtnOff;
    public GameObject shurikenAdvancedBtnOff;

    //-------------

    public Image monsterBasicGageBar;
    public Image monsterIntermediateGageBar;
    public Image monsterAdvancedGageBar;

    public Text monsterBasicText;
    public Text monsterIntermediateText;
    public Text monsterAdvancedText;

    public Button monsterBasicBtn;
    public Button monsterIntermediateBtn;
    public Button monsterAdvancedBtn;

    //Material off

    public GameObject monsterBasicBtnOff;
    public GameObject monsterIntermediateBtnOff;
    public GameObject monsterAdvancedBtnOff;

    //-------------

    public Image throwBasicGageBar;
    public Image throwIntermediateGageBar;
    public Image throwAdvancedGageBar;

    public Text throwBasicText;
    public Text throwIntermediateText;
    public Text throwAdvancedText;

    public Button throwBasicBtn;
    public Button throwIntermediateBtn;
    public Button throwAdvancedBtn;

    //Material off

    public GameObject throwBasicBtnOff;
    public GameObject throwIntermediateBtnOff;
    public GameObject throwAdvancedBtnOff;

    //-------------

    public Image timeBasicGageBar;
    public Image timeIntermediateGageBar;
    public Image timeAdvancedGageBar;

    public Text timeBasicText;
    public Text timeIntermediateText;
    public Text timeAdvancedText;

    public Button timeBasicBtn;
    public Button timeIntermediateBtn;
    public Button timeAdvancedBtn;

    //Material off

    public GameObject timeBasicBtnOff;
    public GameObject timeIntermediateBtnOff;
    public GameObject timeAdvancedBtnOff;

    //-------------

    private void Awake()
    {
    }

    /// <summary>
    /// All four redraws must run before Notice, because Notice reads the gauge fillAmount values
    /// these methods set.
    /// </summary>
    void Start()
    {
        QuestShurikenCountUp();
        QuestMonsterCountUp();
        QuestThrowCountUp();
        QuestTimeCountUp();

        Notice();
        StartCoroutine(NoticeWhile());
        StartCoroutine(TimeQuest());
    }

    /// <summary>
    /// Runs for the object's lifetime. Each one-second tick passes 1 to pf.CountPlus for the three
    /// time quest keys and the rank and review keys. It then redraws the time quests, which also
    /// checks the review popup.
    /// </summary>
    IEnumerator TimeQuest()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            pf.CountPlus("QuestBasicTimeCount", 1);
            pf.CountPlus("QuestIntermediateTimeCount", 1);
            pf.CountPlus("QuestAdvancedTimeCount", 1);
            pf.CountPlus("RankTimeCount", 1);
            pf.CountPlus("ReviewTimeCount", 1);

            QuestTimeCountUp();
        }
    }

    /// <summary>
    /// Picks up gauge changes that no claim button followed with its own Notice call, at most five
    /// seconds late.
    /// </summary>
    IEnumerator NoticeWhile()
    {
        while (true)
        {//5초 마다
            yield return new WaitForSeconds(5f);
            Notice();
        }
    }

    public void Notice()
    {
        // Image.fillAmount is clamped to 0..1, so a count above its target (60 of 50 gives 1.2)
        // still reads exactly 1. A full gauge is exact because count/target is 1.0 at equality.
        if (shurikenBasicGageBar.fillAmount == 1 ||
            shurikenIntermediateGageBar.fillAmount == 1 ||
            shurikenAdvancedGageBar.fillAmount == 1 ||
            monsterBasicGageBar.fillAmount == 1 ||
            monsterIntermediateGageBar.fillAmount == 1 ||
            monsterAdvancedGageBar.fillAmount == 1 ||
            throwBasicGageBar.fillAmount == 1 ||
            throwIntermediateGageBar.fillAmount == 1 ||
            throwAdvancedGageBar.fillAmount == 1 ||
            timeBasicGageBar.fillAmount == 1 ||
            timeIntermediateGageBar.fillAmount == 1 ||
            timeAdvancedGageBar.fillAmount == 1)
        {
            notice.SetActive(true);
        }
        else
        {
            notice.SetActive(false);
        }
    }

    //Shuriken =====================================================================================
    public void QuestShurikenCountUp()
    {//Text & GageBar
        // A missing key reads as 0, so a new player sees empty gauges.
        int basicShurikenCount = ObscuredPrefs.GetInt("QuestBasicShurikenCount", 0);
        int intermediateShurikenCount = ObscuredPrefs.GetInt("QuestIntermediateShurikenCount", 0);
        int advancedShurikenCount = ObscuredPrefs.GetInt("QuestAdvancedShurikenCount", 0);

        shurikeBasicText.text = basicShurikenCount + "/ 50";
        shurikenIntermediateText.text = intermediateShurikenCount + "/ 200";
        shurikenAdvancedText.text = advancedShurikenCount + "/ 800";

        // The float cast avoids integer division: 25/50 gives 0.5 here, where integer division
        // would stay 0 until the count is full.
        shurikenBasicGageBar.fillAmount = (float)basicShurikenCount / 50;
        shurikenIntermediateGageBar.fillAmount = (float)intermediateShurikenCount / 200;
        shurikenAdvancedGageBar.fillAmount = (float)advancedShurikenCount / 800;

        // The threshold equals the gauge divisor, so the button unlocks exactly when the gauge is
        // full. The Off overlay always takes the opposite state of interactable.
        if (basicShurikenCount >= 50) 
        {//Material off
            shurikenBasicBtn.interactable = true;
            shurikenBasicBtnOff.SetActive(false);
        }
        else 
        {
            shurikenBasicBtn.interactable = false;
            shurikenBasicBtnOff.SetActive(true);
        }

        if (intermediateShurikenCount >= 200) 
        {//Material off
            shurikenIntermediateBtn.interactable = true;
            shurikenIntermediateBtnOff.SetActive(false);
        }
        else 
        {
            shurikenIntermediateBtn.interactable = false;
            shurikenIntermediateBtnOff.SetActive(true);
        }

        if (advancedShurikenCount >= 800) 
        {//Material off
            shurikenAdvancedBtn.interactable = true;
            shurikenAdvancedBtnOff.SetActive(false);
        }
        else 
        {
            shurikenAdvancedBtn.interactable = false;
            shurikenAdvancedBtnOff.SetActive(true);
        }
    }

    /// <summary>
    /// Re-reads the stored count instead of relying on the button's interactable state. It
    /// subtracts exactly the target, so any surplus carries over: 73 becomes 23. The redraw must
    /// come before Notice, since Notice reads the new fill.
    /// </summary>
    public void ShurikenBasicButton()
    {
        int basicShurikenCount = ObscuredPrefs.GetInt("QuestBasicShurikenCount", 0);
        if (basicShurikenCount >= 50) 
        {
            pf.CountSub("QuestBasicShurikenCount", 50);
            QuestShurikenCountUp();
            Notice();
            // rubyPos holds twelve spawn points, ordered shuriken, monster, throw, time, each
            // basic, intermediate, advanced. Rewards are 1, 3 and 10 rubies by tier.
            RubyCreate(rubyPos[0], 1);
            gm.AchiveMentSuccess5();
        }
    }

    /// <summary>
    /// Same claim flow as the basic tier, with a target of 200, spawn point 1 and 3 rubies.
    /// </summary>
    public void ShurikenIntermediateButton()
    {
        int intermediateShurikenCount = ObscuredPrefs.GetInt("QuestIntermediateShurikenCount", 0);
        if (intermediateShurikenCount >= 200) 
        {
            pf.CountSub("QuestIntermediateShurikenCount", 200);
            QuestShurikenCountUp();
            Notice();
            RubyCreate(rubyPos[1], 3);
            gm.AchiveMentSuccess6();
        }     
    }

    /// <summary>
    /// Same claim flow with a target of 800, spawn point 2 and 10 rubies.
    /// </summary>
    public void ShurikenAdvancedButton()
    {
        int advancedShurikenCount = ObscuredPrefs.GetInt("QuestAdvancedShurikenCount", 0);
        if (advancedShurikenCount >= 800) 
        {
            pf.CountSub("QuestAdvancedShurikenCount", 800);
            QuestShurikenCountUp();
            Notice();
            RubyCreate(rubyPos[2], 10);
            gm.AchiveMentSuccess7();
        }
    }

    //Monster =====================================================================================
    public void QuestMonsterCountUp()
    {
        // Monster targets are 300, 1200 and 4800. Each tier is four times the one before, the same
        // ratio the other categories use.
        int basicMonsterCount = ObscuredPrefs.GetInt("QuestBasicMonsterCount", 0);
        int intermediateMonsterCount = ObscuredPrefs.GetInt("QuestIntermediateMonsterCount", 0);
        int advancedMonsterCount = ObscuredPrefs.GetInt("QuestAdvancedMonsterCount", 0);

        monsterBasicText.text = basicMonsterCount + "/ 300";
        monsterIntermediateText.text = intermediateMonsterCount + "/ 1200";
        monsterAdvancedText.text = advancedMonsterCount + "/ 4800";

        monsterBasicGageBar.fillAmount = (float)basicMonsterCount / 300;
        monsterIntermediateGageBar.fillAmount = (float)intermediateMonsterCount / 1200;
        monsterAdvancedGageBar.fillAmount = (float)advancedMonsterCount / 4800;

        if (basicMonsterCount >= 300) 
        {//Material off
            monsterBasicBtn.interactable = true;
            monsterBasicBtnOff.SetActive(false);
        }
        else 
        {
            monsterBasicBtn.interactable = false;
            monsterBasicBtnOff.SetActive(true);
        }

        if (intermediateMonsterCount >= 1200) 
        {//Material off
            monsterIntermediateBtn.interactable = true;
            monsterIntermediateBtnOff.SetActive(false);
        }
        else 
        {
            monsterIntermediateBtn.interactable = false;
            monsterIntermediateBtnOff.SetActive(true);
        }

        if (advancedMonsterCount >= 4800) 
        {//Material off
            monsterAdvancedBtn.interactable = true;
            monsterAdvancedBtnOff.SetActive(false);
        }
        else 
        {
            monsterAdvancedBtn.interactable = false;
            monsterAdvancedBtnOff.SetActive(true);
        }
    }

    /// <summary>
    /// Claims 300 of the stored count. A count of 350 leaves 50, which still counts toward the next
    /// claim.
    /// </summary>
    public void MonsterBasicButton()
    {
        int basicMonsterCount = ObscuredPrefs.GetInt("QuestBasicMonsterCount", 0);
        if (basicMonsterCount >= 300) 
        {
            pf.CountSub("QuestBasicMonsterCount", 300);
            QuestMonsterCountUp();
            Notice();
            RubyCreate(rubyPos[3], 1);
            gm.AchiveMentSuccess8();
        }
    }

    /// <summary>
    /// Claims 1200 and rewards 3 rubies at spawn point 4.
    /// </summary>
    public void MonsterIntermediateButton()
    {
        int intermediateMonsterCount = ObscuredPrefs.GetInt("QuestIntermediateMonsterCount", 0);
        if (intermediateMonsterCount >= 1200) 
        {
            pf.CountSub("QuestIntermediateMonsterCount", 1200);
            QuestMonsterCountUp();
            Notice();
            RubyCreate(rubyPos[4], 3);
            gm.AchiveMentSuccess9();
        }
    }

    /// <summary>
    /// Claims 4800 and rewards 10 rubies at spawn point 5.
    /// </summary>
    public void MonsterAdvancedButton()
    {
        int advancedMonsterCount = ObscuredPrefs.GetInt("QuestAdvancedMonsterCount", 0);
        if (advancedMonsterCount >= 4800)
        {
            pf.CountSub("QuestAdvancedMonsterCount", 4800);
            QuestMonsterCountUp();
            Notice();
            RubyCreate(rubyPos[5], 10);
            gm.AchiveMentSuccess10();
        }
    }

    //Throw =====================================================================================
    public void QuestThrowCountUp()
    {
        // Throw targets are 400, 1600 and 6400. Unlike the shuriken and monster labels, these
        // texts have no space after the slash.
        int basicThrowCount = ObscuredPrefs.GetInt("QuestBasicThrowCount", 0);
        int intermediateThrowCount = ObscuredPrefs.GetInt("QuestIntermediateThrowCount", 0);
        int advancedThrowCount = ObscuredPrefs.GetInt("QuestAdvancedThrowCount", 0);

        throwBasicText.text = basicThrowCount + "/400";
        throwIntermediateText.text = intermediateThrowCount + "/1600";
        throwAdvancedText.text = advancedThrowCount + "/6400";

        throwBasicGageBar.fillAmount = (float)basicThrowCount / 400;
        throwIntermediateGageBar.fillAmount = (float)intermediateThrowCount / 1600;
        throwAdvancedGageBar.fillAmount = (float)advancedThrowCount / 6400;

        if (basicThrowCount >= 400) 
        {//Material off
            throwBasicBtn.interactable = true;
            throwBasicBtnOff.SetActive(false);
        }
        else 
        {
            throwBasicBtn.interactable = false;
            throwBasicBtnOff.SetActive(true);
        }

        if (intermediateThrowCount >= 1600) 
        {//Material off
            throwIntermediateBtn.interactable = true;
            throwIntermediateBtnOff.SetActive(false);
        }
        else 
        {
            throwIntermediateBtn.interactable = false;
            throwIntermediateBtnOff.SetActive(true);
        }

        if (advancedThrowCount >= 6400) 
        {//Material off
            throwAdvancedBtn.interactable = true;
            throwAdvancedBtnOff.SetActive(false);
        }
        else 
        {
            throwAdvancedBtn.interactable = false;
            throwAdvancedBtnOff.SetActive(true);
        }
    }

    /// <summary>
    /// Claims 400 and rewards 1 ruby at spawn point 6.
    /// </summary>
    public void ThrowBasicButton()
    {
        int basicThrowCount = ObscuredPrefs.GetInt("QuestBasicThrowCount", 0);
        if (basicThrowCount >= 400) 
        {
            pf.CountSub("QuestBasicThrowCount", 400);
            QuestThrowCountUp();
            Notice();
            RubyCreate(rubyPos[6], 1);
            gm.AchiveMentSuccess11();
        }
    }

    /// <summary>
    /// Claims 1600 and rewards 3 rubies at spawn point 7.
    /// </summary>
    public void ThrowIntermediateButton()
    {
        int intermediateThrowCount = ObscuredPrefs.GetInt("QuestIntermediateThrowCount", 0);
        if (intermediateThrowCount >= 1600) 
        {
            pf.CountSub("QuestIntermediateThrowCount", 1600);
            QuestThrowCountUp();
            Notice();
            RubyCreate(rubyPos[7], 3);
            gm.AchiveMentSuccess12();
        }
    }

    /// <summary>
    /// Claims 6400 and rewards 10 rubies at spawn point 8.
    /// </summary>
    public void ThrowAdvancedButton()
    {
        int advancedThrowCount = ObscuredPrefs.GetInt("QuestAdvancedThrowCount", 0);
        if (advancedThrowCount >= 6400) 
        {
            pf.CountSub("QuestAdvancedThrowCount", 6400);
            QuestThrowCountUp();
            Notice();
            RubyCreate(rubyPos[8], 10);
            gm.AchiveMentSuccess13();
        }
    }

    //Time =====================================================================================
    public void QuestTimeCountUp()
    {
        // These keys are raised by TimeQuest, so targets of 600, 2400 and 9600 count its
        // one-second ticks.
        int basicTimeCount = ObscuredPrefs.GetInt("QuestBasicTimeCount", 0);
        int intermediateTimeCount = ObscuredPrefs.GetInt("QuestIntermediateTimeCount", 0);
        int advancedTimeCount = ObscuredPrefs.GetInt("QuestAdvancedTimeCount", 0);

        // The review counter is read here so the popup check runs on every TimeQuest tick.
        int reviewTimeCount = ObscuredPrefs.GetInt("ReviewTimeCount", 0);

        timeBasicText.text = basicTimeCount + "/600";
        timeIntermediateText.text = intermediateTimeCount + "/2400";
        timeAdvancedText.text = advancedTimeCount + "/9600";

        timeBasicGageBar.fillAmount = (float)basicTimeCount / 600;
        timeIntermediateGageBar.fillAmount = (float)intermediateTimeCount / 2400;
        timeAdvancedGageBar.fillAmount = (float)advancedTimeCount / 9600;


        if (basicTimeCount >= 600) 
        {//Material off
            timeBasicBtn.interactable = true;
            timeBasicBtnOff.SetActive(false);
        }
        else 
        {
            timeBasicBtn.interactable = false;
            timeBasicBtnOff.SetActive(true);
        }

        if (intermediateTimeCount >= 2400) 
        {//Material off
            timeIntermediateBtn.interactable = true;
            timeIntermediateBtnOff.SetActive(false);
        }
        else 
        {
            timeIntermediateBtn.interactable = false;
            timeIntermediateBtnOff.SetActive(true);
        }

        if (advancedTimeCount >= 9600) 
        {//Material off
            timeAdvancedBtn.interactable = true;
            timeAdvancedBtnOff.SetActive(false);
        }
        else 
        {
            timeAdvancedBtn.interactable = false;
            timeAdvancedBtnOff.SetActive(true);
        }

        //리뷰
        if (!ObscuredPrefs.GetBool("REVIEW", false))
        {
            // The checks use exact equality, so the popup fires only on a call where the stored
            // value sits on a mark. Start and the time claim buttons also call this method, so a
            // value saved exactly on a mark shows the popup on those calls as well.
            if (reviewTimeCount == 480)//8분
            {
                mb.ReviewPopupOn();
            }
            if (reviewTimeCount == 960)//16분
            {
                mb.ReviewPopupOn();
            }
            if (reviewTimeCount == 1440)//24분
            {
                mb.ReviewPopupOn();
            }
        }
    }

    /// <summary>
    /// Claims 600 ticks and rewards 1 ruby at spawn point 9. The claim leaves the review counter
    /// untouched.
    /// </summary>
    public void TimeBasicButton()
    {
        int basicTimeCount = ObscuredPrefs.GetInt("QuestBasicTimeCount", 0);
        if (basicTimeCount >= 600) 
        {
            pf.CountSub("QuestBasicTimeCount", 600);
            QuestTimeCountUp();
            Notice();
            RubyCreate(rubyPos[9], 1);
            gm.AchiveMentSuccess14();
        }
    }

    /// <summary>
    /// Claims 2400 ticks and rewards 3 rubies at spawn point 10.
    /// </summary>
    public void TimeIntermediateButton()
    {
        int intermediateTimeCount = ObscuredPrefs.GetInt("QuestIntermediateTimeCount", 0);
        if (intermediateTimeCount >= 2400) 
        {
            pf.CountSub("QuestIntermediateTimeCount", 2400);
            QuestTimeCountUp();
            Notice();
            RubyCreate(rubyPos[10], 3);
            gm.AchiveMentSuccess15();
        }
    }

    /// <summary>
    /// Claims 9600 ticks and rewards 10 rubies at spawn point 11.
    /// </summary>
    public void TimeAdvancedButton()
    {
        int advancedTimeCount = ObscuredPrefs.GetInt("QuestAdvancedTimeCount", 0);
        if (advancedTimeCount >= 9600) 
        {
            pf.CountSub("QuestAdvancedTimeCount", 9600);
            QuestTimeCountUp();
            Notice();
            RubyCreate(rubyPos[11], 10);
            gm.AchiveMentSuccess16();
        }
    }

    //Ruby Create =====================================================================================
    public void RubyCreate(Transform t, int count)
    {
        // Spawns the ruby at the quest's own spawn point. It then moves to im.rubyUiTr over 0.5
        // seconds, and im.rubyCtrl receives the same object, the same 0.5 and the reward count.
        GameObject rubyEffect = Instantiate(ruby, t.position, Quaternion.identity);
        rubyEffect.transform.DOMove(im.rubyUiTr.position, 0.5f);
        StartCoroutine(im.rubyCtrl(rubyEffect, 0.5f, count));
    }
}
