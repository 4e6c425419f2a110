using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class YieldTest : MonoBehaviour
{
    /// <summary>
    /// As a coroutine, Start logs the time and then waits half a second.
    /// </summary>
    public virtual System.Collections.IEnumerator Start()
    {
        print(RuntimeServices.op_Addition("Starting ", (object)Time.time));
        yield return new WaitForSeconds(0.5f);
        // After this the object stops updating.
        this.gameObject.active = false;
    }
    /// <summary>
    /// This is not started anywhere in this class.
    /// </summary>
    public virtual System.Collections.IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        print(RuntimeServices.op_Addition("WaitAndPrint ", (object)Time.time));
    }
    public virtual void Main()
    {
    }
}
