// The upgrade shop and the store through the example host, then the
// rules their purchases rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts its scene from a save it builds itself and checks only the printed lines and
/// PlayerPrefs; the shops print a changed text each time it is set, so several values can show up
/// for one command.
/// </summary>
public class ShopTests
{
	// Screen points of the builders' buttons (viewport centre times 960 x 640); a strip icon is 128 px of drag.
	const string Settle = "wait 30", Money1 = "tap 528 422", Gem1 = "tap 691 422", Money2 = "tap 528 307", Gem2 = "tap 691 307",
		Ammo = "tap 528 192", UnlockGem = "tap 854 224", UnlockRmb = "tap 854 115", Quit = "tap 893 589";
	/// <summary>
	/// Away taps a corner with no button under it; the store tests use it to close the wait group
	/// that a purchase opens.
	/// </summary>
	const string Cash0 = "tap 403 461", Package0 = "tap 403 205", Package1 = "tap 595 205", Restore = "tap 480 51", Away = "tap 10 10";

	/// <summary>
	/// A vertical drag at x 140, centred on y 320 and 128 px long per icon: Drag(1) runs 256 to
	/// 384, Drag(2) runs 192 to 448, and Drag(-1) runs 384 to 256, moving the strip the other way.
	/// </summary>
	static string Drag(int icons) { return "drag 140 " + (320 - 64 * icons) + " 140 " + (320 + 64 * icons); }

	/// <summary>
	/// The statics are reset before the save is made, and the Run is told not to make a new save so
	/// that these prefs reach the scene.
	/// </summary>
	static Run Start(string scene, params (string, int)[] save)
	{
		// The strips' positions are statics, as in the game; a fresh start has them at 0.
		UpgradeManager.iconpos = IAPManager.iconpos = 0;
		Run.FreshSave(save);
		return new Run(scene, freshSave: false);
	}

	/// <summary>
	/// Takes the last matching line, so money and gem texts give the balance after the whole
	/// command; it is null when none matched.
	/// </summary>
	static string Last(List<string> lines, string prefix) { return lines.LastOrDefault(l => l.StartsWith(prefix)); }

	[Fact]
	public void UpgradeShopSelectsBuysUnlocksAndSaves()
	{
		Run run = Start("upgrade", ("money", 5000), ("gem", 100), ("gunAmmo1", 10));
		List<string> shown = run.Do(Drag(1), Settle);
		Assert.Contains("text gunName: 霰弹枪", shown);
		Assert.Contains("text infoText1: 8 > 10", shown);
		Assert.Contains("text upgradeWithMoneyButText1: 450", shown);
		Assert.Contains("text ammoText: 弹药:  10/60", shown);
		// The gem balance drops from 100 to 96, so this second-track upgrade costs 4 gems.
		shown = run.Do(Money1, Gem2);
		Assert.Contains("text propName1: 伤害等级1", shown);
		Assert.Contains("text propName2: 射击间隔等级1", shown);
		Assert.Equal("text gemText: 0096", Last(shown, "text gemText"));
		shown = run.Do(Ammo);
		Assert.Contains("text ammoText: 弹药:  30/60", shown);
		// 5000 less the 450 upgrade is 4550; 20 rounds of ammo then bring it to 4450.
		Assert.Equal("text moneyText: 000004450", Last(shown, "text moneyText"));
		Assert.Contains("text unlockWeaponButText: 50", run.Do(Drag(4), Settle));
		shown = run.Do(UnlockGem);
		Assert.Contains("active haveWeaponGroup true", shown);
		// Unlocking with gems takes 50: 96 to 46.
		Assert.Equal("text gemText: 0046", Last(shown, "text gemText"));
		run.Do(Drag(2), Settle);
		// The paid unlock is refused while Billing answers unpaid.
		Assert.Contains("text tipsText: 支付失败", run.Do(UnlockRmb));
		Assert.Contains("scene levelselect", run.Do(Quit));
		// The shop writes these prefs on leaving; gunHave5 is the gun four icons along the strip.
		Assert.Equal(new[] { 4450, 46, 1, 1, 30, 1 }, new[] { "money", "gem", "gunUpgrade1Level1", "gunUpgrade2Level1", "gunAmmo1", "gunHave5" }.Select(k => PlayerPrefs.GetInt(k)));
	}

