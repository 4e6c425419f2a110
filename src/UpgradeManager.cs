/*
 * Runs a weapon upgrade shop screen. Start caches button rectangles, finds the highest cleared
 * stage, and loads saved currency, upgrade levels, ammo and ownership from PlayerPrefs. Each frame
 * Update turns mouse or first-touch input into a touch phase and passes it to dealcontrol, which
 * either drags the vertical gun carousel or, on a touch that begins, spends money or gems on the
 * selected gun. The carousel position iconpos is rounded into gunIconSelect, and a change of
 * selection makes RefleshGunInfo redraw the panels and prices for that gun. State lives in memory
 * until SavePerf writes it back, which happens on quit, when a tip is shown and before a purchase
 * window opens.
 */
using System;
using UnityEngine;
[Serializable]
public class UpgradeManager : MonoBehaviour
{
	public int curWeapon;
	
	public int money;
	public int gem;
	public int maxBeatLevel;
	/// <summary>
	/// Number of stages Start scans for cleared progress.
	/// </summary>
	public int maxLevel = 10;
	
	/// <summary>
	/// Carousel position in icon units, shared statically; rounding it gives the selected gun, and
	/// dealcontrol wraps it by the icon count once it passes half an icon beyond either end.
	/// </summary>
	[NonSerialized]
	public static float iconpos;
	[NonSerialized]
	public static float iconCount;
	
	public float screenHeight;
	public Vector2 gunIconLastPos;
	
	public bool lastFrameInGunIconRect;
	public float gunIconScrollSpeed = 5;
	public float gunIconScrollLength = 9;
	public int gunIconSelect;
	public int lastGunIconSelect;
	
	/// <summary>
	/// Per-gun arrays, all sized to gunData.Length by LoadPerf; a gunAmmo of -1 marks endless ammo,
	/// and any nonzero gunHave marks the gun as owned.
	/// </summary>
	public int[] gunUpgrade1Level;
	public int[] gunUpgrade2Level;
	public int[] gunAmmo;
	public int[] gunHave;
	
	public StandardWeaponData[] gunData;
	
	public LevelDiffData[] levelData;
	
	public GameObject haveWeaponGroup;
	public GameObject noWeaponGroup;
	public GameObject poorBGroup;
	
	public GUIText lockText;
	public GUIText lockText2;
	
	public GUIText moneyText;
	public GUIText gemText;
	
	public GUITexture[] gunIcon;
	public GUITexture gunIconZone;
	public GUIText gunName;
	public GUIText gunNameShadow;
	public GUIText gunInfo;
	
	public GUIText propName1;
	public GUIText propName2;
	public GUIText levelText1;
	public GUIText levelText2;
	public GUIText infoText1;
	public GUIText infoText2;
	public GUIText ammoText;
	
	public GUITexture upgradeWithMoneyBut1;
	public GUIText upgradeWithMoneyButText1;
	public GUITexture upgradeWithMoneyBut2;
	public GUIText upgradeWithMoneyButText2;
	
	public GUITexture upgradeWithGemBut1;
	public GUIText upgradeWithGemButText1;
	public GUITexture upgradeWithGemBut2;
	public GUIText upgradeWithGemButText2;
	
	public GUITexture RmbUpgrade;
	public GUITexture RmbUpgradeAmmo;
	public GUIText RmbUpgradeText;
	
	public GUITexture buyAmmoBut;
	public GUIText buyAmmoButText;
	public GUIText buyAmmoButText2;
	
	public GUITexture quitBut;
	
	public GUITexture unlockWeaponBut;
	public GUIText unlockWeaponButText;
	public GUITexture unlockByRMB;
	public GUIText unlockByRMBText;
	
	public GameObject tips;
	public GUIText tipsText;
	
	public GameObject GemUpgradeBut;
	public GameObject MoneyUpgradeBut;
	
	public string[] ammoString = new string[] {"AMMO", "弹药"};
	public string[] levelString = new string[] {"lv", "等级"};
	public string[] unlockInfoWithLevel;
	public string[] unlockInfoWithoutLevel;
	public string[] upgradeMaxed = new string[] {"Upgrade Maxed", "已达最高级"};
	public string[] iapTitle = new string[] {"Sorry", "抱歉"};
	public string[] iapText = new string[] {"You're short on fund. Do you want to buy some more?", "您的资金不足，您希望获得额外资金吗？"};
	public string[] iapButNo = new string[] {"No", "No"};
	public string[] iapButYes = new string[] {"Get More", "Yes!"};
	
