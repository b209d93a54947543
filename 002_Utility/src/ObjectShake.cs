using UnityEngine;

public class ObjectShake : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
    // Sets local x from the sine of a very small value taken from this frame's delta time, so x
    // stays close to zero; y and z are kept as they are.
    transform.localPosition = new Vector3(Mathf.Sin(0.09f * Time.deltaTime), transform.localPosition.y, transform.localPosition.z);
    }
}
