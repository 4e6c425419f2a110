/*
 * Reads guiManager input every frame and moves, jumps, switches weapons, aims and fires for the
 * player, and toggles pause. Two control layouts are chosen by controlButSetType. In layout 0,
 * buttons walk and a nonzero shootDir aims and fires together. In layout 1, shootDir walks and
 * aims and a separate button fires. Aiming chains FindAEnemy, DirToFloat and ConfirmPlayerDir, and
 * CapMoveSpeed sets a timed slowdown that Update expires.
 */
using System;
using UnityEngine;

[Serializable]
public class SecurityMemory : MonoBehaviour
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
    /// Upper angle limit, in degrees, for an enemy to be locked by FindAEnemy.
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
    /// Shared scratch float for the clamp bounds, the search radius and the aim angle.
    /// </summary>
    public float foo;
    public Vector3 tempVec3;
    
    
    public virtual void Start()
    {
        // Stores the full speed that slowdowns scale from and that Update restores.
        moveSpeedNormal = moveSpeed;
    }

    public virtual void Update()
    {
        // When the slowdown timer runs out, the cap goes to 0 and the speed returns to
        // moveSpeedNormal.
        if (moveSpeedCapTime > 0)
        {
            moveSpeedCapTime = moveSpeedCapTime - Time.deltaTime;
            if (moveSpeedCapTime <= 0)
            {
                moveSpeedCap = 0;
                moveSpeed = moveSpeedNormal;
            }
        }

        // Cleared each frame and set to 1 only by a branch that moves the player.
        curPlayerMovingSpeed = 0;

        ///Control Type: 0 : Left Button - Right Button - Right Joystick
        ///Control Type: 1 : Left Joystick - Right Joystick
        if (guiManager.controlButSetType == 0)
        {
            // Both buttons held means no movement.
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
                    // Walks along spcMoveDir at moveSpeed's magnitude rather than moveSpeed's own
                    // direction.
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

            // Keeps x inside myTF.x ± cameraWidth while the camera does not follow on X. For
            // example, a camera at 0 with width 5 keeps x within -5 to 5.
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
                    // Scales lift by 1 - moveSpeedCap, e.g. a cap of 0.5 halves it. Setting the
                    // whole velocity also zeroes x and z.
                    playerBody.velocity = new Vector3(0, jumpPower * (1 - moveSpeedCap), 0);
                }
            }
            if (guiManager.changeWeaponBut == 1)
            {
                player.DontUseCurGun();
                // Advances to the next gun and wraps to 0 past the last gunGO entry.
                curGun = player.curGunIndex + 1;
                if (curGun >= gunGO.Length)
                {
                    curGun = 0;
                }
                player.UseThisGun(curGun);
            }
            // Any nonzero shootDir aims and fires every frame it is held, at a locked enemy if one
            // is found and otherwise along shootDir.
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
                // The camera still receives the zero direction, and the weapon is not raised.
                cameraControler.SetFakePointerX(guiManager.shootDir);

                ConfirmPlayerDirWithoutHoldGun();
            }
        }
        else if (guiManager.controlButSetType == 1)
        {
            if (guiManager.shootDir != Vector3.zero)
            {
                cameraControler.SetFakePointerX(guiManager.shootDir);
                // The sign of the joystick's x sets the walk direction as well as the aim.
                if (guiManager.shootDir.x < 0)
                {
                    player.IsWalking(true);
                    curPlayerMovingSpeed = 1;
                    curPlayerFacingLeft = true;
                    if (cameraControler.notFollowingX)
                    {
                        // Tests the camera's left edge before the step, so a leftward walk halts
                        // there.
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

            // Fires without searching for an enemy.
            if (guiManager.retard_fireBut != 0)
            {
                gunSpt[curGun].FireGun();
            }
            if (guiManager.retard_jumpBut == 1)
            {
                if (jumpChecker.JumpOnce())
                {
                    // This jump is not scaled by moveSpeedCap.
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

        // A value of 1 switches the time scale between 0 and 1.
        if (guiManager.pauseBut == 1)
        {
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

    public virtual void CapMoveSpeed(float amount, float time)
    {
        // Only a slowdown at least as strong as the current one is applied, and it restarts the
        // timer. The amount is limited to 1, e.g. 0.25 leaves 0.75 of moveSpeedNormal and 1 stops
        // movement.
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
    /// Uses a radius equal to the smaller of findRange and the gun's maxDis. It returns the
    /// enemyMask collider whose direction makes the smallest angle with shootDir, below maxAss,
    /// with the first found winning ties. Otherwise it returns null, and the caller then aims into
    /// the air.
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
    /// Uses lockedEnemy from the FindAEnemy call just before it. DirToFloat must run before
    /// ConfirmPlayerDir because it can change facing and the speed sign.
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
    /// Calls TurnAround only when the facing differs from GlobalData.playerFacingLeft, then sets
    /// walk speed and raises the weapon.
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
    /// Converts an aim direction to 0.5 plus a signed angle over 180, using x and y. The angle is
    /// measured to the horizontal on the aimed side and capped at 89, and it is negative when y is
    /// below 0. For example, (1,-1) gives -45 and 0.25, and (-1,1) gives 45 and 0.75. Aiming
    /// against the walk flips facing and negates curPlayerMovingSpeed.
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
