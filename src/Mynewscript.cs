using UnityEngine;

/// <summary>
/// Only logs a message when ChangeControl is called; it changes nothing in the scene.
/// </summary>
public class Mynewscript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ChangeControl()
	{
		Debug.Log("Shifting sss");
	}
}
