/*
 * Runs an artifact collection screen whose state persists in ObscuredPrefs: key "Artifact"+slot
 * holds the artifact id placed in that slot, with 1000 meaning empty, and "ArtifactD"+slot holds
 * its level count starting at 0. ArtifactBuy spends 200 RUBY and draws a random id. It then either
 * levels up the slot holding that id or places the id in the first empty slot. After that it calls
 * ArtifactPrefs to write the stat bonus keys, ArtifactPanel to refresh the slot UI and
 * ArtifactDogamOn to show the result. Start rebuilds the same UI from saved prefs, and
 * ArtifactBuyPanel resizes the panel to the filled slot count.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ArtifactManager : MonoBehaviour
{
    public Prefs pf;
    public SoundManager sm;
    public Button artifactBtn;

    /// <summary>
    /// Slot-indexed UI arrays: element i shows whatever artifact sits in save slot i.
    /// artifactSprite, by contrast, is indexed by artifact id, and its Length serves both as the
    /// number of slots and as the range of ids drawn.
    /// </summary>
    public GameObject[] artifactUi;
    public Image[] artifactImage;
    public Text[] artifactText;
    public Text[] artifactLevelText;
    public Sprite[] artifactSprite;
    /// <summary>
    /// Filled in Start and indexed by artifact id, in the same order as the id cases of
    /// ArtifactText and ArtifactPrefs; the methods that read them rely on Start having run.
    /// </summary>
    string[] artifactName;
    string[] artifactInfo;

    public Text[] artifactUiText;
    public GameObject artifactUiDogam;
    public Image artifactUiImage;

    public RectTransform artifactBuyPanelTr;

    public Text miniGameText;
    public Text miniGameCollTimeText;
    void Start()
    {
        // Percentage written by ArtifactPrefs for artifact id 7; it reads as 0 while that artifact
        // is not owned.
        int miniGameTimeReduction = ObscuredPrefs.GetInt("ArtifactMiniGameTime", 0);
        // The base cooldown is 600 seconds, shortened by the percentage using integer math, e.g. a
        // reduction of 6 gives 600 - 36 = 564 seconds, shown as 09:24.
        int miniGameTime = 600 - (600 * miniGameTimeReduction / 100);
        float miniGameminutes = Mathf.FloorToInt(miniGameTime / 60);
        float miniGameseconds = miniGameTime % 60;
        miniGameText.text = "미니게임에 입장하시겠습니까?" +"\n"+ string.Format("{0:00}:{1:00}", miniGameminutes, miniGameseconds) + " 마다 입장 가능합니다";
        miniGameCollTimeText.text = "쿨타임 " + string.Format("{0:00}:{1:00}", miniGameminutes, miniGameseconds);
        // Buying is disabled once every slot has reached the level cap checked in AllFullLev.
        if (AllFullLev())
            artifactBtn.interactable = false;
        artifactName = new string[] { "에메랄드 목걸이", "골드 링", "가시덤불 팔찌", "오우거 건틀릿", "타이탄 방패", "강철 부츠", "루비 펜던트", "사파이어 링", "헤이스트 링" };
        artifactInfo = new string[] { "모든 표창 공격력 증가", "골드 획득량 증가", "치명타 데미지 증가", "치명타 확률 증가", "몬스터 HP 감소", "표창 속도 증가", "자동 공격 쿨타임 감소", "미니게임 쿨타임 감소", "급속 성장 확률 증가" };
        for (int i = 0; i < artifactSprite.Length; i++)
        {
            // 1000 is the empty-slot marker used throughout this class; any other value is an
            // artifact id.
            if (ObscuredPrefs.GetInt("Artifact"+i,1000) != 1000)
            {
                artifactUi[i].SetActive(true);
                artifactImage[i].sprite = artifactSprite[(ObscuredInt)ObscuredPrefs.GetInt("Artifact" + i, 1000)];
                ArtifactText((ObscuredInt)ObscuredPrefs.GetInt("Artifact" + i, 1000), i);
                // The stored level count starts at 0 for a newly placed artifact, so the label
                // shows count + 1 acquisitions.
                artifactLevelText[i].text = (ObscuredInt)ObscuredPrefs.GetInt("ArtifactD" + i, 0) +1+ "번 획득";
            }
        }
        ArtifactBuyPanel();
    }

    public void ArtifactDogamOff()
    {
        artifactUiDogam.SetActive(false);
    }

    /// <summary>
    /// Takes an artifact id, not a slot index, so it indexes the id-ordered name, info and sprite
    /// arrays.
    /// </summary>
    public void ArtifactDogamOn(int i)
    {
        pf.SuccessParticleOn();
        artifactUiDogam.SetActive(true);
        artifactUiText[0].text = artifactName[i];
        artifactUiText[1].text = artifactInfo[i];
        artifactUiImage.sprite = artifactSprite[i];
    }

    public void ArtifactBuyPanel()
    {
        int filledSlots = 0;
        for (int i = 0; i < artifactSprite.Length; i++)
        {
            if ((ObscuredInt)ObscuredPrefs.GetInt("Artifact" + i, 1000) != 1000)
            {
                filledSlots += 1;
            }
        }
        // Height changes by 200 per filled slot relative to six, e.g. 9 filled slots give 1550 +
        // 600 = 2150 and 3 give 1550 - 600 = 950; width stays 1064.
        artifactBuyPanelTr.sizeDelta = new Vector2(1064, 1550 + (200 * (filledSlots-6)));
    }

    public void ArtifactBuy()
    {
        // The 200-ruby price is checked against the saved balance and deducted through pf before
        // any draw happens.
        if ((ObscuredInt)ObscuredPrefs.GetInt("RUBY", 0) >= 200)
        {
            pf.CountSub("RUBY", 200);
            pf.RubyTextUpdate();
            bool keepDrawing = true;
            int random = Random.Range(0, artifactSprite.Length);
            sm.LevelUpSound();
            // Draws repeat until one draw either levels up an owned artifact or places a new one;
            // a draw that hits an artifact already at the cap is discarded.
            while (keepDrawing)
            {
                random = Random.Range(0, artifactSprite.Length);
                // Slots are scanned in order. New artifacts go into the first empty slot, so owned
                // slots form a prefix, and reaching an empty slot means the drawn id is not owned
                // yet.
                for (int i = 0; i < artifactSprite.Length; i++)
                {
                    if ((ObscuredInt)ObscuredPrefs.GetInt("Artifact" + i, 1000) == random) // 아이템이 있을 경우
                    {
                        // Level count 19 is the cap, shown as 20 acquisitions; breaking here
                        // leaves keepDrawing true, so a new id is drawn.
                        if ((ObscuredInt)ObscuredPrefs.GetInt("ArtifactD" + i) >= 19) //아이템레벨이 19보다 같거나 높을 경우
                        {
                            break;
                        }
                        else
                        {
                            // Saving first matters because ArtifactPrefs re-reads the new level,
                            // both for the drawn artifact's bonus and for the summed shared
                            // damage.
                            ObscuredPrefs.SetInt("ArtifactD" + i, (ObscuredInt)ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1); //아이템 레벨 업
                            ObscuredPrefs.Save();
                            ArtifactPrefs((ObscuredInt)ObscuredPrefs.GetInt("Artifact" + i, 1000), (ObscuredInt)ObscuredPrefs.GetInt("ArtifactD" + i, 0));
                            ArtifactPanel();
                            ArtifactDogamOn(random);
                            // Only a level-up can complete the set, so the cap check is made on
                            // this branch alone.
                            if (AllFullLev())
                            {
                                artifactBtn.interactable = false;
                            }
                                
                            keepDrawing = false;
                            break;
                        }
                    }
                    else if ((ObscuredInt)ObscuredPrefs.GetInt("Artifact" + i, 1000) == 1000) //아이템이 없을 경우
                    {
                        // The new artifact takes this empty slot; its level count is read with a
                        // default of 0.
                        ObscuredPrefs.SetInt("Artifact" + i, random); //아이템 얻기
                        ObscuredPrefs.Save();
                        ArtifactPrefs((ObscuredInt)ObscuredPrefs.GetInt("Artifact" + i, 1000), (ObscuredInt)ObscuredPrefs.GetInt("ArtifactD" + i, 0));
                        ArtifactPanel();
                        ArtifactDogamOn(random);
                        keepDrawing = false;
                        break;
                    }
                }
            }
        }
        else
        {
            pf.PopupBarCreate(Color.red, "루비가 부족합니다");
        }
    }

    /// <summary>
    /// Counts slots whose level count is at least 19 and returns true only if that count equals the
    /// number of slots, e.g. 8 of 9 capped gives false.
    /// </summary>
    bool AllFullLev()
    {
        int counter = 0;
        for(int i = 0; i < artifactSprite.Length; i++)
        {
            if((ObscuredInt)ObscuredPrefs.GetInt("ArtifactD" + i) >= 19)
            {
                counter++;
            }
        }
        if(counter == artifactSprite.Length)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Refreshes the slot UI after a purchase. The first owned slot whose UI is still hidden is
    /// revealed and the loop stops there, since one purchase adds at most one slot. Owned slots
    /// before it get their text and level label updated.
    /// </summary>
    public void ArtifactPanel()
    {
        for (int i = 0; i < artifactSprite.Length; i++)
        {
            if ((ObscuredInt)ObscuredPrefs.GetInt("Artifact" + i, 1000) != 1000)
            {
                if (!artifactUi[i].activeSelf)
                {
                    artifactUi[i].SetActive(true);
                    artifactImage[i].sprite = artifactSprite[(ObscuredInt)ObscuredPrefs.GetInt("Artifact" + i, 1000)];
                    ArtifactText((ObscuredInt)ObscuredPrefs.GetInt("Artifact" + i, 1000), i);
                    artifactLevelText[i].text = (ObscuredInt)ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1 + "번 획득";
                    break;
                }
                ArtifactText((ObscuredInt)ObscuredPrefs.GetInt("Artifact" + i, 1000), i);
                artifactLevelText[i].text = (ObscuredInt)ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1 + "번 획득";
            }
        }
        ArtifactBuyPanel();
    }

    /// <summary>
    /// s is the artifact id and i the slot. Each id shows a name line, a shared attack bonus of 5%
    /// per level, and an effect line whose per-level rate and sign mirror the value ArtifactPrefs
    /// stores for that id.
    /// </summary>
    public void ArtifactText(int s, int i)
    {
        if (s == 0)
        {
            // Example: level count 2 gives +15% on both lines for id 0.
            artifactText[i].text = "<size=45>" + artifactName[ObscuredPrefs.GetInt("Artifact" + i, 1000)] + "</size>" + "\n" + "+" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 5) + "%" + " 모든 표창 공격력 증가" + "\n" + "+" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 5) + "%" + " " + artifactInfo[ObscuredPrefs.GetInt("Artifact" + i, 1000)];
        }
        else if (s == 1)
        {
            artifactText[i].text = "<size=45>" + artifactName[ObscuredPrefs.GetInt("Artifact" + i, 1000)] + "</size>" + "\n" + "+" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 5) + "%" + " 모든 표창 공격력 증가" + "\n" + "+" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 10) + "%" + " " + artifactInfo[ObscuredPrefs.GetInt("Artifact" + i, 1000)];
        }
        else if (s == 2)
        {
            artifactText[i].text = "<size=45>" + artifactName[ObscuredPrefs.GetInt("Artifact" + i, 1000)] + "</size>" + "\n" + "+" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 5) + "%" + " 모든 표창 공격력 증가" + "\n" + "+" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 10) + "%" + " " + artifactInfo[ObscuredPrefs.GetInt("Artifact" + i, 1000)];
        }
        else if (s == 3)
        {
            // Ids 3 and 8 add a flat 1% per level, so level count 4 shows +5%.
            artifactText[i].text = "<size=45>" + artifactName[ObscuredPrefs.GetInt("Artifact" + i, 1000)] + "</size>" + "\n" + "+" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 5) + "%" + " 모든 표창 공격력 증가" + "\n" + "+" + (ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) + "%" + " " + artifactInfo[ObscuredPrefs.GetInt("Artifact" + i, 1000)];
        }
        else if (s == 4)
        {
            // Ids 4, 6 and 7 describe reductions and so print a minus sign.
            artifactText[i].text = "<size=45>" + artifactName[ObscuredPrefs.GetInt("Artifact" + i, 1000)] + "</size>" + "\n" + "+" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 5) + "%" + " 모든 표창 공격력 증가" + "\n" + "-" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 2) + "%" + " " + artifactInfo[ObscuredPrefs.GetInt("Artifact" + i, 1000)];
        }
        else if (s == 5)
        {
            artifactText[i].text = "<size=45>" + artifactName[ObscuredPrefs.GetInt("Artifact" + i, 1000)] + "</size>" + "\n" + "+" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 5) + "%" + " 모든 표창 공격력 증가" + "\n" + "+" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 2) + "%" + " " + artifactInfo[ObscuredPrefs.GetInt("Artifact" + i, 1000)];
        }
        else if (s == 6)
        {
            artifactText[i].text = "<size=45>" + artifactName[ObscuredPrefs.GetInt("Artifact" + i, 1000)] + "</size>" + "\n" + "+" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 5) + "%" + " 모든 표창 공격력 증가" + "\n" + "-" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 3) + "%" + " " + artifactInfo[ObscuredPrefs.GetInt("Artifact" + i, 1000)];
        }
        else if (s == 7)
        {
            artifactText[i].text = "<size=45>" + artifactName[ObscuredPrefs.GetInt("Artifact" + i, 1000)] + "</size>" + "\n" + "+" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 5) + "%" + " 모든 표창 공격력 증가" + "\n" + "-" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 2) + "%" + " " + artifactInfo[ObscuredPrefs.GetInt("Artifact" + i, 1000)];
        }
        else if (s == 8)
        {
            artifactText[i].text = "<size=45>" + artifactName[ObscuredPrefs.GetInt("Artifact" + i, 1000)] + "</size>" + "\n" + "+" + ((ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) * 5) + "%" + " 모든 표창 공격력 증가" + "\n" + "+" + (ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1) + "%" + " " + artifactInfo[ObscuredPrefs.GetInt("Artifact" + i, 1000)];
        }
    }

    /// <summary>
    /// Writes the effect key for artifact id s from level count lv and recomputes the shared damage
    /// key; callers save the new level first so the sum includes it.
    /// </summary>
    public void ArtifactPrefs(int s, int lv)
    {
        //0->공격력 up 1->코인획득량 up 2->크리티컬 데미지 up 3->크리티컬 파센트up
        int publicDamage = 0;
        // Sum of (level count + 1) over owned slots, e.g. slots at levels 0 and 2 give 4, stored
        // below as 20.
        for (int i = 0; i < artifactSprite.Length; i++)
        {
            if ((ObscuredInt)ObscuredPrefs.GetInt("Artifact" + i, 1000) != 1000)
            {
                publicDamage += (ObscuredInt)ObscuredPrefs.GetInt("ArtifactD" + i, 0) + 1;
            }
        }
        // Only the key for the given id changes; other effect keys keep their saved values.
        if (s == 0) //1
        {
            ObscuredPrefs.SetInt("ArtifactDamage", (lv + 1) * 5);
        }
        else if (s == 1) //2
        {
            ObscuredPrefs.SetInt("ArtifactCoin", (lv + 1) * 10);
        }
        else if (s == 2) // 3
        {
            ObscuredPrefs.SetInt("ArtifactCriticalDamage", (lv + 1) * 10);
        }
        else if (s == 3) //4
        {
            ObscuredPrefs.SetInt("ArtifactCriticalPersent", (lv + 1));
        }
        else if (s == 4) //5
        {
            ObscuredPrefs.SetInt("ArtifactMonsterHp", (lv + 1) * 2);
        }
        else if (s == 5) //6
        {
            ObscuredPrefs.SetInt("ArtifactShurikenSpeed", (lv + 1) * 2);
        }
        else if (s == 6) //7
        {
            ObscuredPrefs.SetInt("ArtifactAutoAttackTime", (lv + 1) * 3);
        }
        else if (s == 7) //8
        {
            // Besides storing the percentage, this refreshes the mini game texts with the same
            // formula Start uses, e.g. level count 4 gives 10% and 540 seconds (09:00).
            ObscuredPrefs.SetInt("ArtifactMiniGameTime", (lv + 1) * 2);
            int miniGameTimeReduction = ObscuredPrefs.GetInt("ArtifactMiniGameTime", 0);
            int miniGameTime = 600 - (600 * miniGameTimeReduction / 100);
            float miniGameminutes = Mathf.FloorToInt(miniGameTime / 60);
            float miniGameseconds = miniGameTime % 60;
            miniGameText.text = "미니게임에 임장하시겠습니까?" + "\n" + string.Format("{0:00}:{1:00}", miniGameminutes, miniGameseconds) + " 마다 입장 가능합니다";
            miniGameCollTimeText.text = "쿨타임 " + string.Format("{0:00}:{1:00}", miniGameminutes, miniGameseconds);
        }
        else if (s == 8) // 9
        {
            ObscuredPrefs.SetInt("ArtifactFastGrow", (lv + 1));
        }
        ObscuredPrefs.SetInt("ArtifactPublicDamage", publicDamage * 5);
    }
}