	[Fact]
	public void StorePagesPackagesBillingRestoreAndQuit()
	{
		Run run = Start("store", ("money", 5000), ("gem", 70));
		List<string> shown = run.Do(Cash0);
		Assert.Contains("active waitGroup true", shown);
		Assert.Equal("text buyText: Fail", shown.Last());
		Assert.Contains("active waitGroup false", run.Do(Away));
		Assert.Contains("active iapPageGroup1 true", run.Do(Drag(1), Settle));
		Assert.Contains("active iapPageGroup2 true", run.Do(Drag(1), Settle));
		// At 70 gems the 59-gem package 1 leaves 11, which is too few for package 0, so only one
		// packageHave pref is written.
		shown = run.Do(Package1, Package0);
		Assert.Contains("pref packageHave1 = 1", shown);
		Assert.Contains("active buyPackageBut1 false", shown);
		Assert.DoesNotContain("pref packageHave0 = 1", shown);
		Assert.Equal("text gemText: 0011", Last(shown, "text gemText"));
		Assert.Contains("text buyText: 请等候...", run.Do(Restore));
		Assert.Contains("active waitGroup false", run.Do(Away));
		Assert.Contains("scene upgrade", run.Do(Quit));
		Assert.Equal(11, PlayerPrefs.GetInt("gem"));
	}

	[Fact]
	public void EachUpgradePurchaseChargesItsPriceOrShowsTheTip()
	{
		// Shotgun: damage at level 7 (the next costs 1500 or 11 gems, the one after gems only), ammo 50 of 60; the machine gun
		// owned, ammo 100 of 300; the Gauss owned, out of ammo.
		Run run = Start("upgrade", ("money", 590), ("gem", 12), ("gunUpgrade1Level1", 7), ("gunAmmo1", 50), ("gunHave4", 1), ("gunAmmo4", 100), ("gunHave3", 1));
		UpgradeManager shop = run.Find<UpgradeManager>();
		WeaponPriceChangeLite prices = shop.gunData[1].GetComponent<WeaponPriceChangeLite>();
		// A level cut of 9 makes level 8 the last one sold for money; Start is called again so the
		// prices use the new cut.
		prices.fromThisLevelCantUseMoney = 9;
		prices.Start();
		run.Do(Drag(1), Settle);
		Assert.Contains("text tipsText: 金钱不足", run.Do(Money1));
		Assert.Equal((590, 7), (shop.money, shop.gunUpgrade1Level[1]));
		// 12 gems less 11 is 1, and at level 8 the money button is hidden, so the next Money1
		// changes nothing.
		Assert.Contains("active upgradeWithMoneyBut1 false", run.Do(Gem1));
		Assert.Equal((1, 8), (shop.gem, shop.gunUpgrade1Level[1]));
		run.Do(Money1);
		Assert.Equal((590, 8), (shop.money, shop.gunUpgrade1Level[1]));
		Assert.Contains("text tipsText: 宝石数量不足", run.Do(Gem1));
		Assert.Equal((1, 8), (shop.gem, shop.gunUpgrade1Level[1]));
		run.Do(Money2);
		// The first fire-rate level costs 450: 590 to 140.
		Assert.Equal((140, 1), (shop.money, shop.gunUpgrade2Level[1]));
		Assert.Contains("active buyAmmoBut false", run.Do(Ammo));
		// Ten rounds, 50 to 60, cost 100: 140 to 40.
		Assert.Equal((40, 60), (shop.money, shop.gunAmmo[1]));
		Assert.Contains("text tipsText: 金钱不足", run.Do(Money2));
		Assert.Equal((40, 1), (shop.money, shop.gunUpgrade2Level[1]));
		run.Do(Drag(1), Settle);
		Assert.Contains("text tipsText: 宝石数量不足", run.Do(UnlockGem));
		Assert.Equal((1, 0), (shop.gem, shop.gunHave[2]));
		run.Do(Drag(2), Settle);
		Assert.Contains("text tipsText: 金钱不足", run.Do(Ammo));
		// The machine gun's refill costs more than the 40 left, so its ammo stays at 100.
		Assert.Equal((40, 100), (shop.money, shop.gunAmmo[4]));
		Assert.Contains("text ammoText: 弹药:  0/40", run.Do(Drag(-1), Settle));
		// A gun with no ammo keeps its buy button shown.
		Assert.True(shop.buyAmmoBut.gameObject.active);
	}

