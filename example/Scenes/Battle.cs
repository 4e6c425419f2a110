// The Battle scene, as its Unity scene file would hold it.
using UnityEngine;

public static partial class Build
{
	// Layers of this scene only: the player's feet (they touch the ground alone) and the enemies' melee triggers (the player alone).
	public const int FeetLayer = 14, MeleeLayer = 15;

	static void Battle()
	{
		// Physics.IgnoreLayerCollision changes one global matrix. It is set here before any object
		// of the scene exists.
		BattleLayers();
		// The weapon and level data first, so their Lite changers fill the tables before the player and the manager read them.
		Transform data = Obj("battleData").transform;
		StandardWeaponData[] weapons = WeaponData(data);
		LevelDiffData[] levels = LevelData(data);
		// enemyMask = 512. gunMask = 512 | 4096 = 4608: the enemies plus the enemy bullets.
		int enemyMask = 1 << EnemyLayer, gunMask = enemyMask | 1 << EnemyBulletLayer;

		// --- camera and background ---
		GameObject cam = Obj("mainCamera", null, 0, 0.8f, -10);
		Camera camera = Add<Camera>(cam);
		// The camera sits at (0, 0.8, -10), and an orthographic size of 1.2 shows 2.4 units of
		// height.
		camera.orthographicSize = 1.2f;
		CameraControler cc = Add<CameraControler>(cam);
		cc.myCamera = camera;
		cc.myTF = cam.transform;
		cc.followX = cc.followY = true;
		cc.followOffsetY = 0.55f;
		cc.SmoothFollowDis = 0.5f;
		cc.maxShakeGrade = 0.3f;
		cc.shakeDownSpeed = 0.02f;
		// The chained assignment puts the same component both on its own object under the camera
		// and in cc.backGroundManager.
		BackGroundManager bg = cc.backGroundManager = Add<BackGroundManager>(Obj("backGroundManager", cam.transform));
		bg.bGRenderer = new Renderer[3];
		for (int i = 0; i < 3; i++)
		{
			// The layers are at z 12, 16 and 20, so layer 0 is nearest. The rolling speeds of 0.5,
			// 0.25 and 0.1 fall with distance in the same order.
			bg.bGRenderer[i] = Add<Renderer>(Obj("bGLayer" + i, cam.transform, 0, 0, 12 + 4 * i));
			bg.bGRenderer[i].sharedMaterial = Mat("bGLayer" + i);
			// Each layer takes the level's own art (GlobalData.levelTextureType).
			ChangeTexture art = Add<ChangeTexture>(bg.bGRenderer[i].gameObject);
			art.myRenderer = bg.bGRenderer[i];
			// Three textures per layer, indexed like Levels.textureType 0 to 2. Per the comment
			// above, GlobalData.levelTextureType picks one.
			art.myTexture = Texs("bGLayer" + i + "_0", "bGLayer" + i + "_1", "bGLayer" + i + "_2");
		}
		// The material and offset arrays are only sized here, three entries each, to match the
		// three layers.
		bg.bGMat = new Material[3];
		bg.bGRollingSpeed = new[] { 0.5f, 0.25f, 0.1f };
		bg.bGOffset = new float[3];
		Transform bgPrefabs = Obj("backGroundPrefabs").transform;
		bg.smallBuildingPerfab = new[] { Prefab("smallBuilding0", bgPrefabs), Prefab("smallBuilding1", bgPrefabs) };
		foreach (GameObject b in bg.smallBuildingPerfab) Add<Renderer>(b);
		bg.smallBuildingNeedCrate = new[] { 0, 1, 0, 1 };
		// The buildings' root hangs under the camera at z 10, in front of all three background
		// layers.
		bg.smallBuildingRoot = Obj("smallBuildingRoot", cam.transform, 0, -0.3f, 10).transform;
		bg.smallBuildingGenZone = new Vector3(2, 0, 0.4f);

		// --- ground: a start piece under the player, then pieces laid ahead by the manager ---
		GroundManager gm = Add<GroundManager>(Obj("groundManager"));
		gm.myTF = gm.transform;
		gm.cameraControler = cc;
		gm.cameraTF = cam.transform;
		gm.perCreatDis = 4;
		gm.cameraDeletval1 = 4;
		gm.cameraDeletval2 = 2;
		// Under the manager, GroundPiece makes a plain object rather than a prefab. Its box spans
		// local x 0 to 8, so moving the piece to x -4 gives world -4 to 4 around the player's
		// start at x 0.
		gm.startGround = GroundPiece<Ground1>("startGround", gm.transform, 8, out _);
		gm.startGround.transform.position = new Vector3(-4, 0, 0);
		Transform groundPrefabs = Obj("groundPrefabs").transform;
		GroundElement plain = GroundPiece<Ground1>("ground1", groundPrefabs, 2, out _);
		// The piece's own box, the downPart, spans local x 0 to 1. The slider box is centred at
		// 1.5 and the upPart at 2.5, so the whole set reaches 3, which is why afterOffset changes
		// from 1 to 3.
		SliderSet sliderSet = GroundPiece<SliderSet>("sliderSet", groundPrefabs, 1, out _);
		sliderSet.afterOffset = new Vector3(3, 0, 0);
		sliderSet.downPart = sliderSet.mrRenderer.transform;
		GameObject slide = GroundBox("sliderPart", sliderSet.transform, 1.5f, 1);
		// The slider box is tilted 10 degrees about z.
		slide.transform.localRotation = Quaternion.Euler(0, 0, 10);
		sliderSet.sliderPart = slide.transform;
		sliderSet.sliderRenderer = slide.GetComponent<Renderer>();
		sliderSet.sliderHalfLength = 0.5f;
		Add<Slider>(slide).myTF = slide.transform;
		sliderSet.upPart = GroundBox("upPart", sliderSet.transform, 2.5f, 1).transform;
		// A plate flush with the piece's top: whatever lands or walks on it sets the trigger off (it goes once used, the ground stays).
		GroundElement triggerGround = GroundPiece<Ground1>("enemyTriggerGround", groundPrefabs, 2, out _);
		// The plate is centred at local (0.6, -0.05) and is 0.1 tall, so it spans y -0.1 to 0 and
		// its top is flush with the ground, which sits at y 0. Along x it spans 0.6 plus or minus
		// 0.2.
		GameObject plate = Obj("enemyTrigger", triggerGround.transform, 0.6f, -0.05f, 0);
		plate.transform.localScale = new Vector3(0.4f, 0.1f, 2);
		// On the ground layer, the player's feet collide with it. BattleLayers lets the feet touch
		// nothing else.
		plate.layer = GroundLayer;
		Add<BoxCollider>(plate);
		EnemyTrigger trigger = Add<EnemyTrigger>(plate);
		trigger.isOneTimeUse = true;
		trigger.brushPos = Obj("brushPos", triggerGround.transform, 1.8f, 0, 0).transform;
		trigger.enemyArray = new[] { 0, 1 };
		trigger.brushDelay = 0.3f;
		// The indices below point into this array: 0 is the plain piece; 1 and 2 are the slider
		// set and the trigger piece.
		gm.groundPrefab = new[] { plain.gameObject, sliderSet.gameObject, triggerGround.gameObject };
		gm.randomFlatGroundArray = new[] { 0 };
		gm.randomShitGroundArray = new[] { 1, 2 };

		// --- the HUD, the control sets and the windows ---
		GuiManager gui = Add<GuiManager>(Obj("guiManager"));
		Transform guiTF = gui.transform;
		PlayerStat stat = Add<PlayerStat>(Obj("playerStat", guiTF));
		stat.HPbar = Gui("HPbar", stat.transform, 0.2f, 0.95f, 0.3f, 0.03f);
		stat.shieldBar = Gui("shieldBar", stat.transform, 0.2f, 0.91f, 0.3f, 0.03f);
		stat.shieldRect = Gui("shieldRect", stat.transform, 0.2f, 0.93f, 0.32f, 0.1f);
		stat.shieldRectColor1 = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		stat.shieldRectColor2 = new Color(1, 0, 0, 0.5f);
		// These texts and the bar are handed to the GameManager further down, not to GuiManager.
		GUIText progressText = Text("progressText", guiTF, 0.45f, 0.97f);
		GUIText bulletCountText = Text("bulletCountText", guiTF, 0.56f, 0.26f);
		ammoBar bulletBar = Add<ammoBar>(Gui("playerUsingWeaponAmmoBar", guiTF, 0.6f, 0.2f, 0.1f, 0.02f).gameObject);
		bulletBar.myTF = bulletBar.transform;
		// The maximum length equals the bar's own width of 0.1.
		bulletBar.myMaxLength = 0.1f;

		// Both control sets start inactive. Set 0 holds the left, right, jump and fire-pad
		// controls; set 1 holds the move pad and its own jump, change and fire buttons.
		gui.controlButSets = new[] { Group("controlButSet0", guiTF, false), Group("controlButSet1", guiTF, false) };
		Transform set0 = gui.controlButSets[0].transform, set1 = gui.controlButSets[1].transform;
		gui.leftButSpt = Button("leftBut", set0, 0.07f, 0.12f, 0.1f, 0.15f);
		// Each larger GUI shares its button's centre at a bigger size: 0.14 by 0.22 against 0.1 by
		// 0.15.
		gui.leftButLargerGUI = Gui("leftButLarger", set0, 0.07f, 0.12f, 0.14f, 0.22f);
		gui.rightButSpt = Button("rightBut", set0, 0.23f, 0.12f, 0.1f, 0.15f);
		gui.rightButLargerGUI = Gui("rightButLarger", set0, 0.23f, 0.12f, 0.14f, 0.22f);
		gui.jumpButSpt = Button("jumpBut", set0, 0.4f, 0.1f, 0.1f, 0.15f);
		// Button returns the TextureControler, and guiTexture reaches the GUITexture on the same
		// object.
		gui.jumpButGUI = gui.jumpButSpt.guiTexture;
		gui.changeWeaponButSpt = Button("changeWeaponBut", set0, 0.6f, 0.1f, 0.1f, 0.15f);
		gui.changeWeaponButGUI = gui.changeWeaponButSpt.guiTexture;
		gui.firePadBigGUI = Gui("firePadBig", set0, 0.85f, 0.18f, 0.26f, 0.36f);
		gui.retard_movePadGUI = Gui("retard_movePad", set1, 0.15f, 0.18f, 0.26f, 0.36f);
		gui.retard_jumpButSpt = Button("retard_jumpBut", set1, 0.4f, 0.1f, 0.1f, 0.15f);
		gui.retard_jumpButGUI = gui.retard_jumpButSpt.guiTexture;
		gui.retard_changeWeaponButSpt = Button("retard_changeWeaponBut", set1, 0.6f, 0.1f, 0.1f, 0.15f);
		gui.retard_changeWeaponButGUI = gui.retard_changeWeaponButSpt.guiTexture;
		gui.retard_fireButSpt = Button("retard_fireBut", set1, 0.85f, 0.15f, 0.16f, 0.24f);
		gui.retard_fireButGUI = gui.retard_fireButSpt.guiTexture;
		gui.pauseButSpt = Button("pauseBut", guiTF, 0.95f, 0.92f, 0.07f, 0.1f);
		gui.pauseButGUI = gui.pauseButSpt.guiTexture;

		gui.pauseGroup = Group("pauseGroup", guiTF, false);
		// The pause, exit, revive and return buttons are multiLang, so each has an _en and a _zh
		// texture.
		gui.resumeSpt = Button("resume", gui.pauseGroup.transform, 0.5f, 0.6f, 0.2f, 0.12f, true);
		gui.resumeGUI = gui.resumeSpt.guiTexture;
		gui.exitSpt = Button("exit", gui.pauseGroup.transform, 0.5f, 0.42f, 0.2f, 0.12f, true);
		gui.exitGUI = gui.exitSpt.guiTexture;
		gui.exitConfirmGroup = Group("exitConfirmGroup", guiTF, false);
		gui.exitYesSpt = Button("exitYes", gui.exitConfirmGroup.transform, 0.4f, 0.22f, 0.12f, 0.1f, true);
		gui.exitYesGUI = gui.exitYesSpt.guiTexture;
		gui.exitNoSpt = Button("exitNo", gui.exitConfirmGroup.transform, 0.6f, 0.22f, 0.12f, 0.1f, true);
		gui.exitNoGUI = gui.exitNoSpt.guiTexture;
		GameObject revive = gui.ReviveGroup = Group("reviveWindow", guiTF, false);
		gui.reviveSpt = Button("revive", revive.transform, 0.4f, 0.5f, 0.16f, 0.12f, true);
		gui.reviveGUI = gui.reviveSpt.guiTexture;
		gui.returnSpt = Button("return", revive.transform, 0.6f, 0.5f, 0.16f, 0.12f, true);
		gui.returnGUI = gui.returnSpt.guiTexture;
		// The result window is not given to GuiManager. Its texts are, and the window itself goes
		// to manager.resultWindow below.
		GameObject result = Group("resultWindow", guiTF, false);
		gui.winTitle = Text("winTitle", result.transform, 0.42f, 0.75f);
		gui.winText = Text("winText", result.transform, 0.42f, 0.62f);
		gui.helpShower = Gui("helpShower", guiTF, 0.5f, 0.5f, 1, 1);
		// The help and loading screens fill the viewport (scale 1 by 1 at the centre) and start
		// hidden, one by disabling and one by deactivating.
		gui.helpShower.enabled = false;
		gui.helpPage1 = Texs("helpPage1_en", "helpPage1_zh");
		gui.helpPage2 = Texs("helpPage2_en", "helpPage2_zh");
		gui.loading = Gui("loading", guiTF, 0.5f, 0.5f, 1, 1);
		gui.loading.gameObject.SetActive(false);

		// --- the player: legs, body and arm (each with its clips), the guns on the arm, the feet ---
		GameObject pgo = Obj("player", null, 0, 0.26f, 0);
		pgo.tag = "Player";
		pgo.layer = PlayerLayer;
		Add<BoxCollider>(pgo).size = new Vector3(0.3f, 0.5f, 2);
		Rigidbody prb = Add<Rigidbody>(pgo);
		prb.freezeRotation = true;
		// Both rotation and z position are frozen, which keeps the player in the plane at z 0.
		prb.constraints = RigidbodyConstraints.FreezePositionZ;
		prb.drag = 2;
		Player player = Add<Player>(pgo);
		player.myTF = pgo.transform;
		player.myRB = prb;
		// The hierarchy is legs, then body, then arm, so the arm follows every move of the legs
		// and the body.
		GameObject legs = Obj("legs", pgo.transform), body = Obj("body", legs.transform), arm = Obj("arm", body.transform);
		player.myLegPart = legs.transform;
		player.myBodyPart = body.transform;
		player.myArmPart = arm.transform;
		player.myLegAnimIdleName = "legIdle";
		player.myLegAnimWalkName = "legWalk";
		player.myLegAnimJumpName = "legJump";
		player.myLegAnimDeadName = "legDead";
		player.myBodyAnimAimingName = "bodyAiming";
		Anim(legs, "legIdle", "legWalk", "legJump", "legDead");
		Anim(body, "bodyAiming");
		player.myArmAnimAimingName = new string[8];
		player.myArmAnimSpcName = new string[9];
		// The aiming clips come through Anim, each with 1 as its second argument. The nine special
		// clips are added next with 0.3.
		for (int i = 0; i < 8; i++) player.myArmAnimAimingName[i] = "armAiming" + i;
		for (int i = 0; i < 9; i++) player.myArmAnimSpcName[i] = "armSpc" + i;
		Anim(arm, player.myArmAnimAimingName);
		foreach (string clip in player.myArmAnimSpcName) arm.GetComponent<Animation>().AddClip(new AnimationClip(clip, 0.3f), clip);
		player.myArmAnimSpcLayer = new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		player.myArmAnimSpsIsNotAddition = new bool[9];
		player.myArmAnimAimingVauleZone = new Vector2[8];
		player.myArmMatOffsetWithGun = new Vector2[8];
		for (int i = 0; i < 8; i++)
		{
			player.myArmAnimAimingVauleZone[i] = new Vector2(0.01f, 0.99f);
			// The offsets step by 1/8, so slot 3's offset is (0.375, 0).
			player.myArmMatOffsetWithGun[i] = new Vector2(i / 8f, 0);
		}
		player.myArmRendererFront = Add<Renderer>(Obj("armFront", arm.transform));
		player.myArmRendererBack = Add<Renderer>(Obj("armBack", arm.transform));
		player.myRenderer = new[] { Add<Renderer>(legs), Add<Renderer>(body), player.myArmRendererFront, player.myArmRendererBack };
		player.normalColor = Color.white;
		player.shieldInjuryColor = Color.blue;
		player.healthInjuryColor = Color.red;
		// Slot 0 of the weapon data is the armour, with its HP and shield.
		player.myStandardData = weapons[0];
		Transform anchor = Obj("playerWeaponAnchor", arm.transform, 0, 0.02f, 0).transform;
		// The array index matches the weapon slot, since each gun gets weapons[i]. The casts below
		// rely on that order. Slot 0 is a plain Gun that carries the armour data.
		player.gunSpt = new Gun[]
		{
			BattleGun<Gun>("gun0", anchor, weapons[0], 9, 1),
			BattleGun<Shotgun>("shotgun", anchor, weapons[1], 0, 3),
			BattleGun<Sniper>("sniper", anchor, weapons[2], 3, 8),
			BattleGun<Gauss>("gauss", anchor, weapons[3], 0, 5),
			BattleGun<Machinegun>("machinegun", anchor, weapons[4], 0, 5),
			BattleGun<Laser>("laser", anchor, weapons[5], 1, 4),
			BattleGun<Saw>("saw", anchor, weapons[6], 1, 0.5f),
			BattleGun<MissileLauncher>("missileLauncher", anchor, weapons[7], 2, 3),
		};
		// The guns' GameObjects, in the same slot order as gunSpt.
		player.gunGO = System.Array.ConvertAll(player.gunSpt, g => g.gameObject);
		Shotgun shotgun = (Shotgun)player.gunSpt[1];
		shotgun.fireDirTF = new[] { GunDir(shotgun) };
		shotgun.spread = 0.1f;
		Sniper sniper = (Sniper)player.gunSpt[2];
		sniper.fireDirTF = new[] { GunDir(sniper) };
		sniper.singleShot = true;
		sniper.shootSpeed = 1;
		Gauss gauss = (Gauss)player.gunSpt[3];
		gauss.fireDirTF = new[] { GunDir(gauss) };
		Machinegun machinegun = (Machinegun)player.gunSpt[4];
		// Instead of a fireDir point, the machine gun's muzzle itself is turned to face left.
		machinegun.firePosTF.forward = Vector3.left;
		machinegun.spread = 0.03f;
		Laser laser = (Laser)player.gunSpt[5];
		laser.laserDir = GunDir(laser);
		laser.shootSpeed = 0.1f;
		Saw saw = (Saw)player.gunSpt[6];
		saw.bladeCenter = Obj("bladeCenter", saw.transform, -0.25f, 0, 0).transform;
		saw.bladeRotadeName = "bladeRotate";
		Anim(saw.bladeCenter.gameObject, "bladeRotate");
		// Two spark points sit beside the blade centre, one 0.05 above it and one 0.05 below.
		saw.sparkPos = new[] { Obj("sparkPos0", saw.transform, -0.3f, 0.05f, 0).transform, Obj("sparkPos1", saw.transform, -0.3f, -0.05f, 0).transform };
		saw.shootSpeed = 0.2f;
		MissileLauncher launcher = (MissileLauncher)player.gunSpt[7];
		launcher.fireDirTF = GunDir(launcher);
		launcher.shootSpeed = 1.5f;
		launcher.lockTime = 0.5f;
		launcher.lockDis = 3;

		// The player's box is 0.5 tall and centred at y 0.26, so its bottom is at 0.01. The feet
		// box is centred there too, is 0.1 tall and spans -0.04 to 0.06, so it overlaps a ground
		// top at y 0 while the player stands.
		GameObject feet = Obj("jumpChecker", pgo.transform, 0, -0.25f, 0);
		feet.layer = FeetLayer;
		BoxCollider feetBox = Add<BoxCollider>(feet);
		feetBox.size = new Vector3(0.25f, 0.1f, 2);
		feetBox.isTrigger = true;
		// The chained assignment hands the same JumpChecker to both the player and, below, the
		// controller.
		JumpChecker jump = player.jumpChecker = Add<JumpChecker>(feet);
		jump.player = player;
		// The camera follows the player's transform, not the controller's object.
		cc.tfToFollow = pgo.transform;

		PlayerControler control = Add<PlayerControler>(Obj("playerControler"));
		control.guiManager = gui;
		control.cameraControler = cc;
		control.moveSpeed = new Vector3(1.2f, 0, 0);
		control.playerTF = pgo.transform;
		control.playerBody = prb;
		control.jumpPower = 4.5f;
		control.jumpChecker = jump;
		// This mask is 512, the enemies only, unlike the manager's masks below.
		control.enemyMask = enemyMask;
		control.findRange = 3;
		control.maxAss = 180;
		control.gunAnchorTF = anchor;

		// --- enemies: the prefabs in EnemyData, the random creator and its ground caster ---
		Transform enemyPrefabs = Obj("enemyPrefabs").transform;
		// The arguments are a box of 0.3 by 0.5, 20 HP, speed 0.5, 10 money and two distance
		// bands. genHeight works out to 0.5 / 2 + 0.02 = 0.27.
		Zombie zombie = EnemyPrefab<Zombie>("Zombie", enemyPrefabs, 0.3f, 0.5f, 20, 0.5f, 10, new Vector2(0.3f, 50), new Vector2(-0.3f, 0.3f));
		zombie.meleeDamage = 8;
		zombie.meleePower = 2;
		// The melee trigger sits 0.15 to the left of the zombie, the side the prefabs face.
		// BattleLayers lets it touch only the player.
		GameObject melee = Obj("meleeTrigger", zombie.transform, -0.15f, 0, 0);
		melee.layer = MeleeLayer;
		BoxCollider meleeBox = Add<BoxCollider>(melee);
		meleeBox.size = new Vector3(0.2f, 0.3f, 2);
		meleeBox.isTrigger = true;
		Add<MeleeTrigger>(melee).myEnemySpt = zombie;
		Melee_Small small = MeleeSmall("Melee_Small", enemyPrefabs, false, 30, 15, new Vector2(0.3f, 50), new Vector2(-0.3f, 0.3f));
		EnemyWeapon rod = Add<EnemyWeapon>(Obj("weapon", small.transform, 0, 0.1f, 0));
		rod.myTF = rod.transform;
		small.myWeapons = new[] { rod };
		// The advanced version has more HP and money than the small one (45 and 20 against 30 and
		// 15) and wider distance bands.
		Melee_Small advanced = MeleeSmall("Melee_Small_advanced", enemyPrefabs, true, 45, 20, new Vector2(0.8f, 50), new Vector2(-0.3f, 0.8f));
		advanced.flamePos = Obj("flamePos", advanced.transform, -0.3f, 0, 0).transform;
		advanced.flameDir = Obj("flameDir", advanced.transform, -0.1f, 0, 0).transform;
		// 1 << PlayerLayer is 256.
		advanced.playerLayer = 1 << PlayerLayer;
		// The Canon is the only enemy given three distance bands.
		Canon canon = EnemyPrefab<Canon>("Canon", enemyPrefabs, 0.5f, 0.4f, 60, 0.3f, 25, new Vector2(1.6f, 50), new Vector2(1, 1.6f), new Vector2(-0.5f, 1));
		canon.firePos = Obj("firePos", canon.transform, -0.25f, 0.15f, 0).transform;
		canon.fireDir = Obj("fireDir", canon.transform, -0.1f, 0.05f, 0).transform;
		canon.shootFlare = Obj("shootFlare", canon.transform, -0.28f, 0.16f, 0);
		canon.rangeDamage = new[] { 10f };
		canon.shakePower = 0.2f;
		EnemyData enemyData = Add<EnemyData>(Obj("enemyData"));
		// The order is the index used by Levels.enemies and by the trigger's enemyArray: 0 Zombie,
		// 1 Melee_Small, 2 advanced, 3 Canon.
		enemyData.enemySpt = new Enemy[] { zombie, small, advanced, canon };
		enemyData.enemyPrefab = System.Array.ConvertAll(enemyData.enemySpt, e => e.gameObject);
		EnemyRandomCreater creater = Add<EnemyRandomCreater>(Obj("enemyCreater"));
		creater.groundTestCaster = Obj("groundTestCaster", creater.transform, 0, 3, 0).transform;
		// The caster sits 3 units above the creator. A 180-degree turn about z makes its up axis
		// point down.
		creater.groundTestCaster.rotation = Quaternion.Euler(0, 0, 180);
		// 1 << GroundLayer is 1024.
		creater.groundCastLayer = 1 << GroundLayer;
		creater.cameraTF = cam.transform;

		// --- bullets, missile, enemy bullets and the bonus pickup ---
		Transform prefabs = Obj("prefabs").transform;
		GameObject bullet = MovingPrefab("playerBullet", prefabs, PlayerBulletLayer, 0.15f, 0.08f);
		PlayerBullet pb = Add<PlayerBullet>(bullet);
		pb.myRB = bullet.GetComponent<Rigidbody>();
		pb.myTF = bullet.transform;
		pb.flySpeed = 10;
		pb.power = 0.5f;
		pb.fuel = 1;
		GameObject missileGO = MovingPrefab("missile", prefabs, PlayerBulletLayer, 0.15f, 0.08f);
		Missile missile = Add<Missile>(missileGO);
		missile.myRB = missileGO.GetComponent<Rigidbody>();
		missile.myTF = missileGO.transform;
		missile.rearSmokeTF = Obj("rearSmoke", missileGO.transform, 0, 0, -0.08f).transform;
		missile.frontExploTF = Obj("frontExplo", missileGO.transform, 0, 0, 0.08f).transform;
		missile.homingSpeed = 360;
		missile.flySpeed = 3;
		missile.turboSpeed = 2;
		missile.power = 1;
		GameObject enemyBullet = MovingPrefab("enemyBullet", prefabs, EnemyBulletLayer, 0.08f, 0.08f);
		enemyBullet.tag = "EnemyBullet";
		EnemyBullet eb = Add<EnemyBullet>(enemyBullet);
		eb.myBody = enemyBullet.GetComponent<Rigidbody>();
		eb.myTF = enemyBullet.transform;
		GameObject ball = MovingPrefab("cannonBall", prefabs, EnemyBulletLayer, 0.12f, 0.12f);
		ball.tag = "CannonBall";
		EnemyBullet cb = Add<EnemyBullet>(ball);
		cb.myBody = ball.GetComponent<Rigidbody>();
		cb.myTF = ball.transform;
		// Unlike the plain enemy bullet, the cannon ball has gravity of its own (0, -4, 0) and is
		// explosive.
		cb.useG = true;
		cb.dirG = new Vector3(0, -4, 0);
		cb.explosive = true;
		cb.explotype = 1;
		GameObject bonusGO = MovingPrefab("bonus", prefabs, PickupLayer, 0.15f, 0.15f);
		// The bonus overrides MovingPrefab's gravity-free body. It falls with drag 1 and stays in
		// z.
		bonusGO.GetComponent<Rigidbody>().useGravity = true;
		bonusGO.GetComponent<Rigidbody>().drag = 1;
		bonusGO.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
		Add<Renderer>(bonusGO);
		Bonus bonus = Add<Bonus>(bonusGO);
		bonus.myTF = bonusGO.transform;
		bonus.myRB = bonusGO.GetComponent<Rigidbody>();
		// The bonus textures are indexed in this order: money, big money, ammo, HP, shield.
		bonus.myTexture = Texs("bonusMoney", "bonusBigMoney", "bonusAmmo", "bonusHP", "bonusShield");

		// --- the manager, last but the weapon panel: Start order is the order added ---
		GameManager manager = Add<GameManager>(Obj("gameManager"));
		player.manager = manager;
		manager.playerGunMask = gunMask;
		manager.enemyMask = gunMask;
		manager.player = player;
		manager.playerStat = stat;
		manager.playerTF = pgo.transform;
		manager.playerControler = control;
		manager.guiManger = gui;
		manager.resultWindow = result;
		manager.reviveWindow = revive;
		manager.bulletCountText = bulletCountText;
		manager.playerUsingWeaponAmmoBarSpt = bulletBar;
		manager.playerWeaponAnchor = anchor;
		manager.progressText = progressText;
		manager.enemyParentTF = Obj("enemies").transform;
		manager.enemyData = enemyData;
		manager.enemyCreater = creater;
		manager.levelDiffDatas = levels;
		manager.mainCameraControler = cc;
		manager.playerBulletPerfab = new[] { bullet };
		manager.missilePerfab = missileGO;
		manager.enemyBulletPerfab = new[] { enemyBullet, ball };
		manager.bonusPrefab = bonusGO;
		Transform fx = Obj("particles").transform;
		// Each Pat call also writes the emitter's transform straight into the manager's matching
		// TF field through out.
		manager.gunLinePatEmitter = Pat("gunLinePat", fx, out manager.gunLinePatTF);
		manager.gunHitSparkPatEmitter = Pat("gunHitSparkPat", fx, out manager.gunHitSparkPatTF);
		manager.missileSmokePatEmitter = Pat("missileSmokePat", fx, out manager.missileSmokePatTF);
		manager.missileExploPatEmitter = Pat("missileExploPat", fx, out manager.missileExploPatTF);
		manager.missileTagPatEmitter = Pat("missileTagPat", fx, out manager.missileTagPatTF);
		manager.damageSparkPatEmitter = Pat("damageSparkPat", fx, out manager.damageSparkPatTF);
		manager.sawPatEmitter = Pat("sawPat", fx, out manager.sawPatTF);
		manager.laserPatEmitter = Pat("laserPat", fx, out manager.laserPatTF);
		manager.gaussPatEmitter = Pat("gaussPat", fx, out manager.gaussPatTF);
		manager.enemyMissilePatEmitter = Pat("enemyMissilePat", fx, out manager.enemyMissilePatTF);
		manager.enemyFlameEmitter = Pat("enemyFlame", fx, out manager.enemyFlameTF);
		manager.bonusPatEmitter = Pat("bonusPat", fx, out manager.bonusPatTF);
		// The Pats arrays are named with a number on the end, so gunFirePat0 to gunFirePat7. The
		// eight renderers and materials below match them one for one.
		manager.gunFirePatEmitter = Pats("gunFirePat", fx, 8, out manager.gunFirePatTF);
		manager.gunFirePatRenderer = new ParticleRenderer[8];
		for (int i = 0; i < 8; i++)
		{
			// Each renderer's shared material has the same name as its emitter.
			manager.gunFirePatRenderer[i] = Add<ParticleRenderer>(manager.gunFirePatTF[i].gameObject);
			manager.gunFirePatRenderer[i].sharedMaterial = Mat("gunFirePat" + i);
		}
		manager.gunFirePatMat = new Material[8];
		manager.gunFirePatType = new[] { 4, 2, 2, 2, 2, 2, 2, 2 };
		manager.gunShellPatEmitter = Pats("gunShellPat", fx, 5, out manager.gunShellPatTF);
		manager.scrapPatEmitter = Pats("scrapPat", fx, 2, out manager.scrapPatTF);
		manager.exploPatEmitter = Pats("exploPat", fx, 3, out manager.exploPatTF);
		manager.butPatEmitter = Pats("butPat", fx, 1, out manager.butPatTF);

		// --- the change-weapon panel: a flying button per gun slot 1 to 7, each starting from the change-weapon button ---
		GameObject panel = gui.weaponGroup = Group("weaponGroup", guiTF);
		// Slot 0, the armour, has no button. Entry i shows gun i + 1.
		gui.weaponSelectIndex = new[] { 1, 2, 3, 4, 5, 6, 7 };
		gui.weaponSelectGUI = new GUITexture[7];
		gui.weaponSelectSpt = new TextureControler[7];
		gui.weaponSelectButSpt = new stupidFlyingWeaponBut[7];
		for (int i = 0; i < 7; i++)
		{
			int gun = gui.weaponSelectIndex[i];
			// The icons run along y 0.55, centred at x 0.2, 0.3 and so on up to 0.8.
			GUITexture icon = gui.weaponSelectGUI[i] = Gui("weaponSelect" + gun, panel.transform, 0.2f + 0.1f * i, 0.55f, 0.08f, 0.12f, "gunIcon" + gun);
			TextureControler spt = gui.weaponSelectSpt[i] = Add<TextureControler>(icon.gameObject);
			spt.unPushedTexture = Texs("gunIcon" + gun);
			spt.pushedTexture = Texs("gunIconSelect" + gun);
			GUITexture barGUI = Gui("ammoBar" + gun, icon.transform, 0.2f + 0.1f * i, 0.48f, 0.07f, 0.015f);
			// Gui sets the world position, but the scale is local to the icon. Dividing by the
			// icon's 0.08 by 0.12 gives 0.875 by 0.125, so the bar comes out 0.07 by 0.015 in the
			// end.
			barGUI.transform.localScale = new Vector3(0.07f / 0.08f, 0.015f / 0.12f, 1);
			ammoBar bar = Add<ammoBar>(barGUI.gameObject);
			bar.myTF = bar.transform;
			// The maximum length is in the icon's local units too: 0.875, the bar's full local
			// width.
			bar.myMaxLength = 0.07f / 0.08f;
			stupidFlyingWeaponBut but = gui.weaponSelectButSpt[i] = Add<stupidFlyingWeaponBut>(icon.gameObject);
			but.myTF = icon.transform;
			// Each button's startPos is the change-weapon button of control set 0.
			but.startPos = gui.changeWeaponButGUI.transform;
			but.myGunIndex = gun;
			but.myAmmoBar = bar;
			but.myTextureControler = spt;
		}
	}

