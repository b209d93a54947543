using UnityEngine;

/// <summary>
/// Every frame, casts a 10-unit ray down from this object and reacts to the tagged marker it hits.
/// A parkingshift hit moves the cameras, inside camera and minimap to the next vehicle and shows
/// that vehicle and its parking spot. A parking hit requests game over message 2.
/// </summary>
public class TrailerParking : MonoBehaviour {

	RaycastHit hit;
	public GameObject next_vehicle, next_free_target, next_rev_target, next_parking;
	
	public SmoothFollow main;
	public SmoothFollowOld free_cam;
	public SmoothFollow reverse_cam;
	public Camera pre_inside_cam, next_inside_cam;
	public bl_MiniMap bli;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		Debug.DrawRay(transform.position,-transform.up,Color.black);
		if (Physics.Raycast(transform.position,-transform.up,out hit,10))
		{
			Debug.Log(hit.transform.name);
			if(hit.collider.CompareTag("parkingshift"))
			{
				// Deactivating the marker removes its collider from raycasts, so this switch runs
				// once per marker.
				hit.transform.gameObject.SetActive(false);
				GetComponent<Rigidbody>().isKinematic = true;
				// next_vehicle needs at least two children, and child 1 is the follow and minimap
				// target.
				main.SetTarget(next_vehicle.transform.GetChild(1));
				free_cam.SetTarget(next_free_target.transform);
				reverse_cam.SetTarget(next_rev_target.transform);

				GameObject.Find("Item[Button](Clone)").SetActive(false);
				
				pre_inside_cam.enabled = false;
				next_inside_cam.enabled = true;
				
				next_parking.SetActive(true);
				next_vehicle.SetActive(true);
				
				bli.ChangeTarget(next_vehicle.transform.GetChild(1).gameObject);
			}

			if(hit.collider.CompareTag("parking"))
			{
				hit.transform.gameObject.SetActive(false);
				GameObject.Find("_GameManager").GetComponent<GameController>().GameOverMessage(2);
			}
		}	
	}
}
