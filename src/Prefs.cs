/*
 * Drives the shuriken shop and collection screens, keeping progress in ObscuredPrefs. Awake keeps
 * the screen on, resets the damage table and sizes the buy panel from the highest owned shuriken.
 * Start grants a one-time create count on first run, caches sibling components, refreshes the
 * coin, ruby and per-shuriken texts, then fills the name tables and calls the two collection
 * builders. Each shuriken index ties together a damage value, a ShurikenCoinN price array, a
 * ShurikenLVn preference key and matching slots in the UI arrays. MonsterDogamActive needs the
 * MainShurikenMove reference that Start caches.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
public partial class Prefs : MonoBehaviour {
   
    public TutorialManager tm;
    public SoundManager sm;
    /// <summary>
    /// Fetched from the same GameObject in Start and null before then, so MonsterDogamActive must
    /// not be called earlier.
    /// </summary>
    MainShurikenMove msm;
    ItemManager im;
    public GameObject[] shurikenPrefab;
    public ObscuredInt shurikenCount;

    /// <summary>
    /// Price tables for shuriken indexes 0 to 23. Start indexes each one by that shuriken's stored
    /// level, so each needs more entries than the highest level stored for it.
    /// </summary>
    public ObscuredLong[] ShurikenCoin0;
    public ObscuredLong[] ShurikenCoin1;
    public ObscuredLong[] ShurikenCoin2;
    public ObscuredLong[] ShurikenCoin3;
    public ObscuredLong[] ShurikenCoin4;
    public ObscuredLong[] ShurikenCoin5;
    public ObscuredLong[] ShurikenCoin6;
    public ObscuredLong[] ShurikenCoin7;
    public ObscuredLong[] ShurikenCoin8;
    public ObscuredLong[] ShurikenCoin9;
    public ObscuredLong[] ShurikenCoin10;
    public ObscuredLong[] ShurikenCoin11;
    public ObscuredLong[] ShurikenCoin12;
    public ObscuredLong[] ShurikenCoin13;
    public ObscuredLong[] ShurikenCoin14;
    public ObscuredLong[] ShurikenCoin15;
    public ObscuredLong[] ShurikenCoin16;
    public ObscuredLong[] ShurikenCoin17;
    public ObscuredLong[] ShurikenCoin18;
    public ObscuredLong[] ShurikenCoin19;
    public ObscuredLong[] ShurikenCoin20;
    public ObscuredLong[] ShurikenCoin21;
    public ObscuredLong[] ShurikenCoin22;
    public ObscuredLong[] ShurikenCoin23;

    public Text coinText;
    public Text rubyText;

    /// <summary>
    /// These UI arrays are indexed by shuriken index, the arr argument of ShurikenTextUpdate.
    /// </summary>
    public Text[] ShurikenLevelText;
    public Text[] ShurikenCoin;
    public Text[] ShurikenPersent;
    public Text[] levelText;
    public Button[] ShurikenButton;
    public GameObject popupBar;
    public GameObject popupBarUi;
    public Text popupText;
    public GameObject[] same;
    public List<GameObject> shurikenList = new List<GameObject>();
    public ObscuredBool isMargnetStart;
    public Vector2 pos;
    public GameObject margnet;
    public GameObject smoke;
    public GameObject fireSmoke;
    public Text shurikenCountText;
    public GameObject successParticle,failParticle;
    Color red = new Color(1, 0.39607844f, 0.39607844f);
    Color blue = new Color(0.3019608f, 0.654902f, 1);
    /// <summary>
    /// Set by ShurikenBuyPanel to the highest index whose BOOLShuriken flag is true, and left at 0
    /// when no flag is set.
    /// </summary>
    public ObscuredInt lastShuriken = 0;
    // 각각의 표창 데미지
    public long[] damage = new long[] { 1, 2, 4, 7, 11, 16, 22, 29, 37, 46, 56, 67, 79, 92, 106, 121, 137, 154, 172, 191, 211, 232, 254, 277 };


    public string[] shurikenName;
    public Image[] dogamBackImage;
    public Image[] dogamImage;
    public Text[] dogamText;

    public string[] monsterName;
    public Image[] dogamMonsterBackImage;
    public Image[] dogamMonsterImage;
    public Text[] dogamMonsterText;

    public GameObject[] shurikenLevelUpUi;
    public RectTransform shurikenBuyPanelTr;

    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        useGUILayout = false;

        // Reassigned here because Unity's serialized value for this public field would otherwise
        // replace the initializer. The gaps grow by one (1, 2, 4, 7, 11), giving 24 values, one
        // per shuriken index.
        damage = new long[] { 1, 2, 4, 7, 11, 16, 22, 29, 37, 46, 56, 67, 79, 92, 106, 121, 137, 154, 172, 191, 211, 232, 254, 277 };
        // Runs in Awake, so the panel is sized before Start refreshes the shop texts.
        ShurikenBuyPanel();
    }

    public GameObject oneDogam;

    /// <summary>
    /// Takes a zero-based index offset by one. It shows dogams[i + 1] and monsterName[i + 1], so
    /// both arrays need at least i + 2 entries.
    /// </summary>
    public void MonsterDogamActive(int i)
    {
        msm.DogamDestroy();
        oneDogam.SetActive(true);
        // 전부 비활성화
        for (int x = 0; x < dogams.Length; x++)
        {
            dogams[x].SetActive(false);
        }

        dogams[i + 1].SetActive(true);
        // i + 2 is added as an integer before string concatenation, so i = 3 gives "5. " followed
        // by monsterName[4]. Both name labels get the same text.
        dogamNameText[0].text = i + 2 + ". " + monsterName[i + 1];
        dogamNameText[1].text = i + 2 + ". " + monsterName[i + 1];
    }


    public GameObject[] dogams;
    public Text[] dogamNameText;


    /// <summary>
    /// Scans every prefab index in ascending order and keeps the last owned one, so the final panel
    /// size and lastShuriken come from the highest owned index. If nothing is owned, the panel size
    /// is left untouched.
    /// </summary>
    public void ShurikenBuyPanel()
    {
        for (int i = 0; i < shurikenPrefab.Length; i++)
        {
            bool isItemOn = ObscuredPrefs.GetBool("BOOLShuriken" + i.ToString(), false);
            if (isItemOn)
            {
                lastShuriken = i;
                // Width stays 1064 while height adds 200 per index beyond 6. For example, i = 8
                // gives 2000 and i = 3 gives 1000.
                shurikenBuyPanelTr.sizeDelta = new Vector2(1064f, 1600f + 200f * (i - 6));
            }
        }
    
    }


    public void DeleteCheat()
    {
        // Removes every ObscuredPrefs key, including levels, ownership flags and the first-run
        // flag.
        ObscuredPrefs.DeleteAll();
    }

    public void CheatKey()
    {
        // Writes fixed amounts straight to prefs. The coin and ruby texts are not refreshed here.
        ObscuredPrefs.SetLong("COIN", 1300000722300L);
        ObscuredPrefs.SetInt("RUBY", 302000);
    }



    void Start()
    {
        // The key defaults to true, so this branch runs only until the flag is first stored as
        // false.
        if (ObscuredPrefs.GetBool("firstRewoard", true))
        {
            ObscuredPrefs.SetInt("CREATECOUNT", 5);
            ObscuredPrefs.SetBool("firstRewoard", false);
            // Writes the grant and the cleared flag together, so a restart cannot repeat the
            // grant.
            ObscuredPrefs.Save();
        }

        msm = GetComponent<MainShurikenMove>();
        im = GetComponent<ItemManager>();
        // World-space position of the screen's top-right corner, taken with z = 0.
        pos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
        ShurikenCreate();
        CoinTextUpdate();
        RubyTextUpdate();
        ShurikenPrice();
        ShurikenCountText();

        // Each call reads the stored level (default 0) and uses it to pick the current price. For
        // example, level 2 on shuriken 0 passes ShurikenCoin0[2].
        ShurikenTextUpdate("ShurikenLV0", 0, damage[0], ShurikenCoin0[ObscuredPrefs.GetInt("ShurikenLV0", 0)]);
        ShurikenTextUpdate("ShurikenLV1", 1, damage[1], ShurikenCoin1[ObscuredPrefs.GetInt("ShurikenLV1", 0)]);
        ShurikenTextUpdate("ShurikenLV2", 2, damage[2], ShurikenCoin2[ObscuredPrefs.GetInt("ShurikenLV2", 0)]);
        ShurikenTextUpdate("ShurikenLV3", 3, damage[3], ShurikenCoin3[ObscuredPrefs.GetInt("ShurikenLV3", 0)]);
        ShurikenTextUpdate("ShurikenLV4", 4, damage[4], ShurikenCoin4[ObscuredPrefs.GetInt("ShurikenLV4", 0)]);
        ShurikenTextUpdate("ShurikenLV5", 5, damage[5], ShurikenCoin5[ObscuredPrefs.GetInt("ShurikenLV5", 0)]);
        ShurikenTextUpdate("ShurikenLV6", 6, damage[6], ShurikenCoin6[ObscuredPrefs.GetInt("ShurikenLV6", 0)]);
        ShurikenTextUpdate("ShurikenLV7", 7, damage[7], ShurikenCoin7[ObscuredPrefs.GetInt("ShurikenLV7", 0)]);
        ShurikenTextUpdate("ShurikenLV8", 8, damage[8], ShurikenCoin8[ObscuredPrefs.GetInt("ShurikenLV8", 0)]);
        ShurikenTextUpdate("ShurikenLV9", 9, damage[9], ShurikenCoin9[ObscuredPrefs.GetInt("ShurikenLV9", 0)]);
        ShurikenTextUpdate("ShurikenLV10", 10, damage[10], ShurikenCoin10[ObscuredPrefs.GetInt("ShurikenLV10", 0)]);
        ShurikenTextUpdate("ShurikenLV11", 11, damage[11], ShurikenCoin11[ObscuredPrefs.GetInt("ShurikenLV11", 0)]);
        ShurikenTextUpdate("ShurikenLV12", 12, damage[12], ShurikenCoin12[ObscuredPrefs.GetInt("ShurikenLV12", 0)]);
        ShurikenTextUpdate("ShurikenLV13", 13, damage[13], ShurikenCoin13[ObscuredPrefs.GetInt("ShurikenLV13", 0)]);
        ShurikenTextUpdate("ShurikenLV14", 14, damage[14], ShurikenCoin14[ObscuredPrefs.GetInt("ShurikenLV14", 0)]);
        ShurikenTextUpdate("ShurikenLV15", 15, damage[15], ShurikenCoin15[ObscuredPrefs.GetInt("ShurikenLV15", 0)]);
        ShurikenTextUpdate("ShurikenLV16", 16, damage[16], ShurikenCoin16[ObscuredPrefs.GetInt("ShurikenLV16", 0)]);
        ShurikenTextUpdate("ShurikenLV17", 17, damage[17], ShurikenCoin17[ObscuredPrefs.GetInt("ShurikenLV17", 0)]);
        ShurikenTextUpdate("ShurikenLV18", 18, damage[18], ShurikenCoin18[ObscuredPrefs.GetInt("ShurikenLV18", 0)]);
        ShurikenTextUpdate("ShurikenLV19", 19, damage[19], ShurikenCoin19[ObscuredPrefs.GetInt("ShurikenLV19", 0)]);
        ShurikenTextUpdate("ShurikenLV20", 20, damage[20], ShurikenCoin20[ObscuredPrefs.GetInt("ShurikenLV20", 0)]);
        ShurikenTextUpdate("ShurikenLV21", 21, damage[21], ShurikenCoin21[ObscuredPrefs.GetInt("ShurikenLV21", 0)]);
        ShurikenTextUpdate("ShurikenLV22", 22, damage[22], ShurikenCoin22[ObscuredPrefs.GetInt("ShurikenLV22", 0)]);
        ShurikenTextUpdate("ShurikenLV23", 23, damage[23], ShurikenCoin23[ObscuredPrefs.GetInt("ShurikenLV23", 0)]);

        // Replaces any inspector-assigned array with five empty slots.
        same = new GameObject[5];


        // 24 names, in the same index order as damage and ShurikenCoin0 to ShurikenCoin23.
        shurikenName = new string[]
        {
            "기본표창",
            "바람개비표창",
            "소용돌이표창",
            "삼각표창",
            "톱니바퀴표창",
            "구리표창",
            "달표창",
            "클로버표창",
            "강철클로버표창",
            "고급표창",

            "불에달군표창",
            "도넛표창",
            "꽈배기표창",
            "눈꽃표창",
            "화살표표창",
            "얼룩표창",
            "튜브표창",
            "독이깃든표창",
            "단풍표창",
            "별표창",

            "블랙홀표창",
            "썬표창",
            "얼어붙은표창",
            "오로라표창"
        };

        // 32 names. MonsterDogamActive reads from index 1 onward.
        monsterName = new string[]
        {
            "마법사슬라임",
            "전사슬라임",
            "궁수슬라임",
            "도적슬라임",
            "주술사슬라임",
            "뿔전사슬라임",
            "창기사슬라임",
            "지휘자슬라임",

            "갈기공룡",
            "익룡",
            "발톱공룡",
            "뿔공룡",
            "맘모스",
            "초식공룡",
            "수룡",
            "드래곤",

            "뿔몬",
            "쭈꾸몬",
            "풀몬",
            "놀몬",
            "버블몬",
            "아구몬",
            "키몬",
            "구몬",

            "열대어",
            "조개",
            "새우",
            "오징어",
            "가오리",
            "거북이",
            "고래",
            "상어"
        };

        // Called only after both name tables are filled.
        DogamCreate();
        MonsterDogamCreate();

    }

    /// <summary>
    /// The damage parameter hides the field of the same name, so the value passed in is what gets
    /// shown. The lv key is read again for each text helper rather than reusing myLv.
    /// </summary>
    public void ShurikenTextUpdate(string lv, int arr, long damage, long coin)
    {
        ObscuredInt myLv = ObscuredPrefs.GetInt(lv,0);
        // From level 99 upward the upgrade button is disabled and the full-level text helpers are
        // used instead of the normal ones.
        if (myLv >= 99)
        {
            ShurikenButton[arr].interactable = false;
            FullLevelShurikenInfoText(ShurikenLevelText[arr], ObscuredPrefs.GetInt(lv, 0), damage, arr);
            FullLevelShurikenPriceText(ShurikenCoin[arr], coin);
            FullLevelShurikenPersentText(ShurikenPersent[arr], lv);
        }
        else
        {
            ShurikenInfoText(ShurikenLevelText[arr], ObscuredPrefs.GetInt(lv, 0), damage, arr);
            ShurikenPriceText(ShurikenCoin[arr], coin);
            ShurikenPersentText(ShurikenPersent[arr], lv);
        }

        // The displayed level is one above the stored level, so stored 0 shows "LV 1" and stored
        // 99 shows "LV 100".
        levelText[arr].text = "LV " + (myLv + 1);
    }
}
