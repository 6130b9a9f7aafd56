/*
 * Shows a loading screen while MainScene loads in the background, and switches to it only when the
 * player clicks or taps. Start launches two coroutines. One plays a timed shuriken, explosion and
 * text-fade sequence and sets isEnd about 2.6 seconds in. The other starts the async load with
 * scene activation held back. Update spins the shuriken every frame. Once isEnd is set and the
 * load isn't done, a left mouse press releases the activation.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CLoadingManager : MonoBehaviour
{
    private AsyncOperation ao;

    public Transform shuriken;
    public Image shurikenPopup;
    public GameObject explosion;
    public Text[] loadingText;

    /// <summary>
    /// Set only by LoadingNextMove after its intro steps (0.5+0.5+0.1+0.5+1 = 2.6 s), and it gates
    /// the click in Update.
    /// </summary>
    private bool isEnd;

	// Use this for initialization
	void Start () {
        isEnd = false;
        StartCoroutine(LoadingNextMove());
        loadingText[2].text = "version " + Application.version;
        loadingText[3].text = "주의 : 데이터 손실 방지를 위해\n구글 클라우드 저장을 이용하세요";
        // SceneLoad runs synchronously up to its first yield, so ao is assigned before the first
        // Update reads it.
        StartCoroutine(SceneLoad());
    }

    // Update is called once per frame
    void Update () {
        shuriken.Rotate(Vector3.back * 2000f * Time.deltaTime);
        // While activation is held, Unity keeps progress at 0.9 at most, so 0.9 gives
        // (0.9+0.1)*100 = 100.
        float progress = (ao.progress + 0.1f) * 100;
        if (!ao.isDone && progress >= 1)
        {
            if (isEnd)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    ao.allowSceneActivation = true;
                }
            }
        }
    }

    IEnumerator SceneLoad()
    {
        ao = SceneManager.LoadSceneAsync("MainScene");
        // Keeps the loaded scene from replacing this one until Update sets this back to true.
        ao.allowSceneActivation = false;
        yield return ao;
    }

    IEnumerator LoadingNextMove()
    {
        yield return new WaitForSeconds(0.5f);
        shuriken.DOMove(new Vector2(-3.8f, 0.8f), 0.3f);
        yield return new WaitForSeconds(0.5f);
        // Jumps the shuriken to the left side so the second throw crosses the screen.
        shuriken.transform.position = new Vector2(-4.3f, -0.5f);
        shuriken.localScale = Vector2.one;
        shuriken.DOMove(new Vector2(4.3f, 2.1f), 0.3f);
        yield return new WaitForSeconds(0.1f);
        explosion.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        shurikenPopup.DOFade(1, 1f);
        loadingText[0].DOFade(1, 1f);
        loadingText[1].DOFade(1, 1f);
        loadingText[2].DOFade(1, 1f);
        yield return new WaitForSeconds(1f);
        // From here text 0 blinks with one-second fades out and in, ending visible.
        loadingText[0].DOFade(0, 1f);
        isEnd = true;
        yield return new WaitForSeconds(1f);
        loadingText[0].DOFade(1, 1f);
        yield return new WaitForSeconds(1f);
        loadingText[0].DOFade(0, 1f);
        yield return new WaitForSeconds(1f);
        loadingText[0].DOFade(1, 1f);
        yield return new WaitForSeconds(1f);
        loadingText[0].DOFade(0, 1f);
        yield return new WaitForSeconds(1f);
        loadingText[0].DOFade(1, 1f);
    }
}