	// The layer matrix: bullets never touch their shooter's side or the pickups, the feet touch only the ground, the melee triggers only the player.
	static void BattleLayers()
	{
		// Layer 0, the default, is in the list too, so the feet and melee triggers ignore it as
		// well.
		int[] all = { 0, PlayerLayer, EnemyLayer, GroundLayer, PlayerBulletLayer, EnemyBulletLayer, PickupLayer, FeetLayer, MeleeLayer };
		foreach (int layer in all)
		{
			// The feet ignore every listed layer but the ground, themselves included.
			if (layer != GroundLayer) Physics.IgnoreLayerCollision(FeetLayer, layer);
			// The melee triggers ignore every listed layer but the player's, themselves included.
			if (layer != PlayerLayer) Physics.IgnoreLayerCollision(MeleeLayer, layer);
		}
		// Player bullets pass through the player, each other, enemy bullets and pickups, so they
		// can hit enemies, the ground and the default layer.
		foreach (int layer in new[] { PlayerLayer, PlayerBulletLayer, EnemyBulletLayer, PickupLayer }) Physics.IgnoreLayerCollision(PlayerBulletLayer, layer);
		// Enemy bullets pass through enemies, each other and pickups, so they can hit the player,
		// the ground, the feet and the default layer.
		foreach (int layer in new[] { EnemyLayer, EnemyBulletLayer, PickupLayer }) Physics.IgnoreLayerCollision(EnemyBulletLayer, layer);
		Physics.IgnoreLayerCollision(PickupLayer, EnemyLayer);
		Physics.IgnoreLayerCollision(PickupLayer, PickupLayer);
		// Enemies pass through one another.
		Physics.IgnoreLayerCollision(EnemyLayer, EnemyLayer);
	}

