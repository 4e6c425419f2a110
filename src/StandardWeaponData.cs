/*
 * Holds only inspector-set data for a weapon, covering its names, two upgrades, ammo, unlocking
 * and icons; it has no methods.
 */
using System;
using UnityEngine;

[Serializable]
public class StandardWeaponData : MonoBehaviour
{
    public int index;
    public string[] weaponName;
    public string[] firstUpgradeName;
    public string[] secondUpgradeName;
    public string[] firstUpgradeInfo;
    public string[] secondUpgradeInfo;
    /// <summary>
    /// Each price is a Vector2, so every entry carries two amounts.
    /// </summary>
    public Vector2[] firstUpgradePrice;
    public Vector2[] secondUpgradePrice;
    public int ammoPrice;
    public int ammoAmount;
    public int maxAmmo;
    public float[] newFirstProp;
    public float[] newSecondProp;
    public Vector2 unlockNeed;
    public string[] weaponInfo;
    public Texture icon;
    public Texture[] lockIcon;
}
