/*
 * Spins a transform about z from a random start angle at a random rate of up to 1800 degrees per
 * second in either direction.
 */
using UnityEngine;

public class Rotater : MonoBehaviour {
	public Transform myTF;
	public float rotateSpeed;
	
	void Start () {
		Vector3 angles=myTF.eulerAngles;
		angles.z=Random.Range(0f,360f);
		myTF.eulerAngles=angles;
		rotateSpeed=Random.Range(-1800f,1800f);
	}
	
	void Update () {
		Vector3 angles=myTF.eulerAngles;
		angles.z+=rotateSpeed*Time.deltaTime;
		myTF.eulerAngles=angles;
	}
}
