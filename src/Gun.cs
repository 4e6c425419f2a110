/*
 * Base behaviour shared by the player's weapons. FireGun only arms a shot: it checks the cooldown,
 * and in semi-auto mode the shotBlock latch, then sets needFire. LateUpdate uses that flag to take
 * ammo, run the subclass's FireLogic, play the sound and refresh the ammo text. An ammo value of
 * -1 counts as unlimited. LoadGunData reads ownership, ammo and upgrade levels from PlayerPrefs,
 * and UseGunData maps those levels through the standard data tables. The static manager, weapon
 * anchor and player must be assigned before any gun fires or reloads.
 */
using UnityEngine;

[System.Serializable]
public class Gun : MonoBehaviour {
	public static GameManager manager;
	public static Transform playerWeaponAnchor;
	public static Player player;
	
	public StandardWeaponData myStandardData; //该枪对应的基础属性数据表格
	
	public Transform myTF; //枪的根目录
	
	public Transform firePosTF; //枪口
	public Transform shellPosTF; //弹壳生成点
	public Transform shellDirTF; //弹壳方向
	public Transform flarePosTF; //火光位置
	
	public int extendPropType = 0; //被升级的第二属性类型
	
	//射速类属性
	public bool singleShot = false;
	/// <summary>
	/// Set to 2 on every FireGun call and lowered by one in each Update for single-shot guns. While
	/// FireGun is called on consecutive frames it never reaches 0, so holding the trigger fires a
	/// semi-auto gun only once.
	/// </summary>
	public int shotBlock = 0;
	public float shootSpeed = 0f;
	/// <summary>
	/// Cooldown timer in seconds, lowered by deltaTime each frame; a shot may be armed only once it
	/// is at or below 0.
	/// </summary>
	public float nextShoot = 0f;
	public float maxDis = 5f;
	
	//伤害类属性
	public float damage = 5f;
	public float cirtRate = 0f;
	public float mindamage = 0.8f; //实际造成伤害0.8~1.2倍
	public float maxdamage = 1.2f;
	public float power = 1f;
	public float radius = 0.5f;
	public float spread = 0f;
	
	public bool needFire = false;
	
	public float shakePower = 0.1f;
	
	//枪的状态
	public int have = 0; //是否拥有
	/// <summary>
	/// -1 means unlimited: the fire paths then shoot without taking ammo and show -1 in the ammo
	/// text.
	/// </summary>
	public float ammo = 0f; //当前弹药数
	public float maxAmmo = 10f; //最大弹药数
	public int level1 = 0; //第一项属性等级
	public int level2 = 0; //第二项属性等级
	
	/// <summary>
	/// When false, LateUpdate fires without checking or taking ammo.
	/// </summary>
	public bool needammo = true;//回合用

	static public LayerMask playerGunMask; //通用枪的射击mask
	public Ray gunRay = new Ray(); //射线
	public float gunLineLength = 0f; //射线距离
	public RaycastHit hit; //射线打到的东西
	public RaycastHit[] hits; //射线打到的东西s
	public Transform hitTF; //射线打到的东西的Transform
	public Enemy enemeySpt; //打到的敌人的脚本
	public EnemyBullet enemyButSpt = null; //导弹打到的大炮弹的脚本
	
	public AudioSource myAudio; //开枪声音
	
	public Texture noHaveIcon = null; //买枪界面的枪的图片
	public Texture hameIcon = null; //枪图片
	public Texture selectIcon = null; //选择界面的枪的图片
	
	public int i;
	public float foo;
	public Vector3 tempVector3 = Vector3.zero;
	
	public virtual void Start(){
		StartMore();
	}
	public virtual void StartMore(){
	}
	
	public virtual void Update(){
		nextShoot -= Time.deltaTime;
		UpdateMore();
		
		// Runs after FireGun may have reset shotBlock to 2, so one frame without a trigger call
		// leaves 1 and a second frame leaves 0.
		if(singleShot){shotBlock--;}
	}
	public virtual void UpdateMore(){
		
	}
	
	public virtual void LateUpdate(){
		if(needFire){
			needFire = false;
			//物理射击
			if(!needammo){
				FireLogic();
				if(GlobalData.enableSound){myAudio.Play();}
			}else{
				
				if(ammo > 0){
					ammo -= 1;
					FireLogic();
					if(GlobalData.enableSound){myAudio.Play();}
					manager.ChangeBulletText(ammo, maxAmmo);
				}else
				if(ammo == -1){
					FireLogic();
					if(GlobalData.enableSound){myAudio.Play();}
					manager.ChangeBulletText(-1, maxAmmo);
				}
				
			}
		}
	}
	
