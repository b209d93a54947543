using UnityEngine;
using System.Collections.Generic;

public class TrailerTyreRotate : MonoBehaviour {

	public GameObject Wheels;
	List<Transform> tyres = new List<Transform>();
	public WheelCollider wh;
	
	// Use this for initialization
	void Start () {
		// Tyres are collected once, so children added later never spin.
		for(int i = 0 ; i < Wheels.transform.childCount ; i++)
		{
			tyres.Add(Wheels.transform.GetChild(i));
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		foreach(Transform tyre in tyres)
		{
			// Every tyre follows one collider's rpm: 6 degrees per second for each rpm.
			tyre.Rotate(wh.rpm * 6 * Time.deltaTime,0,0);
		}
	}
}
