/*
 * Moves one thrown shuriken in the boss scene and decides where it bounces. OnEnable stops the
 * shuriken and sets how many monster hits it survives from its tag's saved level. BossManager
 * calls Num to launch it, and Update then moves and spins it each frame. When it hits a monster it
 * spends a hit, shows smoke and, once out of hits, leaves the manager's list, triggers the fail
 * check and despawns. A monster or wall hit also turns it toward another monster found nearby.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BossShurikenMove : MonoBehaviour
{
	/// <summary>
	/// The shuriken moves only while this is true. OnEnable clears it so a reused pooled shuriken
	/// stays still until thrown.
	/// </summary>
	public bool isStart;	//시작 트리거 변수
	/// <summary>
	/// Unit flight direction set by Num.
	/// </summary>
	Vector2 delta;
	/// <summary>
	/// Spin choice: 1 spins clockwise, anything else counterclockwise.
	/// </summary>
	int rand;
	/// <summary>
	/// Set by BossManager on grab and cleared on release.
	/// </summary>
	public bool isTouch;//던지기 트리거 변수
	/// <summary>
	/// Results of the last circle search. Entries are nulled out to filter them.
	/// </summary>
	public Collider2D[] touchDown;//마우스를 뗐을때 충돌한 몬스터

	BossManager bm;

	void Awake()
	{
		// Finds the manager through the BattleManager tag.
		bm = GameObject.FindWithTag("BattleManager").GetComponent<BossManager>();
	}

	/// <summary>
	/// Monster hits left before the shuriken is removed.
	/// </summary>
	public int attackCount = 1;


	ObscuredFloat attackSpeed = 8;

	/// <summary>
	/// Adds the artifact percentage once per object. For example, 25 gives 8 + 8*25/100 = 10.
	/// </summary>
	void Start()
	{
		//아티팩트 셰프 스피드 설정
		attackSpeed += attackSpeed * ObscuredPrefs.GetInt("ArtifactShurikenSpeed", 0) / 100;
	}

	void OnEnable()//게임 시작
	{
		isStart = false;
		isTouch = false;

		switch (tag)
		{
			case "Shuriken0":
				// Uses integer division: levels 0 to 18 give 3 hits, level 19 gives 4 and level 39
				// gives 5. Any tag other than Shuriken0 to Shuriken23 keeps the previous value.
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV0", 0) + 1) / 20;
				break;
			case "Shuriken1":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV1", 0) + 1) / 20;
				break;
			case "Shuriken2":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV2", 0) + 1) / 20;
				break;
			case "Shuriken3":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV3", 0) + 1) / 20;
				break;
			case "Shuriken4":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV4", 0) + 1) / 20;
				break;
			case "Shuriken5":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV5", 0) + 1) / 20;
				break;
			case "Shuriken6":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV6", 0) + 1) / 20;
				break;
			case "Shuriken7":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV7", 0) + 1) / 20;
				break;
			case "Shuriken8":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV8", 0) + 1) / 20;
				break;
			case "Shuriken9":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV9", 0) + 1) / 20;
				break;
			case "Shuriken10":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV10", 0) + 1) / 20;
				break;
			case "Shuriken11":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV11", 0) + 1) / 20;
				break;
			case "Shuriken12":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV12", 0) + 1) / 20;
				break;
			case "Shuriken13":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV13", 0) + 1) / 20;
				break;
			case "Shuriken14":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV14", 0) + 1) / 20;
				break;
			case "Shuriken15":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV15", 0) + 1) / 20;
				break;
			case "Shuriken16":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV16", 0) + 1) / 20;
				break;
			case "Shuriken17":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV17", 0) + 1) / 20;
				break;
			case "Shuriken18":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV18", 0) + 1) / 20;
				break;
			case "Shuriken19":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV19", 0) + 1) / 20;
				break;
			case "Shuriken20":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV20", 0) + 1) / 20;
				break;
			case "Shuriken21":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV21", 0) + 1) / 20;
				break;
			case "Shuriken22":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV22", 0) + 1) / 20;
				break;
			case "Shuriken23":
				attackCount = 3 + (ObscuredPrefs.GetInt("ShurikenLV23", 0) + 1) / 20;
				break;
		}
	}

	void Update()
	{
		if (isStart)
		{
			Move(delta, rand);
		}
	}

	public void Move(Vector2 delta, int randomNum)
	{
		// Speed is delta times attackSpeed, in units per second.
		transform.Translate(delta * Time.deltaTime * attackSpeed);//지속로세스
																  //왼쪽 오른 쪽 회전을 다르게
		if (randomNum == 1)
		{
			// Spins 1000 degrees per second. Vector3.back is -z, which turns clockwise.
			transform.Rotate(Vector3.back * 1000 * Time.deltaTime);
		}
		else
		{
			transform.Rotate(Vector3.forward * 1000 * Time.deltaTime);
		}
	}

	//날라가는 변수와 방향
	public void Num(bool isBool, Vector2 pos, int ran)
	{
		// Used both for the initial throw and for each bounce.
		isStart = isBool;
		delta = pos;
		rand = ran;
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		//몬스터 태그 충돌
		if (coll.gameObject.layer == LayerMask.NameToLayer("Monster"))
		{
			// The hit is counted before the removal check, so a shuriken with 3 hits is removed on
			// its third monster hit.
			attackCount--;
			bm.ParticleCreate(transform.position);
			if (attackCount <= 0)
			{
				// Leaving the list first lets the delayed fail check see whether any shurikens
				// remain.
				bm.shurikenList.Remove(transform);
				bm.MonsterShurikenRemoveQues();
				bm.DespawnObj(transform);
			}
			//2. 원 형태의 충돌체 검사
			touchDown = Physics2D.OverlapCircleAll(transform.position, 50f);
			//3. 검출한 충돌체 중 몬스터가 아닌 충돌체를 배열에서 제거 
			if (touchDown != null)
			{
				// Keeps only Monster-layer colliders within radius 50, excluding the one just hit.
				for (int i = 0; i < touchDown.Length; i++)
				{

					if (touchDown[i].gameObject.layer == LayerMask.NameToLayer("Monster"))
					{
						//자기 자신을 배열에서 제거 
						if (touchDown[i] == coll)
						{
							touchDown[i] = null;
						}
					}
					else
					{
						//몬스터가 아닌 충돌체를 배열에서 제거 
						touchDown[i] = null;
					}
				}
				//4. 검출한 몬스터 중 랜덤한 몬스터를 바라본다.
				for (int j = 0; j < touchDown.Length; j++)
				{
					// Takes the first remaining monster in array order. If none remains, the
					// shuriken keeps its current heading.
					if (touchDown[j] != null)
					{
						Vector2 bounceDir = (new Vector2(touchDown[j].GetComponentInParent<Transform>().transform.position.x, touchDown[j].GetComponentInParent<Transform>().transform.position.y) - new Vector2(transform.position.x, transform.position.y)).normalized;
						Num(true, bounceDir, Random.Range(0, 2));
						touchDown = null;
						return;
					}
				}
			}
		}
		//벽과 충돌한 경우 가까운 몬스터 태그에게 날라가게
		if (coll.gameObject.layer == LayerMask.NameToLayer("Wall"))
		{
			//2. 원 형태의 충돌체 검사 
			touchDown = Physics2D.OverlapCircleAll(transform.position, 200f);
			//3. 검출한 충돌체 중 몬스터가 아닌 충돌체를 배열에서 제거 
			if (touchDown != null)
			{
				// A wall hit uses a wider radius of 200 and the same filter, so the shuriken heads
				// for a monster instead of continuing past the wall.
				for (int i = 0; i < touchDown.Length; i++)
				{

					if (touchDown[i].gameObject.layer == LayerMask.NameToLayer("Monster"))
					{
						//자기 자신을 배열에서 제거 
						if (touchDown[i] == coll)
						{
							touchDown[i] = null;
						}
					}
					else
					{
						//몬스터가 아닌 충돌체를 배열에서 제거 
						touchDown[i] = null;
					}
				}
				//4. 검출한 몬스터 중 랜덤한 몬스터를 바라본다.
				for (int j = 0; j < touchDown.Length; j++)
				{
					if (touchDown[j] != null)
					{
						// The direction runs from the shuriken to the monster's transform
						// position.
						Vector2 bounceDir = (new Vector2(touchDown[j].GetComponentInParent<Transform>().transform.position.x, touchDown[j].GetComponentInParent<Transform>().transform.position.y) - new Vector2(transform.position.x, transform.position.y)).normalized;
						Num(true, bounceDir, Random.Range(0, 2));
						touchDown = null;
						return;
					}
				}
			}
		}
	}
}
