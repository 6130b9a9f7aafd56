/*
 * Runs a timed merge mini-game. After GameStart, lowest-tier pieces spawn every 0.4 s, or on a
 * button press, up to ten at once. Dragging a piece onto another with the same tag replaces both
 * with the next tier in obj. TimeStart counts down the 30 s and calls GameResult, which sets
 * gameOver to stop dragging and manual creation, reads each remaining piece's tier from its tag
 * and pays the highest tier plus one in rubies. A separate one-second loop started in Start keeps
 * shared counters and timers in ObscuredPrefs ticking while this object lives. gameObjectList and
 * objCount are the shared state that spawning, merging and scoring keep in step.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MiniGameManager : MonoBehaviour
{
    public MiniGameSoundManager mgsm;

    public GameObject backUi;

    private ObscuredInt gameObjectPrefs;

    /// <summary>
    /// Every piece currently on the board. GameResult reads tiers from these, so each spawn and
    /// merge adds or removes entries here alongside objCount.
    /// </summary>
    public List<GameObject> gameObjectList = new List<GameObject>();
    /// <summary>
    /// Piece prefabs ordered by tier: index 0 is spawned fresh, and a merge of pieces tagged like
    /// obj[j] spawns obj[j + 1].
    /// </summary>
    public GameObject[] obj;
    public GameObject particleObj;

    Camera cm;

    /// <summary>
    /// Piece grabbed on mouse down and dragged until release; touchDown holds the colliders found
    /// within 0.4 units of it at release.
    /// </summary>
    public Collider2D touchUp;
    public Collider2D[] touchDown;

    public Text timeText;
    /// <summary>
    /// Seconds left in the round, lowered in steps of 0.1 by TimeStart.
    /// </summary>
    ObscuredFloat time = 30f;

    public GameObject startPopup;

    public GameObject resultPopup;
    public Button createButton;
    bool gameOver = false;

    public Text resultText, resultRubyText;


    ObscuredInt objCount = 0;
    /// <summary>
    /// Cap on pieces on the board. A merge lowers objCount by one net, since two pieces become one.
    /// </summary>
    ObscuredInt maxCount = 10;
    public Text objCountText;
    public Text coinText, rubyText;

    public List<int> list = new List<int>();

    public Transform createPos;
    public Canvas canvas;

    ObscuredInt createCount;
    ObscuredInt createMaxCount;

    ObscuredFloat cTime;
    ObscuredFloat createTime;

    /// <summary>
    /// Set only when a press lands on a collider, so the release and drag branches in Update never
    /// run with a null touchUp.
    /// </summary>
    public static bool bMouseButtonDown = false;

    private void Awake()
    {
        // Keeps the screen awake during play and caches the main camera for converting mouse
        // positions to world space.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        cm = Camera.main;
    }

    void Start()
    {
        // Loads the creation counters before the first Update, so Cooltime starts from the stored
        // values.
        CreateReset();
        ObscuredPrefs.SetBool("MiniGame", true);
        timeText.text = "남은시간\n " + time.ToString("N1") + "초";

        objCountText.text = 0 + " / " + maxCount;
        coinText.text = (ObscuredPrefs.GetLong("COIN", 0).ToString("n0"));
        rubyText.text = (ObscuredPrefs.GetInt("RUBY", 0).ToString("n0"));

        // The per-second bookkeeping loop starts here, before the round itself, and has no exit.
        StartCoroutine(TimeCount());
    }

    public void CreateReset()
    {
        createCount = ObscuredPrefs.GetInt("CREATECOUNT", 0);
        createMaxCount = ObscuredPrefs.GetInt("CREATEMAXCOUNT", 5);
        createTime = ObscuredPrefs.GetFloat("CREATETIME", 7f);
    }

    /// <summary>
    /// Adds one creation charge each time more than createTime seconds have accumulated, up to
    /// createMaxCount, and saves it at once. With the default 7 s and a stored count of 2 of 5, the
    /// count reaches 3 after about seven seconds of frames and the timer restarts at zero. At 5 of
    /// 5 the timer does not advance.
    /// </summary>
    void Cooltime()
    {
        if (createCount >= createMaxCount)
        {
            return;
        }

        if (cTime <= createTime)
        {
            cTime += Time.deltaTime;
        }
        else
        {
            cTime = 0;
            createCount++;
            ObscuredPrefs.SetInt("CREATECOUNT", createCount);
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Reads, adds to and writes back one integer key, saving immediately. A missing key counts as
    /// 0, so the first call with num 1 stores 1.
    /// </summary>
    public void CountPlus(string tag, int num)
    {
        int count = ObscuredPrefs.GetInt(tag, 0);
        count = count + num;
        ObscuredPrefs.SetInt(tag, count);
        ObscuredPrefs.Save();
    }
    /// <summary>
    /// Once per second, bumps four time counters and runs down any active timed flags. Each flag's
    /// counter starts from its stored value (default 300 for the ad entries, 600 for the bosses)
    /// and drops by one per tick. Once it goes below zero, the flag is cleared and the counter
    /// reset, so a counter stored as 300 lasts 301 ticks.
    /// </summary>
    IEnumerator TimeCount()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            CountPlus("QuestBasicTimeCount", 1);
            CountPlus("QuestIntermediateTimeCount", 1);
            CountPlus("QuestAdvancedTimeCount", 1);
            CountPlus("RankTimeCount", 1);

            if (ObscuredPrefs.GetBool("ADS" + 0, false))
            {
                ObscuredInt timeCountCoin = ObscuredPrefs.GetInt("ADSTIMECOUNT" + 0, 300);
                timeCountCoin--;
                ObscuredPrefs.SetInt("ADSTIMECOUNT" + 0, timeCountCoin);

                if (timeCountCoin < 0)
                {
                    ObscuredPrefs.SetBool("ADS" + 0, false);
                    ObscuredPrefs.SetInt("ADSTIMECOUNT" + 0, 300);
                }
                ObscuredPrefs.Save();
            }
            if (ObscuredPrefs.GetBool("ADS" + 1, false))
            {
                ObscuredInt timeCountDia = ObscuredPrefs.GetInt("ADSTIMECOUNT" + 1, 300);
                timeCountDia--;
                ObscuredPrefs.SetInt("ADSTIMECOUNT" + 1, timeCountDia);

                if (timeCountDia < 0)
                {
                    ObscuredPrefs.SetBool("ADS" + 1, false);
                    ObscuredPrefs.SetInt("ADSTIMECOUNT" + 1, 300);
                }


                ObscuredPrefs.Save();
            }
            if (ObscuredPrefs.GetBool("SlimeBoss", false))
            {
                ObscuredInt timeCount = ObscuredPrefs.GetInt("SlimeBossTime", 600);
                    timeCount--;
                    ObscuredPrefs.SetInt("SlimeBossTime", timeCount);
                if (timeCount < 0)
                {
                        ObscuredPrefs.SetBool("SlimeBoss", false);
                        ObscuredPrefs.SetInt("SlimeBossTime", 600);
                }
                ObscuredPrefs.Save();
            }

            if (ObscuredPrefs.GetBool("DinoBoss", false))
            {
                ObscuredInt timeCount = ObscuredPrefs.GetInt("DinoBossTime", 600);

                    timeCount--;
                    ObscuredPrefs.SetInt("DinoBossTime", timeCount);
                if (timeCount < 0)
                {
                    ObscuredPrefs.SetBool("DinoBoss", false);
                    ObscuredPrefs.SetInt("DinoBossTime", 600);
                }
                ObscuredPrefs.Save();
            }
        }
    }
    /// <summary>
    /// Subtracts 0.1 after each 0.1 s wait. The end test uses 0.05 rather than 0, so a float total
    /// that lands slightly above zero after 300 subtractions still ends the round. break stops the
    /// loop, so this coroutine calls GameResult only once.
    /// </summary>
    IEnumerator TimeStart()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            time -= 0.1f;
            timeText.text = "남은시간\n " + time.ToString("N1") + "초";
            if (time <= 0.05f)
            {
                GameResult();
                break;
            }

        }

    }
    public void StartPopupOff()
    {
        startPopup.gameObject.SetActive(false);
    }
    /// <summary>
    /// Round entry point: starts the countdown and automatic spawning, hides the start popup and
    /// enables the manual create button.
    /// </summary>
    public void GameStart()
    {
        StartCoroutine(TimeStart());
        StartPopupOff();
        createButton.interactable = true;

        StartCoroutine(ObjOneCreate());
    }
    /// <summary>
    /// Ends the round, disables manual creation and scores the board by the highest piece tier.
    /// </summary>
    public void GameResult()
    {
        gameOver = true;
        createButton.interactable = false;

        // A piece tag carries its tier number from index 8. A tag longer than nine characters
        // yields the two characters at indices 8 and 9; a shorter one yields everything from index
        // 8, which is one digit for a nine-character tag.
        foreach (var star in gameObjectList)
        {
            if (star.tag.Length > 9)
            {
                list.Add(
                int.Parse(star.tag.Substring(8, 2)));
            }
            else
            {
                list.Add(
                int.Parse(star.tag.Substring(8)));
            }
        }
        resultPopup.SetActive(true);
        if (list.Count > 0)
        {
            // Sorting and reversing puts the highest tier at list[0]. Because obj[0] is tier 0, a
            // best tier of 3 is reported as 4 and adds 4 rubies.
            list.Sort();
            list.Reverse();

            resultText.text = "미니 게임 결과\n\n" + (list[0] + 1) + "번째 표창까지 만들었습니다\n루비 + " + (list[0] + 1);
            resultRubyText.text = "+" + (list[0] + 1);

            int ruby = ObscuredPrefs.GetInt("RUBY", 0);
            ruby = (ruby + list[0] + 1);
            ObscuredPrefs.SetInt("RUBY", ruby);
            rubyText.text = (ruby.ToString("n0"));

            ObscuredPrefs.Save();

            mgsm.BuyBTN();
        }
        else
        {
            resultText.text = "미니 게임 결과\n\n" + 0 + "번째 표창까지 만들었습니다\n루비 + " + 0;
            resultRubyText.text = "+" + 0;
        }


    }


    public void BackBtn()
    {
        if (backUi.activeSelf == true)
        {
            backUi.SetActive(false);
        }
        else
        {
            backUi.SetActive(true);
        }
    }

    /// <summary>
    /// Opens an external store page in the device browser or store app.
    /// </summary>
    public void DoveGameBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.DoveGame");
    }

    public void BackClose()
    {
        backUi.SetActive(false);
    }


    private void Update()
    {
        // Escape plays the button sound, then closes the back menu if it is shown and opens it
        // otherwise.
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            mgsm.BuyBTN();
            if (backUi.activeSelf)
            {
                BackClose();
            }
            else
            {
                BackBtn();
            }
        }

            // Dragging works only before the round ends. The branches test press, release and hold
            // in that order, so each frame handles at most one of them.
            if (gameOver == false)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 mousePos = cm.ScreenToWorldPoint(Input.mousePosition);
                Vector2 mousePosTV2 = new Vector2(mousePos.x, mousePos.y);
                touchUp = Physics2D.OverlapPoint(mousePosTV2);

                if (touchUp != null)
                {
                    bMouseButtonDown = true;
                }
            }
            else if (bMouseButtonDown && Input.GetMouseButtonUp(0))//mouse button released
            {
                bMouseButtonDown = false;

                // The result can include the held piece itself, hence the identity check below.
                // Only the first other piece with the same tag is merged.
                touchDown = Physics2D.OverlapCircleAll(touchUp.transform.position, 0.4f);


                for (int i = 0; i < touchDown.Length; i++)
                {
                    if (touchUp.gameObject.tag == touchDown[i].gameObject.tag)
                    {
                        if (touchUp.gameObject != touchDown[i].gameObject)
                        {
                            // Destroy is deferred to the end of the frame, so touchUp's transform
                            // and tag remain usable for spawning the next tier below.
                            gameObjectList.Remove(touchUp.gameObject);
                            Destroy(touchUp.gameObject);
                            objCount--;

                            gameObjectList.Remove(touchDown[i].gameObject);
                            Destroy(touchDown[i].gameObject);

                            objCountText.text = objCount + " / " + maxCount;

                            for (int j = 0; j < obj.Length; j++)
                            {
                                if (obj[j].gameObject.tag == touchUp.gameObject.tag)
                                {

                                    // The next tier spawns where the held piece was released. The
                                    // return then leaves Update entirely, which also skips
                                    // Cooltime for this frame.
                                    GameObject newGameObject = Instantiate(obj[j + 1], touchUp.transform.position, Quaternion.identity);

                                    gameObjectList.Add(newGameObject);
                                    // Particle effect with a random z rotation, removed after two
                                    // seconds.
                                    GameObject particle = Instantiate(particleObj, touchUp.transform.position , Quaternion.Euler(new Vector3(1,1, UnityEngine.Random.Range(0, 361))));
                                    Destroy(particle.gameObject, 2);
                                    mgsm.ShurikenCreateSound();
                                    return;
                                }
                            }
                        }
                    }

                }
            }
            else if (bMouseButtonDown)
            {
                // While the button is held, the grabbed piece follows the pointer.
                Vector3 mousePos = cm.ScreenToWorldPoint(Input.mousePosition);
                touchUp.transform.position = new Vector2(mousePos.x, mousePos.y);

            }
        }

        Cooltime();
    }

    /// <summary>
    /// Every 0.4 s, adds one tier-0 piece if the board has room; it checks only the count. Each
    /// piece flies from createPos to a random point within 2.5 units of the origin on both axes,
    /// spinning 800 degrees over 0.5 to 0.9 seconds.
    /// </summary>
    public IEnumerator ObjOneCreate()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.4f);

            if (objCount < maxCount)
            {

                GameObject newGameObject = Instantiate(obj[0], createPos.position, Quaternion.identity);

                gameObjectList.Add(newGameObject);

                objCount++;

                objCountText.text = objCount + " / " + maxCount;

                float randomTime = Random.Range(0.5f, 0.9f);
                newGameObject.transform.DOMove(new Vector2(Random.Range(-2.5f, 2.5f), Random.Range(-2.5f, 2.5f)), randomTime);
                newGameObject.transform.DOLocalRotate(Vector3.forward * 800, randomTime, RotateMode.FastBeyond360);
                mgsm.ShurikenCreateSound();
            }
        }

    }

    /// <summary>
    /// Button version of the spawn. At the cap it flashes the count text instead; after the round
    /// it does nothing while there is room.
    /// </summary>
    public void ObjOneCreateTouch()
    {
        if (objCount < maxCount)
        {
            if (gameOver == true)
            {
                return;
            }
            GameObject newGameObject = Instantiate(obj[0], createPos.position, Quaternion.identity);

            gameObjectList.Add(newGameObject);

            objCount++;

            objCountText.text = objCount + " / " + maxCount;

            float randomTime = Random.Range(0.5f, 0.9f);
            newGameObject.transform.DOMove(new Vector2(Random.Range(-2.5f, 2.5f), Random.Range(-2.5f, 2.5f)), randomTime);
            newGameObject.transform.DOLocalRotate(Vector3.forward * 800, randomTime, RotateMode.FastBeyond360);
            mgsm.ShurikenCreateSound();
        }
        else
        {
            StartCoroutine(CreateFail(objCountText));
        }
    }

    /// <summary>
    /// Spawns the transition prefab aimed at the main screen and disables the canvas raycaster, so
    /// UI clicks stop during the change.
    /// </summary>
    public void MainSceneMove()
    {
        GameObject transitionPrefab = (GameObject)Resources.Load("Transitions/SMNinjaTransition");
        GameObject transition = Instantiate<GameObject>(transitionPrefab);
        SMTransition smTransition = transition.GetComponent<SMTransition>();
        smTransition.screenId = "MainScene";

        canvas.GetComponent<GraphicRaycaster>().enabled = false;
    }

    /// <summary>
    /// Blinks the text red twice over 0.3 s and leaves it black.
    /// </summary>
    public IEnumerator CreateFail(Text t)
    {
        t.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        t.color = Color.black;
        yield return new WaitForSeconds(0.1f);
        t.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        t.color = Color.black;
    }
}
