using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene transition: plays its In state for a short time, then loads screenId.
/// </summary>
public class SMTransition : MonoBehaviour
{
    public string screenId;
    public float inDuration = 0.5f;

    SMTransitionState state = SMTransitionState.In;
    float time;

    void Update()
    {
        if (state != SMTransitionState.In)
        {
            return;
        }
        time += Time.deltaTime;
        if (SMTransitionUtils.Progress(0f, inDuration, time) >= 1f)
        {
            state = SMTransitionState.Hold;
            SceneManager.LoadScene(screenId);
        }
    }
}
