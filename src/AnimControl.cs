/*
 * Freezes two animation states and poses both each frame at the same fraction of their own
 * lengths, so one rate value drives both clips in step.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimControl : MonoBehaviour
{
    public float animRate;
    public Transform shentiTF;
    public Transform geboTF;
    public AnimationState shentiAnim;
    public AnimationState geboAnim;
    public string shentiAnimName;
    public string geboAnimName;
    public virtual void Start()
    {
        this.shentiAnim = this.shentiTF.animation[this.shentiAnimName];
        this.geboAnim = this.geboTF.animation[this.geboAnimName];
        this.shentiAnim.speed = 0;
        this.geboAnim.speed = 0;
        // Start overwrites any inspector value. Update reads it as a fraction of clip length, so
        // 0.5 on a 2-second clip gives time 1.
        this.animRate = 0.5f;
    }
    public virtual void Update()
    {
        this.shentiAnim.time = this.shentiAnim.length * this.animRate;
        this.geboAnim.time = this.geboAnim.length * this.animRate;
    }
}