	public virtual void OnEnable(){
		nextShoot = 0;
		//假如射击前进入OnEnable代码，需要锐减下一次射击，不加就变成连发了
		needFire = false;
		OnEnableMore();
	}
	
	public virtual void OnEnableMore(){
		
	}
	
	public virtual void PointGun(Vector3 dir){
		playerWeaponAnchor.forward = dir;
	}//给枪指定一个方向
	
	
	public virtual void FireGun(){
		if(singleShot){
			//半自动
			if(shotBlock <= 0 && nextShoot <= 0){
				nextShoot = shootSpeed;
				needFire = true;
				// Camera shake only follows when ammo remains or is unlimited, though needFire is
				// set regardless.
				if(ammo > 0){
				manager.MainCameraWeaponShake(shakePower);
				}else
				if(ammo == -1){
				manager.MainCameraWeaponShake(shakePower);
				}
			}
		}else{
			if(nextShoot <= 0){
				nextShoot = shootSpeed;
				needFire = true;
				// In full-auto mode shake needs ammo > 0, so unlimited (-1) guns shoot without it.
				if(ammo > 0){
				manager.MainCameraWeaponShake(shakePower);
				}
			}
			
		}
		
		// Set on every call, whether or not a shot was armed.
		shotBlock = 2;
	}//控制枪的射速，冷却时间结束后进入needfire
	
	
	public virtual void EatBullet(){
		if(ammo != -1){
			// Adds a fifth of capacity, clamped to maxAmmo; with maxAmmo 10 and ammo 9, 9 + 2 = 11
			// becomes 10. Unlimited ammo is left at -1.
			ammo += maxAmmo * 0.2f;
			if(!(ammo <= maxAmmo)){ammo = maxAmmo;}
			RefleshBulletCount();
		}
	}
	
	public virtual void RefleshBulletCount(){
		manager.ChangeBulletText(ammo, maxAmmo);
	}//在武器切换入界面时设置弹药数


//数据
	public virtual void LoadGunData(){
		have = PlayerPrefs.GetInt("gunHave" + myStandardData.index);
		// Stored as an int, so any fraction added by EatBullet was dropped when it was saved.
		ammo = PlayerPrefs.GetInt("gunAmmo" + myStandardData.index);
		maxAmmo = myStandardData.maxAmmo;
		level1 = PlayerPrefs.GetInt("gunUpgrade1Level" + myStandardData.index);
		level2 = PlayerPrefs.GetInt("gunUpgrade2Level" + myStandardData.index);
		
		level1 = (level1 <= 9)?level1:9; //防止数组越界
		level2 = (level2 <= 9)?level2:9;
		
		UseGunData();
	}//读取武器数据
	
	public virtual void UseGunData(){
		//读取之后使用
		damage = myStandardData.newFirstProp[level1]; //第一属性
		// extendPropType picks which stat the second upgrade table drives; any value other than
		// 0–3 leaves all four at their defaults.
		if(extendPropType == 0){
			shootSpeed = myStandardData.newSecondProp[level2]; //射速
		}else
		if(extendPropType == 1){
			cirtRate = myStandardData.newSecondProp[level2]; //暴击
		}else
		if(extendPropType == 2){
			radius = myStandardData.newSecondProp[level2]; //范围
		}else
		if(extendPropType == 3){
			power = myStandardData.newSecondProp[level2]; //冲量
		}
		
		// A nonzero "packageHave2" value turns off ammo use for this gun.
		if(PlayerPrefs.GetInt("packageHave2") != 0){needammo = false;}
		
	}//使用武器数据
	
	
	public virtual void SaveAmmo(){
		// The cast truncates, e.g. 3.6 is saved as 3.
		PlayerPrefs.SetInt("gunAmmo" + myStandardData.index, (int)ammo);
	}//保存弹药数
//数据end






//物理
	
	public virtual void FireLogic(){
		
	}//完成射击的逻辑行为
	
	/// <summary>
	/// Persists ammo whenever the gun object is destroyed, including on scene unload.
	/// </summary>
	public virtual void OnDestroy(){
		SaveAmmo();
	}
}
