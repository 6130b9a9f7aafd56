/*
 * Connects the game to Google Play Games services: it signs the player in, reports achievements
 * and leaderboard scores, and copies the locally stored ObscuredPrefs values to and from a cloud
 * saved-game slot. Saving flattens a fixed list of pref keys into one '@'-separated string of
 * TYPE#KEY#VALUE entries in ValueAdd, then wraps it in GameData with a header and play time and
 * writes it as bytes. Loading runs the same path backwards: ValueCut writes each entry back into
 * ObscuredPrefs and the title scene is reloaded. Save and Load each call InitStart and set
 * isSaving, and then a chain of callbacks runs: SavedGameSelected, SavedGameOpened, and finally
 * SavedGameWritten or SavedGameLoaded. Every step in that chain reads the shared isSaving flag and
 * slot0.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;


/// <summary>
/// ValueAdd reads the array lengths of pf, am and gm to decide how many indexed keys to write, so
/// those references must be assigned before a save starts.
/// </summary>
public class GoogleManager : MonoBehaviour {
    #region Achievement & Leaderboard IDs

    public GameObject cloudNoticePopup;
    public Button cloudNotice;
    public Text cloudNoticeText;
    public Prefs pf;
    public ArtifactManager am;
    public GiftManager gm;
    /// <summary>
    /// Save or Load sets this before the slot picker opens. The later callbacks read it to choose
    /// between the write path and the read path, so starting a new Save or Load changes which path
    /// any pending callbacks take.
    /// </summary>
    bool isSaving = false;
    /// <summary>
    /// InitStart replaces this on each Save and Load. It then holds either the outgoing data when
    /// saving or the decoded cloud data after a load.
    /// </summary>
    private GameData slot0;
    public void CloudNoticePopupOff()
    {
        cloudNoticePopup.SetActive(false);
    }


    /// <summary>
    /// Activates the platform and signs the player in. On success it reports the shuriken-tier
    /// achievements that the player's progress has reached; a failed sign-in does nothing.
    /// </summary>
    public void GoogleLoginBtn()
    {
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                // The tiers are cumulative and based on lastShuriken + 1. For example,
                // lastShuriken 11 gives 12, which fails the 20 and 15 checks and passes the 10
                // check, so achievements 1 and 2 are reported. A value below 4 gives a result
                // under 5, and nothing is reported.
                if (pf.lastShuriken + 1 >= 20)
                {
                    AchiveMentSuccess1();
                    AchiveMentSuccess2();
                    AchiveMentSuccess3();
                    AchiveMentSuccess4();
                }
                else if (pf.lastShuriken + 1 >= 15)
                {
                    AchiveMentSuccess1();
                    AchiveMentSuccess2();
                    AchiveMentSuccess3();
                }
                else if (pf.lastShuriken + 1 >= 10)
                {
                    AchiveMentSuccess1();
                    AchiveMentSuccess2();
                }
                else if (pf.lastShuriken + 1 >= 5)
                {
                    AchiveMentSuccess1();
                }
            }
            else
            {
            }
        });

    }
    /// <summary>
    /// These ids are passed to Social.ReportProgress. Achievements 1 to 4 are the ones the shuriken
    /// tiers in the sign-in and achievement buttons report.
    /// </summary>
    public const string achievement_1 = "ACHIEVEMENT_ID_1";

    public const string achievement_2 = "ACHIEVEMENT_ID_2";

    public const string achievement_3 = "ACHIEVEMENT_ID_3";

    public const string achievement_4 = "ACHIEVEMENT_ID_4";

    public const string achievement_5 = "ACHIEVEMENT_ID_5";

    public const string achievement_6 = "ACHIEVEMENT_ID_6";

    public const string achievement_7 = "ACHIEVEMENT_ID_7";

    public const string achievement_8 = "ACHIEVEMENT_ID_8";

    public const string achievement_9 = "ACHIEVEMENT_ID_9";

    public const string achievement_10 = "ACHIEVEMENT_ID_10";

    public const string achievement_11 = "ACHIEVEMENT_ID_11";

    public const string achievement_12 = "ACHIEVEMENT_ID_12";

    public const string achievement_13 = "ACHIEVEMENT_ID_13";

    public const string achievement_14 = "ACHIEVEMENT_ID_14";

    public const string achievement_15 = "ACHIEVEMENT_ID_15";

    public const string achievement_16 = "ACHIEVEMENT_ID_16";


    /// <summary>
    /// In LeaderBoardBtn, board 1 gets the shuriken count, 2 the monster count, 3 the throw count,
    /// 4 the time count and 5 the summed levels of owned shurikens.
    /// </summary>
    public const string leaderboard_1 = "LEADERBOARD_ID_1";

    public const string leaderboard_2 = "LEADERBOARD_ID_2";

    public const string leaderboard_3 = "LEADERBOARD_ID_3";

    public const string leaderboard_4 = "LEADERBOARD_ID_4";

    public const string leaderboard_5 = "LEADERBOARD_ID_5";
    #endregion

    /// <summary>
    /// Configures and activates the platform as soon as the scene starts, and begins the first
    /// sign-in attempt.
    /// </summary>
    void Start()
    {

        InitStart();

    }

    /// <summary>
    /// Reporting 100 percent unlocks the achievement in one call. The result callback is empty, so
    /// a failed report is neither retried nor logged.
    /// </summary>
    public void AchiveMentSuccess1()
    {
        Social.ReportProgress(achievement_1, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess2()
    {
        Social.ReportProgress(achievement_2, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess3()
    {
        Social.ReportProgress(achievement_3, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess5()
    {
        Social.ReportProgress(achievement_5, 100.0f, (bool ok) => {

        });
    }

    public void AchiveMentSuccess6()
    {
        Social.ReportProgress(achievement_6, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess7()
    {
        Social.ReportProgress(achievement_7, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess8()
    {
        Social.ReportProgress(achievement_8, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess9()
    {
        Social.ReportProgress(achievement_9, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess10()
    {
        Social.ReportProgress(achievement_10, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess11()
    {
        Social.ReportProgress(achievement_11, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess12()
    {
        Social.ReportProgress(achievement_12, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess13()
    {
        Social.ReportProgress(achievement_13, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess14()
    {
        Social.ReportProgress(achievement_14, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess15()
    {
        Social.ReportProgress(achievement_15, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess16()
    {
        Social.ReportProgress(achievement_16, 100.0f, (bool ok) => {

        });
    }
    public void AchiveMentSuccess4()
    {
        Social.ReportProgress(achievement_4, 100.0f, (bool ok) => {

        });
    }


    /// <summary>
    /// Signs in first and opens the leaderboards only on success. A failed sign-in gives no
    /// feedback.
    /// </summary>
    public void RankingButton()
    {



        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                LeaderBoardBtn();
            }
            else
            {

            }
        });

    }
    /// <summary>
    /// Pushes the stored counters to all five leaderboards and then opens the leaderboard UI. The
    /// UI call does not wait for any of the score callbacks.
    /// </summary>
    public void LeaderBoardBtn()
    {

        int shurikenCounts = ObscuredPrefs.GetInt("RankShurikenCount", 0);
        int monsterCounts = ObscuredPrefs.GetInt("RankMonsterCount", 0);
        int throwCounts = ObscuredPrefs.GetInt("RankThrowCount", 0);
        int timeCounts = ObscuredPrefs.GetInt("RankTimeCount", 0);
        int ownedShurikenLevels = 0;
        // This checks a fixed 24 indices, independent of the pf.shurikenPrefab.Length used by
        // ValueAdd. Each owned shuriken adds its level plus one. For example, owned shuriken 0 at
        // level 2 and owned shuriken 3 at level 0 give 3 + 1 = 4.
        for (int i = 0; i < 24; i++)
        {
            bool isOwned = ObscuredPrefs.GetBool("BOOLShuriken" + i, false);
            if (isOwned)
            {
                ownedShurikenLevels += ObscuredPrefs.GetInt("ShurikenLV" + i, 0) + 1;
            }
        }
        Social.ReportScore(shurikenCounts, leaderboard_1, (bool success) => {

        });
        Social.ReportScore(monsterCounts, leaderboard_2, (bool success) => {

        });
        Social.ReportScore(throwCounts, leaderboard_3, (bool success) => {

        });
        Social.ReportScore(timeCounts, leaderboard_4, (bool success) => {

        });
        Social.ReportScore(ownedShurikenLevels, leaderboard_5, (bool success) => {

        });
        // The cast requires Social.Active to be the PlayGamesPlatform, which Activate in InitStart
        // or GoogleLoginBtn sets up. Any other active platform makes the cast throw.
        PlayGamesPlatform platform = (PlayGamesPlatform)Social.Active;
        platform.ShowLeaderboardUI();

    }
    /// <summary>
    /// Uses the same cumulative shuriken tiers as GoogleLoginBtn, then opens the achievements UI.
    /// Both steps happen only after a successful sign-in.
    /// </summary>
    public void AchievementButton()
    {

        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                if (pf.lastShuriken + 1 >= 20)
                {
                    AchiveMentSuccess1();
                    AchiveMentSuccess2();
                    AchiveMentSuccess3();
                    AchiveMentSuccess4();
                }
                else if (pf.lastShuriken + 1 >= 15)
                {
                    AchiveMentSuccess1();
                    AchiveMentSuccess2();
                    AchiveMentSuccess3();
                }
                else if (pf.lastShuriken + 1 >= 10)
                {
                    AchiveMentSuccess1();
                    AchiveMentSuccess2();
                }
                else if (pf.lastShuriken + 1 >= 5)
                {
                    AchiveMentSuccess1();
                }
                PlayGamesPlatform platform = (PlayGamesPlatform)Social.Active;
                platform.ShowAchievementsUI();
            }
            else
            {
            }
        });
    }
    /// <summary>
    /// Start, Save and Load all call this, so each Save or Load configures the platform with saved
    /// games enabled again and signs in again. Save and Load open the slot picker as soon as this
    /// returns, without waiting for the authentication callback.
    /// </summary>
    public void InitStart()
    {
        // Discards any previous GameData. Save must call this before it assigns slot0.Data, or the
        // fresh object would replace the snapshot it just took.
        slot0 = new GameData("New game");

        // select the GPGS builder
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        // When sign-in succeeds, the callback overwrites slot0.State with "Authenticated", even if
        // Save has already appended to it.
        PlayGamesPlatform.DebugLogEnabled = false;
        // authenticate user:
        PlayGamesPlatform.Instance.Authenticate((bool _success) => {
            if (_success)
                slot0.State = "Authenticated";
            else
                Debug.LogWarning("Authentication failed!");
        });
    }
    /// <summary>
    /// Applies a string built by ValueAdd back into ObscuredPrefs. For example,
    /// "INT#RUBY#50@BOOL#ISBGM#True" gives SetInt("RUBY", 50) and then SetBool("ISBGM", true). When
    /// a key appears twice, the later entry wins.
    /// </summary>
    private void ValueCut(string s)
    {
        string[] entries = s.Split('@');
        for (int i = 0; i < entries.Length; i++)
        {
            string[] fields = entries[i].Split('#');
            // An unknown tag matches no case and is skipped. An empty input splits into one empty
            // entry, so nothing is set. A known tag with fewer than three fields throws when
            // fields[2] is indexed.
            switch (fields[0])
            {

                case "LONG":
                    // Each value is parsed with the current culture, floats with the invariant one.
                    // A value that fails to parse throws, and the remaining entries are not applied.
                    ObscuredPrefs.SetLong(fields[1], long.Parse(fields[2]));
                    break;
                case "INT":
                    ObscuredPrefs.SetInt(fields[1], int.Parse(fields[2]));
                    break;
                case "FLOAT":
                    ObscuredPrefs.SetFloat(fields[1], float.Parse(fields[2], CultureInfo.InvariantCulture));
                    break;

                case "BOOL":
                    ObscuredPrefs.SetBool(fields[1], bool.Parse(fields[2]));
                    break;
            }
            // Prefs are saved after each entry, so entries applied before a throwing one stay
            // stored.
            ObscuredPrefs.Save();
        }



    }
    /// <summary>
    /// Snapshots the prefs into the '@'/'#' format that ValueCut reads. The first entry has no
    /// leading '@' and every later one does. Each default here is the value written when a key has
    /// never been set.
    /// </summary>
    private string ValueAdd()
    {
        string m_value = "LONG#COIN#" + ObscuredPrefs.GetLong("COIN", 0);
        m_value += "@INT#RankMonsterCount#" + ObscuredPrefs.GetInt("RankMonsterCount", 0);
        m_value += "@INT#RankThrowCount#" + ObscuredPrefs.GetInt("RankThrowCount", 0);
        m_value += "@INT#RankTimeCount#" + ObscuredPrefs.GetInt("RankTimeCount", 0);
        m_value += "@INT#ArtifactMiniGameTime#" + ObscuredPrefs.GetInt("ArtifactMiniGameTime", 0);
        m_value += "@INT#RUBY#" + ObscuredPrefs.GetInt("RUBY", 0);
        m_value += "@INT#TUTORIAL#" + ObscuredPrefs.GetInt("TUTORIAL", 0);
        m_value += "@INT#ArtifactAutoAttackTime#" + ObscuredPrefs.GetInt("ArtifactAutoAttackTime", 0);
        // The loop counts down, so ADSTIMECOUNT1 is written before ADSTIMECOUNT0. Each defaults to
        // 300.
        for (int i = 1; i >= 0; i--)
        {
            m_value += "@INT#ADSTIMECOUNT" + i + "#" + ObscuredPrefs.GetInt("ADSTIMECOUNT" + i, 5 * 60);
        }
        m_value += "@INT#MiniGameTime#" + ObscuredPrefs.GetInt("MiniGameTime", 10 * 60);
        m_value += "@INT#SlimeBossTime#" + ObscuredPrefs.GetInt("SlimeBossTime", 10 * 60);
        m_value += "@INT#DinoBossTime#" + ObscuredPrefs.GetInt("DinoBossTime", 10 * 60);
        m_value += "@INT#CREATECOUNT#" + ObscuredPrefs.GetInt("CREATECOUNT", 0);
        m_value += "@INT#CREATEMAXCOUNT#" + ObscuredPrefs.GetInt("CREATEMAXCOUNT", 5);

        m_value += "@INT#ArtifactFastGrow#" + ObscuredPrefs.GetInt("ArtifactFastGrow", 0);
        m_value += "@INT#ArtifactPublicDamage#" + ObscuredPrefs.GetInt("ArtifactPublicDamage", 0);
        m_value += "@INT#ArtifactDamage#" + ObscuredPrefs.GetInt("ArtifactDamage", 0);
        m_value += "@INT#ArtifactCoin#" + ObscuredPrefs.GetInt("ArtifactCoin", 0);
        m_value += "@INT#ArtifactCriticalDamage#" + ObscuredPrefs.GetInt("ArtifactCriticalDamage", 0);
        m_value += "@INT#ArtifactCriticalPersent#" + ObscuredPrefs.GetInt("ArtifactCriticalPersent", 0);
        m_value += "@INT#ArtifactMonsterHp#" + ObscuredPrefs.GetInt("ArtifactMonsterHp", 0);
        m_value += "@INT#criticalPersentPRICE#" + ObscuredPrefs.GetInt("criticalPersentPRICE", 0);
        m_value += "@INT#criticalDamagePRICE#" + ObscuredPrefs.GetInt("criticalDamagePRICE", 0);
        m_value += "@INT#coinPersentPRICE#" + ObscuredPrefs.GetInt("coinPersentPRICE", 0);
        m_value += "@INT#damagePersentPRICE#" + ObscuredPrefs.GetInt("damagePersentPRICE", 0);
        m_value += "@INT#golddamagePersentPRICE#" + ObscuredPrefs.GetInt("golddamagePersentPRICE", 0);
        m_value += "@INT#goldcoinPersentPRICE#" + ObscuredPrefs.GetInt("goldcoinPersentPRICE", 0);
        m_value += "@INT#goldcriticalPersentPRICE#" + ObscuredPrefs.GetInt("goldcriticalPersentPRICE", 0);
        m_value += "@INT#goldcriticalDamagePRICE#" + ObscuredPrefs.GetInt("goldcriticalDamagePRICE", 0);


        // Several PRICE keys here repeat ones written above. Both copies read the same pref at the
        // same moment, so ValueCut writes the same value twice.
        m_value += "@INT#SHURIKENMAXCOUNT#" + ObscuredPrefs.GetInt("SHURIKENMAXCOUNT", 5);
        m_value += "@INT#golddamagePersentPRICE#" + ObscuredPrefs.GetInt("golddamagePersentPRICE", 0);
        m_value += "@INT#goldcoinPersentPRICE#" + ObscuredPrefs.GetInt("goldcoinPersentPRICE", 0);
        m_value += "@INT#damagePersentPRICE#" + ObscuredPrefs.GetInt("damagePersentPRICE", 0);
        m_value += "@INT#coinPersentPRICE#" + ObscuredPrefs.GetInt("coinPersentPRICE", 0);
        m_value += "@INT#criticalDamagePRICE#" + ObscuredPrefs.GetInt("criticalDamagePRICE", 0);
        m_value += "@INT#goldcriticalDamagePRICE#" + ObscuredPrefs.GetInt("goldcriticalDamagePRICE", 0);
        m_value += "@INT#criticalPersentPRICE#" + ObscuredPrefs.GetInt("criticalPersentPRICE", 0);
        m_value += "@INT#goldcriticalPersentPRICE#" + ObscuredPrefs.GetInt("goldcriticalPersentPRICE", 0);
        m_value += "@INT#fastGrowPRICE#" + ObscuredPrefs.GetInt("fastGrowPRICE", 0);
        m_value += "@INT#rubyBoxPRICE#" + ObscuredPrefs.GetInt("rubyBoxPRICE", 0);
        m_value += "@INT#autoCreatePRICE#" + ObscuredPrefs.GetInt("autoCreatePRICE", 0);
        m_value += "@INT#margnetPRICE#" + ObscuredPrefs.GetInt("margnetPRICE", 0);
        m_value += "@INT#createMaxCountPRICE#" + ObscuredPrefs.GetInt("createMaxCountPRICE", 0);
        m_value += "@INT#shurikenMaxCountPRICE#" + ObscuredPrefs.GetInt("shurikenMaxCountPRICE", 0);
        m_value += "@INT#createTimePRICE#" + ObscuredPrefs.GetInt("createTimePRICE", 0);
        m_value += "@INT#FASTGROWPERSENT#" + ObscuredPrefs.GetInt("FASTGROWPERSENT", 0);
        m_value += "@INT#QuestBasicShurikenCount#" + ObscuredPrefs.GetInt("QuestBasicShurikenCount", 0);
        m_value += "@INT#QuestIntermediateShurikenCount#" + ObscuredPrefs.GetInt("QuestIntermediateShurikenCount", 0);
        m_value += "@INT#QuestAdvancedShurikenCount#" + ObscuredPrefs.GetInt("QuestAdvancedShurikenCount", 0);
        m_value += "@INT#QuestBasicMonsterCount#" + ObscuredPrefs.GetInt("QuestBasicMonsterCount", 0);
        m_value += "@INT#QuestIntermediateMonsterCount#" + ObscuredPrefs.GetInt("QuestIntermediateMonsterCount", 0);
        m_value += "@INT#QuestAdvancedMonsterCount#" + ObscuredPrefs.GetInt("QuestAdvancedMonsterCount", 0);
        m_value += "@INT#QuestBasicThrowCount#" + ObscuredPrefs.GetInt("QuestBasicThrowCount", 0);
        m_value += "@INT#QuestIntermediateThrowCount#" + ObscuredPrefs.GetInt("QuestIntermediateThrowCount", 0);
        m_value += "@INT#QuestAdvancedThrowCount#" + ObscuredPrefs.GetInt("QuestAdvancedThrowCount", 0);
        m_value += "@INT#QuestBasicTimeCount#" + ObscuredPrefs.GetInt("QuestBasicTimeCount", 0);
        m_value += "@INT#QuestIntermediateTimeCount#" + ObscuredPrefs.GetInt("QuestIntermediateTimeCount", 0);
        m_value += "@INT#QuestAdvancedTimeCount#" + ObscuredPrefs.GetInt("QuestAdvancedTimeCount", 0);
        // The float is written in the invariant format, the one ValueCut parses it with.
        m_value += "@FLOAT#CREATETIME#" + ObscuredPrefs.GetFloat("CREATETIME", 7).ToString(CultureInfo.InvariantCulture);
        // A bool concatenated into a string becomes "True" or "False", and bool.Parse in ValueCut
        // accepts both.
        m_value += "@BOOL#MiniGame#" + ObscuredPrefs.GetBool("MiniGame", false);

        m_value += "@BOOL#SlimeBoss#" + ObscuredPrefs.GetBool("SlimeBoss", false);

        m_value += "@BOOL#DinoBoss#" + ObscuredPrefs.GetBool("DinoBoss", false);

        m_value += "@BOOL#BlockGameCheck#" + ObscuredPrefs.GetBool("BlockGameCheck", false);

        m_value += "@BOOL#DoveGameCheck#" + ObscuredPrefs.GetBool("DoveGameCheck", false);



        m_value += "@BOOL#NoAdsBuy#" + ObscuredPrefs.GetBool("NoAdsBuy", false);

        m_value += "@BOOL#ISBGM#" + ObscuredPrefs.GetBool("ISBGM", true);
        m_value += "@BOOL#ISSFX#" + ObscuredPrefs.GetBool("ISSFX", true);
        m_value += "@BOOL#ISTUTO#" + ObscuredPrefs.GetBool("ISTUTO", true);
        m_value += "@BOOL#AUTOATTACKONOFF#" + ObscuredPrefs.GetBool("AUTOATTACKONOFF", true);
        for (int i = 0; i < 2; i++)
        {
            m_value += "@BOOL#ADS" + i + "#" + ObscuredPrefs.GetBool("ADS" + i, false);
        }
        m_value += "@BOOL#AttackDouble#" + ObscuredPrefs.GetBool("AttackDouble", false);
        m_value += "@BOOL#firstRewoard#" + ObscuredPrefs.GetBool("firstRewoard", true);

        m_value += "@BOOL#MIMICONOFF#" + ObscuredPrefs.GetBool("MIMICONOFF", true);
        m_value += "@BOOL#MARGNETONOFF#" + ObscuredPrefs.GetBool("MARGNETONOFF", true);
        m_value += "@BOOL#AUTOCREATEONOFF#" + ObscuredPrefs.GetBool("AUTOCREATEONOFF", true);
        m_value += "@BOOL#MIMICONOFF#" + ObscuredPrefs.GetBool("MIMICONOFF", true);
        m_value += "@BOOL#FASTGROWONOFF#" + ObscuredPrefs.GetBool("FASTGROWONOFF", true);
        m_value += "@BOOL#REVIEW#" + ObscuredPrefs.GetBool("REVIEW", true);
        m_value += "@BOOL#RubyPackage#" + ObscuredPrefs.GetBool("RubyPackage", false);
        m_value += "@BOOL#RubyPackage3000#" + ObscuredPrefs.GetBool("RubyPackage3000", false);

        m_value += "@BOOL#Stage10#" + ObscuredPrefs.GetBool("Stage10", false);
        m_value += "@BOOL#Stage20#" + ObscuredPrefs.GetBool("Stage20", false);
        m_value += "@BOOL#Stage30#" + ObscuredPrefs.GetBool("Stage30", false);
        m_value += "@BOOL#Stage40#" + ObscuredPrefs.GetBool("Stage40", false);
        m_value += "@BOOL#Stage50#" + ObscuredPrefs.GetBool("Stage50", false);
        m_value += "@BOOL#Stage60#" + ObscuredPrefs.GetBool("Stage60", false);
        m_value += "@BOOL#Stage70#" + ObscuredPrefs.GetBool("Stage70", false);
        m_value += "@BOOL#Stage80#" + ObscuredPrefs.GetBool("Stage80", false);
        m_value += "@BOOL#Stage90#" + ObscuredPrefs.GetBool("Stage90", false);
        m_value += "@BOOL#Stage100#" + ObscuredPrefs.GetBool("Stage100", false);
        m_value += "@BOOL#Stage110#" + ObscuredPrefs.GetBool("Stage110", false);
        m_value += "@BOOL#Stage120#" + ObscuredPrefs.GetBool("Stage120", false);
        m_value += "@BOOL#Stage130#" + ObscuredPrefs.GetBool("Stage130", false);
        m_value += "@BOOL#Stage140#" + ObscuredPrefs.GetBool("Stage140", false);
        m_value += "@BOOL#Stage150#" + ObscuredPrefs.GetBool("Stage150", false);
        m_value += "@BOOL#Stage160#" + ObscuredPrefs.GetBool("Stage160", false);
        m_value += "@BOOL#Stage170#" + ObscuredPrefs.GetBool("Stage170", false);
        m_value += "@BOOL#Stage180#" + ObscuredPrefs.GetBool("Stage180", false);
        m_value += "@BOOL#Stage190#" + ObscuredPrefs.GetBool("Stage190", false);
        m_value += "@BOOL#Stage200#" + ObscuredPrefs.GetBool("Stage200", false);
        m_value += "@BOOL#Stage210#" + ObscuredPrefs.GetBool("Stage210", false);
        m_value += "@BOOL#Stage220#" + ObscuredPrefs.GetBool("Stage220", false);
        m_value += "@BOOL#Stage230#" + ObscuredPrefs.GetBool("Stage230", false);
        // The number of indexed keys comes from the inspector arrays at save time. A later load
        // writes whatever keys the saved string holds, whatever those arrays' lengths are then.
        for (int i = 0; i < pf.shurikenPrefab.Length; i++)
        {
            m_value += "@INT#" + "ShurikenLV" + i + "#" + ObscuredPrefs.GetInt("ShurikenLV" + i, 0);
        }
        for (int i = 0; i < pf.shurikenPrefab.Length; i++)
        {
            m_value += "@INT#" + "Shuriken" + i + "#" + ObscuredPrefs.GetInt("Shuriken" + i, 0);
        }
        for (int i = 0; i < am.artifactSprite.Length; i++)
        {
            // Artifact counts default to 1000 rather than 0.
            m_value += "@INT#" + "Artifact" + i + "#" + ObscuredPrefs.GetInt("Artifact" + i, 1000);
        }
        for (int i = 0; i < am.artifactSprite.Length; i++)
        {
            m_value += "@INT#" + "ArtifactD" + i + "#" + ObscuredPrefs.GetInt("ArtifactD" + i, 0);
        }
        for (int i = 0; i < pf.shurikenPrefab.Length; i++)
        {
            m_value += "@BOOL#" + "BOOLShuriken" + i + "#" + ObscuredPrefs.GetBool("BOOLShuriken" + i, false);
        }
        for (int i = 0; i < pf.dogamMonsterImage.Length; i++)
        {
            m_value += "@BOOL#" + "BOOLMonster" + i + "#" + ObscuredPrefs.GetBool("BOOLMonster" + i, false);
        }
        for (int i = 0; i < gm.giftBtn.Length; i++)
        {
            m_value += "@BOOL#" + "Gift" + i + "#" + ObscuredPrefs.GetBool("Gift" + i, false);
        }

        return m_value;
    }

    /// <summary>
    /// Only selection happens here; reading continues in SavedGameSelected. Because isSaving is
    /// false, the chain ends in SavedGameLoaded.
    /// </summary>
    public void Load()
    {
        InitStart();
        isSaving = false;

        ((PlayGamesPlatform)Social.Active).SavedGame.ShowSelectSavedGameUI("Select Slot to Load",
        1,   // slots must start at 1 on Android
        false, // show "New" button only when saving (i.e. ignored)
        false, // don't show "Save Name" field
               // callback function when slot is selected:
        SavedGameSelected);

    }
    /// <summary>
    /// The snapshot is taken before the picker opens, so prefs changed while the picker is showing
    /// are not included in this save.
    /// </summary>
    public void Save()
    {
        InitStart();
        slot0.Data = ValueAdd();
        isSaving = true;

        ((PlayGamesPlatform)Social.Active).SavedGame.ShowSelectSavedGameUI("Select Slot to Save",
        1,   // slots must start at 1 on Android
        true, // show "New" button only when saving (i.e. ignored)
        true, // show "Save name" field:
        SavedGameSelected);
    }
    /// <summary>
    /// After a slot is chosen, this shows the notice popup with its button disabled and opens the
    /// file with automatic conflict resolution. That resolution reads from cache or network and
    /// prefers the copy with the longest playtime. Any other status, such as the player backing
    /// out, is only logged, and the popup is never shown.
    /// </summary>
    public void SavedGameSelected(SelectUIStatus _status, ISavedGameMetadata _game)
    {
        if (_status == SelectUIStatus.SavedGameSelected)
        {
            string filename = _game.Filename;
            // A name is made up only when saving. An empty filename on a load is passed to the
            // open call unchanged.
            if (isSaving)
            {
                // use the provided save name or make one up for a new slot:
                if (filename == null || filename.Length == 0)
                    filename = "save" + DateTime.Now.ToBinary();
            }
            // In both branches the notice button stays non-interactable until a later callback
            // re-enables it.
            if (isSaving)
            {
                cloudNotice.interactable = false;
                slot0.State = "Saving to " + filename;
                cloudNoticePopup.SetActive(true);
                cloudNoticeText.text = "클라우드 저장 중입니다";
            }
            else
            {
                cloudNotice.interactable = false;
                slot0.State = "Loading from " + filename;
                cloudNoticePopup.SetActive(true);
                cloudNoticeText.text = "클라우드와 통신 중입니다";
            }

            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(filename,
                DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);

        }
        else
        {
            Debug.LogWarning("Error selecting save game: " + _status);
        }
    }


    /// <summary>
    /// On a save, this builds the bytes and metadata and commits them, ending in SavedGameWritten.
    /// On a load, it reads the binary data, ending in SavedGameLoaded. If the open fails, it
    /// re-enables the button and sets the failure text on both paths.
    /// </summary>
    public void SavedGameOpened(SavedGameRequestStatus _status, ISavedGameMetadata _game)
    {

        if (_status == SavedGameRequestStatus.Success)
        {
            if (isSaving)
            {
                slot0.State = "Opened, now writing";

                // handle reading or writing of saved game:
                byte[] data = slot0.ToBytes();
                // TotalPlayingTime counts from when InitStart created slot0 during Save. For
                // example, with a stored time of zero and a commit 40 s later, the metadata
                // records 40 s.
                TimeSpan playedTime = slot0.TotalPlayingTime;
                SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
                builder = builder.WithUpdatedPlayedTime(playedTime)
                                 .WithUpdatedDescription("Saved Game at " + DateTime.Now);
                SavedGameMetadataUpdate updatedMetadata = builder.Build();

                ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(_game, updatedMetadata, data, SavedGameWritten);
            }
            else
            {
                slot0.State = "Opened, reading...";
                ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(_game, SavedGameLoaded);
            }
        }
        else
        {
            Debug.LogWarning("Error opening game: " + _status);
            cloudNotice.interactable = true;
            cloudNoticeText.text = "클라우드 저장 실패";
        }
    }


    /// <summary>
    /// On success, this replaces slot0 with the decoded data, writes it into prefs and reloads
    /// TitleScene so the game restarts from the restored values. The notice button is not
    /// re-enabled on this path.
    /// </summary>
    public void SavedGameLoaded(SavedGameRequestStatus _status, byte[] _data)
    {
        if (_status == SavedGameRequestStatus.Success)
        {
            // If the header does not match, FromBytes returns a fresh object whose Data is
            // "initializing from string". ValueCut sees a single entry with no known tag and sets
            // nothing.
            slot0 = GameData.FromBytes(_data);
            ValueCut(slot0.Data);

            UnityEngine.SceneManagement.SceneManager.LoadScene("TitleScene");


        }
        else
        {
            cloudNotice.interactable = true;
            cloudNoticeText.text = "클라우드 저장 실패";
            Debug.LogWarning("Error reading game: " + _status);
        }
    }

    /// <summary>
    /// Final step of a save. It re-enables the notice button on both success and failure, so the
    /// popup can be dismissed.
    /// </summary>
    public void SavedGameWritten(SavedGameRequestStatus _status, ISavedGameMetadata _game)
    {
        if (_status == SavedGameRequestStatus.Success)
        {
            slot0.State = "Saved!";
            cloudNotice.interactable = true;
            cloudNoticeText.text = "클라우드 저장 완료";
        }
        else
        {
            cloudNotice.interactable = true;
            cloudNoticeText.text = "클라우드 저장 실패";
            Debug.LogWarning("Error saving game: " + _status);
        }
    }



    /// <summary>
    /// The game state written to and read from a cloud save slot.
    /// </summary>
    public class GameData
    {
        // these are an example of serialized data:
        private TimeSpan playingTime;
        /// <summary>
        /// Set when the object is created or parsed; TotalPlayingTime measures the current session
        /// from here.
        /// </summary>
        private DateTime loadedTime;
        private string data;

        // more state that we can use as needed, but it's not saved or loaded:
        private string state;
        /// <summary>
        /// FromString accepts a string only if the first ':'-separated part starts with this value.
        /// </summary>
        private static readonly string HEADER = "GDv1";

        /// <summary>
        /// Initializes a new instance of the <see cref="GameData"/> class.
        /// </summary>
        /// <param name="_initData">Initialize data.</param>
        public GameData(string _initData)
        {
            // The Data setter does not run here, so the state does not get a second ", modified"
            // suffix.
            data = _initData;
            state = "Initialized, modified";     // must save!

            playingTime = new TimeSpan();
            loadedTime = DateTime.Now;
        }

        // can use these to tell how much time player spent on this save
        // since these are just loaded from the save and not combined with
        // the current time.
        public TimeSpan TotalPlayingTime
        {
            // Adds the stored time to the time elapsed since loadedTime. For example, 10 minutes
            // stored plus a load 2 minutes ago gives 12 minutes.
            get { return playingTime.Add(DateTime.Now.Subtract(loadedTime)); }
        }

        /// <summary>
        /// Produces "GDv1:&lt;data&gt;:&lt;ms&gt;". For example, data "INT#RUBY#5" with 1500.5 ms
        /// gives "GDv1:INT#RUBY#5:1500.5". FromString splits on ':', so the round trip holds only
        /// while data contains no ':'.
        /// </summary>
        public override string ToString()
        {
            string ret = HEADER + ":" + data;
            ret = ret + ":" + TotalPlayingTime.TotalMilliseconds.ToString(CultureInfo.InvariantCulture);
            return ret;
        }

        public byte[] ToBytes()
        {
            // FromBytes decodes with the same Encoding.Default, so the two methods must keep using
            // the same encoding.
            return Encoding.Default.GetBytes(ToString());
        }

        public static GameData FromBytes(byte[] bytes)
        {
            return FromString(Encoding.Default.GetString(bytes));
        }

        /// <summary>
        /// Converts a game from a string representation.
        /// </summary>
        /// <returns>The game data object.</returns>
        /// <param name="_s">The string representation</param>
        public static GameData FromString(string _s)
        {
            // This placeholder is returned unchanged when the header check fails, so callers get
            // an object instead of null.
            GameData gd = new GameData("initializing from string");
            string[] parts = _s.Split(':');
            // StartsWith accepts extra characters after the header within the first part.
            if (!parts[0].StartsWith(HEADER))
            {
                Debug.LogError("Failed to parse game data from: " + _s);
                return gd;
            }
            gd.data = parts[1];
            // A string with fewer than three parts throws here. A negative time is clamped to
            // zero, so "-5" becomes a zero TimeSpan.
            double timeMsec = double.Parse(parts[2], CultureInfo.InvariantCulture);
            gd.playingTime = TimeSpan.FromMilliseconds((timeMsec > 0) ? timeMsec : 0);
            // Resetting loadedTime makes the session clock start at parse time, not at the time of
            // the original save.
            gd.loadedTime = DateTime.Now;
            gd.state = "Loaded successfully";
            return gd;
        }

        public string Data
        {
            get { return data; }
            set
            {
                data = value;
                // Each assignment appends ", modified". For example, "Initialized, modified"
                // becomes "Initialized, modified, modified".
                state += ", modified";
            }
        }

        /// <summary>
        /// A plain status string for display and logging; ToString does not include it, so it is
        /// never saved.
        /// </summary>
        public string State
        {
            get { return state; }
            set { state = value; }
        }

    };



}
