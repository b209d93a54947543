using UnityEngine;

public class DetectInRange : MonoBehaviour {
	
	public static bool isinRange;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		Collider[] hitcolliders = Physics.OverlapSphere(transform.position, 30);
		
		foreach(Collider c in hitcolliders)
		{
			if(c.gameObject.tag == "prey")
			{
				Debug.Log("is in range");
				
				// With no colliders found the loop never runs and the value from the previous
				// frame stays.
				isinRange=true;
				
				break;
			}
			else
			{
			
				isinRange=false;
			}
		}
	}
	
	
}
