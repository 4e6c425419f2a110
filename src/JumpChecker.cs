/*
 * Tracks how many jumps the player has left. Any trigger enter or stay refills jumpTimeAllow to
 * maxJumpTime and calls player.IJump(false), and JumpOnce spends one jump per call.
 */
using System;
using UnityEngine;

[Serializable]
public class JumpChecker : MonoBehaviour
{
    
    public int jumpTimeAllow;
    public bool protectLock;
    public Player player;
    public int maxJumpTime;
    
    public JumpChecker() 
    {
        maxJumpTime = 2;
    }
    public virtual void Start ()
    {
        
        if (PlayerPrefs.GetInt("packageHave2") != 0)
        {
            // Owning packageHave2 raises the limit from 2 to 3.
            maxJumpTime = 3;
        }
    }

	public virtual void Update ()
    {
        protectLock = false;
    }
    
	public virtual bool JumpOnce ()
    {
        if (jumpTimeAllow > 0)
        {
            jumpTimeAllow--;
            return true;
        }
        return false;
    }
    
    public virtual void StopJump ()
    {
        jumpTimeAllow = 0;
    }

	public virtual void OnTriggerEnter ()
    {
        protectLock = true;
        jumpTimeAllow = maxJumpTime;
        player.IJump(false);
    }

	public virtual void OnTriggerStay ()
    {
        protectLock = true;
        jumpTimeAllow = maxJumpTime;
        player.IJump(false);
    }

	public virtual void OnTriggerExit ()
    {
        if (protectLock)
        {
            protectLock = false;
        }
        else
        {
            // An exit with no enter or stay since Update last cleared protectLock leaves one jump
            // fewer, e.g. 2 becomes 1.
            jumpTimeAllow = maxJumpTime - 1;
        }
        player.IJump(true);
    }
}
