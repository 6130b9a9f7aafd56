/*
 * Merges the lowest-tier pair of matching shurikens. ShurikenList picks two objects with the same
 * tag and tweens both to one random point. One second later ShurikenDelete drops them from
 * shurikenList and msm, then calls msm.FastGrowStart. FastGrowOk and FastGrowNo both spawn a new
 * shuriken through msm and differ only in the smoke effect. CountSub writes quest counters back to
 * ObscuredPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public partial class Prefs : MonoBehaviour
{
    /// <summary>
    /// Reads, changes and saves the stored int at once. Nothing clamps the result, so the
    /// QuestManager claim buttons check the count first to keep it at zero or above.
    /// </summary>
    public void CountSub(string tag, int num)
    {
        int userCount = ObscuredPrefs.GetInt(tag, 0);
        userCount -= num;
        ObscuredPrefs.SetInt(tag, userCount);
        ObscuredPrefs.Save();
    }

    public void ShurikenList()
    {
        if (!im.isMargnetOnOff)
        {
            return;
        }

        List<int> tiers = new List<int>();
        if (shurikenCount != 0)
        {
            foreach (GameObject obj in shurikenList)
            {
                // Tags must be "Shuriken" plus one or two digits: "Shuriken12" is longer than 9
                // characters and yields 12, "Shuriken7" yields 7. Any other tag makes int.Parse
                // throw.
                if (obj.tag.Length > 9)
                {
                    tiers.Add(int.Parse(obj.tag.Substring(8, 2)));
                }
                else
                {
                    tiers.Add(int.Parse(obj.tag.Substring(8)));
                }
            }

            // Ascending order lets the lowest tier that holds a pair merge first. Duplicates stay
            // in the list, so one tier may be scanned more than once.
            tiers.Sort();

            for (int i = 0; i < tiers.Count; i++)
            {
                int j = 0;
                foreach (GameObject obj in shurikenList)
                {
                    // Shuriken23 is never paired. j restarts for each tier, and the return below
                    // merges only one pair per call.
                    if (obj.tag == "Shuriken" + tiers[i] && obj.tag != "Shuriken23")
                    {
                        same[j] = obj.gameObject;
                        j++;

                        if (j == 2)
                        {
                            isMargnetStart = true;


                            same[0].GetComponent<MainShurikenCtrl>().isMargnet = true;
                            same[1].GetComponent<MainShurikenCtrl>().isMargnet = true;


                            float x = Random.Range(-pos.x + 1, pos.x - 1);
                            float y = Random.Range(-3.5f, 0.4f);
                            // DOKill stops any running tweens so both pieces converge on the same
                            // point.
                            same[0].transform.DOKill();
                            same[1].transform.DOKill();

                            same[0].transform.DOMove(new Vector2(x, y), 1f);
                            same[1].transform.DOMove(new Vector2(x, y), 1f);
                            GameObject magnetEffect = Instantiate(margnet, new Vector2(x, y), Quaternion.identity);
                            Destroy(magnetEffect, 1f);

                            // Passes the tier minus one, and ShurikenDelete adds one back: a pair
                            // of tier 5 reaches FastGrowStart as 5.
                            StartCoroutine(ShurikenDelete(same, tiers[i] - 1, new Vector2(x, y)));

                            ShurikenCountText();
                            sm.CreateSound();

                            return;
                        }
                    }
                }
            }
        }
    }

    IEnumerator ShurikenDelete(GameObject[] sameArr, int shurikenPrefab, Vector2 shurikenPos)
    {
        // Waits out the one-second move tween before the pieces are removed.
        yield return new WaitForSeconds(1f);
        shurikenList.Remove(sameArr[0].gameObject);
        shurikenList.Remove(sameArr[1].gameObject);
        msm.RemoveShuriken(sameArr[0].gameObject);
        msm.RemoveShuriken(sameArr[1].gameObject);

        msm.FastGrowStart(shurikenPrefab + 1, shurikenPos);
        ShurikenCountText();
    }

    public void FastGrowOk(int shurikenPrefab, Vector2 shurikenPos, GameObject h)
    {
        msm.NewShuriken(shurikenPrefab + 2, shurikenPos);

        Instantiate(fireSmoke, shurikenPos, Quaternion.identity);
        Destroy(h, 1f);
    }

    public void FastGrowNo(int shurikenPrefab, Vector2 shurikenPos, GameObject h)
    {
        msm.NewShuriken(shurikenPrefab + 2, shurikenPos);

        Instantiate(smoke, shurikenPos, Quaternion.identity);
        Destroy(h, 1f);
    }
}
