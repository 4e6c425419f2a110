/*
 * Acts as the central hub of a level: it wires the player, weapons, enemies, bullets and bonuses
 * to itself through their static fields, then tracks the level goal each frame until a win or loss
 * ends the fight. The goal depends on GlobalData.curMode, with kill, distance and survival-time
 * modes plus an endless mode 99, and its targets come from the levelDiffDatas entry for
 * GlobalData.curLevel. Other scripts call back in to spawn bullets, missiles and enemies, to
 * report kills and pickups, and to fire one-off particle effects from shared emitters. Results are
 * written to PlayerPrefs and reported through GameCenterManager.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Shared scratch value for every instance and method. It serves as a loop index in Start, as
	/// the occupy gain in WinLogic, and as the running kill total, so its value only holds until
	/// the next method writes it.
	/// </summary>
	[NonSerialized]
	public static int i;
	
	[NonSerialized]
	public static float foo;
	
	[NonSerialized]
	public static string tempStr;
	
	/// <summary>
	/// Scratch reference overwritten by every spawn call, so it points at the most recently created
	/// object only.
	/// </summary>
	[NonSerialized]
	public static GameObject tempGO;
	
	[NonSerialized]
	public static Transform tempTF;
	
	[NonSerialized]
	public static Vector3 tempVector3;
	
	[NonSerialized]
	public static Quaternion tempQuaternion;
	
	/// <summary>
	/// Handed to Gun's static field in Start; changing it after Start has no effect on Gun.
	/// </summary>
	public LayerMask playerGunMask;
	
	public LayerMask enemyMask;
	
	public Player player;
	
	public PlayerStat playerStat;
	
	public Transform playerTF;
	
	public PlayerControler playerControler;
	
	public GuiManager guiManger;
	
	public GameObject resultWindow;
	
	public GameObject reviveWindow;
	
	public GUIText bulletCountText;
	
	public GUITexture playerUsingWeaponIcon;
	
	public TextureControler playerUsingWeaponIconSpt;
	
	public ammoBar playerUsingWeaponAmmoBarSpt;
	
	public Transform playerWeaponAnchor;
	
	public WeaponManager weaponManager;
	
	public int[] weaponIndexArray;
	
	public GUIText progressText;
	
	/// <summary>
	/// Base depth offset for spawned enemies; GenEnemy moves each one back by between one and two
	/// times this value.
	/// </summary>
	public float newEnemyZOffset = 0.1f;
	
	public Enemy newEnemySpt;
	
	public Transform enemyParentTF;
	
	/// <summary>
	/// Set by both WinLogic and LoseLogic. Once true, Update stops calling CheckWin, so the level
	/// can end only once.
	/// </summary>
	public bool isWin;
	
	public int levelMode;
	
	public int curKill;
	
	public int totalKill;
	
	public float curRun;
	
	public float totalRun;
	
	public float curSurv;
	
	public float totalSurv;
	
	/// <summary>
	/// Money collected this level before the level multiplier, which OnDestroy and the result text
	/// apply later.
	/// </summary>
	public int thisLevelMoney;
	
	public EnemyData enemyData;
	
	public EnemyWaveData enemyWaveData;
	
	public EnemyRandomCreater enemyCreater;
	
	public LevelDiffData[] levelDiffDatas;
	
	public CameraControler mainCameraControler;
	
	public Transform gunLinePatTF;
	
	public ParticleEmitter gunLinePatEmitter;
	
	public Transform[] gunFirePatTF;
	
	public ParticleEmitter[] gunFirePatEmitter;
	
	public ParticleRenderer[] gunFirePatRenderer;
	
	/// <summary>
	/// Filled in Start from each renderer's material, so the array length decides how many fire
	/// effects get a material.
	/// </summary>
	public Material[] gunFirePatMat;
	
	/// <summary>
	/// Number of animation frames in each muzzle-flash texture strip; CallGunFire picks one frame
	/// at random.
	/// </summary>
	public int[] gunFirePatType;
	
	public Transform gunHitSparkPatTF;
	
	public ParticleEmitter gunHitSparkPatEmitter;
	
	public Transform missileSmokePatTF;
	
	public ParticleEmitter missileSmokePatEmitter;
	
	public Transform missileExploPatTF;
	
	public ParticleEmitter missileExploPatEmitter;
	
	public Transform missileTagPatTF;
	
	public ParticleEmitter missileTagPatEmitter;
	
	/// <summary>
	/// Game time of the last missile-tag emission, used by callMissileTag to limit its rate.
	/// </summary>
	public float missileTagPatTime;
	
	public Transform[] gunShellPatTF;
	
	public ParticleEmitter[] gunShellPatEmitter;
	
	public Transform[] scrapPatTF;
	
	public ParticleEmitter[] scrapPatEmitter;
	
	public Transform damageSparkPatTF;
	
	public ParticleEmitter damageSparkPatEmitter;
	
	public Transform[] exploPatTF;
	
	public ParticleEmitter[] exploPatEmitter;
	
	public Transform sawPatTF;
	
	public ParticleEmitter sawPatEmitter;
	
	public Transform laserPatTF;
	
	public ParticleEmitter laserPatEmitter;
	
	public Transform gaussPatTF;
	
	public ParticleEmitter gaussPatEmitter;
	
	public Transform[] butPatTF;
	
	public ParticleEmitter[] butPatEmitter;
	
	public Transform enemyMissilePatTF;
	
	public ParticleEmitter enemyMissilePatEmitter;
	
	public Transform enemyFlameTF;
	
	public ParticleEmitter enemyFlameEmitter;
	
	public Transform bonusPatTF;
	
	public ParticleEmitter bonusPatEmitter;
	
	public GameObject[] playerBulletPerfab;
	
	public PlayerBullet newPlayerBulletSpt;
	
	public GameObject missilePerfab;
	
	public Missile newMissileSpt;
	
	public GameObject[] enemyBulletPerfab;
	
	public EnemyBullet newBulletSpt;
	
	public GameObject bonusPrefab;
	
	/// <summary>
	/// Chance from 0 to 1 that a kill drops a bonus; SetUpLevelDiffcult sets it from the level
	/// data.
	/// </summary>
	public float bonusRate;
	
	public int bonusMoney;
	
	public AudioClip[] sounds;
	
	/// <summary>
	/// Indexed by GlobalData.langType, as are the other title and label arrays, so all of them must
	/// have the same number of language entries.
	/// </summary>
	public string[] winTitleString;
	
	public string[] loseTitleString;
	
	public string[] killCountString;
	
	public string[] getMoneyString;
	
	public string[] getOccupyString;
	
	/// <summary>
	/// Values set here are defaults only, because Unity assigns inspector-serialized values after
	/// the constructor runs.
	/// </summary>
	public GameManager()
	{
		winTitleString = new string[]
			{
				"YOU WIN",
				"战斗胜利"
			};
		loseTitleString = new string[]
			{
				"YOU LOSE",
				"战斗失败"
			};
		killCountString = new string[]
			{
				"Total Kills : ",
				"灭敌数量 : "
			};
		getMoneyString = new string[]
			{
				"Money : ",
				"获得金钱 : "
			};
		getOccupyString = new string[]
			{
				"Occupy : ",
				"战区控制 : "
			};
	}
	
	/// <summary>
	/// Static references must be set before GenPlayer and GenPlayerWeapon run, because those and
	/// later spawns use the Gun, Enemy and bullet statics. SetUpLevelDiffcult must run before the
	/// first CheckWin so that the goal totals are filled in.
	/// </summary>
	public virtual void Start()
	{
		Gun.manager = this;
		Gun.playerGunMask = playerGunMask;
		Gun.playerWeaponAnchor = playerWeaponAnchor;
		Missile.manager = this;
		Missile.enemyMask = enemyMask;
		FlyBomb.enemyMask = enemyMask;
		EnemyRandomCreater.manager = this;
		Enemy.manager = this;
		EnemyTrigger.gameManager = this;
		EnemyWeapon.manager = this;
		PlayerBullet.manager = this;
		EnemyBullet.manager = this;
		stupidFlyingWeaponBut.manager = this;
		Bonus.manager = this;
		GenPlayer();
		GenPlayerWeapon(weaponIndexArray);
		// The loop follows gunFirePatMat's length, so gunFirePatRenderer needs at least that many
		// entries.
		for (i = 0; i < gunFirePatMat.Length; i++)
		{
			gunFirePatMat[i] = gunFirePatRenderer[i].material;
		}
		GlobalData.randomGround = true;
		SetUpLevelDiffcult();
		if (SoundManager.instance)
		{
			// The integer Range excludes its upper bound, so the track is picked from 0, 1 or 2.
			SoundManager.instance.PlayMusic(UnityEngine.Random.Range(0, 3));
		}
	}
	
	public virtual void Update()
	{
		if (!isWin)
		{
			CheckWin();
		}
	}
	
	/// <summary>
	/// The stored total gains the scaled level money, for example 100 × (1 + 0.5) = 150. The cast
	/// truncates, while the result text rounds.
	/// </summary>
	public virtual void OnDestroy()
	{
		thisLevelMoney = (int) (thisLevelMoney * (1 + levelDiffDatas[GlobalData.curLevel].enemyMoneyMulit));
		PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + thisLevelMoney);
		if (SoundManager.instance)
		{
			SoundManager.instance.PlayMusic(5);
		}
	}
	
	/// <summary>
	/// The mode sets which counter is compared with its total. The progress label is refreshed each
	/// frame in every mode.
	/// </summary>
	public virtual void CheckWin()
	{
		if (GlobalData.curMode == 0)
		{
			progressText.text = curKill + "/" + totalKill;
			if (curKill >= totalKill)
			{
				StartCoroutine(WinLogic());
			}
		}
		else
		{
			if (GlobalData.curMode == 1)
			{
				// Only forward progress counts: curRun keeps the largest x the player has reached,
				// so walking back never lowers it.
				if (playerTF.position.x > curRun)
				{
					curRun = playerTF.position.x;
				}
				if (curRun >= totalRun)
				{
					curRun = totalRun;
					StartCoroutine(WinLogic());
				}
				progressText.text = Mathf.Round(curRun) + "/" + Mathf.Round(totalRun);
			}
			else
			{
				if (GlobalData.curMode == 2)
				{
					// Survival time uses scaled deltaTime, so it slows during slow motion and
					// stops while timeScale is 0.
					curSurv += Time.deltaTime;
					if (curSurv >= totalSurv)
					{
						curSurv = totalSurv;
						StartCoroutine(WinLogic());
					}
					progressText.text = Mathf.Round(curSurv) + "/" + Mathf.Round(totalSurv);
				}
				else
				{
					// Endless mode has no win condition here; it only shows the kill count and
					// ends through LoseLogic.
					if (GlobalData.curMode == 99)
					{
						progressText.text = "" + curKill;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// isWin is set before the first yield. Because StartCoroutine runs up to that point at once,
	/// the next CheckWin already sees it and no second coroutine starts.
	/// </summary>
	public virtual IEnumerator WinLogic()
	{
		isWin = true;
		player.isGod = true;
		GuiManager.controlphase = 123;
		Time.timeScale = 0.3f;
		if (SoundManager.instance)
		{
			SoundManager.instance.PlayMusic(4);
		}
		// WaitForSeconds uses scaled time, so at timeScale 0.3 this lasts about 3.3 real seconds.
		// Setting timeScale to 0 afterwards freezes gameplay while the result window is shown.
		yield return new WaitForSeconds(1);
		GuiManager.controlphase = 21;
		Time.timeScale = 0;
		resultWindow.SetActiveRecursively(true);
		// occupyLevel is a percentage stored per level; a value under 100 means the area had not
		// been fully taken before this win.
		int occupyLevel = PlayerPrefs.GetInt("occupyLevel" + GlobalData.curLevel);
		bool notOccupiedBefore = false;
		if (occupyLevel < 100)
		{
			notOccupiedBefore = true;
		}
		// Integer Range excludes the maximum, so the gain runs from occupyAddMin to occupyAddMax −
		// 1.
		i = UnityEngine.Random.Range(levelDiffDatas[GlobalData.curLevel].occupyAddMin, levelDiffDatas[GlobalData.curLevel].occupyAddMax);
		occupyLevel += i;
		// Example: 90 + 15 = 105 is capped at 100. Because the area was under 100 before, the
		// takeover flag and level number are saved. An area already at 100 does not save them
		// again.
		if (occupyLevel >= 100)
		{
			occupyLevel = 100;
			if (notOccupiedBefore)
			{
				PlayerPrefs.SetInt("lastGameTaveoverAnArea", 1);
				PlayerPrefs.SetInt("lastGameTaveoverAreaNum", GlobalData.curLevel);
			}
		}
		PlayerPrefs.SetInt("occupyLevel" + GlobalData.curLevel, occupyLevel);
		// Three result lines: kills, money scaled by the level multiplier, and the new occupy
		// percentage with this win's gain.
		tempStr = "- " + curKill + " -" + "\n";
		tempStr += "- " + Mathf.Round(thisLevelMoney * (1 + levelDiffDatas[GlobalData.curLevel].enemyMoneyMulit)) + " -" + "\n";
		tempStr += "- " + occupyLevel + "% (+" + i + "%)" + " -";
		guiManger.DisplayWinText(winTitleString[GlobalData.langType], tempStr);
		i = PlayerPrefs.GetInt("totalKill");
		i += curKill;
		PlayerPrefs.SetInt("totalKill", i);
		// Progress is integer percent of each kill threshold, for example 50 total kills gives 100
		// × 50 / 200 = 25.
		GameCenterManager.ReportAchivement("AngryAllies_kill_0x", 100 * i / 200);
		GameCenterManager.ReportAchivement("AngryAllies_kill_1x", 100 * i / 2000);
		GameCenterManager.ReportAchivement("AngryAllies_kill_2x", 100 * i / 20000);
	}
	
	/// <summary>
	/// Uses the same slow-motion pause as WinLogic but shows the revive window, and it neither sets
	/// isWin nor writes any saved data.
	/// </summary>
	public virtual IEnumerator ReviveLogic()
	{
		GuiManager.controlphase = 123;
		Time.timeScale = 0.3f;
		yield return new WaitForSeconds(1);
		GuiManager.controlphase = Common.IS_REVIVE_STATS;
		Time.timeScale = 0;
		reviveWindow.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Unlike WinLogic, there is no slow-motion delay: the game pauses at once. The stored occupy
	/// level is shown unchanged.
	/// </summary>
	public virtual void LoseLogic()
	{
		isWin = true;
		player.isGod = true;
		GuiManager.controlphase = 123;
		if (SoundManager.instance)
		{
			SoundManager.instance.PlayMusic(3);
		}
		GuiManager.controlphase = 21;
		Time.timeScale = 0;
		resultWindow.SetActiveRecursively(true);
		tempStr = "- " + curKill + " -" + "\n";
		tempStr += "- " + Mathf.Round(thisLevelMoney * (1 + levelDiffDatas[GlobalData.curLevel].enemyMoneyMulit)) + " -" + "\n";
		tempStr += "- " + PlayerPrefs.GetInt("occupyLevel" + GlobalData.curLevel) + "%" + " -";
		guiManger.DisplayWinText(loseTitleString[GlobalData.langType], tempStr);
		GameCenterManager.ReportAchivement("AngryAllies_die_0x", 100);
		i = PlayerPrefs.GetInt("totalKill");
		i += curKill;
		PlayerPrefs.SetInt("totalKill", i);
		GameCenterManager.ReportAchivement("AngryAllies_kill_0x", 100 * i / 200);
		GameCenterManager.ReportAchivement("AngryAllies_kill_1x", 100 * i / 2000);
		GameCenterManager.ReportAchivement("AngryAllies_kill_2x", 100 * i / 20000);
		// In endless mode the kill count is also submitted as a score.
		if (GlobalData.curMode == 99)
		{
			GameCenterManager.ReportScore(curKill, "AngryAllies_survx");
		}
	}
	
	/// <summary>
	/// Called once for each defeated enemy. pos is where a bonus may drop.
	/// </summary>
	public virtual void OneDown(int money, Vector3 pos)
	{
		curKill++;
		// Random.Range with floats includes both ends, so a reward of 50 becomes 40 to 60 after
		// truncation.
		money = (int) (money * UnityEngine.Random.Range(0.8f, 1.2f));
		thisLevelMoney += money;
		if (GlobalData.curMode == 99)
		{
			enemyCreater.SurvModeDiffAdd();
		}
		// Example: with bonusRate 0.25, about one kill in four spawns a bonus.
		if (UnityEngine.Random.Range(0f, 1f) < bonusRate)
		{
			tempGO = (GameObject) Instantiate(bonusPrefab);
			tempGO.transform.position = pos;
		}
	}
	
	/// <summary>
	/// Shares the scene's player and its transform with the enemy, bullet, gun, GUI and bonus
	/// scripts through static or instance fields. player.playerStat is set before PlayerInti runs.
	/// </summary>
	public virtual void GenPlayer()
	{
		Enemy.playerTF = playerTF;
		EnemyWeapon.playerTF = playerTF;
		player.playerStat = playerStat;
		Enemy.player = player;
		EnemyBullet.player = player;
		playerStat.player = player;
		playerControler.player = player;
		Gun.player = player;
		guiManger.player = player;
		Bonus.player = player;
		player.PlayerInti();
		player.playerControler = playerControler;
	}
	
	/// <summary>
	/// Copies the player's gun references to the controller, drops the current gun and equips gun 4
	/// for both the controller and the player.
	/// </summary>
	public virtual void GenPlayerWeapon(int[] indexArray)
	{
		playerControler.gunGO = player.gunGO;
		playerControler.gunSpt = player.gunSpt;
		player.DontUseCurGun();
		playerControler.curGun = 4;
		player.UseThisGun(4);
	}
	
	/// <summary>
	/// Spawn height is genHeight ± genHeightOffset. Depth is enemyPos.z minus between 1 and 2 ×
	/// newEnemyZOffset, so 0.1 gives 0.1 to 0.2 back. The enemy is parented under enemyParentTF.
	/// </summary>
	public virtual void GenEnemy(int enemyIndex, Vector3 enemyPos)
	{
		tempGO = (GameObject) Instantiate(enemyData.enemyPrefab[enemyIndex], new Vector3(enemyPos.x, enemyPos.y + enemyData.enemySpt[enemyIndex].genHeight + enemyData.enemySpt[enemyIndex].genHeightOffset * UnityEngine.Random.Range(-1f, 1f), enemyPos.z + UnityEngine.Random.Range(-newEnemyZOffset, -newEnemyZOffset * 2)), enemyData.enemyPrefab[enemyIndex].transform.rotation);
		tempTF = tempGO.transform;
		tempTF.parent = enemyParentTF;
		tempGO.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Copies the current level's wave settings into the enemy creator and turns the level
	/// multipliers into factors, for example enemyHPMulit 0.5 gives 1.5× health.
	/// </summary>
	public virtual void SetUpLevelDiffcult()
	{
		enemyCreater.enemyType = levelDiffDatas[GlobalData.curLevel].randomEnemyArray;
		enemyCreater.brushCD = levelDiffDatas[GlobalData.curLevel].enemyCreatDelay;
		enemyCreater.haveBigWave = levelDiffDatas[GlobalData.curLevel].haveBigWave;
		enemyCreater.bigWaveType = levelDiffDatas[GlobalData.curLevel].bigWaveType;
		enemyCreater.bigWaveCount = levelDiffDatas[GlobalData.curLevel].bigWaveCount;
		enemyCreater.bigWaveCountMax = levelDiffDatas[GlobalData.curLevel].bigWaveCount;
		enemyCreater.bigWaveBetweenCur = levelDiffDatas[GlobalData.curLevel].bigWaveTime;
		enemyCreater.bigWaveBetween = levelDiffDatas[GlobalData.curLevel].bigWaveTime;
		GlobalData.enemyHPModifer = 1f + levelDiffDatas[GlobalData.curLevel].enemyHPMulit;
		GlobalData.enemyAttackModifer = 1f + levelDiffDatas[GlobalData.curLevel].enemyAttackMulit;
		GlobalData.enemySpeedModifer = 1f + levelDiffDatas[GlobalData.curLevel].enemySpeedMulit;
		// Only the total for the active mode is set; endless mode 99 leaves all three totals
		// untouched.
		if (GlobalData.curMode == 0)
		{
			totalKill = levelDiffDatas[GlobalData.curLevel].killModeTotal;
		}
		else
		{
			if (GlobalData.curMode == 1)
			{
				totalRun = levelDiffDatas[GlobalData.curLevel].runModeTotal;
			}
			else
			{
				if (GlobalData.curMode == 2)
				{
					totalSurv = levelDiffDatas[GlobalData.curLevel].survModeTotal;
				}
			}
		}
		bonusMoney = (int) levelDiffDatas[GlobalData.curLevel].bounsMoney;
		bonusRate = levelDiffDatas[GlobalData.curLevel].bonusRate;
	}
	
	/// <summary>
	/// cr is a crit chance. The bullet is mirrored when the player faces right, and spread randomly
	/// tilts its direction.
	/// </summary>
	public virtual void GenPlayerBullet(int type, Transform firepos, float damage, float spread, float cr)
	{
		tempQuaternion = firepos.rotation;
		// When the player does not face left, the y rotation is negated to mirror the fire
		// direction.
		if (!GlobalData.playerFacingLeft)
		{
			Vector3 eulerAngles = tempQuaternion.eulerAngles;
			eulerAngles.y = eulerAngles.y * -1;
			tempQuaternion.eulerAngles = eulerAngles;
		}
		tempGO = (GameObject) Instantiate(playerBulletPerfab[type], firepos.position, tempQuaternion);
		tempTF = tempGO.transform;
		// A random offset within a circle of radius spread is added to forward in x and y only;
		// spread 0 keeps the exact aim.
		tempTF.forward = tempTF.forward + (Vector3) (UnityEngine.Random.insideUnitCircle * spread);
		newPlayerBulletSpt = (PlayerBullet) tempGO.GetComponent(typeof(PlayerBullet));
		// Damage is doubled when the roll is at most cr; cr 0.2 gives roughly one crit in five.
		if (cr < UnityEngine.Random.Range(0f, 1f))
		{
			newPlayerBulletSpt.damage = damage;
		}
		else
		{
			newPlayerBulletSpt.damage = damage * 2;
		}
	}
	
	/// <summary>
	/// The missile is placed at the fire point and pointed along firedir; target and blast radius
	/// come from the caller.
	/// </summary>
	public virtual void GenMissile(Transform firepos, Vector3 firedir, float damage, Transform missilertarget, float radius)
	{
		tempGO = (GameObject) Instantiate(missilePerfab);
		tempTF = tempGO.transform;
		tempTF.position = firepos.position;
		tempTF.forward = firedir;
		newMissileSpt = (Missile) tempGO.GetComponent(typeof(Missile));
		newMissileSpt.damage = damage;
		newMissileSpt.attackTarget = missilertarget;
		newMissileSpt.range = radius;
	}
	
	/// <summary>
	/// The bullet takes the rotation of the fire point.
	/// </summary>
	public virtual void GenEnemyBullet(int index, Transform firepos, float damage, float speed, float power)
	{
		tempGO = (GameObject) Instantiate(enemyBulletPerfab[index], firepos.position, firepos.rotation);
		newBulletSpt = (EnemyBullet) tempGO.GetComponent(typeof(EnemyBullet));
		newBulletSpt.damage = damage;
		newBulletSpt.power = power;
		newBulletSpt.speed = speed;
	}
	
	public virtual void GenEnemyBullet(int index, Transform firepos, Transform gunroot, float damage, float speed, float power)
	{
		tempGO = (GameObject) Instantiate(enemyBulletPerfab[index]);
		tempTF = tempGO.transform;
		tempTF.position = firepos.position;
		// Aims along the barrel, from gunroot through firepos, and ignores firepos's own rotation.
		tempTF.forward = firepos.position - gunroot.position;
		newBulletSpt = (EnemyBullet) tempGO.GetComponent(typeof(EnemyBullet));
		newBulletSpt.damage = damage;
		newBulletSpt.power = power;
		newBulletSpt.speed = speed;
	}
	
	/// <summary>
	/// A big pickup is worth double bonusMoney.
	/// </summary>
	public virtual void PlayerEatMoney(bool big)
	{
		if (big)
		{
			thisLevelMoney += bonusMoney * 2;
		}
		else
		{
			thisLevelMoney += bonusMoney;
		}
	}
	
	/// <summary>
	/// The shared emitter is moved to the fire point for each shot. Its z speed is length / 50, so
	/// length 100 gives 2.
	/// </summary>
	public virtual void CallGunLine(Transform firepos, float length)
	{
		gunLinePatTF.position = firepos.position;
		gunLinePatTF.forward = firepos.forward;
		Vector3 velocity = gunLinePatEmitter.localVelocity;
		velocity.z = length / 50;
		gunLinePatEmitter.localVelocity = velocity;
		gunLinePatEmitter.Emit(1);
	}
	
	public virtual void CallGunLine(Transform firepos, Vector3 dir, float length)
	{
		gunLinePatTF.position = firepos.position;
		gunLinePatTF.forward = dir;
		Vector3 velocity = gunLinePatEmitter.localVelocity;
		velocity.z = length / 50;
		gunLinePatEmitter.localVelocity = velocity;
		gunLinePatEmitter.Emit(1);
	}
	
	public virtual void CallLaserLine(Transform firepos, Vector3 dir, float length)
	{
		laserPatTF.position = firepos.position;
		laserPatTF.forward = dir;
		Vector3 velocity = laserPatEmitter.localVelocity;
		velocity.z = length / 50;
		laserPatEmitter.localVelocity = velocity;
		laserPatEmitter.Emit(1);
	}
	
	public virtual void CallGaussLine(Transform firepos, Vector3 dir, float length)
	{
		gaussPatTF.position = firepos.position;
		gaussPatTF.forward = dir;
		Vector3 velocity = gaussPatEmitter.localVelocity;
		velocity.z = length / 50;
		gaussPatEmitter.localVelocity = velocity;
		gaussPatEmitter.Emit(1);
	}
	
	/// <summary>
	/// Used by player guns; it moves the shared flash emitter for this type and emits a single
	/// particle.
	/// </summary>
	public virtual void CallGunFire(int type, Transform firepos)
	{
		// Picks one frame of an N-frame strip: with 4 frames the offset is 0, 0.25, 0.5 or 0.75,
		// because the integer Range excludes N.
		float frameOffset = 1f / gunFirePatType[type] * UnityEngine.Random.Range(0, gunFirePatType[type]);
		Vector2 textureOffset = gunFirePatMat[type].mainTextureOffset;
		textureOffset.x = frameOffset;
		gunFirePatMat[type].mainTextureOffset = textureOffset;
		gunFirePatTF[type].position = firepos.position;
		// Facing right, the flash axis is the reversed barrel direction with x flipped, which
		// mirrors it to match the mirrored player.
		if (!GlobalData.playerFacingLeft)
		{
			tempVector3 = -firepos.forward;
			tempVector3.x = tempVector3.x * -1;
			gunFirePatTF[type].right = tempVector3;
		}
		else
		{
			gunFirePatTF[type].right = -firepos.forward;
		}
		gunFirePatEmitter[type].Emit(1);
	}
	
	/// <summary>
	/// The sparks face back along the incoming direction.
	/// </summary>
	public virtual void CallGunHit(Vector3 hitpos, Vector3 hitdir, int patcount)
	{
		gunHitSparkPatTF.position = hitpos;
		gunHitSparkPatTF.forward = -hitdir;
		gunHitSparkPatEmitter.Emit(patcount);
	}
	
	public virtual void CallGunHit(Vector3 hitpos, int patcount)
	{
		gunHitSparkPatTF.position = hitpos;
		gunHitSparkPatEmitter.Emit(patcount);
	}
	
	public virtual void callMissileSmoke(Transform smokepos)
	{
		missileSmokePatTF.position = smokepos.position;
		missileSmokePatEmitter.Emit(1);
	}
	
	public virtual void callMissileExplo(Transform explopos)
	{
		missileExploPatTF.position = explopos.position;
		missileExploPatEmitter.Emit(1);
	}
	
	/// <summary>
	/// Emits at most once every 0.1 seconds of game time, however often it is called.
	/// </summary>
	public virtual void callMissileTag(Transform tagpos, float size)
	{
		if (!(Time.time - missileTagPatTime <= 0.1f))
		{
			missileTagPatTime = Time.time;
			// Only x and y follow the target; the tag emitter keeps its own z.
			Vector3 tagPosition = missileTagPatTF.position;
			tagPosition.x = tagpos.position.x;
			tagPosition.y = tagpos.position.y;
			missileTagPatTF.position = tagPosition;
			missileTagPatEmitter.maxSize = size;
			missileTagPatEmitter.minSize = size;
			missileTagPatEmitter.Emit(1);
		}
	}
	
	public virtual void CallGunShell(Transform shellpos)
	{
		gunShellPatTF[0].position = shellpos.position;
		gunShellPatTF[0].forward = shellpos.forward;
		gunShellPatEmitter[0].Emit(1);
	}
	
	public virtual void CallGunShell(Transform shellpos, int index)
	{
		gunShellPatTF[index].position = shellpos.position;
		gunShellPatTF[index].forward = shellpos.forward;
		gunShellPatEmitter[index].Emit(1);
	}
	
	/// <summary>
	/// Lets the caller give the position and direction directly, without a Transform.
	/// </summary>
	public virtual void CallGunShell(Vector3 shellpos, Vector3 shellDir, int index)
	{
		gunShellPatTF[index].position = shellpos;
		gunShellPatTF[index].forward = shellDir;
		gunShellPatEmitter[index].Emit(1);
	}
	
	public virtual void CallScrap(int type, Transform scrappos, int amount)
	{
		scrapPatTF[type].position = scrappos.position;
		scrapPatEmitter[type].Emit(amount);
	}
	
	public virtual void CallDamageSpark(Vector3 pos, Vector3 dir)
	{
		damageSparkPatTF.position = pos;
		damageSparkPatTF.forward = dir;
		damageSparkPatEmitter.Emit(5);
	}
	
	/// <summary>
	/// Mirrors the spark rotation around z when the player faces right, then emits ten particles.
	/// </summary>
	public virtual void CallSawSpark(Transform pos)
	{
		tempQuaternion = pos.rotation;
		if (!GlobalData.playerFacingLeft)
		{
			Vector3 eulerAngles = tempQuaternion.eulerAngles;
			eulerAngles.z = eulerAngles.z * -1;
			tempQuaternion.eulerAngles = eulerAngles;
		}
		sawPatTF.position = pos.position;
		sawPatTF.rotation = tempQuaternion;
		sawPatEmitter.Emit(10);
	}
	
	public virtual void CallEnemyBullet(int type, float damage, float power, float speed)
	{
	}
	
	public virtual void CallButLight(int type, Vector3 pos)
	{
		butPatTF[type].position = pos;
		butPatEmitter[type].Emit(1);
	}
	
	/// <summary>
	/// The explosion sound plays on every call, whatever the type.
	/// </summary>
	public virtual void CallExplo(int type, Vector3 pos, Vector3 speed)
	{
		exploPatTF[type].position = pos;
		exploPatEmitter[type].Emit(1);
		GlobalData.Play2DSound(2);
	}
	
	public virtual void CallEnemyMissileSmoke(Vector3 pos, Vector3 dir)
	{
		enemyMissilePatTF.position = pos;
		enemyMissilePatEmitter.localVelocity = dir;
		enemyMissilePatEmitter.Emit(1);
	}
	
	public virtual void CallEnemyFlame(Vector3 pos, Vector3 dir)
	{
		enemyFlameTF.position = pos;
		enemyFlameEmitter.localVelocity = dir;
		enemyFlameEmitter.Emit(1);
	}
	
	/// <summary>
	/// As with the missile tag, only x and y are moved so the emitter keeps its depth.
	/// </summary>
	public virtual void CallBonusPat(Vector3 pos)
	{
		Vector3 bonusPosition = bonusPatTF.position;
		bonusPosition.x = pos.x;
		bonusPosition.y = pos.y;
		bonusPatTF.position = bonusPosition;
		bonusPatEmitter.Emit(1);
	}
	
	/// <summary>
	/// A count of -1 means the weapon has no ammo count: the text is cleared and the bar is shown
	/// almost full.
	/// </summary>
	public virtual void ChangeBulletText(float count, float maxAmmo)
	{
		if (count != -1f)
		{
			bulletCountText.text = "" + count;
			// The bar shows the fraction of ammo left, for example 15 of 30 gives 0.5.
			foo = count / maxAmmo;
			playerUsingWeaponAmmoBarSpt.SetScale(foo);
		}
		else
		{
			bulletCountText.text = string.Empty;
			playerUsingWeaponAmmoBarSpt.SetScale(0.99f);
		}
	}
	
	/// <summary>
	/// Shake adds up from repeated calls but never exceeds maxShakeGrade.
	/// </summary>
	public virtual void MainCameraShake(float shakePow)
	{
		mainCameraControler.shakeGrade = mainCameraControler.shakeGrade + shakePow;
		if (mainCameraControler.shakeGrade > mainCameraControler.maxShakeGrade)
		{
			mainCameraControler.shakeGrade = mainCameraControler.maxShakeGrade;
		}
	}
	
	/// <summary>
	/// Does not add up: it only raises the shake to shakePow when the current shake is lower.
	/// </summary>
	public virtual void MainCameraWeaponShake(float shakePow)
	{
		if (mainCameraControler.shakeGrade < shakePow)
		{
			mainCameraControler.shakeGrade = shakePow;
		}
	}
	
	public virtual void Play2DSound(int index)
	{
	}
}
