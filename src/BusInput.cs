/*
 * Button handlers write 1 or 0 (reverse uses -1) into static drive fields that other code can read
 * as input; starting forward hides FrontCamera and starting reverse shows it.
 */
using UnityEngine;

public class BusInput : MonoBehaviour {
	
	public static int speed=0;
	
	public static int rev_speed;
	public static int brake;
	public static float steer;
	
	public GameObject FrontCamera;
	
	void Start(){
	}
	
	void Update()
	{
	}
	
	#region ForwardReverse
	public void ForwardRace(){
		speed=1;
		FrontCamera.SetActive(false);
	}
	
	public void EndForwardRace(){
		speed=0;
	}
	
	public void ReverseRace()
	{
		rev_speed=-1;
		FrontCamera.SetActive(true);
	}
	
	public void EndReverseRace()
	{
		rev_speed=0;
	}
	
	public void Brake()
	{
		brake=1;
	}
	
	public void EndBrake()
	{
		brake=0;
	}
	
	
	#endregion
}