	/// <summary>A ground box whose top is at y 0, centred at local x, width w and 2 deep.</summary>
	static GameObject GroundBox(string name, Transform parent, float x, float w)
	{
		// The box is 1 tall and centred at y -0.5, so its top is at y 0 and its bottom at -1.
		GameObject box = Obj(name, parent, x, -0.5f, 0);
		box.transform.localScale = new Vector3(w, 1, 2);
		box.layer = GroundLayer;
		Add<BoxCollider>(box);
		Add<Renderer>(box).sharedMaterial = Mat("ground");
		return box;
	}

	/// <summary>A ground piece (a prefab unless under the manager): its first box spans 0..width.</summary>
	static T GroundPiece<T>(string name, Transform parent, float width, out GameObject box) where T : GroundElement
	{
		// Only a piece built under the GroundManager, the start ground, is a plain object. Every
		// other piece is a prefab.
		GameObject go = parent.GetComponent<GroundManager>() ? Obj(name, parent) : Prefab(name, parent);
		T piece = Add<T>(go);
		piece.myTF = go.transform;
		piece.afterOffset = new Vector3(width, 0, 0);
		// The first box is centred at width / 2, so it spans 0 to width. For a SliderSet it is
		// named downPart.
		box = GroundBox(typeof(T) == typeof(SliderSet) ? "downPart" : "ground", go.transform, width / 2, width);
		piece.mrRenderer = box.GetComponent<Renderer>();
		return piece;
	}

