/*
 * Hands control from a vehicle to the on-foot player when SwitchControls is called. It shows the
 * player, hides the vehicle cameras and UI, points the follow camera and minimap at the player,
 * and shows nextObj.
 */
using UnityEngine;

public class ShiftControls : MonoBehaviour {


	public GameObject MainCam, ReverseCam, inner_cam, PlayerObj;
	public GameObject carUI, steering, PlayerUi, cam_button;
	public bl_MiniMap bll;
	public GameObject nextObj;

	private SmoothFollow sf;

	// Use this for initialization
	void Start () {
		// sf is only set here, so Start must run before SwitchControls, and MainCam needs a
		// SmoothFollow component.
		sf = MainCam.GetComponent<SmoothFollow>();
	}
	
	public void SwitchControls(){
		PlayerObj.SetActive(true);

		cam_button.SetActive(false);
		ReverseCam.SetActive(false);
		inner_cam.SetActive(false);

		sf.SetTarget(PlayerObj.transform);
		sf.SetHeight(6,3);

		carUI.SetActive(false);
		steering.SetActive(false);
		PlayerUi.SetActive(true);

		PlayerUi.SetActive(true);
		bll.ChangeTarget(PlayerObj);
		GameObject.Find("Item[Button](Clone)").SetActive(false);
		
		nextObj.SetActive(true);
		MainCam.SetActive(true);
		
	}


}
