/*
 * Loads the scene chosen by the saved SceneNumber (0 main, 1 battle, 2 mini game) asynchronously;
 * other values start no load.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
    AsyncOperation ao;

    void Awake()
    {
    }

    void Start()
    {
        int sceneNumber = ObscuredPrefs.GetInt("SceneNumber", 0);
        if (sceneNumber == 0)
            StartCoroutine(MainSceneLoad());
        else if (sceneNumber == 1)
            StartCoroutine(BattleSceneLoad());
        else if (sceneNumber == 2)
            StartCoroutine(MiniGameSceneLoad());
    }

    /// <summary>
    /// Activation is held off when each load starts and re-allowed here every frame, so the scene
    /// switches once loading reaches its ready point.
    /// </summary>
    void Update()
    {
        ao.allowSceneActivation = true;
    }

    IEnumerator BattleSceneLoad()
    {
        ao = SceneManager.LoadSceneAsync("BattleScene");
        ao.allowSceneActivation = false;
        yield return ao;
    }

    IEnumerator MainSceneLoad()
    {
        ao = SceneManager.LoadSceneAsync("MainScene");
        ao.allowSceneActivation = false;
        yield return ao;
    }

    IEnumerator MiniGameSceneLoad()
    {
        ao = SceneManager.LoadSceneAsync("MiniGameScene");
        ao.allowSceneActivation = false;
        yield return ao;
    }
}