	/// <summary>A gun on the player's arm, hidden until used, its muzzle to the left (the player faces left at first).</summary>
	static T BattleGun<T>(string name, Transform anchor, StandardWeaponData data, int extendProp, float maxDis) where T : Gun
	{
		GameObject go = Obj(name, anchor);
		// Every gun starts inactive, gun 0 included.
		go.SetActive(false);
		T gun = Add<T>(go);
		gun.myTF = go.transform;
		gun.myStandardData = data;
		gun.extendPropType = extendProp;
		gun.maxDis = maxDis;
		// The muzzle is at x -0.17, with the flare just beyond it at -0.2. The shell points lie
		// near the gun's middle, 0.02 above and below.
		gun.firePosTF = Obj("firePos", go.transform, -0.17f, 0, 0).transform;
		gun.flarePosTF = Obj("flarePos", go.transform, -0.2f, 0, 0).transform;
		gun.shellPosTF = Obj("shellPos", go.transform, -0.05f, 0.02f, 0).transform;
		gun.shellDirTF = Obj("shellDir", go.transform, -0.05f, -0.02f, 0).transform;
		gun.myAudio = Add<AudioSource>(go);
		gun.myAudio.clip = Clip(name);
		// The icons are chosen by the data's slot index, not by the gun's name, so the sniper gets
		// gunIcon2.
		gun.hameIcon = Tex("gunIcon" + data.index);
		gun.selectIcon = Tex("gunIconSelect" + data.index);
		gun.noHaveIcon = Tex("gunIconNoHave" + data.index);
		return gun;
	}