	/// <summary>
	/// Screen rectangles cached once in Start; buttons moved later are not reflected here.
	/// </summary>
	public Rect gunIconRect, upgradeWithMoneyRect1, upgradeWithMoneyRect2, upgradeWithGemRect1, upgradeWithGemRect2, buyAmmoRect, quitRect, unlockWeaponRect;
	
	[NonSerialized]
	public static int controlphase;
	
	/// <summary>
	/// True on any platform other than iPhone or Android, where mouse input stands in for touches.
	/// </summary>
	public bool notonmob;
	public Vector2 touchpoint;
	public Vector2 lasttouchpoint;
	public TouchPhase touchphase;
	public int lasttouchcount;
	public bool didntmove;
	public bool lasttouchongui;
	/// <summary>
	/// dealcontrol's phase code: 1 began, 2 moved or stationary, 3 ended, 0 anything else.
	/// </summary>
	public int touchphasetoint;
	
	public string[] adWallStar;
	public float foo;
	/// <summary>
	/// Shared loop counters used by Start, LoadPerf, RefleshMoney and RefleshGunInfo; calling one
	/// of those from inside another's loop would overwrite the count.
	/// </summary>
	public int i;
	public int j;
	public Rect temprect;
	public string tempStr;

	// Use this for initialization
	public virtual void Start()
	{
		UpgradeManager.controlphase = 0;
		// Assigned here, so this value replaces any serialized one.
		unlockInfoWithLevel = new string[] {"\nUnlock it by completing\nstage\n\n\n\n\n by using gems\n\n\n by using RMB", "\n完全占领以下关卡解锁\n\n\n\n\n\n 宝石解锁\n\n\n\n"};
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			notonmob = false;
		else
			notonmob = true;
		// Keeps the highest stage index whose saved occupation is at least 100; if none qualifies,
		// maxBeatLevel keeps its prior value. RefleshGunInfo compares it with each gun's
		// unlockNeed.x.
		for(i = 0; i < maxLevel; i++) {
			if (PlayerPrefs.GetInt("occupyLevel" + i) >= 100) {
				maxBeatLevel = i;
			}
		}
		// These rects are read once; the unlock buttons that RefleshGunInfo repositions are tested
		// in dealcontrol through isingui instead, which reads their current rect.
		gunIconRect = gunIconZone.GetScreenRect();
		upgradeWithMoneyRect1 = upgradeWithMoneyBut1.GetScreenRect();
		upgradeWithMoneyRect2 = upgradeWithMoneyBut2.GetScreenRect();
		upgradeWithGemRect1 = upgradeWithGemBut1.GetScreenRect();
		upgradeWithGemRect2 = upgradeWithGemBut2.GetScreenRect();
		buyAmmoRect = buyAmmoBut.GetScreenRect();
		unlockWeaponRect = unlockWeaponBut.GetScreenRect();
		quitRect = quitBut.GetScreenRect();
		// With 10 guns the carousel spans positions 0 to 9, and an iconCount of 10 is the amount
		// added or removed when it wraps.
		gunIconScrollLength = gunData.Length - 1;
		UpgradeManager.iconCount = gunData.Length;
		// LoadPerf indexes gunIcon by gun, so gunIcon needs at least as many entries as gunData.
		LoadPerf();
	}

