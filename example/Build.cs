// The example host's scene builders: what a Unity scene file would hold. Each builder makes GameObjects named
// after the fields they fill, adds the game's own components and sets their inspector values; the art is
// named blank placeholders. The scenes themselves are in Scenes/.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Build
{
	/// <summary>
	/// Layer numbers for GameObject.layer, also shifted into bit masks: 1 &lt;&lt; EnemyLayer is
	/// 512, 1 &lt;&lt; GroundLayer is 1024. The battle scene adds layers 14 and 15 to these.
	/// </summary>
	public const int PlayerLayer = 8, EnemyLayer = 9, GroundLayer = 10, PlayerBulletLayer = 11, EnemyBulletLayer = 12, PickupLayer = 13;

	/// <summary>
	/// Host.Start passes this method to Engine.Loader as the scene builder. Any name not listed
	/// here builds nothing and does not fail.
	/// </summary>
	public static void Scene(string name)
	{
		switch (name)
		{
			case "menu": Menu(); break;
			case "option": Option(); break;
			case "upgrade": Upgrade(); break;
			case "store": Store(); break;
			case "battle": Battle(); break;
			case "test": Test(); break;
		}
	}

	// --- placeholders and parts ---

	static readonly Dictionary<string, Object> art = new Dictionary<string, Object>();

	/// <summary>
	/// The cache key is the type name plus the asset name, so Tex("ground") and Mat("ground") are
	/// stored as "Textureground" and "Materialground" and stay apart. The new object carries the
	/// bare name. An entry is rebuilt when it is absent or when the cached object no longer tests
	/// true. Any other call returns the same instance, so every user of a name shares one
	/// placeholder.
	/// </summary>
	static T Art<T>(string name) where T : Object, new()
	{
		if (!art.TryGetValue(typeof(T).Name + name, out Object made) || !made) art[typeof(T).Name + name] = made = new T { name = name };
		return (T)made;
	}
	public static Texture Tex(string name) { return Art<Texture>(name); }
	public static Material Mat(string name) { return Art<Material>(name); }
	public static Font FontNamed(string name) { return Art<Font>(name); }
	public static AudioClip Clip(string name) { return Art<AudioClip>(name); }
	/// <summary>
	/// The textures keep the order of the names. Throughout the scenes a pair is given as English
	/// then Chinese, so index 0 is English and index 1 is Chinese.
	/// </summary>
	public static Texture[] Texs(params string[] names) { return System.Array.ConvertAll(names, Tex); }

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent. With no
	/// parent they are world coordinates.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>
	/// Windows and control sets are built inactive (active false) and start hidden. Groups left at
	/// the default are shown at once.
	/// </summary>
	public static GameObject Group(string name, Transform parent = null, bool active = true)
	{
		GameObject go = Obj(name, parent);
		go.SetActive(active);
		return go;
	}

	/// <summary>A GUITexture centred at viewport (x, y), w and h a share of the screen.</summary>
	public static GUITexture Gui(string name, Transform parent, float x, float y, float w, float h, string texture = null)
	{
		GameObject go = Obj(name, parent);
		// The world position is set after parenting, so x and y are viewport coordinates whatever
		// the parent's position is. The scale below is local, though, and is multiplied by the
		// parent's scale.
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(w, h, 1);
		GUITexture gui = Add<GUITexture>(go);
		// With no texture name, the texture is named after the object: Gui("HPbar", ...) uses
		// Tex("HPbar").
		gui.texture = Tex(texture ?? name);
		return gui;
	}

	/// <summary>A GUITexture button with a TextureControler holding its up and pushed textures.</summary>
	public static TextureControler Button(string name, Transform parent, float x, float y, float w, float h, bool multiLang = false)
	{
		GUITexture gui = Gui(name, parent, x, y, w, h);
		TextureControler spt = Add<TextureControler>(gui.gameObject);
		spt.haveMutilLang = multiLang;
		// With multiLang, "resume" gets resume_en and resume_zh here and resume_en_pushed and
		// resume_zh_pushed below. Without it, each array holds one texture, such as "leftBut" and
		// "leftBut_pushed".
		spt.unPushedTexture = multiLang ? Texs(name + "_en", name + "_zh") : Texs(name);
		spt.pushedTexture = multiLang ? Texs(name + "_en_pushed", name + "_zh_pushed") : Texs(name + "_pushed");
		return spt;
	}

	public static GUIText Text(string name, Transform parent, float x, float y, string text = "")
	{
		GameObject go = Obj(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		GUIText gui = Add<GUIText>(go);
		gui.text = text;
		// Every text starts in the English font. LangText adds the Chinese font as the second
		// choice.
		gui.font = FontNamed("font_en");
		gui.material = Mat("font_en");
		return gui;
	}

	/// <summary>A GUIText whose TextControler shows it in the player's language.</summary>
	public static TextControler LangText(string name, Transform parent, float x, float y, string en, string zh)
	{
		GUIText text = Text(name, parent, x, y);
		TextControler spt = Add<TextControler>(text.gameObject);
		spt.myTF = text.transform;
		spt.myText = text;
		spt.color = Color.white;
		spt.haveMutilLang = spt.useSingleText = true;
		// All four arrays are indexed by language the same way: 0 is English, 1 is Chinese.
		spt.fonts = new[] { FontNamed("font_en"), FontNamed("font_zh") };
		spt.fontsMat = new[] { Mat("font_en"), Mat("font_zh") };
		spt.fontsSize = new[] { Vector3.one, Vector3.one };
		spt.fontsText = new[] { en, zh };
		return spt;
	}

	public static AudioSource Audio(string name, Transform parent)
	{
		AudioSource source = Add<AudioSource>(Obj(name, parent));
		// The clip takes the object's name, so each sound object and its clip share a name.
		source.clip = Clip(name);
		return source;
	}

	/// <summary>
	/// Every object that the battle scene clones from comes through here: ground pieces, background
	/// buildings, enemies, bullets, the missile and the bonus.
	/// </summary>
	public static GameObject Prefab(string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		Engine.MarkPrefab(go);
		return go;
	}

	public static Animation Anim(GameObject go, params string[] clips)
	{
		Animation a = Add<Animation>(go);
		// Every clip made here gets the same second argument, 1. The battle scene adds its arm
		// special clips directly with 0.3 instead.
		foreach (string clip in clips) a.AddClip(new AnimationClip(clip, 1), clip);
		return a;
	}

	// --- the persistent objects, built once a start ---

	public static void Persistent()
	{
		// GlobalData, GameCenterManager and AskForReview each share an object with DontDelete.
		// SoundManager, BGMManager and ADManager do not. Host.Start builds all of this through
		// Engine.Build before it loads the first scene.
		GameObject global = Obj("GlobalData");
		Add<GlobalData>(global);
		Add<DontDelete>(global);
		SoundManager sound = Add<SoundManager>(Obj("SoundManager"));
		// Each array keeps the order of its names, so the names' positions are the indices into
		// mySounds, exploSounds and musics.
		sound.mySounds = new[] { "butSound", "enemyAttackSound", "exploSoundSlot", "pickupSound", "upgradeSound", "unavailableSound" }
			.Select(n => Audio(n, sound.transform));
		sound.exploSounds = new[] { "exploSound0", "exploSound1", "exploSound2" }.Select(n => Audio(n, sound.transform));
		sound.musics = new[] { "music0", "music1", "music2", "musicLose", "musicWin", "musicMenu" }.Select(n => Audio(n, sound.transform));
		// Only the six music sources loop. The effect sounds and myBGM keep their default.
		foreach (AudioSource music in sound.musics) music.loop = true;
		BGMManager bgm = Add<BGMManager>(Obj("BGMManager"));
		bgm.myBGM = Audio("myBGM", bgm.transform);
		GameObject center = Obj("GameCenterManager");
		Add<GameCenterManager>(center);
		Add<DontDelete>(center);
		Add<ADManager>(Obj("ADManager"));
		GameObject review = Obj("AskForReview");
		Add<AskForReview>(review);
		Add<DontDelete>(review);
	}

	/// <summary>
	/// Converts each name into one made object and keeps the order. The lambda adapts the Func to
	/// the converter that Array.ConvertAll expects.
	/// </summary>
	static T[] Select<T>(this string[] names, Func<string, T> make) { return System.Array.ConvertAll(names, n => make(n)); }

	// --- data shared by the upgrade shop and the battle ---

	public struct Level
	{
		public string en, zh;
		public int textureType, killTotal, occupyMin, occupyMax;
		/// <summary>
		/// Fields a row does not set stay 0. Outskirts sets no hp, speed or attack, so those
		/// multipliers are 0 there.
		/// </summary>
		public float runTotal, survTotal, creatDelay, hp, speed, attack, money;
		public int[] enemies;
	}

	/// <summary>The level table; enemies index EnemyData: 0 Zombie, 1 Melee_Small, 2 Melee_Small advanced, 3 Canon.</summary>
	public static readonly Level[] Levels =
	{
		new Level { en = "Outskirts", zh = "郊区", textureType = 0, killTotal = 10, runTotal = 30, survTotal = 20, creatDelay = 1.5f, occupyMin = 20, occupyMax = 40, money = 0.2f, enemies = new[] { 0, 0, 1, 3 } },
		new Level { en = "Harbor", zh = "港口", textureType = 1, killTotal = 30, runTotal = 60, survTotal = 60, creatDelay = 1.2f, occupyMin = 15, occupyMax = 30, hp = 0.3f, speed = 0.1f, attack = 0.2f, money = 0.4f, enemies = new[] { 0, 1, 2, 3 } },
		new Level { en = "Capital", zh = "首都", textureType = 2, killTotal = 60, runTotal = 120, survTotal = 120, creatDelay = 1f, occupyMin = 10, occupyMax = 20, hp = 0.6f, speed = 0.2f, attack = 0.5f, money = 0.6f, enemies = new[] { 0, 1, 2, 3, 3 } },
	};

	/// <summary>
	/// Makes one LevelDiffData per Levels row, named levelData0 onward, in table order. Its index
	/// therefore matches the GlobalData.curLevel that Host.Load sets from the same table.
	/// </summary>
	public static LevelDiffData[] LevelData(Transform parent)
	{
		LevelDiffData[] data = new LevelDiffData[Levels.Length];
		for (int i = 0; i < Levels.Length; i++)
		{
			Level l = Levels[i];
			LevelDiffData d = data[i] = Add<LevelDiffData>(Obj("levelData" + i, parent));
			d.levelName = new[] { l.en, l.zh };
			d.levelTextureType = l.textureType;
			d.randomEnemyArray = l.enemies;
			d.enemyCreatDelay = l.creatDelay;
			d.enemyHPMulit = l.hp;
			d.enemySpeedMulit = l.speed;
			d.enemyAttackMulit = l.attack;
			d.enemyMoneyMulit = l.money;
			d.killModeTotal = l.killTotal;
			d.runModeTotal = l.runTotal;
			d.survModeTotal = l.survTotal;
			d.occupyAddMin = l.occupyMin;
			d.occupyAddMax = l.occupyMax;
			// Only the first level (index 0) has no big wave.
			d.haveBigWave = i > 0;
			// From here down, every level gets the same values. Only the fields above come from
			// the table.
			d.bigWaveType = new[] { 0, 1 };
			d.bigWaveTime = 30;
			d.bigWaveCount = 5;
			d.awardName = new[] { "", "" };
			d.bonusRate = 0.3f;
			d.bounsMoney = 100;
		}
		return data;
	}

	struct Weapon
	{
		public string en, zh, prop1En, prop1Zh, prop2En, prop2Zh, unit2;
		public float start1, add1, start2, add2;
		public int maxAmmo, ammoPrice, ammoAmount;
		/// <summary>
		/// These three pairs reach StandardWeaponData and WeaponPriceChangeLite unchanged.
		/// </summary>
		public Vector2 unlock, startPrice, addPrice;
	}

	// Slot 0 is the player's armour (HP and shield); slots 1 to 7 are the guns, slot 4 the starting one.
	// unlock.x is the stage that grants a weapon (0: from the start, -1: gems only), y its price in gems.
	static readonly Weapon[] Weapons =
	{
		new Weapon { en = "Armour", zh = "护甲", prop1En = "HP", prop1Zh = "生命", prop2En = "Shield", prop2Zh = "护盾", start1 = 100, add1 = 20, start2 = 100, add2 = 20, unlock = new Vector2(0, 0), startPrice = new Vector2(200, 2), addPrice = new Vector2(100, 1) },
		new Weapon { en = "Shotgun", zh = "霰弹枪", prop1En = "Damage", prop1Zh = "伤害", prop2En = "Fire interval", prop2Zh = "射击间隔", unit2 = "s", start1 = 8, add1 = 2, start2 = 0.8f, add2 = -0.05f, maxAmmo = 60, ammoPrice = 100, ammoAmount = 20, unlock = new Vector2(0, 20), startPrice = new Vector2(300, 3), addPrice = new Vector2(150, 1) },
		new Weapon { en = "Sniper", zh = "狙击枪", prop1En = "Damage", prop1Zh = "伤害", prop2En = "Push", prop2Zh = "冲击力", start1 = 30, add1 = 5, start2 = 1, add2 = 0.2f, maxAmmo = 40, ammoPrice = 120, ammoAmount = 10, unlock = new Vector2(1, 30), startPrice = new Vector2(400, 4), addPrice = new Vector2(200, 1) },
		new Weapon { en = "Gauss", zh = "高斯枪", prop1En = "Damage", prop1Zh = "伤害", prop2En = "Fire interval", prop2Zh = "射击间隔", unit2 = "s", start1 = 20, add1 = 4, start2 = 0.6f, add2 = -0.03f, maxAmmo = 40, ammoPrice = 150, ammoAmount = 10, unlock = new Vector2(2, 40), startPrice = new Vector2(500, 5), addPrice = new Vector2(250, 1) },
		new Weapon { en = "Machine gun", zh = "机枪", prop1En = "Damage", prop1Zh = "伤害", prop2En = "Fire interval", prop2Zh = "射击间隔", unit2 = "s", start1 = 5, add1 = 1, start2 = 0.12f, add2 = -0.005f, maxAmmo = 300, ammoPrice = 50, ammoAmount = 100, unlock = new Vector2(0, 0), startPrice = new Vector2(100, 1), addPrice = new Vector2(100, 1) },
		new Weapon { en = "Laser", zh = "激光枪", prop1En = "Damage", prop1Zh = "伤害", prop2En = "Critical", prop2Zh = "暴击", start1 = 3, add1 = 0.5f, start2 = 0.1f, add2 = 0.02f, maxAmmo = 200, ammoPrice = 100, ammoAmount = 50, unlock = new Vector2(-1, 50), startPrice = new Vector2(300, 3), addPrice = new Vector2(150, 1) },
		new Weapon { en = "Saw", zh = "电锯", prop1En = "Damage", prop1Zh = "伤害", prop2En = "Critical", prop2Zh = "暴击", start1 = 10, add1 = 2, start2 = 0.1f, add2 = 0.03f, maxAmmo = 100, ammoPrice = 80, ammoAmount = 30, unlock = new Vector2(0, 30), startPrice = new Vector2(300, 3), addPrice = new Vector2(150, 1) },
		new Weapon { en = "Missile launcher", zh = "导弹发射器", prop1En = "Damage", prop1Zh = "伤害", prop2En = "Radius", prop2Zh = "范围", start1 = 40, add1 = 8, start2 = 0.5f, add2 = 0.05f, maxAmmo = 20, ammoPrice = 200, ammoAmount = 5, unlock = new Vector2(2, 60), startPrice = new Vector2(600, 6), addPrice = new Vector2(300, 2) },
	};

	/// <summary>
	/// Slot 4 of Weapons is the machine gun, whose unlock is (0, 0).
	/// </summary>
	public const int StartingGun = 4;

	/// <summary>A StandardWeaponData per slot, its ten-entry tables filled at Start by the Lite changers on the same object.</summary>
	public static StandardWeaponData[] WeaponData(Transform parent)
	{
		// One StandardWeaponData per slot, named gunData0 onward, so data[i].index equals i.
		StandardWeaponData[] data = new StandardWeaponData[Weapons.Length];
		for (int i = 0; i < Weapons.Length; i++)
		{
			Weapon w = Weapons[i];
			GameObject go = Obj("gunData" + i, parent);
			StandardWeaponData d = data[i] = Add<StandardWeaponData>(go);
			d.index = i;
			d.weaponName = new[] { w.en, w.zh };
			// For slot 1 the English entry reads "Shotgun: Damage and Fire interval".
			d.weaponInfo = new[] { w.en + ": " + w.prop1En + " and " + w.prop2En, w.zh + "：" + w.prop1Zh + "与" + w.prop2Zh };
			d.firstUpgradeName = new[] { w.prop1En, w.prop1Zh };
			d.secondUpgradeName = new[] { w.prop2En, w.prop2Zh };
			// These six tables are left empty with ten entries each. Per the summary, the changers
			// added below fill them.
			d.firstUpgradeInfo = new string[10];
			d.secondUpgradeInfo = new string[10];
			d.firstUpgradePrice = new Vector2[10];
			d.secondUpgradePrice = new Vector2[10];
			d.newFirstProp = new float[10];
			d.newSecondProp = new float[10];
			d.maxAmmo = w.maxAmmo;
			d.ammoPrice = w.ammoPrice;
			d.ammoAmount = w.ammoAmount;
			d.unlockNeed = w.unlock;
			d.icon = Tex("gunIcon" + i);
			// The icon names carry the slot index, so slot 3 uses gunIcon3, gunIconLocked3_en and
			// gunIconLocked3_zh.
			d.lockIcon = Texs("gunIconLocked" + i + "_en", "gunIconLocked" + i + "_zh");
			WeaponPriceChangeLite price = Add<WeaponPriceChangeLite>(go);
			// Both changers share the object with their target and point back at it.
			price.changeTarget = d;
			price.startPrice = w.startPrice;
			price.addPrice = w.addPrice;
			WeaponPropChangeLite prop = Add<WeaponPropChangeLite>(go);
			prop.changeTarget = d;
			prop.startProp1 = w.start1;
			prop.addProp1 = w.add1;
			prop.startProp2 = w.start2;
			prop.addProp2 = w.add2;
			// The chained assignment sets both str11 and str21 to "".
			prop.str11 = prop.str21 = "";
			prop.str12 = "";
			// Only the shotgun, gauss and machine gun set unit2 ("s"). For the other slots it is
			// null and becomes "".
			prop.str22 = w.unit2 ?? "";
		}
		return data;
	}
}
