// The Upgrade scene, as its Unity scene file would hold it.
using UnityEngine;

public static partial class Build
{
	static void Upgrade()
	{
		// The weapon and level data first, so their Lite changers fill the price tables before the shop starts.
		Transform data = Obj("shopData").transform;
		StandardWeaponData[] weapons = WeaponData(data);
		LevelDiffData[] levels = LevelData(data);

		GameObject go = Obj("UpgradeManager");
		UpgradeManager um = Add<UpgradeManager>(go);
		um.gunData = weapons;
		um.levelData = levels;
		um.maxLevel = Levels.Length;
		um.lastGunIconSelect = -1;
		um.unlockInfoWithoutLevel = new[] { "\nUnlock it\n\n by using gems\n\n\n by using RMB", "\n解锁\n\n 宝石解锁\n\n\n\n" };

		// The weapon strip on the left: dragging up or down inside it scrolls the icons.
		Transform strip = Obj("weaponStrip").transform;
		um.gunIconZone = Gui("gunIconZone", strip, 0.15f, 0.5f, 0.24f, 0.9f);
		um.gunIcon = new GUITexture[weapons.Length];
		for (int i = 0; i < weapons.Length; i++)
		{
			GUITexture icon = um.gunIcon[i] = Gui("gunIcon" + i, strip, 0.15f, 0.15f + 0.1f * i, 0.2f, 0.08f, "gunIcon" + i);
			Anim(icon.gameObject, "weaponIconScroll");
			Add<WeaponIcon>(icon.gameObject).myindex = i;
		}

		um.moneyText = Text("moneyText", null, 0.5f, 0.97f);
		um.gemText = Text("gemText", null, 0.72f, 0.97f);
		um.quitBut = Button("quitBut", null, 0.93f, 0.92f, 0.1f, 0.1f).guiTexture;
		um.gunName = Text("gunName", null, 0.32f, 0.88f);
		um.gunNameShadow = Text("gunNameShadow", null, 0.322f, 0.877f);
		um.gunInfo = Text("gunInfo", null, 0.32f, 0.82f);

		// An owned weapon: two upgrade rows (money and gem buttons), the ammo row and the paid full upgrade.
		Transform have = (um.haveWeaponGroup = Group("haveWeaponGroup")).transform;
		um.propName1 = Text("propName1", have, 0.32f, 0.7f);
		um.infoText1 = Text("infoText1", have, 0.32f, 0.64f);
		um.upgradeWithMoneyBut1 = ShopButton("upgradeWithMoneyBut1", "upgradeWithMoneyButText1", have, 0.55f, 0.66f, out um.upgradeWithMoneyButText1);
		um.upgradeWithGemBut1 = ShopButton("upgradeWithGemBut1", "upgradeWithGemButText1", have, 0.72f, 0.66f, out um.upgradeWithGemButText1);
		um.propName2 = Text("propName2", have, 0.32f, 0.52f);
		um.infoText2 = Text("infoText2", have, 0.32f, 0.46f);
		um.upgradeWithMoneyBut2 = ShopButton("upgradeWithMoneyBut2", "upgradeWithMoneyButText2", have, 0.55f, 0.48f, out um.upgradeWithMoneyButText2);
		um.upgradeWithGemBut2 = ShopButton("upgradeWithGemBut2", "upgradeWithGemButText2", have, 0.72f, 0.48f, out um.upgradeWithGemButText2);
		um.ammoText = Text("ammoText", have, 0.32f, 0.34f);
		um.buyAmmoBut = ShopButton("buyAmmoBut", "buyAmmoButText", have, 0.55f, 0.3f, out um.buyAmmoButText);
		um.buyAmmoButText2 = Text("buyAmmoButText2", um.buyAmmoBut.transform, 0.5f, 0.28f);
		um.RmbUpgradeAmmo = Button("RmbUpgradeAmmo", have, 0.72f, 0.3f, 0.14f, 0.09f).guiTexture;
		um.RmbUpgrade = ShopButton("RmbUpgrade", "RmbUpgradeText", have, 0.72f, 0.14f, out um.RmbUpgradeText);
		ShopText(um.RmbUpgradeText, null);

		// A locked weapon: what unlocks it, and the gem and RMB unlock buttons (their heights are set by the code).
		Transform no = (um.noWeaponGroup = Group("noWeaponGroup")).transform;
		um.lockText = Text("lockText", no, 0.32f, 0.7f);
		um.lockText2 = Text("lockText2", no, 0.32f, 0.55f);
		um.unlockWeaponBut = ShopButton("unlockWeaponBut", "unlockWeaponButText", no, 0.89f, 0.35f, out um.unlockWeaponButText);
		um.unlockByRMB = ShopButton("unlockByRMB", "unlockByRMBText", no, 0.89f, 0.18f, out um.unlockByRMBText);
		ShopText(um.unlockByRMBText, new[] { "$0.99", "6元" });

		um.tips = Gui("tips", null, 0.5f, 0.05f, 0.5f, 0.08f).gameObject;
		um.tipsText = Text("tipsText", um.tips.transform, 0.3f, 0.07f);
		um.tips.SetActive(false);
		um.poorBGroup = Group("poorBGroup", null, false);
	}

	static GUITexture ShopButton(string name, string textName, Transform parent, float x, float y, out GUIText text)
	{
		GUITexture but = Button(name, parent, x, y, 0.14f, 0.09f).guiTexture;
		text = Text(textName, but.transform, x - 0.05f, y + 0.02f);
		return but;
	}

	static void ShopText(GUIText text, string[] texts)
	{
		TextControler spt = Add<TextControler>(text.gameObject);
		spt.myTF = text.transform;
		spt.myText = text;
		spt.color = Color.white;
		spt.fontsText = texts;
		spt.justChangeTheStupidText = texts != null;
	}
}
