/*
 * Holds one level's tuning values in the inspector: level names and texture type, the enemy pool,
 * spawn delay, multipliers and count cap, the targets for each mode, occupy range, big-wave
 * settings, awards and bonus chance. It has no logic of its own.
 */
using UnityEngine;
[System.Serializable]
public class LevelDiffData : MonoBehaviour 
{
	//All
	public string[] levelName;
	public int levelTextureType;
	
	//Enemy
	public int[] randomEnemyArray;
	public float enemyCreatDelay;
	public float enemyHPMulit;
	public float enemySpeedMulit;
	public float enemyAttackMulit;
	public float enemyMoneyMulit;
	public int maxEnemyCount;
	
	//Mode Setting
	public int killModeTotal = 100;
	public float runModeTotal = 200;
	public float survModeTotal = 100;
	
	//Extra Stuff
	public int occupyAddMin;
	public int occupyAddMax;
	
	public bool haveBigWave;
	public int[] bigWaveType = new int[]{0, 1, 2, 3, 4};		// 0 Boss,  1 several good enemys,  2 Fire wave,  3 Electric Wave, 4 Bomb,
	public float bigWaveTime = 10;
	public int bigWaveCount = 10;
	
	public string[] awardName;
	public int awardGem;
	public int awardWeapon;
	
	public float bonusRate = 0.05f;
	public float bounsMoney = 200;
}