	/// <summary>The point behind the muzzle that gives a gun its firing direction.</summary>
	static Transform GunDir(Gun gun) { return Obj("fireDir", gun.transform, -0.07f, 0, 0).transform; }

	static T EnemyPrefab<T>(string name, Transform parent, float w, float h, float hp, float speed, int money, params Vector2[] bands) where T : Enemy
	{
		GameObject go = Prefab(name, parent);
		go.tag = "Enemy";
		go.layer = EnemyLayer;
		Add<BoxCollider>(go).size = new Vector3(w, h, 2);
		Rigidbody rb = Add<Rigidbody>(go);
		rb.freezeRotation = true;
		rb.constraints = RigidbodyConstraints.FreezePositionZ;
		rb.drag = 3;
		T e = Add<T>(go);
		e.myTF = go.transform;
		e.myBody = rb;
		// The only renderer is on a child "sprite" object, not on the prefab root.
		e.myRenderer = new[] { Add<Renderer>(Obj("sprite", go.transform)) };
		// The box is h tall, so genHeight is half of that plus 0.02. For the Canon that is 0.4 / 2
		// + 0.02 = 0.22.
		e.genHeight = h / 2 + 0.02f;
		e.genHeightOffset = 0.02f;
		e.HP = hp;
		e.moveSpeed = speed;
		e.myMoney = money;
		e.aiDisArray = bands;
		e.shakePower = 0.1f;
		e.myExploPos = new[] { Obj("exploPos", go.transform).transform };
		// Every enemy gets the same two explosion pairs.
		e.exploType = new[] { new Vector2(0, 5), new Vector2(1, 3) };
		return e;
	}