	[Fact]
	public void TheWeaponStripWrapsAroundBothEnds()
	{
		Run run = Start("upgrade");
		UpgradeManager shop = run.Find<UpgradeManager>();
		// One icon back from armour at 0 wraps round to index 7.
		Assert.Contains("text gunName: 导弹发射器", run.Do(Drag(-1), Settle));
		Assert.Equal(7, shop.gunIconSelect);
		Assert.Contains("text gunName: 护甲", run.Do(Drag(1), Settle));
		Assert.Equal(0, shop.gunIconSelect);
	}

	[Fact]
	public void LoadingBanksWholeExtraGemsAndPadsTheBalance()
	{
		UpgradeManager.iconpos = 0;
		Run.FreshSave(("money", 1234), ("gem", 5));
		// Only whole gems of this float are added on loading: 5 + 2 = 7, leaving 0.75 saved.
		PlayerPrefs.SetFloat("ExtraGem", 2.75f);
		List<string> shown = new Run("upgrade", freshSave: false).Do("wait");
		// Money is shown as nine digits and gems as four.
		Assert.Contains("text moneyText: 000001234", shown);
		Assert.Equal("text gemText: 0007", Last(shown, "text gemText"));
		Assert.Equal((7, 0.75f), (PlayerPrefs.GetInt("gem"), PlayerPrefs.GetFloat("ExtraGem")));
	}

	[Fact]
	public void ClearingAStageGrantsTheWeaponsItUnlocks()
	{
		// Stage 1 (Harbor) fully occupied, stage 2 (Capital) not: the Sniper (stage 1) is granted, the Gauss (stage 2) is not.
		Run run = Start("upgrade", ("occupyLevel1", 100), ("occupyLevel2", 99));
		UpgradeManager shop = run.Find<UpgradeManager>();
		Assert.Contains("active haveWeaponGroup true", run.Do(Drag(2), Settle));
		Assert.Contains("text lockText2: 首都", run.Do(Drag(1), Settle));
		Assert.Equal((1, 0), (shop.gunHave[2], shop.gunHave[3]));
		run.Do(Quit);
		Assert.Equal(1, PlayerPrefs.GetInt("gunHave2"));
	}

	[Fact]
	public void PackagesGrantWeaponsUpgradesAndAmmoForGems()
	{
		Run run = Start("store", ("gem", 217));
		IAPManager store = run.Find<IAPManager>();
		run.Do("wait");
		// Package costs traced from 217 gems: 59 for package 0, 59 for package 1, 99 for package
		// 2.
		store.GetPackage(0);
		Assert.Equal((158, 1, 1), (store.gem, PlayerPrefs.GetInt("gunHave7"), PlayerPrefs.GetInt("packageHave0")));
		store.GetPackage(1);
		Assert.Equal((99, 9, 9), (store.gem, PlayerPrefs.GetInt("gunUpgrade1Level7"), PlayerPrefs.GetInt("gunUpgrade2Level3")));
		store.GetPackage(2);
		Assert.Equal((0, 999, 1), (store.gem, PlayerPrefs.GetInt("gunAmmo5"), PlayerPrefs.GetInt("packageHave2")));
		Assert.False(store.buyPackageBut[2].gameObject.activeSelf);
		// Buying package 0 again at 0 gems leaves the balance at 0.
		store.GetPackage(0);
		Assert.Equal(0, store.gem);
	}

	[Fact]
	public void BillingAnswersReachTheBuyer()
	{
		Run run = Start("store");
		Assert.Equal("text buyText: Fail", run.Do(Cash0).Last());
		// Billing now answers paid; the finally block sets it back so later tests see the refusal
		// again.
		Billing.AnswerPaid(true);
		try
		{
			// After Away closes the failure, the next cash item is bought and the money pref is
			// written as 440.
			List<string> shown = run.Do(Away, "tap 595 461");
			Assert.StartsWith("text buyText: 购买成功", shown.Last());
			Assert.Contains("pref money = 440", shown);
			// Back in the upgrade shop, a paid unlock grants the Missile launcher one level up on both tracks.
			run.Do(Away, Quit, Drag(-1), Settle, UnlockRmb);
			UpgradeManager shop = run.Find<UpgradeManager>();
			Assert.Equal((1, 1, 1), (shop.gunHave[7], shop.gunUpgrade1Level[7], shop.gunUpgrade2Level[7]));
		}
		finally { Billing.AnswerPaid(false); }
	}
}
