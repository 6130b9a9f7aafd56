/*
 * Lets the player drag shuriken objects with the mouse or a single touch and merge two that share
 * a tag. Dropping one within 0.2 units of a matching one destroys both, finds the prefab index i
 * for that tag and calls FastGrowStart. FastGrowStart updates the counters, records first
 * discoveries in ObscuredPrefs, rolls for a fast grow and spawns the result through NewShuriken
 * with a smoke effect. The shared Prefs component owns the live shuriken list, the count and the
 * prefab array, which NewShuriken and RemoveShuriken keep in step.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;


public class MainShurikenMove : MonoBehaviour
{
    public enum ItemName
    {
        fastGrow
    }

    /// <summary>
    /// Static, so it is shared by every instance; it is set only when the press lands on a collider
    /// and gates the drag and release branches.
    /// </summary>
    public static bool bMouseButtonDown = false;




    public TutorialManager tm;
    public SoundManager sm;

    public Collider2D touchUp;
    /// <summary>
    /// Every collider within 0.2 units of the released object, the object itself included.
    /// </summary>
    public Collider2D[] touchDown;

    public GameObject smoke;
    public GameObject fireSmoke;

    private Vector3 wp;
    private Camera cm;

    private Prefs pf;
    private GameObject newShuriken;
    private ItemManager im;


    public Text[] dogamNameText;
    public GameObject[] dogams;
    /// <summary>
    /// Display names indexed like pf.shurikenPrefab; set in Start, so DogamActive needs Start to
    /// have run.
    /// </summary>
    string[] shurikenName;

    public GameObject oneDogam;

    public GoogleManager gm;
    public QuestManager qm;

    public MainButton mb;




    void Awake()
    {
        // Needs an active object tagged MainManager that carries Prefs.
        pf = GameObject.FindWithTag("MainManager").GetComponent<Prefs>();
        cm = Camera.main;
        im = GetComponent<ItemManager>();
    }

    void Start()
    {
        shurikenName = new string[] { "기본표창", "바람개비표창", "소용돌이표창", "삼각표창", "톱니바퀴표창",
                                      "구리표창", "달표창", "클로버표창", "강철클로버표창", "고급표창",
                                      "불에달군표창", "도넛표창", "꽈배기표창", "눈꽃표창", "화살표표창",
                                      "얼룩표창", "튜브표창", "독이깃든표창", "단풍표창", "별표창",
                                      "블랙홀표창", "썬표창", "얼어붙은표창", "오로라표창"
        };

    }
     
    public void DogamDestroy()
    {
        oneDogam.SetActive(false);
        pf.oneDogam.SetActive(false);
    }

    /// <summary>
    /// Hides every entry, then shows the one for the merged result at i+1 with a 1-based number;
    /// for i=0 it shows dogams[1] and writes "2. " plus shurikenName[1].
    /// </summary>
    public void DogamActive(int i)
    {
        DogamDestroy();
        oneDogam.SetActive(true);
        for (int d = 0; d < dogams.Length; d++)
        {
            dogams[d].SetActive(false);
        }
        dogams[i+1].SetActive(true);
        dogamNameText[0].text =  (i + 2) + ". " + shurikenName[i+1];
        dogamNameText[1].text =  (i + 2) + ". " + shurikenName[i+1];
    }

    /// <summary>
    /// A fast grow spawns two tiers above index i, because NewShuriken adds one more to its
    /// argument.
    /// </summary>
    public void FastGrowOk(int i, Vector2 pos)
    {
        NewShuriken(i + 1,pos);
        Smoke(fireSmoke, pos);
    }

    /// <summary>
    /// A plain merge spawns prefab i+1, one tier above the pair.
    /// </summary>
    public void FastGrowNo(int i, Vector2 pos)
    {
        NewShuriken(i,pos);
        Smoke(smoke, pos);
    }

    void Update()
    {
        if(!mb.isPanel)
        {
            // Two or more touches skip all input, so a pinch never starts or moves a drag.
            if (Input.touchCount < 2)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    wp = cm.ScreenToWorldPoint(Input.mousePosition);
                    Vector2 touchPos = new Vector2(wp.x, wp.y);
                    touchUp = Physics2D.OverlapPoint(touchPos);

                    if (touchUp != null)
                    {

                        bMouseButtonDown = true;
                    }



                }
                else if (bMouseButtonDown == true && Input.GetMouseButtonUp(0))
                {
                    bMouseButtonDown = false;
                    // Objects with isMargnet set can't be dropped into a merge.
                    if (touchUp != null &&touchUp.GetComponent<MainShurikenCtrl>().isMargnet == false)
                    {
                        // Stops any DOTween animation still running on the dragged object so it
                        // can't move it after the drop.
                        touchUp.transform.DOKill();
                        touchDown = Physics2D.OverlapCircleAll(touchUp.transform.position, 0.2f);
                        for (int d = 0; d < touchDown.Length; d++)
                        {
                            // Matches need the same tag and a different object, and Shuriken23
                            // objects never merge.
                            if ( touchDown[d].GetComponent<MainShurikenCtrl>().isMargnet == false && touchUp.gameObject.tag == touchDown[d].gameObject.tag && touchUp.gameObject != touchDown[d].gameObject &&
                                touchUp.gameObject.tag != "Shuriken23")//근처에 자신과 같은 표창이 있으면
                            {
                                // Destroy takes effect at the end of the frame, so
                                // touchUp.transform.position is still readable below.
                                RemoveShuriken(touchUp.gameObject);
                                RemoveShuriken(touchDown[d].gameObject);

                                for (int i = 0; i < pf.shurikenPrefab.Length; i++)
                                {
                                    if (pf.shurikenPrefab[i].gameObject.tag == touchUp.gameObject.tag)
                                    {
                                        // Returns after the first match, so one drop merges just
                                        // one pair.
                                        FastGrowStart(i, touchUp.transform.position);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

                else if (bMouseButtonDown == true  &&  touchUp != null && touchUp.GetComponent<MainShurikenCtrl>().isMargnet == false)
                {

                    wp = cm.ScreenToWorldPoint(Input.mousePosition);
                    // Y follows the pointer only between -3.8 and 2.6; outside that band only x
                    // moves.
                    if (wp.y <= 2.6f && wp.y >= -3.8f)
                    { 
                        touchUp.transform.position = new Vector2(wp.x, wp.y);
                    }
                    else 
                    {
                        touchUp.transform.position = new Vector2(wp.x, touchUp.transform.position.y);
                    }
                    

                }

            }
        }
        

    }

    /// <summary>
    /// Takes i, the prefab index of the merged pair. The first time the result prefab i+1 appears,
    /// its BOOL flag is saved and the gm achievement calls run in tiers: for i=10 only
    /// AchiveMentSuccess1 and AchiveMentSuccess2 fire.
    /// </summary>
    public void FastGrowStart(int i, Vector2 pos)
    {
        pf.CountPlus("QuestBasicShurikenCount", 1);
        pf.CountPlus("QuestIntermediateShurikenCount", 1);
        pf.CountPlus("QuestAdvancedShurikenCount", 1);
        pf.CountPlus("RankShurikenCount", 1);
        qm.QuestShurikenCountUp();

        // A fast grow can happen only when this stored fastGrow value is at least 1.
        ObscuredInt fastGrow = ObscuredPrefs.GetInt(ItemName.fastGrow.ToString() + "PRICE", 0);
        bool dogamAchive = ObscuredPrefs.GetBool("BOOL" + pf.shurikenPrefab[i + 1].tag, false);

        if (dogamAchive == false)
        {
            dogamAchive = true;
            ObscuredPrefs.SetBool("BOOL" + pf.shurikenPrefab[i+1].tag, dogamAchive);
            ObscuredPrefs.Save();
            DogamActive(i);

            if (i >= 18)
            {
                gm.AchiveMentSuccess1();
                gm.AchiveMentSuccess2();
                gm.AchiveMentSuccess3();
                gm.AchiveMentSuccess4();
            }
            else if (i >= 13)
            {
                gm.AchiveMentSuccess1();
                gm.AchiveMentSuccess2();
                gm.AchiveMentSuccess3();
            }
            else if (i >= 8)
            {
                gm.AchiveMentSuccess1();
                gm.AchiveMentSuccess2();
            }
            else if (i >= 3)
            {
                gm.AchiveMentSuccess1();
            }

            pf.DogamCreate(); 
            pf.ShurikenBuyPanel();
        }

        // The tier two above the pair must also be unlocked; otherwise the result is always a
        // plain merge.
        bool shurikenOpen = ObscuredPrefs.GetBool("BOOLShuriken" + (i + 2), false);
        if (shurikenOpen == true)
        {
            if (fastGrow >= 1)
            {
                int percent = ObscuredPrefs.GetInt("FASTGROWPERSENT", 0);
                int artifactFastGrow = ObscuredPrefs.GetInt("ArtifactFastGrow", 0);
                // Random.Range with int bounds excludes the maximum, so r runs from 1 to 100.
                int r = Random.Range(1, 101);
                // With a percent of 20 and an artifact bonus of 5, a roll of 25 or less passes, a
                // 25% chance, but the FASTGROWONOFF toggle can still force a plain merge.
                if (percent + artifactFastGrow >= r)
                {
                    bool fastGrowOnOff = ObscuredPrefs.GetBool("FASTGROWONOFF", true);
                    if (fastGrowOnOff == false)
                    {

                        FastGrowNo(i,pos);
                    }
                    else
                    {

                        FastGrowOk(i, pos);
                    }
                }
                else
                {
                    FastGrowNo(i, pos);
                }
            }
            else
            {
                FastGrowNo(i, pos);
            }
        }
        else
        {
            FastGrowNo(i, pos);
        }

        sm.CreateSound();
        
        


        // Each merge hides the tutorial finger and moves the tutorial text on.
        tm.finger.SetActive(false);
        tm.isBool = true;
        tm.TutoTextStart();
     
    }



    /// <summary>
    /// Instantiates prefab shurikenPrefabs+1, registers it in pf.shurikenList and bumps both the
    /// per-tier counter and the total so the count text stays in step.
    /// </summary>
    public void NewShuriken(int shurikenPrefabs, Vector2 newPos)
    {

        // Instantiate(원본, 생성할 위치, 생성될 오브젝트의 회전 축 값)
        newShuriken = Instantiate(pf.shurikenPrefab[shurikenPrefabs + 1], newPos, Quaternion.identity);
        pf.shurikenList.Add(newShuriken);
        pf.CountPlus("Shuriken" + (shurikenPrefabs + 1), 1);

        pf.shurikenCount++;
        pf.ShurikenCountText();
    }



    public void RemoveShuriken(GameObject delShuriken)
    {
        pf.shurikenList.Remove(delShuriken); // 리스트에서 지우고
        
        pf.shurikenCount--;
        // The per-tag counter is keyed by the object's tag, while NewShuriken keys its counter by
        // prefab index.
        pf.CountSub(delShuriken.gameObject.tag, 1);
        Destroy(delShuriken.gameObject) ;

        pf.ShurikenCountText();
    }

    /// <summary>
    /// Each effect is destroyed 2 seconds after it spawns.
    /// </summary>
    public void Smoke(GameObject p,Vector2 pos)
    {
        GameObject particle = Instantiate(p, pos, Quaternion.identity);
        Destroy(particle.gameObject, 2.0f);
    }
}