	static Melee_Small MeleeSmall(string name, Transform parent, bool advanced, float hp, int money, params Vector2[] bands)
	{
		// Both small melee enemies share a 0.3 by 0.4 box and speed 0.6. Only their HP, money,
		// bands and the advanced flag differ.
		Melee_Small e = EnemyPrefab<Melee_Small>(name, parent, 0.3f, 0.4f, hp, 0.6f, money, bands);
		e.advanced = advanced;
		e.lightningTF = Obj("lightning", e.transform, -0.15f, 0, 0).transform;
		e.lightningRender = Add<Renderer>(e.lightningTF.gameObject);
		e.lightningSpeed = 0.5f;
		e.meleeDamage = 5;
		e.meleePower = 1;
		return e;
	}

	/// <summary>A prefab with a gravity-free rigidbody and a box w by h, 2 deep.</summary>
	static GameObject MovingPrefab(string name, Transform parent, int layer, float w, float h)
	{
		GameObject go = Prefab(name, parent);
		go.layer = layer;
		Add<BoxCollider>(go).size = new Vector3(w, h, 2);
		// With gravity off, the bullets and the missile need no other setting to fly level. The
		// bonus turns gravity back on.
		Add<Rigidbody>(go).useGravity = false;
		return go;
	}

	static ParticleEmitter Pat(string name, Transform parent, out Transform tf)
	{
		ParticleEmitter emitter = Add<ParticleEmitter>(Obj(name, parent));
		tf = emitter.transform;
		return emitter;
	}

	static ParticleEmitter[] Pats(string name, Transform parent, int count, out Transform[] tfs)
	{
		ParticleEmitter[] emitters = new ParticleEmitter[count];
		tfs = new Transform[count];
		// The numbers go on the end of the names, so Pats("exploPat", ..., 3, ...) builds
		// exploPat0, exploPat1 and exploPat2.
		for (int i = 0; i < count; i++) emitters[i] = Pat(name + i, parent, out tfs[i]);
		return emitters;
	}
}
