using System;
using UnityEngine;

[Serializable]
public class TestRigidbody : MonoBehaviour
{
    public virtual void Update()
    {
        // Moves the object one unit per second along world x, whatever the frame rate.
        float newX = this.transform.position.x + Time.deltaTime;
        Vector3 position = this.transform.position;
        float assignedX;
        position.x = assignedX = newX;
        Vector3 assignedPosition;
        // The position is copied, changed and assigned back because position is a struct.
        this.transform.position = assignedPosition = position;
    }
    public virtual void Main()
    {
    }
}
