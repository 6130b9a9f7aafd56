/*
 * Handles the shuriken upgrade shop, the unlock-driven collection lists, the on-screen shuriken
 * spawn grid and the coin, ruby and count labels, all through values kept in ObscuredPrefs. A
 * level-up request starts in ShurikenLevelUp, which turns a button string into a shuriken index
 * and looks up the current and next price for that shuriken's saved level. ShurikenLevelUp2 then
 * charges coins, rolls for success and updates the saved level, the saved damage and the UI
 * labels. The Count* helpers do every stored-number change, and each one saves right away, so a
 * crash between steps keeps the steps already done.
 */
using System;
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public partial class Prefs : MonoBehaviour
{
    /// <summary>
    /// Shows the collection entry of each shuriken whose "BOOLShuriken" flag is set, and enables
    /// its back image for raycasts and its level-up panel. The loop is bounded by shurikenPrefab,
    /// so the dogam arrays, shurikenName and shurikenLevelUpUi must be at least that long. Locked
    /// entries are left as they are, so this only ever turns entries on.
    /// </summary>
    public void DogamCreate()
    {
        for (var i = 0; i < shurikenPrefab.Length; i++)
        {
            var isUnlocked = ObscuredPrefs.GetBool("BOOLShuriken" + i, false);
            if (isUnlocked)
            {
                dogamImage[i].gameObject.SetActive(true);
                dogamText[i].text = (i + 1) + ". " + shurikenName[i];
                dogamBackImage[i].raycastTarget = true;
                shurikenLevelUpUi[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Does the same for monsters using "BOOLMonster" flags, but is bounded by dogamMonsterImage,
    /// so dogamMonsterText, monsterName and dogamMonsterBackImage must be at least that long.
    /// </summary>
    public void MonsterDogamCreate()
    {
        for (var i = 0; i < dogamMonsterImage.Length; i++)
        {
            var isUnlocked = ObscuredPrefs.GetBool("BOOLMonster" + i, false);
            if (isUnlocked)
            {
                dogamMonsterImage[i].gameObject.SetActive(true);
                dogamMonsterText[i].text = (i + 1) + ". " + monsterName[i];
                dogamMonsterBackImage[i].raycastTarget = true;
            }
        }
    }

    public void ShurikenLevelUp(string prefs)
    {
        // The button sound plays before any parsing or coin check, so it is heard even when the
        // upgrade is refused.
        sm.BuyBTN();

        // The index is read from the characters starting at position 10: two digits when the
        // string has 12 or more characters, one digit otherwise. For example, a 12-character
        // string ending in "07" gives 7, and an 11-character string ending in "7" also gives 7. A
        // string shorter than 11 characters makes Substring throw, and non-digit characters make
        // int.Parse throw.
        int shurikenIndex = 0;
        if(prefs.Length >= 12)
        {
            shurikenIndex = int.Parse(prefs.Substring(10, 2));
        }
        else
        {
            shurikenIndex = int.Parse(prefs.Substring(10, 1));
        }
        
        // Any index outside 0–23 matches no case, so nothing is charged or changed beyond the
        // sound. Each case reads the saved level twice: once for the current price and once for
        // the next price. So each ShurikenCoinN array needs at least level + 2 entries.
        switch (shurikenIndex)
        {
            case 0:
                ShurikenLevelUp2(ShurikenCoin0[ObscuredPrefs.GetInt("ShurikenLV0", 0)], ShurikenCoin0[ObscuredPrefs.GetInt("ShurikenLV0", 0) + 1], "ShurikenLV0", "ShurikenDamage0", 0, damage[0]);
                // Only shuriken 0 moves the tutorial on. Step 5 becomes 6 after the attempt,
                // whether it succeeded, failed or was refused for lack of coins.
                if (ObscuredPrefs.GetInt("TUTORIAL", 0) == 5)
                {
                    ObscuredPrefs.SetInt("TUTORIAL", 6);
                    ObscuredPrefs.Save();
                    tm.TutoTextStart();
                }
                break;
            case 1:
                ShurikenLevelUp2(ShurikenCoin1[ObscuredPrefs.GetInt("ShurikenLV1", 0)], ShurikenCoin1[ObscuredPrefs.GetInt("ShurikenLV1", 0) + 1], "ShurikenLV1", "ShurikenDamage1", 1, damage[1]);
                break;
            case 2:
                ShurikenLevelUp2(ShurikenCoin2[ObscuredPrefs.GetInt("ShurikenLV2", 0)], ShurikenCoin2[ObscuredPrefs.GetInt("ShurikenLV2", 0) + 1], "ShurikenLV2", "ShurikenDamage2", 2, damage[2]);
                break;
            case 3:
                ShurikenLevelUp2(ShurikenCoin3[ObscuredPrefs.GetInt("ShurikenLV3", 0)], ShurikenCoin3[ObscuredPrefs.GetInt("ShurikenLV3", 0) + 1], "ShurikenLV3", "ShurikenDamage3", 3, damage[3]);
                break;
            case 4:
                ShurikenLevelUp2(ShurikenCoin4[ObscuredPrefs.GetInt("ShurikenLV4", 0)], ShurikenCoin4[ObscuredPrefs.GetInt("ShurikenLV4", 0) + 1], "ShurikenLV4", "ShurikenDamage4", 4, damage[4]);
                break;
            case 5:
                ShurikenLevelUp2(ShurikenCoin5[ObscuredPrefs.GetInt("ShurikenLV5", 0)], ShurikenCoin5[ObscuredPrefs.GetInt("ShurikenLV5", 0) + 1], "ShurikenLV5", "ShurikenDamage5", 5, damage[5]);
                break;
            case 6:
                ShurikenLevelUp2(ShurikenCoin6[ObscuredPrefs.GetInt("ShurikenLV6", 0)], ShurikenCoin6[ObscuredPrefs.GetInt("ShurikenLV6", 0) + 1], "ShurikenLV6", "ShurikenDamage6", 6, damage[6]);
                break;
            case 7:
                ShurikenLevelUp2(ShurikenCoin7[ObscuredPrefs.GetInt("ShurikenLV7", 0)], ShurikenCoin7[ObscuredPrefs.GetInt("ShurikenLV7", 0) + 1], "ShurikenLV7", "ShurikenDamage7", 7, damage[7]);
                break;
            case 8:
                ShurikenLevelUp2(ShurikenCoin8[ObscuredPrefs.GetInt("ShurikenLV8", 0)], ShurikenCoin8[ObscuredPrefs.GetInt("ShurikenLV8", 0) + 1], "ShurikenLV8", "ShurikenDamage8", 8, damage[8]);
                break;
            case 9:
                ShurikenLevelUp2(ShurikenCoin9[ObscuredPrefs.GetInt("ShurikenLV9", 0)], ShurikenCoin9[ObscuredPrefs.GetInt("ShurikenLV9", 0) + 1], "ShurikenLV9", "ShurikenDamage9", 9, damage[9]);
                break;
            case 10:
                ShurikenLevelUp2(ShurikenCoin10[ObscuredPrefs.GetInt("ShurikenLV10", 0)], ShurikenCoin10[ObscuredPrefs.GetInt("ShurikenLV10", 0) + 1], "ShurikenLV10", "ShurikenDamage10", 10, damage[10]);
                break;
            case 11:
                ShurikenLevelUp2(ShurikenCoin11[ObscuredPrefs.GetInt("ShurikenLV11", 0)], ShurikenCoin11[ObscuredPrefs.GetInt("ShurikenLV11", 0) + 1], "ShurikenLV11", "ShurikenDamage11", 11, damage[11]);
                break;
            case 12:
                ShurikenLevelUp2(ShurikenCoin12[ObscuredPrefs.GetInt("ShurikenLV12", 0)], ShurikenCoin12[ObscuredPrefs.GetInt("ShurikenLV12", 0) + 1], "ShurikenLV12", "ShurikenDamage12", 12, damage[12]);
                break;
            case 13:
                ShurikenLevelUp2(ShurikenCoin13[ObscuredPrefs.GetInt("ShurikenLV13", 0)], ShurikenCoin13[ObscuredPrefs.GetInt("ShurikenLV13", 0) + 1], "ShurikenLV13", "ShurikenDamage13", 13, damage[13]);
                break;
            case 14:
                ShurikenLevelUp2(ShurikenCoin14[ObscuredPrefs.GetInt("ShurikenLV14", 0)], ShurikenCoin14[ObscuredPrefs.GetInt("ShurikenLV14", 0) + 1], "ShurikenLV14", "ShurikenDamage14", 14, damage[14]);
                break;
            case 15:
                ShurikenLevelUp2(ShurikenCoin15[ObscuredPrefs.GetInt("ShurikenLV15", 0)], ShurikenCoin15[ObscuredPrefs.GetInt("ShurikenLV15", 0) + 1], "ShurikenLV15", "ShurikenDamage15", 15, damage[15]);
                break;
            case 16:
                ShurikenLevelUp2(ShurikenCoin16[ObscuredPrefs.GetInt("ShurikenLV16", 0)], ShurikenCoin16[ObscuredPrefs.GetInt("ShurikenLV16", 0) + 1], "ShurikenLV16", "ShurikenDamage16", 16, damage[16]);
                break;
            case 17:
                ShurikenLevelUp2(ShurikenCoin17[ObscuredPrefs.GetInt("ShurikenLV17", 0)], ShurikenCoin17[ObscuredPrefs.GetInt("ShurikenLV17", 0) + 1], "ShurikenLV17", "ShurikenDamage17", 17, damage[17]);
                break;
            case 18:
                ShurikenLevelUp2(ShurikenCoin18[ObscuredPrefs.GetInt("ShurikenLV18", 0)], ShurikenCoin18[ObscuredPrefs.GetInt("ShurikenLV18", 0) + 1], "ShurikenLV18", "ShurikenDamage18", 18, damage[18]);
                break;
            case 19:
                ShurikenLevelUp2(ShurikenCoin19[ObscuredPrefs.GetInt("ShurikenLV19", 0)], ShurikenCoin19[ObscuredPrefs.GetInt("ShurikenLV19", 0) + 1], "ShurikenLV19", "ShurikenDamage19", 19, damage[19]);
                break;
            case 20:
                ShurikenLevelUp2(ShurikenCoin20[ObscuredPrefs.GetInt("ShurikenLV20", 0)], ShurikenCoin20[ObscuredPrefs.GetInt("ShurikenLV20", 0) + 1], "ShurikenLV20", "ShurikenDamage20", 20, damage[20]);
                break;
            case 21:
                ShurikenLevelUp2(ShurikenCoin21[ObscuredPrefs.GetInt("ShurikenLV21", 0)], ShurikenCoin21[ObscuredPrefs.GetInt("ShurikenLV21", 0) + 1], "ShurikenLV21", "ShurikenDamage21", 21, damage[21]);
                break;
            case 22:
                ShurikenLevelUp2(ShurikenCoin22[ObscuredPrefs.GetInt("ShurikenLV22", 0)], ShurikenCoin22[ObscuredPrefs.GetInt("ShurikenLV22", 0) + 1], "ShurikenLV22", "ShurikenDamage22", 22, damage[22]);
                break;
            case 23:
                ShurikenLevelUp2(ShurikenCoin23[ObscuredPrefs.GetInt("ShurikenLV23", 0)], ShurikenCoin23[ObscuredPrefs.GetInt("ShurikenLV23", 0) + 1], "ShurikenLV23", "ShurikenDamage23", 23, damage[23]);
                break;
        }
    }

    /// <summary>
    /// Charges coin, rolls the upgrade, and on success raises the level key lv by one and adds the
    /// base damage to the saved total under damagePrfs. arr picks the button and labels for this
    /// shuriken; nextCoin is used only for the price label after a success below the cap.
    /// </summary>
    public void ShurikenLevelUp2(long coin, long nextCoin, string lv, string damagePrfs, int arr, long damage)
    {
        ObscuredLong getCoin = ObscuredPrefs.GetLong("COIN", 0);
        // When the balance is too low nothing is charged. This check is what keeps CountSubLong
        // from driving the coin total below zero on this path.
        if (getCoin >= coin)
        {
            // The coin is taken before the roll, so a failed attempt still costs the full price.
            CountSubLong("COIN", coin);
            CoinTextUpdate();
            // Random.Range with ints returns 0 to 99, and success needs a roll at or above the
            // current level. That gives 100 − level percent. At level 30, rolls 30–99 win, which
            // is 70 of 100, matching the 70% that ShurikenPersentText shows. At level 0 every roll
            // succeeds.
            if (UnityEngine.Random.Range(0, 100) >= ObscuredPrefs.GetInt(lv, 0))
            {
                PopupBarCreate(blue, "강화 성공");
                CountPlus(lv, 1);
                CountPlusLong(damagePrfs, damage);
                // Read after CountPlus, so getLv is the new level.
                ObscuredInt getLv = ObscuredPrefs.GetInt(lv, 0);
                sm.LevelUpSound();

                // Reaching level 99 disables the button and switches the three labels to their
                // max-level forms, so no further attempts can be made from it.
                if (getLv >= 99)
                {
                    ShurikenButton[arr].interactable = false;
                    FullLevelShurikenInfoText(ShurikenLevelText[arr],  ObscuredPrefs.GetInt(lv, 0), damage, arr);
                    FullLevelShurikenPriceText(ShurikenCoin[arr],  coin);
                    FullLevelShurikenPersentText(ShurikenPersent[arr], lv);
                }
                else
                {
                    ShurikenInfoText(ShurikenLevelText[arr],  ObscuredPrefs.GetInt(lv, 0), damage, arr);
                    ShurikenPriceText(ShurikenCoin[arr], nextCoin);
                    ShurikenPersentText(ShurikenPersent[arr], lv);
                }

                Instantiate(successParticle, popupBar.transform.position, Quaternion.identity);
            }
            else
            {
                PopupBarCreate(red, "강화 실패");
                Instantiate(failParticle, popupBar.transform.position, Quaternion.identity);
            }

            // The displayed level is the stored level plus one, so stored 0 shows "LV 1". This
            // runs on failure too, where it simply redraws the unchanged level.
            levelText[arr].text = "LV " + (ObscuredPrefs.GetInt(lv, 0) + 1);
        }
        else
        {
            PopupBarCreate(Color.yellow, "코인이 부족합니다");
        }
    }

    /// <summary>
    /// Shows the blue purchase-success popup with the same particle used for a successful upgrade.
    /// </summary>
    public void SuccessParticleOn()
    {
        PopupBarCreate(blue, "구매 성공");
        Instantiate(successParticle, popupBar.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Sets the popup colour and message, then turns both popup objects off and on again. The
    /// toggle makes Unity run their disable and enable callbacks again, so components on them
    /// restart even if the popup was already showing.
    /// </summary>
    public void PopupBarCreate(Color color, string message)
    {
        popupBar.GetComponent<Image>().color = color;
        popupText.text = message;
        popupBarUi.gameObject.SetActive(false);
        popupBarUi.gameObject.SetActive(true);
        popupBar.gameObject.SetActive(false);
        popupBar.gameObject.SetActive(true);
    }


    /// <summary>
    /// Builds the info label for shuriken arr at the given stored level. Only the name differs
    /// between cases. Attack is damage × (level + 1), shown next to the value for level + 1. The
    /// attack count is 3 + (level + 1) / 20 in integer division. For damage 10 at level 3 this
    /// gives "40-&gt; 50" and 3 hits both times. At level 18, hits go from 3 + 19/20 = 3 to 3 +
    /// 20/20 = 4.
    /// </summary>
    public void ShurikenInfoText(Text txt, int level, long damage, int arr)
    {
        switch(arr)
        {
            case 0:
                txt.text = "<size=45>기본표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 1:
                txt.text = "<size=45>바람개비표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 2:
                txt.text = "<size=45>소용돌이표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 3:
                txt.text = "<size=45>삼각표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 4:
                txt.text = "<size=45>톱니바퀴표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 5:
                txt.text = "<size=45>구리표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 6:
                txt.text = "<size=45>달표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 7:
                txt.text = "<size=45>클로버표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 8:
                txt.text = "<size=45>강철클로버표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 9:
                txt.text = "<size=45>고급표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 10:
                txt.text = "<size=45>불에달군표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 11:
                txt.text = "<size=45>도넛표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 12:
                txt.text = "<size=45>꽈배기표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 13:
                txt.text = "<size=45>눈꽃표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 14:
                txt.text = "<size=45>화살표표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 15:
                txt.text = "<size=45>얼룩표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 16:
                txt.text = "<size=45>튜브표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 17:
                txt.text = "<size=45>독이깃든표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 18:
                txt.text = "<size=45>단풍표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 19:
                txt.text = "<size=45>별표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 20:
                txt.text = "<size=45>블랙홀표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 21:
                txt.text = "<size=45>썬표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 22:
                txt.text = "<size=45>얼어붙은표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
            case 23:
                txt.text = "<size=45>오로라표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "-> " + (damage + damage * (level + 1)) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회-> " + (3 + (level + 2) / 20) + "회";
                break;
        }
    }

    /// <summary>
    /// "n0" formats with group separators and no decimals, using the current culture. For example,
    /// 1234567 shows as "1,234,567" under an English culture.
    /// </summary>
    public void ShurikenPriceText(Text txt, long coin)
    {
        txt.text = coin.ToString("n0");

    }

    /// <summary>
    /// Shows the success chance as 100 minus the stored level, the same rule ShurikenLevelUp2 uses
    /// for its roll.
    /// </summary>
    public void ShurikenPersentText(Text txt, string prf)
    {
        txt.text = "강화 [확률 " + (100 - ObscuredPrefs.GetInt(prf, 0)) + "%]";

    }

    /// <summary>
    /// The max-level form of ShurikenInfoText, using the same attack and hit formulas but showing
    /// only the current values, with no next-level arrow.
    /// </summary>
    public void FullLevelShurikenInfoText(Text txt, int level, long damage, int arr)
    {
        switch (arr)
        {
            case 0:
                txt.text = "<size=45>기본표창 </size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 1:
                txt.text = "<size=45>바람개비표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 2:
                txt.text = "<size=45>소용돌이표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 3:
                txt.text = "<size=45>삼각표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 4:
                txt.text = "<size=45>톱니바퀴표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 5:
                txt.text = "<size=45>구리표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 6:
                txt.text = "<size=45>달표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 7:
                txt.text = "<size=45>클로버표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 8:
                txt.text = "<size=45>강철클로버표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 9:
                txt.text = "<size=45>고급표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 10:
                txt.text = "<size=45>불에달군표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 11:
                txt.text = "<size=45>도넛표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 12:
                txt.text = "<size=45>꽈배기표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 13:
                txt.text = "<size=45>눈꽃표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 14:
                txt.text = "<size=45>화살표표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 15:
                txt.text = "<size=45>얼룩표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 16:
                txt.text = "<size=45>튜브표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 17:
                txt.text = "<size=45>독이깃든표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 18:
                txt.text = "<size=45>단풍표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 19:
                txt.text = "<size=45>별표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 20:
                txt.text = "<size=45>블랙홀표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 21:
                txt.text = "<size=45>썬표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 22:
                txt.text = "<size=45>얼어붙은표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
            case 23:
                txt.text = "<size=45>오로라표창</size>" + "\n" + "공격력 : " + (damage + damage * level) + "\n" + "공격 횟수: " + (3 + (level + 1) / 20) + "회";
                break;
        }
    }

    /// <summary>
    /// Replaces the price with the max-level text. The coin argument is not used.
    /// </summary>
    public void FullLevelShurikenPriceText(Text txt, long coin)
    {
        txt.text = "최고 레벨";

    }

    /// <summary>
    /// Replaces the chance label with the same max-level text. The prf argument is not used.
    /// </summary>
    public void FullLevelShurikenPersentText(Text txt, string prf)
    {
        txt.text = "최고 레벨";
    }

    /// <summary>
    /// Redraws the coin label from the saved total, so it must be called after every CountSubLong
    /// or CountPlusLong on "COIN".
    /// </summary>
    public void CoinTextUpdate()
    {
        coinText.text = ObscuredPrefs.GetLong("COIN", 0).ToString("n0");
    }

    public void RubyTextUpdate()
    {
        rubyText.text = ObscuredPrefs.GetInt("RUBY", 0).ToString("n0");
    }

    /// <summary>
    /// Spawns each owned shuriken into a three-row grid, starting from the last prefab index and
    /// going down to 0. The owned count per type comes from "Shuriken" + j. Each spawn is added to
    /// shurikenList and counted in shurikenCount, which this method adds to without resetting.
    /// </summary>
    void ShurikenCreate()
    {
        // X starts 0.3 left of the first slot, because each spawn steps X right before it is
        // placed, so the first shuriken lands at −0.8.
        float firstPositionX = -1.1f;
        float firstPositionY = 2.2f;

        for (int j = shurikenPrefab.Length - 1; j >= 0; j--)
        {
            ObscuredInt count = ObscuredPrefs.GetInt("Shuriken" + j, 0);
            for (int i = 0; i < count; i++)
            {
                firstPositionX += 0.3f;
                // When the top row (Y 2.2) reaches X ≥ 1, the shuriken being placed moves to the
                // start of the second row at −1.4, 1.6. The Y equality checks are exact because Y
                // is only ever assigned these literal values.
                if (firstPositionX >= 1f && firstPositionY == 2.2f)
                {
                    firstPositionX = -1.4f;
                    firstPositionY = 1.6f;
                }
                // When the second row reaches X ≥ 1.6, the shuriken moves to the third row at −2,
                // 1. The third row has no further wrap, so extra shurikens keep stepping right.
                if (firstPositionX >= 1.6f && firstPositionY == 1.6f)
                {
                    firstPositionX = -2f;
                    firstPositionY = 1f;
                }

                GameObject shurikenClone = Instantiate(shurikenPrefab[j], new Vector2(firstPositionX, firstPositionY), Quaternion.identity);
                shurikenList.Add(shurikenClone);
                shurikenCount++;
                // The count label is refreshed after every spawn, not once at the end.
                ShurikenCountText();
            }
        }
    }

    public void ShurikenCountText()
    {
        // Shows the live count over the saved maximum, which defaults to 5 when "SHURIKENMAXCOUNT"
        // has never been written.
        shurikenCountText.text = shurikenCount.ToString() + " / " + ObscuredPrefs.GetInt("SHURIKENMAXCOUNT", 5);
    }

    /// <summary>
    /// Read-add-write on a saved long, followed by a save. A missing key counts as 0. In
    /// ShurikenLevelUp2 this adds the base damage once for each successful level.
    /// </summary>
    public void CountPlusLong(string tag, long num)
    {
        ObscuredLong count = ObscuredPrefs.GetLong(tag, 0);
        count = count + num;
        ObscuredPrefs.SetLong(tag, count);
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// Read-subtract-write on a saved long with no lower bound, so a caller must check the balance
    /// first, as ShurikenLevelUp2 does for "COIN".
    /// </summary>
    public void CountSubLong(string tag, long num)
    {
        ObscuredLong count = ObscuredPrefs.GetLong(tag, 0);
        count = count - num;
        ObscuredPrefs.SetLong(tag, count);
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// The int version of CountPlus, used for levels. A missing key starts at 0, so the first call
    /// stores num.
    /// </summary>
    public void CountPlus(string tag, int num)
    {
        ObscuredInt count = ObscuredPrefs.GetInt(tag, 0);
        count = count + num;
        ObscuredPrefs.SetInt(tag, count);
        ObscuredPrefs.Save();
    }
}
