/*
 * Tracks one-time gift claims as ObscuredPrefs bools keyed "Gift"+index. GiftGet marks a gift
 * claimed, spawns a ruby reward at that gift's position and re-runs GiftCheck. GiftCheck enables
 * or greys out each button and shows the notice while any gift is unclaimed.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;

public class GiftManager : MonoBehaviour
{
    public Prefs pf;
    public ItemManager im;
    public GameObject ruby;

    public Button[] giftBtn;
    public GameObject[] giftBtnOff;

    public Transform[] rubyPos;

    public GameObject notice;
    void Start()
    {
        GiftCheck();
    }
    public void GiftGet(int i)
    {
        // The claim flag is set before the reward is spawned, so GiftCheck below disables the
        // button.
        ObscuredPrefs.SetBool("Gift" + i, true);
        // Gift 6 gives 200, gift 8 gives 50, and every other index gives 10.
        if (i == 6)
        {
            RubyCreate(rubyPos[i], 200);
        }
        else if (i == 8)
        {
            RubyCreate(rubyPos[i], 50);
        }
        else
        {
            RubyCreate(rubyPos[i], 10);
        }
        GiftCheck();
    }
    public void GiftCheck()
    {
        for(int i = 0; i < giftBtn.Length; i++)
        {
            if (!ObscuredPrefs.GetBool("Gift" + i, false))
            {
                giftBtn[i].interactable = true;
                giftBtnOff[i].SetActive(false);
            }
            else
            {
                giftBtn[i].interactable = false;
                giftBtnOff[i].SetActive(true);
            }
        }
        // Reads indices 0 to 8 directly, so giftBtn needs at least nine entries.
        if(giftBtn[0].interactable || giftBtn[1].interactable || giftBtn[2].interactable || giftBtn[3].interactable || giftBtn[4].interactable || giftBtn[5].interactable || giftBtn[6].interactable || giftBtn[7].interactable || giftBtn[8].interactable)
        {
            notice.SetActive(true);
        }
        else
        {
            notice.SetActive(false);
        }
    }
    public void RubyCreate(Transform t, int count)
    {
        // The ruby is spawned at the gift, tweened over 0.5 s to im.rubyUiTr, and handed with the
        // count to im.rubyCtrl using the same 0.5 s.
        GameObject newRuby = Instantiate(ruby, t.position, Quaternion.identity);
        newRuby.transform.DOMove(im.rubyUiTr.position, 0.5f);
        StartCoroutine(im.rubyCtrl(newRuby, 0.5f, count));
    }
}
