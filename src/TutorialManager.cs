/*
 * Runs a first-run tutorial whose step is stored in obscured preferences under TUTORIAL, while
 * ISTUTO says whether it still runs. Tuto reads the step, moves the finger pointer, sets the hint
 * text and the battle button, and may advance the stored step based on the shuriken count in pf. A
 * merged step 3 with five shurikens recurses to show step 4. A coroutine animates the finger
 * between the first two shurikens until isBool is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class TutorialManager : MonoBehaviour {

    public Prefs pf;
	public Canvas canvas;
	public GameObject finger;
	public Transform[] fingerPos;
	public SpriteRenderer sr;
	public Animator fingerAni;
	public Text tutorialText;
	public Button battleBtn;
	public GameObject tutorialPopup;
	public Image tutorialPopupSr;

	/// <summary>
	/// Step read from TUTORIAL on each Tuto call; only values 0 through 6 change anything.
	/// </summary>
	private int tuto;

	/// <summary>
	/// Once true, the drag-hint coroutine exits at its next check.
	/// </summary>
	public ObscuredBool isBool = false;

	void Start () {
		TutoTextStart ();
	}

	public void TutoTextStart()
	{
		// Defaults to true, so a fresh install runs the tutorial; step 6 writes false.
		bool firstStart = ObscuredPrefs.GetBool ("ISTUTO", true);

		if (firstStart) {
			Tuto ();
		}

	}

    void Tuto () {

		// Shown before the step check, so even an out-of-range step leaves the popup visible.
		tutorialPopup.SetActive (true);

		tuto = ObscuredPrefs.GetInt ("TUTORIAL", 0);
        
        if (tuto == 0 || tuto == 1 || tuto == 2 || tuto== 3 || tuto == 4 || tuto == 5 || tuto == 6) { 

			// Steps use separate ifs, so one call can apply several: tuto 0 with one shuriken runs
			// both step 0 and step 1, storing 1 and leaving the step-1 text.
			if (tuto == 0) {

				sr.flipY = true;
				finger.SetActive (true);
				tutorialText.text = "<color=#FF6565FF>표창 제작</color> 버튼을 눌러\n 표창을 제작해 보세요";
				finger.transform.position = new Vector2 (fingerPos [0].position.x, fingerPos [0].position.y + 0.6f);

				battleBtn.interactable = false;
			}

			// Later checks still test the local tuto, not the value just stored, so a call
			// starting at 0 never reaches the step-3 block.
			if (pf.shurikenCount >= 1 && tuto >=0 && tuto <2) {

				sr.flipY = true;
				finger.SetActive (true);
				ObscuredPrefs.SetInt ("TUTORIAL", 1);
				finger.transform.position = new Vector2 (fingerPos [0].position.x, fingerPos [0].position.y + 0.6f);
				tutorialText.text = "<color=#FF6565FF>표창 제작</color> 버튼을 한번 더 눌러\n 표창을 제작해 보세요";

				battleBtn.interactable = false;
			}

			// Jumps straight to step 3, skipping 2, and starts the drag hint that loops until
			// isBool is set. A restart at step 3 before the first merge shows it again.
			if (pf.shurikenCount >= 2 && tuto >= 1 && (tuto < 3 || !ObscuredPrefs.GetBool ("BOOLShuriken1", false))) {

				sr.flipY = false;
				finger.SetActive (true);
				ObscuredPrefs.SetInt ("TUTORIAL", 3);
				tutorialText.text = "표창을 손가락으로 잡고 겹쳐보세요";

				battleBtn.interactable = false;

				// Stopping first keeps only one drag-hint loop alive when Tuto is called
				// repeatedly.
				fingerAni.Stop();
				StopAllCoroutines ();
				StartCoroutine (ShurikenToShuriken ());
			}

			// A finished merge at step 3 moves on with five or more shurikens; otherwise the
			// pointer returns to the craft button.
			if (tuto == 3 && ObscuredPrefs.GetBool ("BOOLShuriken1", false) && tuto < 4) {

				if (pf.shurikenCount >= 5) {
					ObscuredPrefs.SetInt ("TUTORIAL", 4);
					ObscuredPrefs.Save ();
					// The recursive call re-reads TUTORIAL as 4 and shows step 4; return skips the
					// trailing save, which was just done.
					Tuto ();
					return;

				} else {

					sr.flipY = true;

					finger.transform.DOKill ();
					finger.SetActive (false);
					finger.SetActive (true);
						
					finger.transform.position = new Vector2 (fingerPos [0].position.x, fingerPos [0].position.y + 0.6f);
					tutorialText.text = "<color=#FF6565FF>표창 제작</color> 버튼을 눌러\n 표창 5개를 만들어보세요";

					battleBtn.interactable = false;
				
				}

			} 

			if (tuto == 4) {
				sr.flipY = false;
				finger.SetActive (true);
				finger.transform.position = new Vector2 (fingerPos [1].position.x, fingerPos [1].position.y - 0.5f);
				tutorialText.text = "<color=#FF6565FF>전투</color>버튼을 누르고\n 스테이지를 선택하세요";

				// Step 4 is the first step to enable the battle button.
				battleBtn.interactable = true;
			}

			if (tuto == 5) {
				
				finger.SetActive (true);
				finger.transform.position = new Vector2 (fingerPos [2].position.x, fingerPos [2].position.y + 0.6f);
				tutorialText.text = "<color=#FF6565FF>표창 강화</color>버튼을 누르고\n 기본표창을 강화하세요";

				battleBtn.interactable = true;
			}


			if (tuto == 6) {
				finger.SetActive (false);
				tutorialText.text = "표창을 제작하고 강화해서\n표창을 키워보세요";

				// Clearing ISTUTO makes later TutoTextStart calls skip the tutorial entirely.
				ObscuredPrefs.SetBool ("ISTUTO", false);
				ObscuredPrefs.Save ();

				battleBtn.interactable = true;

				// Popup and text fade out over ten seconds.
				tutorialPopupSr.DOFade (0, 10f);
				tutorialText.DOFade (0, 10f);
				
			} else {

			}

			// Persists any step written earlier in the same call.
			ObscuredPrefs.Save ();
		}
    }

	IEnumerator ShurikenToShuriken () {

		while (true) {
			
			// Each pass waits 0.6 s, starts a 0.9 s tween, then waits 0.9 s, so one pass takes
			// about 1.5 s.
			yield return new WaitForSeconds (0.6f);		// Yield Time

			// Checked once per pass, so the loop can keep running up to about 1.5 s after the flag
			// is set.
			if (isBool == true) {

				break;		// Coroutine Stop

			} else {		// If not Exit
				
				// A drag hint needs at least two shurikens; with fewer, the finger rests at
				// fingerPos[1].
				if (pf.shurikenList.Count > 1) {

					// Kills the previous tween so the jump back to the first shuriken is not
					// overridden.
					finger.transform.DOKill ();

					// Offsets of 0.05 and -0.15 place the fingertip slightly right of and below
					// each shuriken's center.
					finger.transform.position = new Vector2 (pf.shurikenList [0].transform.position.x + 0.05f, pf.shurikenList [0].transform.position.y - 0.15f);
					finger.transform.DOMove (new Vector2 (pf.shurikenList [1].transform.position.x + 0.05f, pf.shurikenList [1].transform.position.y - 0.15f), 0.9f);

				} else {

					finger.transform.position = new Vector2 (fingerPos [1].position.x, fingerPos [1].position.y + 0.6f);

				}

				yield return new WaitForSeconds (0.9f);		// Reset Yield Time
			}
		

		}


	}

}
