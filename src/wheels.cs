using UnityEngine;

/// <summary>
/// Drives a four-wheel vehicle from 3D buttons picked by a ray from hcamera under the mouse. Race
/// latches gas and Brake clears it, and both swap the centre of mass. The steering buttons set a
/// turn direction that lasts until the mouse is released. With gas on, each frame sets motor torque
/// and spins the tyre meshes; otherwise brake torque is applied. Colliders 2 and 3 steer by 6
/// degrees either way.
/// </summary>
public class wheels : MonoBehaviour {
	
	public Transform[] tyres;
	public Transform[] whels;
	 
	public Transform[] fdisk; 
	public Vector3 Center_of_Mass;
	public Vector3 Center_of_Mass_Break;

	public Camera hcamera;

	bool gas;
	bool rightmove, leftmove;
	
	
	// Use this for initialization
	void Start () {

		gas = false;
		GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, -1.5f, GetComponent<Rigidbody>().centerOfMass.z);
		// centerOfMass is given in the Rigidbody's local space.
		GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;
	}
	
	
	Ray ray;
	RaycastHit hit;
	
	// Update is called once per frame
	void Update () {
		
			ray = hcamera.ScreenPointToRay(Input.mousePosition);
			// The ray has no distance limit, and only the first collider's name is checked, on the
			// frame the button goes down.
			if (Physics.Raycast(ray, out hit))
			{			 
				{
				if (  Input.GetMouseButtonDown(0))
					{
						
						if (hit.collider.name == "Race")
						{
							GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;
							gas = true;
							rightmove = false;
							leftmove = false;
						}
						
						if (hit.collider.name == "Brake")
						{
							GetComponent<Rigidbody>().centerOfMass = Center_of_Mass_Break;
							gas = false;
							rightmove = false;
							leftmove = false;
						}
					
						if (hit.collider.name == "rightsteering")
						{
							rightmove = true;
							leftmove = false;
						}
						
					
						if (hit.collider.name == "leftsteering")
						{
							leftmove = true;
							rightmove = false;
						}					
						
			        }
				}
			}
		        
			                // Release clears steering only, wherever the pointer is; gas stays
			                // latched until Brake is pressed.
			                if (   Input.GetMouseButtonUp(0))
				        {
					        rightmove = false;
					        leftmove = false;
				        }
	

		if (gas)
		{
            print("motor torque is calling ");
            GetCollider(0).motorTorque = 10f;
            GetCollider(1).motorTorque = 10f;
            GetCollider(2).motorTorque = 10f;
            GetCollider(3).motorTorque = 10f;
            GetCollider(0).brakeTorque = 0f;
            GetCollider(1).brakeTorque = 0f;
            GetCollider(2).brakeTorque = 0f;
            GetCollider(3).brakeTorque = 0f;

            // Tyre meshes spin only while gas is on, at rpm*15 degrees per second; for example, 60
            // rpm with a 0.02 s frame gives 18 degrees.
            tyres[0].Rotate(GetCollider(0).rpm * 15 * Time.deltaTime, 0, 0);
            tyres[1].Rotate(GetCollider(1).rpm * 15 * Time.deltaTime, 0, 0);
            tyres[2].Rotate(GetCollider(2).rpm * 15 * Time.deltaTime, 0, 0);
            tyres[3].Rotate(GetCollider(3).rpm * 15 * Time.deltaTime, 0, 0);
			
		}
        else
        {
            print("break torque is calling ");
            GetCollider(0).motorTorque = 0f;
            GetCollider(1).motorTorque = 0f;
            GetCollider(2).motorTorque = 0f;
            GetCollider(3).motorTorque = 0f;
            // With gas off, including at start, every collider gets brake torque 50 and no motor
            // torque.
            GetCollider(0).brakeTorque = 50f;
            GetCollider(1).brakeTorque = 50f;
            GetCollider(2).brakeTorque = 50f;
            GetCollider(3).brakeTorque = 50f;
        }
        	

		// Colliders 2 and 3 are the steered pair, with fdisk[0] and fdisk[1] as their visuals.
		// Rotate is relative, so each disk turns by the change from the last steer angle: it holds
		// 6 degrees on a held turn and comes back straight when steering ends.
		if (leftmove)
		{
            fdisk[0].Rotate(0, -6f - GetCollider(2).steerAngle, 0);
            fdisk[1].Rotate(0, -6f - GetCollider(3).steerAngle, 0);
            GetCollider(2).steerAngle = -6f;
            GetCollider(3).steerAngle = -6f;
		}
        else if (rightmove)
        {
            // For example, from straight the first frame turns the disk by 6 and later frames by
            // 0; switching from left at -6 turns it by 12.
            fdisk[0].Rotate(0f, 6f - GetCollider(2).steerAngle, 0f);
            fdisk[1].Rotate(0,  6f - GetCollider(3).steerAngle, 0f);
            GetCollider(2).steerAngle = 6f;
            GetCollider(3).steerAngle = 6f;
        }
        else
        {   fdisk[0].Rotate(0, -GetCollider(2).steerAngle, 0);
            fdisk[1].Rotate(0, -GetCollider(3).steerAngle, 0);
            GetCollider(2).steerAngle = 0f;
            GetCollider(3).steerAngle = 0f;
        }
	}
	
	
	/// <summary>
	/// Fetches the component on every call, so whels needs at least four entries that each carry a
	/// WheelCollider.
	/// </summary>
	WheelCollider GetCollider(int n)
	{
		return whels[n].gameObject.GetComponent<WheelCollider>();
	}
}
