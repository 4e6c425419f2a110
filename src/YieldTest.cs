/*
 * Start runs as a coroutine: it logs the time, waits half a second, then deactivates the object.
 */
using System;
using UnityEngine;

[Serializable]
public class YieldTest : MonoBehaviour
{
    public virtual System.Collections.IEnumerator Start()
    {
        print("Starting " + Time.time);
        yield return new WaitForSeconds(0.5f);
        this.gameObject.active = false;
    }
    /// <summary>
    /// Waits waitTime seconds, then logs the current time.
    /// </summary>
    public virtual System.Collections.IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        print("WaitAndPrint " + Time.time);
    }
}
