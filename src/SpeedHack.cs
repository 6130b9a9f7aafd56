/*
 * Starts the anti-cheat speed hack detector and, once it reports a detection, quits the
 * application after a three-second wait.
 */
using CodeStage.AntiCheat.Detectors;
using System.Collections;
using UnityEngine;

public class SpeedHack : MonoBehaviour
{
    private void Start()
    {
        SpeedHackDetector.StartDetection(OnSpeedHackDetected);
    }

    private void OnSpeedHackDetected()
    {
        StartCoroutine(HackOut());
    }

    IEnumerator HackOut() {

        yield return new WaitForSeconds(3.0f);
        Application.Quit();
    }
}
