// The battle through the example host, then the rules it rests on.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	// Screen points of the builder's controls (viewport centre times 960 x 640).
	const string Help = "tap 480 320", Pause = "tap 912 589", Resume = "tap 480 384", Exit = "tap 480 269", ExitYes = "tap 384 141",
		ExitNo = "tap 576 141", ChangeWeapon = "tap 576 64", Revive = "tap 384 320", Return = "tap 576 320", Away = "tap 480 600";

	static string WeaponSlot(int gun) { return "tap " + (192 + 96 * (gun - 1)) + " 352"; }

	/// <summary>A battle from a save holding the given prefs, past the two help pages.</summary>
	static Run Battle(int mode, params (string, int)[] save)
	{
		Run.FreshSave(save);
		Run run = new Run("battle", 0, mode, freshSave: false);
		run.Do(Help, Help);
		return run;
	}

	/// <summary>A battle with no random spawns and a player that takes no harm, for rules that need a still scene.</summary>
	static Run Quiet(int mode, params (string, int)[] save)
	{
		Run run = Battle(mode, save);
		run.Find<EnemyRandomCreater>().enabled = false;
		run.Find<Player>().isGod = true;
		return run;
	}

	static List<Enemy> Enemies() { return Engine.All().Select(g => g.GetComponent<Enemy>()).Where(e => e).ToList(); }

	static Enemy Spawn(Run run, int type, float dx)
	{
		List<Enemy> before = Enemies();
		run.Find<GameManager>().GenEnemy(type, new Vector3(run.Find<Player>().transform.position.x + dx, 0, 0));
		return Enemies().Except(before).Single();
	}

	static void Clear(Run run)
	{
		foreach (Enemy e in Enemies()) Object.Destroy(e.gameObject);
		run.Do("wait 1");
	}

	static void Drain(IEnumerator routine) { while (routine.MoveNext()) { } }

	[Fact]
	public void KillModeWinShowsResultAndBanksMoney()
	{
		Run run = new Run("battle", 0, 0);
		Assert.Contains("active helpShower true", run.Do("wait 1"));
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.Contains("active helpShower false", run.Do(Help, Help));
		Assert.Equal(1, Time.timeScale);
		List<string> fight = new List<string>();
		for (int i = 0; i < 20 && !fight.Contains("active resultWindow true"); i++) fight.AddRange(run.Do("key Keypad4 120"));
		int total = Build.Levels[0].killTotal;
		// A new save's starting gun fires with endless ammo.
		Assert.Contains("audio machinegun play", fight);
		Assert.Equal(-1, run.Find<Player>().gunSpt[4].ammo);
		Assert.Equal(Enumerable.Range(1, total).Select(k => "text progressText: " + k + "/" + total), fight.Where(l => l.StartsWith("text progressText")));
		Assert.StartsWith("text winText: - " + total + " -\\n- ", fight.Single(l => l.StartsWith("text winText")));
		Assert.Contains("text winTitle: 战斗胜利", fight);
		Assert.Contains(fight, l => l.StartsWith("log Social.ReportProgress ") && l.EndsWith("_kill_0x 5: no user signed in"));
		int earned = (int)(run.Find<GameManager>().thisLevelMoney * (1 + Build.Levels[0].money));
		Assert.True(earned > 0);
		Assert.Contains("scene levelselect", run.Do(Help));
		Assert.Equal(earned, PlayerPrefs.GetInt("money"));
		Assert.Contains("text moneyText: " + earned.ToString("D9"), run.Do("load upgrade", "wait 1"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EachGunFiresThroughItsOwnLogic()
	{
		Run run = Quiet(99, Enumerable.Range(1, 7).SelectMany(g => new[] { ("gunAmmo" + g, 40), ("gunHave" + g, 1) }).ToArray());
		Player player = run.Find<Player>();
		GameManager manager = run.Find<GameManager>();
		// Slot, distance of the first zombie, frames of fire, whether the one behind it is reached too.
		foreach ((int gun, float near, int frames, bool pierces) in new[] { (4, 0.6f, 12, false), (1, 0.6f, 10, true), (2, 0.6f, 10, true), (3, 0.6f, 10, true), (5, 0.6f, 20, false), (6, 0.35f, 20, false), (7, 0.6f, 60, false) })
		{
			Clear(run);
			player.DontUseCurGun();
			player.UseThisGun(gun);
			Enemy first = Spawn(run, 0, -near), second = Spawn(run, 0, -near - 0.6f);
			run.Do("wait 3");
			float hp = first.HP;
			int explosions = manager.exploPatEmitter[2].emitted, kills = manager.curKill;
			float ammo = player.gunSpt[gun].ammo;
			run.Do("key Keypad4 " + frames);
			Assert.True(!first || first.HP < hp, "gun " + gun + " missed");
			Assert.Equal(pierces, !second || second.HP < hp);
			Assert.True(player.gunSpt[gun].ammo < ammo);
			if (gun == 2) Assert.Equal(kills + 2, manager.curKill);
			if (gun == 4) Assert.True(manager.gunShellPatEmitter[0].emitted > 0);
			if (gun == 7) Assert.True(manager.exploPatEmitter[2].emitted > explosions);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GroundBackgroundAndCameraFollowThePlayer()
	{
		Run run = Quiet(0);
		GroundManager ground = run.Find<GroundManager>();
		CameraControler cam = run.Find<CameraControler>();
		BackGroundManager bg = run.Find<BackGroundManager>();
		Transform player = run.Find<Player>().transform;
		GroundElement start = ground.startGround;
		bool slid = false;
		for (int i = 0; i < 30; i++)
		{
			run.Do("key D 20");
			slid |= run.Find<PlayerControler>().needUseSpcMoveDir;
		}
		Assert.True(player.position.x > 10);
		Assert.False(start);
		Assert.True(slid);
		List<GroundElement> pieces = Engine.All().Select(g => g.GetComponent<GroundElement>()).Where(g => g).ToList();
		Assert.All(pieces, p => Assert.True(p.myEndPositionX >= cam.transform.position.x - ground.cameraDeletval1 || p.myEndPositionX == 0));
		Assert.True(ground.nextPoint.x >= cam.transform.position.x + ground.perCreatDis);
		Assert.True(cam.cameraLeftEnd > 0);
		Assert.InRange(cam.transform.position.x - player.position.x, -cam.SmoothFollowDis, cam.SmoothFollowDis);
		Assert.NotEqual(0, bg.bGOffset[0]);
		Assert.Equal(bg.bGOffset[0], bg.bGMat[0].mainTextureOffset.x);
		Assert.True(bg.bGOffset[0] > bg.bGOffset[1]);
		run.Find<GameManager>().MainCameraShake(0.2f);
		run.Do("wait 1");
		Assert.NotEqual(cam.normalCameraSize, cam.myCamera.orthographicSize);
		run.Do("wait 20");
		Assert.Equal(0, cam.shakeGrade);
		Assert.Equal(cam.normalCameraSize, cam.myCamera.orthographicSize);
		// A shake that decays to exactly zero also ends at the normal size.
		run.Find<GameManager>().MainCameraWeaponShake(cam.shakeDownSpeed);
		run.Do("wait 2");
		Assert.Equal(cam.normalCameraSize, cam.myCamera.orthographicSize);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GameManagerGoalsPayoutAndBanking()
	{
		Run run = Quiet(0, ("money", 100), ("occupyLevel0", 95));
		GameManager manager = run.Find<GameManager>();
		Transform player = run.Find<Player>().transform;
		void Goal(int mode, string shown, bool wins)
		{
			GlobalData.curMode = mode;
			manager.isWin = false;
			manager.CheckWin();
			manager.StopAllCoroutines();
			Assert.Equal("text progressText: " + shown, run.Lines.Last(l => l.StartsWith("text progressText")));
			Assert.Equal(wins, manager.isWin);
		}
		manager.curKill = manager.totalKill - 1;
		Goal(0, "9/10", false);
		manager.curKill = manager.totalKill;
		Goal(0, "10/10", true);
		manager.totalRun = 30;
		player.position = new Vector3(31, 0.3f, 0);
		Goal(1, "30/30", true);
		Assert.Equal(30, manager.curRun);
		manager.totalSurv = 20;
		manager.curSurv = 19.999f;
		Goal(2, "20/20", true);
		Goal(99, "10", false);
		// The first win that reaches 100% sets the "area taken" flags; a later one leaves them alone.
		GlobalData.curMode = 0;
		Drain(manager.WinLogic());
		Assert.Equal(100, PlayerPrefs.GetInt("occupyLevel0"));
		Assert.Equal(1, PlayerPrefs.GetInt("lastGameTaveoverAnArea"));
		PlayerPrefs.SetInt("lastGameTaveoverAnArea", 0);
		Drain(manager.WinLogic());
		Assert.Equal(100, PlayerPrefs.GetInt("occupyLevel0"));
		Assert.Equal(0, PlayerPrefs.GetInt("lastGameTaveoverAnArea"));
		Time.timeScale = 1;
		// A kill pays 0.8 to 1.2 of the enemy's money; at bonusRate 1 it drops a pickup, at 0 none.
		int bonuses = Engine.All().Count(g => g.GetComponent<Bonus>());
		manager.thisLevelMoney = 0;
		manager.bonusRate = 0;
		manager.OneDown(100, Vector3.zero);
		Assert.InRange(manager.thisLevelMoney, 80, 120);
		Assert.Equal(bonuses, Engine.All().Count(g => g.GetComponent<Bonus>()));
		manager.bonusRate = 1;
		manager.OneDown(100, Vector3.zero);
		Assert.Equal(bonuses + 1, Engine.All().Count(g => g.GetComponent<Bonus>()));
		// Leaving banks the level's money once, times 1 + the level's money bonus.
		manager.thisLevelMoney = 500;
		run.Do("load upgrade");
		Assert.Equal(100 + (int)(500 * (1 + Build.Levels[0].money)), PlayerPrefs.GetInt("money"));
	}

	[Fact]
	public void GunAmmoAndDataRules()
	{
		Run run = Quiet(0, ("gunUpgrade1Level4", 15), ("gunUpgrade2Level4", 2), ("gunAmmo2", 5));
		GameManager manager = run.Find<GameManager>();
		Player player = run.Find<Player>();
		Gun gun = player.gunSpt[4];
		StandardWeaponData data = gun.myStandardData;
		Assert.Equal(9, gun.level1);
		Assert.Equal(data.newFirstProp[9], gun.damage);
		Assert.Equal(data.newSecondProp[2], gun.shootSpeed);
		int flashes = manager.gunFirePatEmitter[0].emitted;
		void Fire(float ammo, bool needammo, bool fires, float left)
		{
			gun.ammo = ammo;
			gun.needammo = needammo;
			gun.needFire = true;
			gun.LateUpdate();
			Assert.Equal(fires ? ++flashes : flashes, manager.gunFirePatEmitter[0].emitted);
			Assert.Equal(left, gun.ammo);
		}
		Fire(5, true, true, 4);
		Assert.Equal("4", manager.bulletCountText.text);
		Fire(0, true, false, 0);
		Fire(-1, true, true, -1);
		Assert.Equal("", manager.bulletCountText.text);
		Fire(0, false, true, 0);
		// Each extendPropType sends the second table to its own field.
		foreach ((int type, System.Func<float> field) in new (int, System.Func<float>)[] { (1, () => gun.cirtRate), (2, () => gun.radius), (3, () => gun.power) })
		{
			gun.extendPropType = type;
			gun.UseGunData();
			Assert.Equal(data.newSecondProp[2], field());
		}
		// A pickup adds a fifth of the maximum, capped there; unlimited ammo stays unlimited.
		gun.ammo = 100;
		gun.EatBullet();
		Assert.Equal(160, gun.ammo);
		gun.ammo = 290;
		gun.EatBullet();
		Assert.Equal(300, gun.ammo);
		gun.ammo = -1;
		gun.EatBullet();
		Assert.Equal(-1, gun.ammo);
		// The sniper is semi-automatic: held, it fires once; released two frames, again.
		player.DontUseCurGun();
		player.UseThisGun(2);
		Gun sniper = player.gunSpt[2];
		sniper.shootSpeed = 0;
		run.Do("key Keypad4 10");
		Assert.Equal(4, sniper.ammo);
		run.Do("wait 2", "key Keypad4 1");
		Assert.Equal(3, sniper.ammo);
	}

	[Fact]
	public void PlayerDamageAndBonuses()
	{
		Run run = Quiet(0);
		Player player = run.Find<Player>();
		GameManager manager = run.Find<GameManager>();
		PlayerStat stat = run.Find<PlayerStat>();
		player.isGod = false;
		player.UnderAttack(30, Vector3.left, 0);
		Assert.Equal(70, player.shield);
		Assert.Equal(100, player.HP);
		Assert.Equal(0.7f, stat.ShieldRate, 3);
		player.UnderAttack(90, Vector3.left, 0);
		Assert.Equal(0, player.shield);
		Assert.Equal(100, player.HP);
		player.UnderAttack(40, Vector3.left, 0);
		Assert.Equal(60, player.HP);
		Assert.True(stat.HPbar.transform.localScale.x < 0.3f * 0.61f);
		player.isGod = true;
		player.UnderAttack(40, Vector3.left, 0);
		Assert.Equal(60, player.HP);
		// Pickups: money, double money, ammo, a third of HP back, a full shield.
		manager.thisLevelMoney = 0;
		player.EatBonus(0);
		player.EatBonus(1);
		Assert.Equal(3 * manager.bonusMoney, manager.thisLevelMoney);
		player.gunSpt[4].ammo = 10;
		player.EatBonus(2);
		Assert.Equal(70, player.gunSpt[4].ammo);
		player.EatBonus(3);
		Assert.Equal(90, player.HP);
		player.EatBonus(3);
		Assert.Equal(100, player.HP);
		player.EatBonus(4);
		Assert.Equal(player.maxShield, player.shield);
		// A dropped pickup pops up, falls back on the player and is taken.
		int taken = manager.bonusPatEmitter.emitted;
		manager.bonusRate = 1;
		manager.OneDown(0, player.transform.position + Vector3.up * 0.3f);
		Assert.NotNull(run.Find<Bonus>());
		run.Do("wait 120");
		Assert.Null(run.Find<Bonus>());
		Assert.Equal(taken + 1, manager.bonusPatEmitter.emitted);
		player.HP = 0;
		player.EatBonus(3);
		Assert.Equal(0, player.HP);
	}

	[Fact]
	public void ControlerSpeedCapAndAim()
	{
		Run run = Quiet(0);
		PlayerControler control = run.Find<PlayerControler>();
		Vector3 normal = control.moveSpeedNormal;
		control.CapMoveSpeed(0.3f, 1);
		Assert.Equal(normal.x * 0.7f, control.moveSpeed.x, 4);
		control.CapMoveSpeed(0.1f, 5);
		Assert.Equal(1, control.moveSpeedCapTime);
		control.CapMoveSpeed(2, 0.5f);
		Assert.Equal(1, control.moveSpeedCap);
		Assert.Equal(0, control.moveSpeed.x);
		run.Do("wait 40");
		Assert.Equal(normal, control.moveSpeed);
		Assert.Equal(0, control.moveSpeedCap);
		control.curPlayerFacingLeft = true;
		control.curPlayerMovingSpeed = 1;
		Assert.Equal(0.75f, control.DirToFloat(new Vector3(1, 1, 0)), 4);
		Assert.False(control.curPlayerFacingLeft);
		Assert.Equal(-1, control.curPlayerMovingSpeed);
		Assert.Equal(0.25f, control.DirToFloat(new Vector3(-1, -1, 0)), 4);
		Assert.True(control.curPlayerFacingLeft);
		Assert.Equal(0.5f + 89f / 180, control.DirToFloat(new Vector3(0.01f, 1, 0)), 4);
		// A and D walk; W and Space jump twice at most, and landing gives the jumps back.
		Transform player = run.Find<Player>().transform;
		JumpChecker feet = run.Find<JumpChecker>();
		float x = player.position.x, y = player.position.y;
		run.Do("key A 30");
		Assert.True(player.position.x < x - 0.3f);
		run.Do("key D 30");
		Assert.Equal(x, player.position.x, 1);
		run.Do("key W");
		Assert.True(player.position.y > y);
		Assert.Equal(1, feet.jumpTimeAllow);
		run.Do("key Space");
		Assert.Equal(0, feet.jumpTimeAllow);
		float vy = control.playerBody.velocity.y;
		run.Do("key W");
		Assert.True(control.playerBody.velocity.y < vy);
		run.Do("wait 120");
		Assert.Equal(2, feet.jumpTimeAllow);
		Assert.Equal(y, player.position.y, 1);
		// Keypad 6 turns the player right.
		run.Do("key Keypad6 30");
		Assert.False(GlobalData.playerFacingLeft);
		Assert.True(run.Find<Player>().myLegPart.localScale.x < 0);
	}

	[Fact]
	public void GuiPhasesPauseWeaponPanelRevive()
	{
		Run run = Battle(99, ("gunHave1", 1), ("gunAmmo1", 20));
		run.Find<EnemyRandomCreater>().enabled = false;
		Player player = run.Find<Player>();
		List<string> shown = run.Do(Pause);
		Assert.Contains("active pauseGroup true", shown);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("active pauseGroup false", run.Do(Resume));
		Assert.Equal(1, Time.timeScale);
		run.Do(Pause);
		Assert.Contains("active exitConfirmGroup true", run.Do(Exit));
		Assert.Contains("active exitConfirmGroup false", run.Do(ExitNo));
		Assert.Equal(Common.PAUSED_STATS, GuiManager.controlphase);
		run.Do(Resume);
		// The panel: a gun not owned keeps it open, an owned one is taken and closes it, a tap elsewhere closes it.
		shown = run.Do(ChangeWeapon, "wait 30");
		Assert.Contains("active weaponGroup true", shown);
		Assert.Contains("texture weaponSelect3: gunIconNoHave3", shown);
		run.Do(WeaponSlot(3), "wait 30");
		Assert.Equal(Common.CHANGE_WEAPON_STATS, GuiManager.controlphase);
		shown = run.Do(WeaponSlot(1), "wait 30");
		Assert.Contains("texture changeWeaponBut: gunIcon1", shown);
		Assert.Contains("active weaponGroup false", shown);
		Assert.Equal(1, player.curGunIndex);
		Assert.Equal(1, Time.timeScale);
		run.Do(ChangeWeapon, "wait 30", Away, "wait 30");
		Assert.Equal(Common.FIGHT_STATS, GuiManager.controlphase);
		Assert.Equal(1, player.curGunIndex);
		// The E key steps to the next gun.
		run.Do("key E");
		Assert.Equal(2, player.curGunIndex);
		// Death: the revive window; revive clears the enemies and restores the player.
		Spawn(run, 0, 1);
		player.UnderAttack(500, Vector3.left, 0);
		player.UnderAttack(500, Vector3.left, 0);
		Assert.Contains("active reviveWindow true", run.Do("wait 250"));
		shown = run.Do(Revive, "wait 1");
		Assert.Contains("active reviveWindow false", shown);
		Assert.Empty(Enemies());
		Assert.Equal(player.maxHP, player.HP);
		Assert.False(player.isGod);
		// Death again, then return: the lose screen, the death achievement and the endless score.
		run.Do("wait 150");
		player.UnderAttack(500, Vector3.left, 0);
		player.UnderAttack(500, Vector3.left, 0);
		run.Do("wait 250");
		shown = run.Do(Return);
		Assert.Contains("active resultWindow true", shown);
		Assert.Contains("text winTitle: 战斗失败", shown);
		Assert.Contains(shown, l => l.StartsWith("log Social.ReportProgress ") && l.EndsWith("_die_0x 100: no user signed in"));
		Assert.Contains(shown, l => l.StartsWith("log Social.ReportScore ") && l.EndsWith("_survx 0: no user signed in"));
		Assert.True(player.isDead);
	}

	[Fact]
	public void EnemyActionsHitsAndMelee()
	{
		Run run = Quiet(99);
		Player player = run.Find<Player>();
		GameManager manager = run.Find<GameManager>();
		// Spawned facing left with the player on its right: it turns, then walks up while in band 0.
		Enemy zombie = Spawn(run, 0, -1.2f);
		Assert.True(zombie.facingLeft);
		run.Do("wait 3");
		Assert.False(zombie.facingLeft);
		Assert.True(zombie.transform.localScale.x < 0);
		float x = zombie.transform.position.x;
		run.Do("wait 30");
		Assert.Equal(0, zombie.curAction);
		Assert.True(zombie.transform.position.x > x);
		// Action 1 arms one melee hit; a second hit needs a new arming.
		player.isGod = false;
		zombie.ChangeToAction(1);
		float shield = player.shield;
		zombie.MeleeHitPlayer();
		zombie.MeleeHitPlayer();
		Assert.Equal(shield - zombie.meleeDamage * GlobalData.enemyAttackModifer, player.shield, 3);
		player.isGod = true;
		// Hits take HP; the killing one counts the kill and pays once, however many follow.
		int kills = manager.curKill;
		float hp = zombie.HP;
		Drain(zombie.HitByGun(5, Vector3.zero));
		Assert.Equal(hp - 5, zombie.HP, 3);
		Drain(zombie.HitByGun(50, Vector3.zero));
		Drain(zombie.HitByGun(50, Vector3.zero));
		Assert.Equal(kills + 1, manager.curKill);
		run.Do("wait 1");
		Assert.False(zombie);
		// The bigger enemies leave scrap and shake the camera.
		Enemy canon = Spawn(run, 3, -1);
		int scrap = manager.scrapPatEmitter[0].emitted;
		canon.Die();
		canon.Die();
		Assert.Equal(kills + 2, manager.curKill);
		Assert.True(manager.scrapPatEmitter[0].emitted > scrap);
		Assert.True(manager.mainCameraControler.shakeGrade > 0);
	}

	[Fact]
	public void EnemyTriggerAndEndlessDifficulty()
	{
		Run run = Quiet(99);
		Transform player = run.Find<Player>().transform;
		GroundManager ground = run.Find<GroundManager>();
		// A trigger piece laid under the player: every listed enemy comes, then the trigger goes.
		GameObject piece = (GameObject)Object.Instantiate(ground.groundPrefab[2]);
		piece.transform.position = new Vector3(player.position.x - 0.6f, 0, 0);
		EnemyTrigger trigger = piece.transform.Cast<Transform>().Select(t => t.GetComponent<EnemyTrigger>()).Single(t => t);
		run.Do("wait 60");
		Assert.Equal(new[] { "Melee_Small(Clone)", "Zombie(Clone)" }, Enemies().Select(e => e.name).OrderBy(n => n));
		Assert.False(trigger);
		// Endless kills raise the difficulty up to the caps.
		EnemyRandomCreater creater = run.Find<EnemyRandomCreater>();
		float cd = creater.brushCD;
		for (int i = 0; i < 1000; i++) creater.SurvModeDiffAdd();
		Assert.Equal(cd * Mathf.Pow(0.99f, 1000), creater.brushCD, 3);
		Assert.Equal(new[] { 1.5f, 2.5f, 1.5f }, new[] { GlobalData.enemyHPModifer, GlobalData.enemyAttackModifer, GlobalData.enemySpeedModifer });
	}

	[Fact]
	public void AimCritLockOnAndBigWaves()
	{
		Run run = Quiet(99, ("gunAmmo7", 40), ("gunHave7", 1), ("gunUpgrade1Level0", 12));
		Player player = run.Find<Player>();
		PlayerControler control = run.Find<PlayerControler>();
		GameManager manager = run.Find<GameManager>();
		// PlayerInti caps a stored armour level above 9 at the tables' last entry.
		Assert.Equal((9, 280f), (player.HPlevel, player.maxHP));
		// Auto-aim takes the enemy nearest in angle to the stick, and none at the strict limit.
		Enemy left = Spawn(run, 0, -1), right = Spawn(run, 0, 1);
		control.guiManager.shootDir = Vector3.left;
		Assert.Equal(left.transform, control.FindAEnemy());
		control.guiManager.shootDir = Vector3.right;
		Assert.Equal(right.transform, control.FindAEnemy());
		control.maxAss = 0;
		Assert.Null(control.FindAEnemy());
		// A crit chance of 1 doubles a bullet's damage, 0 never does.
		manager.GenPlayerBullet(0, player.gunSpt[4].firePosTF, 10, 0, 1);
		Assert.Equal(20, manager.newPlayerBulletSpt.damage);
		manager.GenPlayerBullet(0, player.gunSpt[4].firePosTF, 10, 0, 0);
		Assert.Equal(10, manager.newPlayerBulletSpt.damage);
		// The launcher locks onto the enemy in its line and lets go once it is gone.
		Clear(run);
		player.DontUseCurGun();
		player.UseThisGun(7);
		MissileLauncher launcher = (MissileLauncher)player.gunSpt[7];
		Enemy target = Spawn(run, 0, -0.6f);
		run.Do("wait 3", "key Keypad4 2");
		Assert.Equal(target.transform, launcher.targetTag);
		Assert.True(launcher.haveLockTarget);
		Object.Destroy(target.gameObject);
		run.Do("wait 1", "key Keypad4 2");
		Assert.False(launcher.haveLockTarget);
		// A big wave comes when its timer runs out and sends bigWaveCount enemies, then stops.
		Clear(run);
		EnemyRandomCreater creater = run.Find<EnemyRandomCreater>();
		creater.haveBigWave = true;
		creater.bigWaveCountMax = 3;
		creater.bigWaveBetweenCur = 1;
		creater.EngageBigWave(0.5f);
		Assert.False(creater.bigWaving);
		creater.EngageBigWave(0.5f);
		Assert.True(creater.bigWaving);
		Assert.Equal((3, creater.bigWaveBetween), (creater.bigWaveCount, creater.bigWaveBetweenCur));
		creater.haveBigWave = false;
		creater.curBrushCD = 0;
		creater.enabled = true;
		for (int i = 0; i < 30 && creater.bigWaving; i++) run.Do("wait");
		Assert.False(creater.bigWaving);
		Assert.Equal(3, Enemies().Count);
		Assert.Empty(Engine.Errors);
	}
}