	// Update is called once per frame
	public virtual void Update()
	{
		// The left mouse button is mapped to touch phases: held and unmoved is Stationary, held
		// and moved is Moved, and the press and release frames override these as Began and Ended.
		// With no button activity the phase stays Canceled and dealcontrol is skipped.
		if (notonmob) {
			touchpoint = Input.mousePosition;
			touchphase = TouchPhase.Canceled;
			if (Input.GetMouseButton(0)) {
				if (touchpoint == lasttouchpoint) {
					touchphase = TouchPhase.Stationary;
				} else {
					touchphase = TouchPhase.Moved;
				}
			}
			if (Input.GetMouseButtonDown(0)) {
				touchphase = TouchPhase.Began;
			}
			if (Input.GetMouseButtonUp(0)) {
				touchphase = TouchPhase.Ended;
			}
			if (touchphase != TouchPhase.Canceled) {
				dealcontrol();
			}
			// Stored every frame, even with no button held, so the first held frame compares
			// against the latest cursor position.
			lasttouchpoint = touchpoint;
		} else {
			// Only the first touch is used; further fingers are ignored.
			if (Input.touchCount > 0) {
				touchpoint = Input.touches[0].position;
				touchphase = Input.touches[0].phase;
				dealcontrol();
			}
		}
		// Rounding to nearest means iconpos 2.4 selects gun 2 and 2.6 selects gun 3; a changed
		// selection triggers one redraw.
		gunIconSelect = (int) Mathf.Round(iconpos);
		if (gunIconSelect != lastGunIconSelect) {
			RefleshGunInfo(gunIconSelect);
			lastGunIconSelect = gunIconSelect;
		}
		// When not dragging, iconpos eases toward the selected whole index; at 60 frames a second
		// each frame closes about 12 percent of the remaining gap.
		if (!lastFrameInGunIconRect) {
			iconpos = Mathf.Lerp(iconpos, gunIconSelect, Time.deltaTime * 7);
		}
		// Guns 0 and 1 never show the endless-ammo purchase button, and gun 0 has its ammo line
		// cleared every frame.
		if (gunIconSelect == 0) {
			RmbUpgradeAmmo.gameObject.active = false;
			ammoText.text = string.Empty;
		} else {
			if (gunIconSelect == 1) {
				RmbUpgradeAmmo.gameObject.active = false;
			}
		}
	}

	/// <summary>
	/// Moves whole units of the fractional ExtraGem counter into gem; for example, 2.75 adds 2 gems
	/// and leaves 0.75 saved for later.
	/// </summary>
	public virtual void LoadPerf()
	{
		money = PlayerPrefs.GetInt("money");
		gem = PlayerPrefs.GetInt("gem");
		foo = PlayerPrefs.GetFloat("ExtraGem");
		if (foo >= 1) {
			i = (int) foo;
			PlayerPrefs.SetFloat("ExtraGem", foo - i);
			gem += i;
			PlayerPrefs.SetInt("gem", gem);
		}
		// Arrays are rebuilt at gunData.Length, so gunData needs at least two entries for the
		// fixed reads of indexes 0 and 1. Index 0 loads only upgrade levels, leaving its ammo and
		// ownership at 0, and icons are set only from index 2 upward.
		gunUpgrade1Level = new int[gunData.Length];
		gunUpgrade2Level = new int[gunData.Length];
		gunAmmo = new int[gunData.Length];
		gunHave = new int[gunData.Length];
		gunUpgrade1Level[0] = PlayerPrefs.GetInt("gunUpgrade1Level" + 0);
		gunUpgrade2Level[0] = PlayerPrefs.GetInt("gunUpgrade2Level" + 0);
		gunUpgrade1Level[1] = PlayerPrefs.GetInt("gunUpgrade1Level" + 1);
		gunUpgrade2Level[1] = PlayerPrefs.GetInt("gunUpgrade2Level" + 1);
		gunAmmo[1] = PlayerPrefs.GetInt("gunAmmo" + 1);
		gunHave[1] = PlayerPrefs.GetInt("gunHave" + 1);
		i = 2;
		while (i < gunData.Length) {
			gunUpgrade1Level[i] = PlayerPrefs.GetInt("gunUpgrade1Level" + i);
			gunUpgrade2Level[i] = PlayerPrefs.GetInt("gunUpgrade2Level" + i);
			gunAmmo[i] = PlayerPrefs.GetInt("gunAmmo" + i);
			gunHave[i] = PlayerPrefs.GetInt("gunHave" + i);
			// Owned guns show their normal icon; others show a lock icon chosen by language.
			if (gunHave[i] != 0) {
				gunIcon[i].texture = gunData[i].icon;
			} else {
				gunIcon[i].texture = gunData[i].lockIcon[GlobalData.langType];
			}
			i++;
		}
		RefleshMoney();
	}

