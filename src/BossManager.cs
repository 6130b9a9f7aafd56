/*
 * Runs the boss battle scene: throwing shurikens, tallying rewards and deciding win or loss. At
 * start it reads how many shurikens of each type are saved in ObscuredPrefs and spawns that many
 * from the PoolManager pool in rows near the bottom of the screen. It also starts a coroutine that
 * advances quest, rank, mini-game and ad-buff timers once a second. Update turns a press, drag and
 * flick on a shuriken into a throw along the pointer's recent movement. BossShurikenMove reports
 * hits back through ParticleCreate, DespawnObj, shurikenList and MonsterShurikenRemoveQues.
 * DinoDeath and SlimeDeath grant the victory rewards and save a cleared flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
using SmartLocalization;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class BossManager : MonoBehaviour
{

	/// <summary>
	/// Collider under the pointer at the last press. It stays set after release, because the drag
	/// and ShurikenTrans act on it.
	/// </summary>
	public Collider2D touchUp;//터치하는 위치 값

	Camera cm;
	/// <summary>
	/// Current pointer position in world space, refreshed every frame while a shuriken is held.
	/// </summary>
	Vector3 wp;
	/// <summary>
	/// Pointer position sampled every 0.2 s by TimePos, so it lags behind wp. The throw direction
	/// is wp minus skPos.
	/// </summary>
	Vector2 skPos;

	/// <summary>
	/// Read by the fail check for boss stage 1, where any entry left means a monster is still
	/// alive.
	/// </summary>
	public List<Transform> monsterList = new List<Transform>();

	public GameObject[] shuriken;//현재 프리팹 된 모든 닌자별
	public GameObject smoke;//파티클
	ObscuredInt shurikenPrefs;//셰프 프리팹을 불러옴

	public Vector2 pos;//생성 장소
	GameObject newShuriken;//생산할때 프리팹을 미리 지정해주기 위해 임시로 만들어둔 놈

	public BattlePrefs bp;
	public BattleSoundManager BSM;
	public Text shurikenCountText;
	/// <summary>
	/// Starts at zero and is only ever added to by ShurikenCountText.
	/// </summary>
	int shurikenCount;

	//초간단 풀링
	public SpawnPool sp;
	public SpawnPool uiSp;
	public SpawnPool coinSp;
	Transform coinUiTr;
	/// <summary>
	/// Together with createMaxCount, time and createTime, this drives Cooltime: the count rises by
	/// one each interval until it reaches the maximum, and each step is saved as CREATECOUNT.
	/// </summary>
	ObscuredInt createCount;
	ObscuredInt createMaxCount;
	ObscuredFloat time;
	ObscuredFloat createTime;
	public ObscuredBool isAutoAttackOnOff;
	public Sprite[] autoAttackOnOffSp;
	public Text rubyText;
	public Canvas cavas;
	bool gameOver;
	public Image backgroundUp;
	public Image backgroundDown;
	public Sprite[] bgUp;
	public Sprite[] bgDown;
	public Image blackBackground;
	/// <summary>
	/// Text colour for critical damage numbers in UICreate.
	/// </summary>
	Color redColor = new Color(255f / 255f, 30f / 255f, 30f / 255f);

	public GameObject backUi;
	public GameObject victoryUi;
	public GameObject failUi;

	/// <summary>
	/// Shurikens spawned for this battle. A shuriken removes itself when its hits run out, and an
	/// empty list is one condition for failure.
	/// </summary>
	public List<Transform> shurikenList = new List<Transform>();

	/// <summary>
	/// Static, so it is shared by every BossManager. It is true from a grab until release or throw,
	/// and TimePos keeps sampling only while it is true.
	/// </summary>
	public static bool bMouseButtonDown = false;

	/// <summary>
	/// Stops the screen from sleeping and caches the coin counter transform (tagged CoinUi), which
	/// is where coins fly to, along with the camera and sound manager.
	/// </summary>
	void Awake()
	{
		//화면꺼짐 제한
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		coinUiTr = GameObject.FindWithTag("CoinUi").GetComponent<Transform>();
		cm = Camera.main;
		BSM = Camera.main.GetComponent<BattleSoundManager>();

		damage = new long[]{ 1, 2, 4, 7, 11, 16, 22, 29, 37, 46, 56, 67, 79, 92, 106, 121, 137, 154, 172, 191, 211, 232, 254, 277 };
	}
	public long[] damage = new long[]{1, 2, 4, 7, 11, 16, 22, 29, 37, 46, 56, 67, 79, 92, 106, 121, 137, 154, 172, 191, 211, 232, 254, 277};
	/// <summary>
	/// Loads counts and the creation state before spawning, then starts the per-second timer.
	/// </summary>
	void Start()
	{
		ShurikenCountText();
		CreateReset();
		RubyTextUpdate();
		// Defaults to on when nothing has been saved.
		isAutoAttackOnOff = ObscuredPrefs.GetBool("AUTOATTACKONOFF", true);
		StartCoroutine(TimeCount());
		this.ShurikenCreate();

		slimeCount = 0;
	}
	public ObscuredInt slimeCount = 0;
	/// <summary>
	/// Grants 10 rubies and 500000 coins, then saves the DinoBoss flag.
	/// </summary>
	public void DinoDeath()
	{
		victoryUi.SetActive(true);
		bp.CountPlus("RUBY", 10);
		bp.CountPlusLong("COIN", 500000);
		bp.RubyCreate();
		bp.CoinCreate();
		ObscuredPrefs.SetBool("DinoBoss", true);
		ObscuredPrefs.Save();
	}
	public void SlimeDeath()
	{
		// Once the count reaches 32, the victory UI shows and the rewards plus the SlimeBoss flag
		// are saved.
		slimeCount++;
		if (slimeCount >= 32)
		{
			victoryUi.SetActive(true);
			bp.CountPlus("RUBY", 10);
			bp.CountPlusLong("COIN", 100000);
			bp.RubyCreate();
			bp.CoinCreate();
			ObscuredPrefs.SetBool("SlimeBoss", true);
			ObscuredPrefs.Save();
		}
	}

	IEnumerator TimeCount()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			// Each tick adds one second to the three quest time counters and the rank time
			// counter.
			bp.CountPlus("QuestBasicTimeCount", 1);
			bp.CountPlus("QuestIntermediateTimeCount", 1);
			bp.CountPlus("QuestAdvancedTimeCount", 1);
			bp.CountPlus("RankTimeCount", 1);
			//찾기퀘스트가 진행중이라면.
			if (ObscuredPrefs.GetBool("MiniGame", false))
			{
				int artifactTime = ObscuredPrefs.GetInt("ArtifactMiniGameTime", 0);
				// With no saved time, the timer length is 600 reduced by the artifact percentage,
				// using integer math. For example, artifactTime 20 gives 600 - 12000/100 = 480.
				ObscuredInt timeCount = ObscuredPrefs.GetInt("MiniGameTime", 600 - 600 * artifactTime / 100);
				timeCount -= 1;
				ObscuredPrefs.SetInt("MiniGameTime", timeCount);
				// The timer ends only once it has gone below zero. It then turns off the mini-game
				// and restores the full length for next time.
				if (timeCount < 0)
				{
					ObscuredPrefs.SetBool("MiniGame", false);
					ObscuredPrefs.SetInt("MiniGameTime", 600 - 600 * artifactTime / 100);
				}
				ObscuredPrefs.Save();
			}
			//광고를 봤다면
			if (ObscuredPrefs.GetBool("ADS" + 0, false))
			{
				// Buff 0 lasts 300 ticks by default. When it drops below zero the flag is cleared
				// and the counter is reset to 300.
				ObscuredInt timeCountCoin = ObscuredPrefs.GetInt("ADSTIMECOUNT" + 0, 300);
				timeCountCoin -= 1;
				ObscuredPrefs.SetInt("ADSTIMECOUNT" + 0, timeCountCoin);
				//골드 버프가 끝낫다면
				if (timeCountCoin < 0)
				{
					ObscuredPrefs.SetBool("ADS" + 0, false);
					ObscuredPrefs.SetInt("ADSTIMECOUNT" + 0, 300);
				}
				ObscuredPrefs.Save();
			}
			// Buff 1 runs the same countdown under its own keys.
			if (ObscuredPrefs.GetBool("ADS" + 1, false))
			{
				ObscuredInt timeCountDia = ObscuredPrefs.GetInt("ADSTIMECOUNT" + 1, 300);
				timeCountDia -= 1;
				ObscuredPrefs.SetInt("ADSTIMECOUNT" + 1, timeCountDia);
				//젬 버프가 끝낫다면
				if (timeCountDia < 0)
				{
					ObscuredPrefs.SetBool("ADS" + 1, false);
					ObscuredPrefs.SetInt("ADSTIMECOUNT" + 1, 300);
				}
				ObscuredPrefs.Save();
			}
		}
	}

	public void RubyTextUpdate()
	{
		// n0 prints the saved ruby count with thousands separators.
		rubyText.text = ObscuredPrefs.GetInt("RUBY", 0).ToString("n0");
	}

	//생성 리셋 
	public void CreateReset()
	{
		createCount = ObscuredPrefs.GetInt("CREATECOUNT", 0);
		createMaxCount = ObscuredPrefs.GetInt("CREATEMAXCOUNT", 5);
		createTime = ObscuredPrefs.GetFloat("CREATETIME", 7f);
	}

	/// <summary>
	/// Called every frame from Update. Time accumulates until it passes createTime, then one unit
	/// is added and saved, so a 7-second interval yields roughly one unit every 7 seconds.
	/// </summary>
	void Cooltime()
	{
		if (createCount >= createMaxCount)
			return;

		if (time <= createTime)
			time += Time.deltaTime;
		else
		{
			time = 0;
			createCount += 1;
			ObscuredPrefs.SetInt("CREATECOUNT", createCount);
			ObscuredPrefs.Save();
		}
	}

	//파티클 생성
	public void ParticleCreate(Vector2 pos)
	{
		// The pooled smoke is returned to the pool after 0.5 s.
		Transform particle = sp.Spawn("smoke", pos, Quaternion.identity);
		StartCoroutine(ParticleOff(particle, 0.5f));
	}

	//파티클삭제 코루틴
	public IEnumerator ParticleOff(Transform obj, float t)
	{
		yield return new WaitForSeconds(t);
		sp.Despawn(obj);
	}

	public void DespawnObj(Transform obj)
	{
		sp.Despawn(obj);
	}

	//UI 생성
	public void UICreate(Vector2 pos, string st, bool cri)
	{
		Transform damageTextTr = uiSp.Spawn("DamageText");
		damageTextTr.position = pos;
		damageTextTr.localScale = Vector2.one;
		StartCoroutine(UiOff(damageTextTr, 0.7f));
		Text dmText = damageTextTr.GetComponent<Text>();
		if (cri)
		{
			dmText.text = st.ToString();
			dmText.color = redColor;
		}
		else
		{
			dmText.color = Color.white;
			dmText.text = st.ToString();
		}
	}

	//UI삭제 코루틴
	IEnumerator UiOff(Transform obj, float t)
	{
		yield return new WaitForSeconds(t);
		uiSp.Despawn(obj);
	}

	//코인 생성
	public void CoinCreate(Vector2 pos, long _coin, int _coinPersent)
	{
		Transform coin = coinSp.Spawn("coin");
		coin.position = pos;
		coin.DOMove(coinUiTr.position, 0.8f);
		StartCoroutine(GoldPlus(_coin, _coinPersent));
		StartCoroutine(CoinOff(coin, 0.8f));
		StartCoroutine(TextChange(0.8f));
	}

	//코인 삭제 코루틴
	IEnumerator CoinOff(Transform obj, float t)
	{
		yield return new WaitForSeconds(t);
		coinSp.Despawn(obj);
	}

	//코인 플러스 코루틴
	IEnumerator GoldPlus(long _coin, int _coinPersent)
	{
		yield return new WaitForSeconds(0.7f);

		//만약 버프가 있다면
		if (ObscuredPrefs.GetBool("ADS" + 0, false))
		{
			// With buff 0 active, the bonus is applied first and then the total is doubled. For
			// example, 100 coins at 30 percent gives (100 + 30) * 2 = 260, and without the buff it
			// gives 130. The integer division drops small bonuses: 5 at 10 percent adds 0.
			_coin = (_coin + (_coin * _coinPersent / 100)) * 2;
		}
		else
		{
			_coin += (_coin * _coinPersent / 100);
		}

		bp.CountPlusLong("COIN", _coin);
	}

	//풀에 있는   모든 닌자별의 갯수
	void ShurikenCountText()
	{
		for (int k = 0; k < shuriken.Length; k++)
		{
			// Adds each type's saved count to the running total, one at a time.
			ObscuredInt storedCount = ObscuredPrefs.GetInt("Shuriken" + k, 0);
			for (int i = 0; i < storedCount; i++)
			{
				shurikenCount += 1;
			}
		}

		// Shows the total against SHURIKENMAXCOUNT, which defaults to 5.
		shurikenCountText.text = shurikenCount.ToString() + " / " + ObscuredPrefs.GetInt("SHURIKENMAXCOUNT", 5);
	}

	//스테이지에 따른 백그라운드 변경
	IEnumerator StageBackgroundChanage(Sprite upSr, Sprite downSr)
	{
		// The sprites are swapped only while the black overlay is fully faded in. Each fade lasts
		// 0.3 s.
		blackBackground.DOFade(1, 0.3f);
		yield return new WaitForSeconds(0.3f);
		backgroundUp.sprite = upSr;
		backgroundDown.sprite = downSr;
		blackBackground.DOFade(0, 0.3f);
		yield return new WaitForSeconds(0.3f);
	}

	void ShurikenCreate()
	{
		// The first spawn lands at x -0.8 because x is advanced by 0.3 before each spawn. When x
		// reaches 1 on the top row, the next shuriken starts a row at (-1.4, -3.9). When x reaches
		// 1.6 there, it starts a third row at (-2, -4.4). The exact y comparisons hold because y
		// is only ever set to these same literals.
		float x = -1.1f;
		float y = -3.4f;
		for (int k = 0; k < shuriken.Length; k++)
		{
			shurikenPrefs = ObscuredPrefs.GetInt("Shuriken" + k, 0);
			for (int i = 0; i < shurikenPrefs; i++)
			{
				x += 0.3f;
				if (x >= 1f && y == -3.4f)
				{
					x = -1.4f;
					y = -3.9f;
				}

				if (x >= 1.6f && y == -3.9f)
				{
					x = -2f;
					y = -4.4f;
				}

				if (x >= 0.3f && y == -4.4f)
				{

				}

				Vector2 pos = new Vector2(x, y);
				// The pool prefab name is Shuriken_ followed by the type index.
				Transform star = sp.Spawn("Shuriken_" + k, pos, Quaternion.identity);
				// FlyBefore keeps the shuriken grabbable. Update refuses colliders on FlyAfter,
				// which marks a thrown shuriken.
				star.gameObject.layer = LayerMask.NameToLayer("FlyBefore");
				ParticleCreate(pos);
				shurikenList.Add(star);
			}
		}
	}

	//풀에서 제한된 닌자별을 삭제 처리
	void ShurikenRemove()
	{
		// Each listed shuriken is despawned with smoke at its position, then the list is emptied.
		if (shurikenList.Count > 0)
		{
			for (int i = 0; i < shurikenList.Count; i++)
			{
				if (shurikenList[i] != null)
				{
					sp.Despawn(shurikenList[i]);
					ParticleCreate(shurikenList[i].transform.position);
				}
			}
			shurikenList.Clear();
		}
	}

	/// <summary>
	/// Ends on its own once bMouseButtonDown is cleared by release or throw.
	/// </summary>
	IEnumerator TimePos()
	{
		while (bMouseButtonDown)
		{
			skPos = cm.ScreenToWorldPoint(Input.mousePosition);
			yield return new WaitForSeconds(0.2f);
		}
	}

	//UI들 관련
	public void BackBtn()
	{
		if (backUi.activeSelf)//켜져있다면.
		{
			backUi.SetActive(false);
		}
		else
		{
			backUi.SetActive(true);
		}
	}

	public void DoveGameBtn()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.EldaLin.DoveGame");
	}

	public void BackClose()
	{
		backUi.SetActive(false);
	}

	void Update()
	{
		//옵션 창 끄기
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape closes the back menu if it is open and opens it otherwise.
			if (backUi.activeSelf)
			{
				BackClose();
			}
			else
			{
				BackBtn();
			}
		}

		if (Input.GetMouseButtonDown(0))
		{
			Vector2 touchPos = cm.ScreenToWorldPoint(Input.mousePosition);
			// Only a collider lying exactly at the pointer's world position counts as a grab.
			touchUp = Physics2D.OverlapPoint(touchPos);

			if (touchUp != null)
			{
				if (touchUp.gameObject.layer == LayerMask.NameToLayer("FlyAfter"))
				{
					return;
				}

				if (touchUp.gameObject.layer == LayerMask.NameToLayer("Monster"))
				{
					return;
				}

				// The collider is assumed to carry BossShurikenMove. Sampling for the throw
				// direction starts here.
				bMouseButtonDown = true;
				touchUp.GetComponent<BossShurikenMove>().isTouch = true;
				StartCoroutine(TimePos());
			}
		}
		//MouseUp
		else if (bMouseButtonDown && Input.GetMouseButtonUp(0))
		{
			// On release, a throw happens only after a flick: the pointer has moved more than 0.2
			// units from the sample and ended more than 0.3 above it. For example, a sample at (0,
			// -3.8) and a release at (0, -3.3) throws.
			bMouseButtonDown = false;
			touchUp.GetComponent<BossShurikenMove>().isTouch = false;

			//방향을 선택 후 던짐
			if (Vector2.Distance(new Vector2(wp.x, wp.y), new Vector2(skPos.x, skPos.y)) > 0.2f && wp.y > skPos.y + 0.3f)
			{
				ShurikenTrans();
			}
		}
		//MouseDown상태	
		else if (bMouseButtonDown)
		{
			wp = cm.ScreenToWorldPoint(Input.mousePosition);
			// Dragging above y -3.1 throws at once. Below that line, the shuriken follows the
			// pointer.
			if (wp.y > -3.1f)
			{
				// A zero-length drag is skipped, since it has no direction to normalize.
				if (Vector2.Distance(new Vector2(wp.x, wp.y), new Vector2(skPos.x, skPos.y)) == 0.0f)
				{
					return;
				}
				ShurikenTrans();
			}
			else
			{
				if (touchUp != null)
				{
					touchUp.transform.position = new Vector2(wp.x, wp.y);
				}
			}
		}
		// Skipped on frames where an earlier return fires.
		Cooltime();
	}

	//닌자별 던짐
	void ShurikenTrans()
	{
		bp.CountPlus("QuestBasicThrowCount", 1);
		bp.CountPlus("QuestIntermediateThrowCount", 1);
		bp.CountPlus("QuestAdvancedThrowCount", 1);
		bp.CountPlus("RankThrowCount", 1);
		BSM.ShurikenThrowSound();
		bMouseButtonDown = false;
		Vector2 throwDir = (new Vector2(wp.x, wp.y) - new Vector2(skPos.x, skPos.y)).normalized;
		if (touchUp != null)
		{
			// Random.Range with ints excludes the maximum, so the spin choice is 0 or 1.
			touchUp.GetComponent<BossShurikenMove>().Num(true, throwDir, Random.Range(0, 2));
			touchUp.gameObject.layer = LayerMask.NameToLayer("FlyAfter");
		}
	}

	//데미지 파티클 생성
	public void Attack(Vector2 pos)
	{
		ParticleCreate(pos);
	}

	public void SceneMove()
	{
		// Loads the transition prefab from Resources, points it at MainScene, and turns off the
		// canvas raycaster so the UI ignores clicks during the transition.
		GameObject objTransition = (GameObject)Resources.Load("Transitions/SMNinjaTransition");
		GameObject objTransitionGO = Instantiate(objTransition);
		SMTransition objSMTransition = objTransitionGO.GetComponent<SMTransition>();
		objSMTransition.screenId = "MainScene";
		cavas.GetComponent<GraphicRaycaster>().enabled = false;
	}

	public IEnumerator DeleteObj(GameObject obj, float time)
	{
		yield return new WaitForSeconds(time);
		Destroy(obj);
	}
	public IEnumerator TextChange(float time)
	{
		yield return new WaitForSeconds(time);
		bp.CoinCreate();
	}

	/// <summary>
	/// After 0.8 s, any running tweens are killed, then obj pulses to 1.2 and back over 0.2 s.
	/// </summary>
	public IEnumerator ScaleUpDown(Transform obj)
	{
		yield return new WaitForSeconds(0.8f);
		obj.DOKill();
		obj.DOScale(1.2f, 0.1f);
		yield return new WaitForSeconds(0.1f);
		obj.DOScale(1, 0.1f);
	}

	//몬스터 닌자별 개수 체크
	public void MonsterShurikenRemoveQues()
	{
		StartCoroutine(MonsterShurikenRemoveOk());
	}

	IEnumerator MonsterShurikenRemoveOk()
	{
		// The 3-second wait lets shurikens still in flight land hits before the result is checked.
		yield return new WaitForSeconds(3.0f);



		// Stage 0 fails if fewer than 32 slimes are dead and no shurikens remain. Stage 1 fails if
		// monsterList still has entries and no shurikens remain.
		if (ObscuredPrefs.GetInt("BossStageSelect", 0) == 0)
		{
			if (slimeCount < 32 && shurikenList.Count <= 0)
			{
				failUi.SetActive(true);
			}
		}
		else if (ObscuredPrefs.GetInt("BossStageSelect", 0) == 1)
		{
			if (monsterList.Count >= 1 && shurikenList.Count <= 0)
			{
				failUi.SetActive(true);
			}
		}
	}
}
