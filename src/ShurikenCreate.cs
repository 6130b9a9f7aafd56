/*
 * Lets the player spend regenerating creation charges to spawn shurikens into the shared
 * collection held on the Prefs component. Charges build up in Update through Cooltime, which fills
 * a cooldown image and adds a charge each cycle until the cap is reached. Stored prefs keys hold
 * the charge count, its cap and the cycle length. A spawn needs a charge and room below the stored
 * shuriken cap; otherwise a text flashes and, if requested, a popup explains the limit. Prefs is
 * looked up in Awake on the object tagged MainManager, so that object must exist before this
 * component wakes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;

public class ShurikenCreate : MonoBehaviour
{
    public SoundManager sm;
    public GameObject shuriken0;

    private Prefs pf;

    public Transform createPos;
    ObscuredInt createCount;
    ObscuredInt createMaxCount;

    ObscuredFloat time;
    ObscuredFloat createTime;

    public Image shurikenCooltime;
    public Text shurikenCountText, shurikenGetText;

    private void Awake()
    {
        pf = GameObject.FindWithTag("MainManager").GetComponent<Prefs>();
    }

    void Start()
    {
        CreateReset();
        CreateTextUpdate();
    }

    // Update is called once per frame
    void Update()
    {
        Cooltime();
    }

    /// <summary>
    /// Reloads the cached count, cap and cycle length from storage, defaulting to 0, 5 and 7 s.
    /// </summary>
    public void CreateReset()
    {
        createCount = ObscuredPrefs.GetInt("CREATECOUNT", 0);
        createMaxCount = ObscuredPrefs.GetInt("CREATEMAXCOUNT", 5);

        createTime = ObscuredPrefs.GetFloat("CREATETIME", 7f);
    }
    public void CreateTextUpdate()
    {
        // Reads storage directly rather than the cached fields, so it shows whatever is stored.
        shurikenCountText.text = "(" + ObscuredPrefs.GetInt("CREATECOUNT", 0) + " / " + ObscuredPrefs.GetInt("CREATEMAXCOUNT", 5) + ")";
    }



    /// <summary>
    /// With a 7 s cycle, the fill rises from 0 toward 1 over seven seconds. Once time passes
    /// createTime, a charge is added through Prefs and the cached count is reread from storage, so
    /// the field follows the stored value. At the cap, the image is held full.
    /// </summary>
    void Cooltime()
    {
        if (createCount >= createMaxCount)
        {
            shurikenCooltime.fillAmount = 1f;
            return;
        }

        if (time <= createTime)
        {
            time += Time.deltaTime;
            shurikenCooltime.fillAmount = time / createTime;
        }
        else
        {
            time = 0;
            pf.CountPlus("CREATECOUNT", 1);
            createCount = (ObscuredPrefs.GetInt("CREATECOUNT", 0));
            CreateTextUpdate();
        }
    }

    /// <summary>
    /// Spends one charge to spawn a shuriken that flies to a random point with x from -2 to 2.5 and
    /// y from -2 to 0.4. It then registers the shuriken on Prefs and bumps the Shuriken0 counter
    /// and the shuriken count there.
    /// </summary>
    public void InstantiateShuriken(bool textCheck)
    {
        if (createCount > 0)
        {
            if (pf.shurikenCount < ObscuredPrefs.GetInt("SHURIKENMAXCOUNT", 5))
            {
                pf.CountSub("CREATECOUNT", 1);
                createCount = (ObscuredPrefs.GetInt("CREATECOUNT", 0));

                GameObject newShuriken;
                newShuriken = Instantiate(shuriken0, new Vector2(createPos.position.x, createPos.position.y), Quaternion.identity);
                float randomTime = Random.Range(0.5f, 0.9f);
                newShuriken.transform.DOMove(new Vector2(Random.Range(-2f, 2.5f), Random.Range(-2f, 0.4f)), randomTime);
                newShuriken.transform.DOLocalRotate(Vector3.forward * 800, randomTime, RotateMode.FastBeyond360);

                pf.shurikenList.Add(newShuriken);
                pf.CountPlus("Shuriken0", 1);
                pf.shurikenCount++;

                pf.ShurikenCountText();

                CreateTextUpdate();
                sm.CreateSound();

                // The first time a tag is ever created, a BOOL flag is saved for it and
                // DogamCreate runs; later spawns of that tag skip this.
                bool checkAlreadyCreate = ObscuredPrefs.GetBool("BOOL" + newShuriken.tag, false);
                if (checkAlreadyCreate == false)
                {
                    checkAlreadyCreate = true;
                    ObscuredPrefs.SetBool("BOOL" + newShuriken.tag, checkAlreadyCreate);
                    ObscuredPrefs.Save();
                    pf.DogamCreate();
                }
            }
            else
            {
                StartCoroutine(ShurikenFail(shurikenGetText));
                // The hint popup appears only when textCheck is set and the stored cap differs
                // from 25.
                if (textCheck && ObscuredPrefs.GetInt("SHURIKENMAXCOUNT", 5) != 25)
                {
                    pf.PopupBarCreate(Color.gray, "표창이 꽉 찼습니다\n아이템을 눌러 표창 최대 개수 증가를 구매하세요");
                }
            }
        }
        else
        {
            StartCoroutine(ShurikenFail2(shurikenCountText));
        }


    }
    /// <summary>
    /// Flashes red, white, red, then ends black.
    /// </summary>
    public IEnumerator ShurikenFail(Text t)
    {
        t.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        t.color = Color.white;
        yield return new WaitForSeconds(0.1f);
        t.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        t.color = Color.black;
    }
    /// <summary>
    /// Same flash as ShurikenFail, but ends white.
    /// </summary>
    public IEnumerator ShurikenFail2(Text t)
    {
        t.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        t.color = Color.white;
        yield return new WaitForSeconds(0.1f);
        t.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        t.color = Color.white;
    }
    /// <summary>
    /// Same flow as InstantiateShuriken, except the target y can reach 1.85 and the counter bumped
    /// is keyed by the spawned object's tag.
    /// </summary>
    public void TestInstantiateShuriken(bool textCheck)
    {
        if (createCount > 0)
        {
            if (pf.shurikenCount < ObscuredPrefs.GetInt("SHURIKENMAXCOUNT", 5))
            {
                pf.CountSub("CREATECOUNT", 1);
                createCount = (ObscuredPrefs.GetInt("CREATECOUNT", 0));


                GameObject newShuriken;
                newShuriken = Instantiate(shuriken0, new Vector2(createPos.position.x, createPos.position.y), Quaternion.identity);
                float randomTime = Random.Range(0.5f, 0.9f);
                newShuriken.transform.DOMove(new Vector2(Random.Range(-2f, 2.5f), Random.Range(-2f, 1.85f)), randomTime);
                newShuriken.transform.DOLocalRotate(Vector3.forward * 800, randomTime, RotateMode.FastBeyond360);

                pf.shurikenList.Add(newShuriken);
                pf.CountPlus(newShuriken.tag, 1);
                pf.shurikenCount++;

                pf.ShurikenCountText();

                CreateTextUpdate();
                sm.CreateSound();

                bool checkAlreadyCreate = ObscuredPrefs.GetBool("BOOL" + newShuriken.tag, false);
                if (checkAlreadyCreate == false)
                {
                    checkAlreadyCreate = true;
                    ObscuredPrefs.SetBool("BOOL" + newShuriken.tag, checkAlreadyCreate);
                    ObscuredPrefs.Save();
                    pf.DogamCreate();
                }
            }
            else
            {
                StartCoroutine(ShurikenFail(shurikenGetText));
                if (textCheck && ObscuredPrefs.GetInt("SHURIKENMAXCOUNT", 5) != 25)
                {
                    pf.PopupBarCreate(Color.gray, "표창이 꽉 찼습니다\n아이템을 눌러 표창 최대 개수 증가를 구매하세요");
                }
            }
        }
        else
        {
            StartCoroutine(ShurikenFail2(shurikenCountText));
        }
    }

}
