/*
 * Drives a ship through its Rigidbody from UI button events. Press and release handlers set four
 * direction flags, and FixedUpdate turns them into force and rotation on each physics step.
 * Forward and backward also show the water object while held. Entering a trigger tagged
 * emergencyParking docks the ship, switches to the crane camera and controls, and frees the
 * container bodies.
 */
using UnityEngine;

public class ShipDriver : MonoBehaviour {


	bool isForward;
	bool isBackward;
	bool isLeft;
	bool isRight;
	Rigidbody rg;
	public GameObject water, crane_cam, crane_controls, ship_controls;
	public Rigidbody[] container;
	AudioSource a_s;
	int power = 50;

	// Use this for initialization
	void Start () {
		rg = GetComponent<Rigidbody>();
		a_s = GetComponent<AudioSource>();
	}
	

	void FixedUpdate()
	{
		// VelocityChange ignores mass, so each physics step adds 15 units/s along the facing while
		// the flag is held. With both flags set, the two forces cancel out.
		if (isForward)
			rg.AddForce(transform.forward*15,ForceMode.VelocityChange);
		if (isBackward)
			rg.AddForce(-transform.forward*15,ForceMode.VelocityChange);

		if (isRight)
		{
			// The turn rate is 1.5*4 = 6 degrees per second. Inside FixedUpdate, deltaTime is the
			// fixed step, so a 0.02 s step gives 0.12 degrees.
			Quaternion deltaRotation = Quaternion.Euler(new Vector3(0, 1.5f, 0) * Time.deltaTime * 4);	
			rg.MoveRotation(deltaRotation * rg.rotation);
		}
		
		if (isLeft)
		{
			Quaternion deltaRotation = Quaternion.Euler(new Vector3(0, -1.5f, 0) * Time.deltaTime * 4);
			rg.MoveRotation(deltaRotation * rg.rotation);
		}


	
	}
	public void OnForward()
	{
		isForward = true;
		water.SetActive(true);
	}
	public void OnStopForward()
	{
		// Releasing either direction hides the water, even if the other direction is still held.
		isForward = false;
		water.SetActive(false);
	}
	public void OnBackward()
	{
		isBackward = true;
		water.SetActive(true);
	}

	public void OnStopBackward()
	{
		isBackward = false;
		water.SetActive(false);
	}

	public void OnLeftTurn()
	{
		isLeft = true;
	}

	public void OnLeftStop()
	{
		isLeft = false;
	}

	public void OnRightTurn()
	{
		isRight = true;
	}

	public void OnRightStop()
	{
		isRight = false;
	}

	public void onDownPressed()
	{
		a_s.enabled = true;

	}

	public void onDownUp()
	{
		a_s.enabled = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("emergencyParking"))
		{
			transform.position = other.transform.position;
			transform.rotation = Quaternion.Euler(0,90,0);
			// A kinematic body stops forces from moving the docked ship, while the containers
			// become non-kinematic so physics moves them.
			rg.isKinematic = true;
			crane_cam.SetActive(true);
			crane_controls.SetActive(true);
			ship_controls.SetActive(false);
			other.gameObject.SetActive(false);
			foreach(Rigidbody r in container )
			{
				r.isKinematic = false;
			}

		}
	}
}
