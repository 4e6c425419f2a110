/*
 * Stops the clip named "test" from playing by itself, then sets its time each frame from
 * animationTime.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationTest : MonoBehaviour
{
    public float animationTime;
    public AnimationState testState;
    public virtual void Start()
    {
        this.testState = this.animation["test"];
        this.testState.speed = 0;
    }
    public virtual void Update()
    {
        this.testState.time = this.animationTime;
    }
}
