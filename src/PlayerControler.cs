/*
 * Turns the input that guiManager holds each frame into player movement, jumping, weapon
 * switching, aiming, firing and a pause toggle. Update branches on guiManager.controlButSetType.
 * In type 0, buttons move the player and a nonzero shootDir aims and fires at once. In type 1,
 * shootDir both moves and aims, and a separate button fires. Aiming runs FindAEnemy, then
 * DirToFloat to set player.AimAnimRate, then ConfirmPlayerDir. CapMoveSpeed slows the player for a
 * time that Update counts down.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerControler : MonoBehaviour
{
    
    public GuiManager guiManager;
    public CameraControler cameraControler;
    public Vector3 moveSpeed;
    public Vector3 moveSpeedNormal;
    public float moveSpeedCap;
    public float moveSpeedCapTime;
    public bool needUseSpcMoveDir;
    public Vector3 spcMoveDir;
    public float curPlayerMovingSpeed;
    public bool curPlayerFacingLeft;
    public Transform playerTF;
    public Player player;
    public float jumpPower;
    public JumpChecker jumpChecker;
    public LayerMask enemyMask;
    public float findRange;
    /// <summary>
    /// Largest angle in degrees between shootDir and an enemy that FindAEnemy will still lock on
    /// to.
    /// </summary>
    public float maxAss;
    public Collider[] findEnemys;
    public Transform lockedEnemy;
    public float tempEnemyAngle;
    public float choseEnemyAngle;
    public Transform gunAnchorTF;
    public GameObject gunAnchorGO;
    public Rigidbody playerBody;
    public GameObject[] gunGO;
    public Gun[] gunSpt;
    public int curGun;
    public int i;
    /// <summary>
    /// Scratch value shared by the camera clamp, FindAEnemy's radius and DirToFloat's angle, so it
    /// carries no meaning between uses.
    /// </summary>
    public float foo;
    public Vector3 tempVec3;
    
    
    public virtual void Start ()
    {
        Slider.playerControler = this;
        // Saves the unslowed speed so CapMoveSpeed can scale from it and Update can restore it.
        moveSpeedNormal = moveSpeed;
    }

	public virtual void Update ()
    {
        // Counts down a slowdown from CapMoveSpeed. When the timer reaches zero, the cap is
        // cleared and the saved speed comes back.
        if (moveSpeedCapTime > 0)
        {
            moveSpeedCapTime = moveSpeedCapTime - Time.deltaTime;
            if (moveSpeedCapTime <= 0)
            {
                moveSpeedCap = 0;
                moveSpeed = moveSpeedNormal;
            }
        }
        
		// Reset every frame. Only the moving branches set it to 1, so a standing player passes 0
		// on.
		curPlayerMovingSpeed = 0;
        
        ///Control Type: 0 : Left Button - Right Button - Right Joystick
        ///Control Type: 1 : Left Joystick - Right Joystick
        if (guiManager.controlButSetType == 0)
        {
            if (guiManager.leftBut > 0 && guiManager.rightBut > 0)
            {
                player.IsWalking(false);
            }
            else if (guiManager.leftBut > 0)
            {
                player.IsWalking(true);
                curPlayerMovingSpeed = 1;
                curPlayerFacingLeft = true;
                if (needUseSpcMoveDir)
                {
                    // The step follows spcMoveDir at moveSpeed's length, and spcMoveDir's own
                    // length scales it too.
                    playerTF.position -= moveSpeed.magnitude * spcMoveDir * Time.deltaTime;
                }
                else
                {
                    playerTF.position -= moveSpeed * Time.deltaTime;
                }
            }
            else if (guiManager.rightBut > 0)
            {
                player.IsWalking(true);
                curPlayerMovingSpeed = 1;
                curPlayerFacingLeft = false;
                if (needUseSpcMoveDir)
                {
                    playerTF.position += moveSpeed.magnitude * spcMoveDir * Time.deltaTime;
                }
                else
                {
                    playerTF.position += moveSpeed * Time.deltaTime;
                }
            }
            else
            {
                player.IsWalking(false);
            }
            
            // While the camera does not follow on X, x is clamped to myTF.x ± cameraWidth. For
            // example, a camera at 10 with width 8 keeps x between 2 and 18.
            if (cameraControler.notFollowingX)
            {
                foo = cameraControler.myTF.position.x - cameraControler.cameraWidth;
                if (playerTF.position.x < foo)
                {
                    Vector3 clampedPos = playerTF.position;
                    clampedPos.x = foo;
                    playerTF.position = clampedPos;
                }
                foo = cameraControler.myTF.position.x + cameraControler.cameraWidth;
                if (playerTF.position.x > foo)
                {
                    Vector3 clampedPos = playerTF.position;
                    clampedPos.x = foo;
                    playerTF.position = clampedPos;
                }
            }
            
            if (guiManager.jumpBut == 1)
            {
                if (jumpChecker.JumpOnce())
                {
                    // The jump shrinks with the slowdown: a cap of 0.25 gives 0.75 * jumpPower and
                    // a cap of 1 gives none. The whole velocity is replaced, so x and z become 0.
                    playerBody.velocity = new Vector3(0, jumpPower * (1 - moveSpeedCap), 0);
                }
            }
            if (guiManager.changeWeaponBut == 1)
            {
                player.DontUseCurGun();
                // Picks the gun after player.curGunIndex and wraps at gunGO.Length, e.g. with 3
                // guns, index 2 goes to 0.
                curGun = player.curGunIndex + 1;
                if (curGun >= gunGO.Length)
                {
                    curGun = 0;
                }
                player.UseThisGun(curGun);
            }
            if (guiManager.shootDir != Vector3.zero)
            {
                cameraControler.SetFakePointerX(guiManager.shootDir);
                
                if (FindAEnemy())
                {
                    ShootAEnemy();
                }
                else
                {
                    ShootAir();
                }
            }
            else
            {
                // The zero direction still reaches the camera. The player turns and updates
                // walking speed but does not raise the weapon.
                cameraControler.SetFakePointerX(guiManager.shootDir);
                
                ConfirmPlayerDirWithoutHoldGun();
            }
        }
        else if (guiManager.controlButSetType == 1)
        {
            if (guiManager.shootDir != Vector3.zero)
            {
                cameraControler.SetFakePointerX(guiManager.shootDir);
                // The sign of the joystick's x picks the walk direction, so aiming left also walks
                // left.
                if (guiManager.shootDir.x < 0)
                {
                    player.IsWalking(true);
                    curPlayerMovingSpeed = 1;
                    curPlayerFacingLeft = true;
                    if (cameraControler.notFollowingX)
                    {
                        // Only the left camera edge is tested, before the step, so a leftward walk
                        // stops at that bound.
                        if (playerTF.position.x > cameraControler.myTF.position.x - cameraControler.cameraWidth)
                        {
                            if (needUseSpcMoveDir)
                        {
                            playerTF.position -= moveSpeed.magnitude * spcMoveDir * Time.deltaTime;
                        }
                        else
                        {
                            playerTF.position -= moveSpeed * Time.deltaTime;
                        }
                        }
                    }
                    else
                    {
                        if (needUseSpcMoveDir)
                        {
                            playerTF.position -= moveSpeed.magnitude * spcMoveDir * Time.deltaTime;
                        }
                        else
                        {
                            playerTF.position -= moveSpeed * Time.deltaTime;
                        }
                    }
                }
                else if (guiManager.shootDir.x > 0)
                {
                    player.IsWalking(true);
                    curPlayerMovingSpeed = 1;
                    curPlayerFacingLeft = false;
                    if (needUseSpcMoveDir)
                    {
                        playerTF.position += moveSpeed.magnitude * spcMoveDir * Time.deltaTime;
                    }
                    else
                    {
                        playerTF.position += moveSpeed * Time.deltaTime;
                    }
                }

                if (guiManager.shootDir != Vector3.zero)
                {
                    
                    if (FindAEnemy())
                    {
                        AimAEnemy();
                    }
                    else
                    {
                        AimAir();
                    }
                }
                else
                {
                    ConfirmPlayerDir();
                }
            }
            else
            {
                player.IsWalking(false);
            }
            
            // Fires the current gun directly, with no enemy search.
            if (guiManager.retard_fireBut != 0)
            {
                gunSpt[curGun].FireGun();
            }
            if (guiManager.retard_jumpBut == 1)
            {
                if (jumpChecker.JumpOnce())
                {
                    playerBody.velocity = new Vector3(0, jumpPower, 0);
                }
            }
            if (guiManager.retard_changeWeaponBut == 1)
            {
                player.DontUseCurGun();
                curGun = player.curGunIndex + 1;
                if (curGun >= gunGO.Length)
                {
                    curGun = 0;
                }
                player.UseThisGun(curGun);
            }
        }
        
		if (guiManager.pauseBut == 1)
        {
            // A value of 1 toggles pause: any nonzero time scale becomes 0, and 0 becomes 1.
            if (Time.timeScale != 0)
            {
                Time.timeScale = 0;
            }
			else
			{
				Time.timeScale = 1;
			}
		}
    }
    
    /// <summary>
    /// Applies only when amount is at least the current cap, so a weaker slowdown never replaces a
    /// stronger one, while an equal or stronger one restarts the timer. Amount is limited to 1. For
    /// example, 0.4 leaves moveSpeed at 0.6 of moveSpeedNormal until the timer runs out.
    /// </summary>
    public virtual void CapMoveSpeed(float amount, float time)
    {
        if (amount >= moveSpeedCap)
        {
            moveSpeedCapTime = time;
            if (amount > 1)
            {
                amount = 1;
            }
            moveSpeedCap = amount;
            
            moveSpeed = moveSpeedNormal * (1 - amount);
        }
    }
    
    /// <summary>
    /// Searches enemyMask colliders within the smaller of findRange and the gun's maxDis. It locks
    /// the one whose direction from the gun anchor is closest in angle to shootDir, counting only
    /// angles below maxAss, and ties keep the earlier collider. It returns null when none
    /// qualifies, which Update treats as false and aims into the air instead.
    /// </summary>
    public virtual Transform FindAEnemy()
    {
        if (gunSpt[curGun].maxDis > findRange)
        {
            foo = findRange;
        }
        else
        {
            foo = gunSpt[curGun].maxDis;
        }
        findEnemys = Physics.OverlapSphere(gunAnchorTF.position, foo, enemyMask);
        lockedEnemy = null;
        choseEnemyAngle = maxAss;
        if (findEnemys.Length > 0)
        {
            for (i = 0; i < findEnemys.Length; i++)
            {
                tempEnemyAngle = Vector3.Angle(guiManager.shootDir, findEnemys[i].transform.position - gunAnchorTF.position);
                if (tempEnemyAngle < choseEnemyAngle)
                {
                    choseEnemyAngle = tempEnemyAngle;
                    lockedEnemy = findEnemys[i].transform;
                }
            }
        }
		return lockedEnemy;
    }

    /// <summary>
    /// Needs lockedEnemy from the FindAEnemy call just before. DirToFloat runs first because it may
    /// flip facing and the speed sign that ConfirmPlayerDir uses.
    /// </summary>
    public virtual void AimAEnemy()
    {
        player.AimAnimRate = DirToFloat(lockedEnemy.position - gunAnchorTF.position);
        ConfirmPlayerDir();
    }
    
    public virtual void AimAir()
    {
        player.AimAnimRate = DirToFloat(guiManager.shootDir);
        ConfirmPlayerDir();
    }

    public virtual void ShootAEnemy()
    {
        player.AimAnimRate = DirToFloat(lockedEnemy.position - gunAnchorTF.position);
        ConfirmPlayerDir();

        gunSpt[curGun].FireGun();
    }
    
    public virtual void ShootAir()
    {
        player.AimAnimRate = DirToFloat(guiManager.shootDir);
        ConfirmPlayerDir();
        
        gunSpt[curGun].FireGun();
    }


    /// <summary>
    /// Turns only when this frame's facing differs from GlobalData.playerFacingLeft, then passes
    /// the walk speed (possibly -1) and raises the weapon.
    /// </summary>
    public virtual void ConfirmPlayerDir()
    {
        if (curPlayerFacingLeft != GlobalData.playerFacingLeft)
        {
            player.TurnAround();
        }
        player.ChangeWalkingSpeed(curPlayerMovingSpeed);
        player.HoldWeapon();
    }
    
    public virtual void ConfirmPlayerDirWithoutHoldGun()
    {
        if (curPlayerFacingLeft != GlobalData.playerFacingLeft)
        {
            player.TurnAround();
        }
        player.ChangeWalkingSpeed(curPlayerMovingSpeed);
    }
    
    /// <summary>
    /// Maps an aim direction to about 0.5 ± 0.5 from x and y only. It takes the angle to the
    /// horizontal on the aimed side (x of 0 counts as right), caps it at 89, signs it by y, and
    /// divides by 180. For example, (1,1) gives 0.75, (-1,-1) gives 0.25 and straight up gives
    /// about 0.994. Aiming opposite the walk flips facing and negates curPlayerMovingSpeed.
    /// </summary>
    public virtual float DirToFloat(Vector3 dir)
    {
        if (dir.x < 0)
        {
            foo = Vector2.Angle(dir, -Vector2.right);
            if (!curPlayerFacingLeft)
            {
                curPlayerFacingLeft = true;
                curPlayerMovingSpeed *= -1;
            }
        }
        else
        {
            foo = Vector2.Angle(dir, Vector2.right);
            if (curPlayerFacingLeft)
            {
                curPlayerFacingLeft = false;
                curPlayerMovingSpeed *= -1;
            }
        }
        if (foo > 89)
        {
            foo = 89;
        }
        if (dir.y < 0)
        {
            foo *= -1;
        }
        foo = 0.5f + foo / 180;
        return foo;
    }
}