	/// <summary>
	/// Pads money to nine digits and gem to four with leading zeros, one zero for each power of ten
	/// above the value. Money 1234 has 10^8 down to 10^4 above it, giving "000001234", and gem 7
	/// gives "0007". Longer values get no padding.
	/// </summary>
	public virtual void RefleshMoney()
	{
		moneyText.text = string.Empty;
		for(i = 8; i > 0; i--) {
			if (Mathf.Pow(10, i) > money) {
				moneyText.text += "0";
			}
		}
		moneyText.text += money;
		gemText.text = string.Empty;
		for(i = 3; i > 0; i--) {
			if (Mathf.Pow(10, i) > gem) {
				gemText.text += "0";
			}
		}
		gemText.text += gem;
	}

	/// <summary>
	/// Writes every gun's entries, including index 0's ammo and ownership, then saves PlayerPrefs
	/// to disk.
	/// </summary>
	public virtual void SavePerf()
	{
		PlayerPrefs.SetInt("money", money);
		PlayerPrefs.SetInt("gem", gem);
		i = 0;
		while (i < gunData.Length) {
			PlayerPrefs.SetInt("gunUpgrade1Level" + i, gunUpgrade1Level[i]);
			PlayerPrefs.SetInt("gunUpgrade2Level" + i, gunUpgrade2Level[i]);
			PlayerPrefs.SetInt("gunAmmo" + i, gunAmmo[i]);
			PlayerPrefs.SetInt("gunHave" + i, gunHave[i]);
			i++;
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Only a touch that begins can press a button; moves and ends matter only inside the gun
	/// carousel.
	/// </summary>
	public virtual void dealcontrol()
	{
		touchphasetoint = 0;
		if (touchphase == TouchPhase.Began) {
			touchphasetoint = 1;
		} else {
			if (touchphase == TouchPhase.Moved || touchphase == TouchPhase.Stationary) {
				touchphasetoint = 2;
			} else {
				if (touchphase == TouchPhase.Ended) {
					touchphasetoint = 3;
				}
			}
		}
		// The tip popup is dismissed on a new touch only when no ad-wall button exists.
		if (touchphasetoint == 1) {
			if (GlobalData.adwallBut != null) {
				if (GlobalData.adwallBut.enabled) {
					if (isingui(GlobalData.adwallBut)) {
						print("Free");
					}
				}
			} else {
				if (tips.active) {
					tips.SetActiveRecursively(false);
				}
			}
		}
		// While poorBGroup is showing, a starting touch just closes it and all other input is
		// ignored.
		if (poorBGroup.active) {
			if (touchphasetoint == 1) {
				poorBGroup.SetActiveRecursively(false);
			}
		} else {
			// Dragging moves iconpos by the vertical travel as a share of screen height times
			// gunIconScrollSpeed, so with speed 5 a full-screen drag moves five icons. The first
			// frame in the zone only records the position.
			if (isinguirect(gunIconRect)) {
				if (lastFrameInGunIconRect) {
					iconpos += (touchpoint.y - gunIconLastPos.y) / Screen.height * gunIconScrollSpeed; 
					// With 10 guns, iconpos 9.6 gives 9.1 >= 9 and becomes -0.4, which rounds to
					// gun 0; -0.6 becomes 9.4.
					if (iconpos - 0.5f >= gunIconScrollLength) {
						iconpos -= UpgradeManager.iconCount; 
					} else if (iconpos + 0.5f < 0) {
						iconpos += UpgradeManager.iconCount; 
					}
				}
				gunIconLastPos = touchpoint;
				// A released touch ends the drag, so Update resumes snapping.
				if (touchphasetoint != 3) {
					lastFrameInGunIconRect = true;
				} else {
					lastFrameInGunIconRect = false;
				}
			} else {
				lastFrameInGunIconRect = false;
				// Buttons are checked in a fixed order and the first hit acts. Price arrays are
				// indexed by the level being bought, which is the current level plus one, with x
				// as the money cost and y as the gem cost.
				if (touchphasetoint == 1) {
					if (isinguirect(upgradeWithMoneyRect1) && upgradeWithMoneyBut1.gameObject.active) {
						// At level 2 this charges firstUpgradePrice[3].x; the float result of the
						// subtraction is truncated to int.
						if (money >= gunData[gunIconSelect].firstUpgradePrice[gunUpgrade1Level[gunIconSelect] + 1].x) {
							money = (int) (money - gunData[gunIconSelect].firstUpgradePrice[gunUpgrade1Level[gunIconSelect] + 1].x);
							gunUpgrade1Level[gunIconSelect] = gunUpgrade1Level[gunIconSelect] + 1;
							RefleshGunInfo(gunIconSelect);
							RefleshMoney();
							GlobalData.Play2DSound(GlobalData.SoundEffect.UPGRADE);
						} else {
							ShowTips("金钱不足");
							GlobalData.Play2DSound(GlobalData.SoundEffect.UNAVAILABLE);
						}
					} else if (isinguirect(upgradeWithMoneyRect2) && upgradeWithMoneyBut2.gameObject.active) {
						if (money >= gunData[gunIconSelect].secondUpgradePrice[gunUpgrade2Level[gunIconSelect] + 1].x) {
							money = (int) (money - gunData[gunIconSelect].secondUpgradePrice[gunUpgrade2Level[gunIconSelect] + 1].x); 
							gunUpgrade2Level[gunIconSelect] = gunUpgrade2Level[gunIconSelect] + 1;
							RefleshGunInfo(gunIconSelect);
							RefleshMoney();
							GlobalData.Play2DSound(GlobalData.SoundEffect.UPGRADE);
						} else {
							ShowTips("金钱不足");
							GlobalData.Play2DSound(GlobalData.SoundEffect.UNAVAILABLE);
						}
					} else if (isinguirect(upgradeWithGemRect1) && upgradeWithGemBut1.gameObject.active) {
						if (gem >= gunData[gunIconSelect].firstUpgradePrice[gunUpgrade1Level[gunIconSelect] + 1].y) {
							gem = (int) (gem - gunData[gunIconSelect].firstUpgradePrice[gunUpgrade1Level[gunIconSelect] + 1].y);
							gunUpgrade1Level[gunIconSelect] = gunUpgrade1Level[gunIconSelect] + 1;
							RefleshGunInfo(gunIconSelect);
							RefleshMoney();
							GlobalData.Play2DSound(GlobalData.SoundEffect.UPGRADE);
						} else {
							ShowTips("宝石数量不足");
							GlobalData.Play2DSound(GlobalData.SoundEffect.UNAVAILABLE);
						}
					} else if (isinguirect(upgradeWithGemRect2) && upgradeWithGemBut2.gameObject.active) {
						if (gem >= gunData[gunIconSelect].secondUpgradePrice[gunUpgrade2Level[gunIconSelect] + 1].y) {
							gem = (int) (gem - gunData[gunIconSelect].secondUpgradePrice[gunUpgrade2Level[gunIconSelect] + 1].y);
							gunUpgrade2Level[gunIconSelect] = gunUpgrade2Level[gunIconSelect] + 1;
							RefleshGunInfo(gunIconSelect);
							RefleshMoney();
							GlobalData.Play2DSound(GlobalData.SoundEffect.UPGRADE);
						} else {
							ShowTips("宝石数量不足");
							GlobalData.Play2DSound(GlobalData.SoundEffect.UNAVAILABLE);
						}
					} else if (isinguirect(buyAmmoRect) && buyAmmoBut.gameObject.active) {
						// Ammo is added in ammoAmount steps and clamped to maxAmmo, so buying at
						// 90 of 100 with an amount of 25 leaves 100 while the full price is still
						// charged.
						if (money >= gunData[gunIconSelect].ammoPrice) {
							money -= gunData[gunIconSelect].ammoPrice;
							gunAmmo[gunIconSelect] = gunAmmo[gunIconSelect] + gunData[gunIconSelect].ammoAmount;
							if (gunAmmo[gunIconSelect] > gunData[gunIconSelect].maxAmmo) {
								gunAmmo[gunIconSelect] = gunData[gunIconSelect].maxAmmo;
							}
							RefleshGunInfo(gunIconSelect);
							RefleshMoney();
							GlobalData.Play2DSound(GlobalData.SoundEffect.UPGRADE);
						} else {
							ShowTips("金钱不足");
							GlobalData.Play2DSound(GlobalData.SoundEffect.UNAVAILABLE);
						}
					} else if (isingui(unlockWeaponBut) && unlockWeaponBut.gameObject.active) {
						if (gem >= gunData[gunIconSelect].unlockNeed.y) {
							gem = (int) (gem - gunData[gunIconSelect].unlockNeed.y);
							gunHave[gunIconSelect] = 1;
							RefleshGunInfo(gunIconSelect);
							RefleshMoney();
							GlobalData.Play2DSound(GlobalData.SoundEffect.UPGRADE);
						} else {
							ShowTips("宝石数量不足");
							GlobalData.Play2DSound(GlobalData.SoundEffect.UNAVAILABLE);
						}
					} else {
						// These two checks are independent rather than else-if: the RMB unlock
						// opens the purchase flow, and the quit button saves before loading the
						// levelselect scene.
						if (isingui(unlockByRMB) && unlockByRMB.gameObject.active) {
							popoutIAPWindow("1");
						}
						if (isinguirect(quitRect)) {
							SavePerf();
							Application.LoadLevel("levelselect");
							GlobalData.Play2DSound(GlobalData.SoundEffect.UNAVAILABLE);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Redraws every panel for one gun and may also change state: a gun whose unlockNeed.x is a
	/// stage index at or below maxBeatLevel is marked owned here, while -1 means no stage unlock.
	/// </summary>
	public virtual void RefleshGunInfo(int index)
	{
		RmbUpgradeText.text = string.Empty;
		gunName.text = gunData[index].weaponName[GlobalData.langType];
		gunInfo.text = gunData[index].weaponInfo[GlobalData.langType];
		gunNameShadow.text = gunName.text;
		if (gunData[index].unlockNeed.x != -1) {
			if (maxBeatLevel >= gunData[index].unlockNeed.x) {
				gunHave[index] = 1;
			}
		}
		if (gunHave[index] != 0) {
			haveWeaponGroup.SetActiveRecursively(true);
			noWeaponGroup.SetActiveRecursively(false);
			propName1.text = gunData[index].firstUpgradeName[GlobalData.langType] + "" + levelString[GlobalData.langType] + "" + gunUpgrade1Level[index];
			propName2.text = gunData[index].secondUpgradeName[GlobalData.langType] + "" + levelString[GlobalData.langType] + "" + gunUpgrade2Level[index];
			// An upgrade track whose price array has length N has levels 0 to N-1. Element 0 is
			// never charged, and at level N-1 the track shows as maxed; with length 10, level 9 is
			// the top.
			if (gunUpgrade1Level[index] < gunData[index].firstUpgradePrice.Length - 1) {
				infoText1.text = "" + gunData[index].firstUpgradeInfo[gunUpgrade1Level[index]] + " > " + gunData[index].firstUpgradeInfo[gunUpgrade1Level[index] + 1];
				// A money price of zero or less hides the money button, leaving only the gem option
				// for that level.
				if (gunData[index].firstUpgradePrice[gunUpgrade1Level[index] + 1].x > 0) {
					upgradeWithMoneyBut1.gameObject.SetActiveRecursively(true);
					upgradeWithMoneyButText1.text = "" + gunData[index].firstUpgradePrice[gunUpgrade1Level[index] + 1].x + "";
				} else {
					Debug.Log(gunUpgrade1Level[index]);
					upgradeWithMoneyBut1.gameObject.SetActiveRecursively(false);
				}
				upgradeWithGemBut1.gameObject.SetActiveRecursively(true);
				upgradeWithGemButText1.text = "" + gunData[index].firstUpgradePrice[gunUpgrade1Level[index] + 1].y + "";
			} else {
				infoText1.text = upgradeMaxed[GlobalData.langType];
				upgradeWithMoneyBut1.gameObject.SetActiveRecursively(false);
				upgradeWithGemBut1.gameObject.SetActiveRecursively(false);
			}
			if (gunUpgrade2Level[index] < gunData[index].secondUpgradePrice.Length - 1) {
				infoText2.text = "" + gunData[index].secondUpgradeInfo[gunUpgrade2Level[index]] + " > " + gunData[index].secondUpgradeInfo[gunUpgrade2Level[index] + 1];
				if (gunData[index].secondUpgradePrice[gunUpgrade2Level[index] + 1].x > 0) {
					upgradeWithMoneyBut2.gameObject.SetActiveRecursively(true);
					upgradeWithMoneyButText2.text = "" + gunData[index].secondUpgradePrice[gunUpgrade2Level[index] + 1].x + "";
				} else {
					Debug.Log(gunUpgrade1Level[index]);
					upgradeWithMoneyBut2.gameObject.SetActiveRecursively(false);
				}
				upgradeWithGemBut2.gameObject.SetActiveRecursively(true);
				upgradeWithGemButText2.text = "" + gunData[index].secondUpgradePrice[gunUpgrade2Level[index] + 1].y + "";
			} else {
				infoText2.text = upgradeMaxed[GlobalData.langType];
				upgradeWithMoneyBut2.gameObject.SetActiveRecursively(false);
				upgradeWithGemBut2.gameObject.SetActiveRecursively(false);
			}
			if ((gunUpgrade1Level[index] >= gunData[index].firstUpgradePrice.Length - 1) && (gunUpgrade2Level[index] >= gunData[index].secondUpgradePrice.Length - 1)) {
				RmbUpgrade.gameObject.SetActiveRecursively(false);
			}
			// Guns with maxAmmo above zero and ammo of zero or more show count/max, with a buy
			// button while below max. Negative ammo marks endless ammo and shows max/max with both
			// ammo purchases hidden. Remaining cases clear the line.
			if (gunData[index].maxAmmo > 0 && gunAmmo[index] >= 0) {
				ammoText.text = ammoString[GlobalData.langType] + ":  " + gunAmmo[index] + "/" + gunData[index].maxAmmo;
				if (gunAmmo[index] < gunData[index].maxAmmo && gunAmmo[index] >= 0) {	
					buyAmmoBut.gameObject.SetActiveRecursively(true);
					buyAmmoButText.text = "" + gunData[index].ammoPrice + "";
					buyAmmoButText2.text = "+" + gunData[index].ammoAmount;
				} else {
					buyAmmoBut.gameObject.SetActiveRecursively(false);
				}
			} else {
				if (gunAmmo[index] < 0) {
					ammoText.text = ammoString[GlobalData.langType] + ":  " + gunData[index].maxAmmo + "/" + gunData[index].maxAmmo;
					buyAmmoBut.gameObject.SetActiveRecursively(false);
					RmbUpgradeAmmo.gameObject.SetActiveRecursively(false);
				} else {
					Debug.Log(gunData[index].maxAmmo + "   " + gunAmmo[index]);
					ammoText.text = string.Empty;
					buyAmmoBut.gameObject.SetActiveRecursively(false);
				}
			}
		} else {
			haveWeaponGroup.SetActiveRecursively(false);
			noWeaponGroup.SetActiveRecursively(true);
			// For a stage-locked gun, lockText2 names the stage from levelData at unlockNeed.x;
			// both branches move the unlock buttons to the same viewport heights, 0.35 and 0.18.
			if (gunData[index].unlockNeed.x != -1) {
				lockText.text = unlockInfoWithLevel[GlobalData.langType];
				lockText2.gameObject.active = true;
				lockText2.text = levelData[(int) gunData[index].unlockNeed.x].levelName[GlobalData.langType];
				Vector3 weaponButPos = unlockWeaponBut.transform.position;
				weaponButPos.y = 0.35f;
				unlockWeaponBut.transform.position = weaponButPos;
				Vector3 rmbButPos = unlockByRMB.transform.position;
				rmbButPos.y = 0.18f;
				unlockByRMB.transform.position = rmbButPos;
			} else {
				lockText.text = unlockInfoWithoutLevel[GlobalData.langType];
				lockText2.gameObject.active = false;
				Vector3 weaponButPos = unlockWeaponBut.transform.position;
				weaponButPos.y = 0.35f;
				unlockWeaponBut.transform.position = weaponButPos;
				Vector3 rmbButPos = unlockByRMB.transform.position;
				rmbButPos.y = 0.18f;
				unlockByRMB.transform.position = rmbButPos;
			}
			unlockWeaponButText.text = "" + gunData[index].unlockNeed.y + "";
		}
		if (gunHave[index] != 0) {
			gunIcon[index].texture = gunData[index].icon;
		} else {
			gunIcon[index].texture = gunData[index].lockIcon[GlobalData.langType];
		}
		// Counts owned guns across all entries and reports progress toward 5, 8 and 10 guns as
		// integer percentages. For example, 3 owned reports 60, 37 and 30; the values are not
		// capped at 100 here.
		j = 0;
		for(i = 0; i < gunHave.Length; i++) {
			if (gunHave[i] != 0) {
				j++;
			}
		}
		if (j != 0) {
			GameCenterManager.ReportAchivement("AngryAllies_weapon_0", 100 * j / 5);
			GameCenterManager.ReportAchivement("AngryAllies_weapon_1", 100 * j / 8);
			GameCenterManager.ReportAchivement("AngryAllies_weapon_2", 100 * j / 10);
		}
	}

	/// <summary>
	/// Sets both upgrade tracks of the selected gun to level 9 and redraws it; the string argument
	/// is not read.
	/// </summary>
	public virtual void UpgradeCallback(string str)
	{
		gunUpgrade1Level[gunIconSelect] = 9;
		gunUpgrade2Level[gunIconSelect] = 9;
		RefleshGunInfo(gunIconSelect);
		(RmbUpgradeText.gameObject.GetComponent(typeof(TextControler)) as TextControler).enabled = false;
	}

	/// <summary>
	/// Sets the selected gun's ammo to -1, which RefleshGunInfo shows as endless ammo.
	/// </summary>
	public virtual void EndLessAmmo(string str)
	{
		gunAmmo[gunIconSelect] = -1;
		RefleshGunInfo(gunIconSelect);
		RmbUpgradeAmmo.gameObject.active = false;
	}

	/// <summary>
	/// Marks the selected gun owned and also raises both its upgrade levels by one.
	/// </summary>
	public virtual void UnLockCallback(string str)
	{
		gunUpgrade1Level[gunIconSelect] = gunUpgrade1Level[gunIconSelect] + 1;
		gunUpgrade2Level[gunIconSelect] = gunUpgrade2Level[gunIconSelect] + 1;
		gunHave[gunIconSelect] = 1;
		RefleshGunInfo(gunIconSelect);
		(unlockByRMBText.gameObject.GetComponent(typeof(TextControler)) as TextControler).enabled = false;
	}

	/// <summary>
	/// Opens the tip popup with a failure message; a later starting touch in dealcontrol can close
	/// it.
	/// </summary>
	public virtual void FailCallback()
	{
		tips.SetActiveRecursively(true);
		tipsText.text = "支付失败";
	}

	public virtual void CancelCallback()
	{
		tips.SetActiveRecursively(true);
		tipsText.text = "取消操作";
	}

	/// <summary>
	/// Saves progress before handing this object to Billing.Buy with the product name "UnLock"; the
	/// money argument is not read.
	/// </summary>
	public virtual void popoutIAPWindow(string money)
	{
		SavePerf();
		Billing.Buy(gameObject, "UnLock");
	}

	/// <summary>
	/// Saves before showing the tip, so spending done so far is written even if the scene is left
	/// without the quit button.
	/// </summary>
	public virtual void ShowTips(string str)
	{
		SavePerf();
		tips.SetActiveRecursively(true);
		tipsText.text = str;
	}

	/// <summary>
	/// Reads the element's screen rect at call time, unlike isinguirect, which tests a rect cached
	/// earlier.
	/// </summary>
	public virtual bool isingui(GUIElement guitransform)
	{
		temprect = guitransform.GetScreenRect();
		return temprect.Contains(touchpoint);
	}

	public virtual bool isinguirect(Rect guirect)
	{
		return guirect.Contains(touchpoint);
	}

	/// <summary>
	/// Returns the offset from the touch to the rect centre, or zero when the touch is outside; a
	/// touch exactly at the centre also returns zero.
	/// </summary>
	public virtual Vector3 isinguiwithpos(GUIElement guitransform)
	{
		temprect = guitransform.GetScreenRect();
		if (!temprect.Contains(touchpoint)) {
			return Vector3.zero;
		} else {
			return new Vector3(temprect.x + temprect.width / 2 - touchpoint.x, temprect.y + temprect.height / 2 - touchpoint.y, 0);
		}
	}

	public virtual Vector3 isinguirectwithpos(Rect guirect)
	{
		if (!guirect.Contains(touchpoint)) {
			return Vector3.zero;
		} else {
			return new Vector3(guirect.x + guirect.width / 2 - touchpoint.x, guirect.y + guirect.height / 2 - touchpoint.y, 0);
		}
	}

	/// <summary>
	/// Gives the same offset as isinguirectwithpos but without checking that the touch is inside.
	/// </summary>
	public virtual Vector3 inguipos(Rect guirect)
	{
		return new Vector3(guirect.x + guirect.width / 2 - touchpoint.x, guirect.y + guirect.height / 2 - touchpoint.y, 0);
	}

}
