using UnityEngine;

public class ObjectShake : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
    // Sets local x from the sine of the running time, so x swings between -1 and 1; y and z are
    // kept as they are.
    transform.localPosition = new Vector3(Mathf.Sin(0.09f * Time.time), transform.localPosition.y, transform.localPosition.z);
    }
}
