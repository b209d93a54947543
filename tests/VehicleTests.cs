/*
 * Tests for the vehicle, crane, ship and trailer components, each building a small object graph by
 * hand, stepping the player loop with Frames and then asserting on active flags, kinematic bodies,
 * camera targets and dialog sprites. Box builds on Make by adding scale and a Collider, Spot puts
 * a Box under a minimap item parent, Vehicle wires ShiftControls to placeholder objects, and
 * ParkingTruck puts Rigidbody, Parking and Vehicle's setup on one object. Every test that reads
 * Level.gameDialog calls LoadLevel1 first, so that dialog exists and the level timer is running.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VehicleTests : SceneTest
{
	/// <summary>
	/// A fresh minimap on its own object, passed to the vehicles so tests can read its position or
	/// Target afterwards.
	/// </summary>
	static bl_MiniMap MiniMap() => Make("MiniMap").AddComponent<bl_MiniMap>();

	/// <summary>
	/// Tests use trigger true for the hook, the land and the dock, which must overlap other
	/// colliders rather than block them.
	/// </summary>
	static GameObject Box(string name, float x, float y, float z, float sx, float sy, float sz, string tag = "Untagged", bool trigger = false)
	{
		GameObject g = Make(name, x, y, z, tag);
		g.transform.localScale = new Vector3(sx, sy, sz);
		g.AddComponent<Collider>().isTrigger = trigger;
		return g;
	}

	// A parking spot under its minimap item, as the parking levels have it.
	static GameObject Spot(float x, float z, string tag)
	{
		// Returns the child spot, not the area; tests reach the minimap item through
		// spot.transform.parent.
		GameObject area = Make("ParkingArea", x, 0, z);
		area.AddComponent<bl_MiniMapItem>();
		GameObject spot = Box("Spot", x, 0, z, 4, 0.2f, 8, tag);
		spot.transform.parent = area.transform;
		return spot;
	}

	/// <summary>
	/// The player sits at x 5, which fixes the expected minimap position (5, 100, 0) and camera
	/// position (5, 6, -3) after a switch.
	/// </summary>
	static ShiftControls Vehicle(GameObject car, bl_MiniMap map)
	{
		ShiftControls shift = car.AddComponent<ShiftControls>();
		shift.MainCam = Make("MainCam");
		shift.MainCam.AddComponent<SmoothFollow>();
		shift.ReverseCam = Make("ReverseCam");
		shift.inner_cam = Make("InnerCam");
		shift.cam_button = Make("CamButton");
		shift.carUI = Make("CarUI");
		shift.steering = Make("Steering");
		shift.PlayerObj = Make("Player", 5, 0, 0);
		shift.PlayerUi = Make("PlayerUI");
		shift.nextObj = Make("NextObjective");
		// The player-side objects start inactive, so the asserts can see them being turned on.
		foreach (GameObject g in new[] { shift.PlayerObj, shift.PlayerUi, shift.nextObj })
			g.SetActive(false);
		shift.bll = map;
		return shift;
	}

	/// <summary>
	/// Parking and ShiftControls sit on the same object, so a test can reach the controls through
	/// parking.GetComponent.
	/// </summary>
	static Parking ParkingTruck(float x, bl_MiniMap map)
	{
		GameObject truck = Make("Truck", x, 2, 0);
		truck.transform.localScale = new Vector3(2, 2, 4);
		truck.AddComponent<Rigidbody>();
		Parking parking = truck.AddComponent<Parking>();
		parking.body_collider = truck.AddComponent<MeshCollider>();
		parking.wheel_colliders = Make("WheelColliders");
		parking.fadeObject = Make("Fade");
		parking.fadeObject.SetActive(false);
		Vehicle(truck, map);
		return parking;
	}

	[Fact]
	public void ParkingSlowlyOverTheSpotHandsOverToThePlayer()
	{
		bl_MiniMap map = MiniMap();
		GameObject spot = Spot(0, 0, "parking");
		Parking parking = ParkingTruck(0, map);
		// The truck starts inside the spot at rest, and two 0.02 s frames are enough for the
		// handover.
		Frames(2);
		Assert.False(spot.activeSelf || spot.transform.parent.GetComponent<bl_MiniMapItem>().enabled);
		Assert.True(parking.GetComponent<Rigidbody>().isKinematic && parking.fadeObject.activeSelf);
		Assert.True(parking.GetComponent<ShiftControls>().PlayerObj.activeSelf);
	}

	[Fact]
	public void ParkingTooFastDoesNothingAndTheSeaCrashes()
	{
		LoadLevel1();
		bl_MiniMap map = MiniMap();
		GameObject spot = Spot(100, 0, "parking");
		// The spot is stretched to 20 along z and the sea box spans z 19 to 29, so a truck driving
		// along z at speed 20 crosses the spot and reaches the sea.
		spot.transform.localScale = new Vector3(4, 0.2f, 20);
		Box("Sea", 100, 0, 24, 50, 4, 10, "sea");
		Parking parking = ParkingTruck(100, map);
		parking.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		// After 0.2 s the spot is still active and the body is not kinematic: the fast crossing
		// did not count as parking.
		Frames(10);
		Assert.True(spot.activeSelf);
		Assert.False(parking.GetComponent<Rigidbody>().isKinematic);
		Frames(40);
		Assert.False(parking.body_collider.enabled || parking.wheel_colliders.activeSelf);
		// The colliders are already off but the dialog is still hidden; it appears within the next
		// 50 frames, one more second.
		Assert.False(Level.gameDialog.activeSelf);
		Frames(50);
		Assert.Equal("crashed", Level.gameDialog.GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void SwitchControlsHandsCameraUiAndMiniMapToThePlayer()
	{
		bl_MiniMap map = MiniMap();
		Make("Item").AddComponent<bl_MiniMapItem>();
		ShiftControls shift = Vehicle(Make("Car"), map);
		Frames(1);
		shift.SwitchControls();
		// 200 frames are 4 s of game time, long enough for the main camera to reach the asserted
		// offset of (0, 6, -3) from the player.
		Frames(200);
		Assert.True(shift.PlayerObj.activeSelf && shift.PlayerUi.activeSelf && shift.nextObj.activeSelf && shift.MainCam.activeSelf);
		Assert.False(shift.cam_button.activeSelf || shift.ReverseCam.activeSelf || shift.inner_cam.activeSelf || shift.carUI.activeSelf || shift.steering.activeSelf);
		// No minimap button clone may remain after the switch.
		Assert.Null(GameObject.Find("Item[Button](Clone)"));
		Assert.Equal(new Vector3(5, 100, 0), map.transform.position);
		Vector3 cam = shift.MainCam.transform.position;
		Assert.Equal((5f, 6f, -3f), (cam.x, cam.y, cam.z), new FloatsNear());
	}

	[Fact]
	public void TheHookPicksTheContainerAndLandingItWins()
	{
		LoadLevel1();
		// The hook trigger and the holder are children of the cord, so lowering the cord to y 1
		// brings the hook onto the container at y 0.
		GameObject crane = Make("Cord", 200, 20, 0);
		Box("Hook", 200, 20, 0, 2, 2, 2, "hook", true).transform.parent = crane.transform;
		GameObject holder = Make("Holder", 200, 20, 0);
		holder.transform.parent = crane.transform;
		GameObject container = Box("Container", 200, 0, 0, 2, 2, 6);
		container.AddComponent<Rigidbody>();
		container.AddComponent<PickUpBox>();
		Frames(1);
		crane.transform.position = new Vector3(200, 1, 0);
		Frames(1);
		// Contact reparents the container to the holder and makes it kinematic, so it follows the
		// cord.
		Assert.Same(holder.transform, container.transform.parent);
		Assert.True(container.GetComponent<Rigidbody>().isKinematic);
		// The land box is created far below and then moved onto the container, so the overlap
		// starts on the next frame.
		GameObject land = Box("Land", 0, -100, 0, 4, 4, 4, "land", true);
		land.transform.position = container.transform.position;
		Frames(1);
		Assert.Same(land.transform, container.transform.parent);
		Assert.False(Level.gameDialog.activeSelf);
		Frames(60);
		// After 60 frames, 1.2 s, the dialog shows the victory sprite and the next button is
		// active.
		Assert.Equal(("victory", true), (Level.gameDialog.GetComponent<Image>().sprite.name, Level.nextButton.activeSelf));
	}

	[Fact]
	public void CraneScrollbarsTurnMoveTheTrolleyAndWindTheCordWithinLimits()
	{
		PortCraneHandler crane = Make("Crane").AddComponent<PortCraneHandler>();
		crane.FullBody = Make("Body").transform;
		// The trolley starts at local z 270 and the cord at scale y 1.5; the asserts below compare
		// against these starting values.
		crane.Slider = Make("Trolley", 0, 0, 270).transform;
		crane.cord = Make("Cord").transform;
		Make("Rope").transform.parent = crane.cord;
		Make("HookEnd").transform.parent = crane.cord;
		crane.cord.localScale = new Vector3(1, 1.5f, 1);
		crane.a_s = crane.gameObject.AddComponent<AudioSource>();
		crane.crane_sound = new AudioClip { name = "crane" };
		crane.Scroll_Fullbody = Make("TurnBar").AddComponent<Scrollbar>();
		crane.Scroll_Scroller = Make("TrolleyBar").AddComponent<Scrollbar>();
		crane.Scroll_Cord = Make("CordBar").AddComponent<Scrollbar>();
		crane.Scroll_Scroller.value = crane.Scroll_Cord.value = 1;
		// After one second with the trolley and cord bars at 1, the body has yawed 30 degrees, the
		// trolley has moved 4.4 to z 274.4 and the cord has grown by 1.2 to 2.7.
		Frames(50);
		Vector3 forward = crane.FullBody.forward;
		// Yaw in degrees from the forward vector, checked to one decimal.
		Assert.Equal(30f, System.MathF.Atan2(forward.x, forward.z) * 180 / System.MathF.PI, 1);
		Assert.Equal(274.4f, crane.Slider.localPosition.z, 3);
		// GetChild(1) is HookEnd because Rope was parented first.
		Assert.Equal((2.7f, 0.5f), (crane.cord.localScale.y, crane.cord.GetChild(1).localScale.y), new FloatsNear());
		crane.Scroll_Scroller.value = crane.Scroll_Cord.value = 0;
		// Six seconds with both bars at 0 end with the trolley between 8.9 and 10 and the cord at
		// 1.2.
		Frames(300);
		Assert.InRange(crane.Slider.localPosition.z, 8.9f, 10f);
		Assert.Equal((1.2f, 1f), (crane.cord.localScale.y, crane.cord.GetChild(1).localScale.y), new FloatsNear());
		crane.Neutral();
		Assert.Equal((0.5f, 0.5f, 0f), (crane.Scroll_Fullbody.value, crane.Scroll_Scroller.value, crane.Scroll_Cord.value));
		crane.onButtonDown();
		Assert.Equal("crane", LastSound(crane.gameObject));
	}

	[Fact]
	public void TheShipSailsTurnsAndDocksUnderTheCrane()
	{
		// The ship's AudioSource starts disabled, so OnForward turning it on can be asserted.
		GameObject ship = Box("Ship", 0, 0, 0, 4, 4, 10);
		ship.AddComponent<AudioSource>().enabled = false;
		ship.AddComponent<Rigidbody>();
		ShipDriver driver = ship.AddComponent<ShipDriver>();
		driver.water = Make("Wake");
		driver.crane_cam = Make("CraneCam");
		driver.crane_controls = Make("CraneControls");
		driver.ship_controls = Make("ShipControls");
		driver.container = new[] { Make("Container").AddComponent<Rigidbody>() };
		driver.container[0].isKinematic = true;
		driver.crane_cam.SetActive(false);
		driver.crane_controls.SetActive(false);
		GameObject dock = Box("Dock", 0, 0, 60, 4, 4, 4, "emergencyParking", true);
		Frames(1);
		driver.OnRightTurn();
		Frames(50);
		driver.OnRightStop();
		// One second of right turn leaves forward.x near 0.105, about a 6 degree yaw.
		Assert.InRange(ship.transform.forward.x, 0.1f, 0.11f);
		// Resetting the rotation makes the ship sail straight along z to the dock at z 60.
		ship.transform.rotation = Quaternion.identity;
		driver.onDownPressed();
		driver.OnForward();
		Assert.True(driver.water.activeSelf && ship.GetComponent<AudioSource>().enabled);
		Frames(20);
		// The ship ends exactly on the dock's centre, not just inside the trigger.
		Assert.Equal(new Vector3(0, 0, 60), ship.transform.position);
		Assert.True(ship.GetComponent<Rigidbody>().isKinematic && driver.crane_cam.activeSelf && driver.crane_controls.activeSelf);
		Assert.False(driver.ship_controls.activeSelf || dock.activeSelf || driver.container[0].isKinematic);
		driver.OnStopForward();
		Assert.False(driver.water.activeSelf);
	}

	[Fact]
	public void TrailerHandsOverAtTheShiftMarkerAndWinsOnTheParking()
	{
		LoadLevel1();
		bl_MiniMap map = MiniMap();
		// The shift marker sits under the truck, so the handover happens within the first two
		// frames.
		GameObject marker = Spot(300, 0, "parkingshift");
		GameObject truck = Make("Truck", 300, 2, 0);
		truck.AddComponent<Rigidbody>();
		TrailerParking trailer = truck.AddComponent<TrailerParking>();
		trailer.next_vehicle = Make("NextTruck");
		Make("Cab").transform.parent = trailer.next_vehicle.transform;
		Make("Trailer").transform.parent = trailer.next_vehicle.transform;
		trailer.next_free_target = Make("FreeTarget");
		trailer.next_rev_target = Make("ReverseTarget");
		trailer.next_parking = Make("NextParking");
		trailer.main = Make("MainCam").AddComponent<SmoothFollow>();
		trailer.free_cam = Make("FreeCam").AddComponent<SmoothFollowOld>();
		trailer.reverse_cam = Make("ReverseCam").AddComponent<SmoothFollow>();
		trailer.pre_inside_cam = Make("InsideCam").AddComponent<Camera>();
		trailer.next_inside_cam = Make("NextInsideCam").AddComponent<Camera>();
		trailer.next_inside_cam.enabled = false;
		trailer.bli = map;
		trailer.next_vehicle.SetActive(false);
		trailer.next_parking.SetActive(false);
		Frames(2);
		Assert.False(marker.activeSelf || trailer.pre_inside_cam.enabled);
		Assert.True(truck.GetComponent<Rigidbody>().isKinematic && trailer.next_inside_cam.enabled && trailer.next_parking.activeSelf && trailer.next_vehicle.activeSelf);
		// GetChild(1) is the Trailer part because Cab was parented first; the cameras and the
		// minimap must end up following it.
		Transform trailerPart = trailer.next_vehicle.transform.GetChild(1);
		Assert.Same(trailerPart, trailer.main.target);
		Assert.Same(trailer.next_free_target.transform, trailer.free_cam.target);
		Assert.Same(trailer.next_rev_target.transform, trailer.reverse_cam.target);
		Assert.Same(trailerPart.gameObject, map.Target);
		Assert.Null(GameObject.Find("Item[Button](Clone)"));
		Assert.False(Level.gameDialog.activeSelf);
		// A parking spot at the same place gives victory on the next frame, with no delay as with
		// the crash.
		Spot(300, 0, "parking");
		Frames(1);
		Assert.Equal("victory", Level.gameDialog.GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void TrailerTyresFollowTheWheelRpm()
	{
		TrailerTyreRotate trailer = Make("Trailer").AddComponent<TrailerTyreRotate>();
		trailer.Wheels = Make("Tyres");
		Make("Tyre1").transform.parent = trailer.Wheels.transform;
		Make("Tyre2").transform.parent = trailer.Wheels.transform;
		trailer.wh = Make("Wheel").AddComponent<WheelCollider>();
		trailer.wh.rpm = 10;
		// At 10 rpm, or 60 degrees a second, 25 frames of 0.02 s turn each tyre 30 degrees, so
		// forward.y is -sin 30 = -0.5.
		Frames(25);
		Assert.All(new[] { 0, 1 }, i => Assert.Equal(-0.5f, trailer.Wheels.transform.GetChild(i).forward.y, 3));
	}

	[Fact]
	public void TouchButtonsDriveBrakeAndSteerAndReleaseStopsSteering()
	{
		GameObject car = Make("Car", 0, 0, 50);
		car.AddComponent<Rigidbody>();
		wheels w = car.AddComponent<wheels>();
		w.Center_of_Mass = new Vector3(0, -1, 0);
		w.Center_of_Mass_Break = new Vector3(0, -2, 0);
		w.hcamera = Make("ButtonsCam").AddComponent<Camera>();
		w.tyres = new Transform[4];
		w.whels = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			w.tyres[i] = Make("Tyre").transform;
			w.whels[i] = Make("Wheel").transform;
			// All four colliders turn at 10 rpm; index 2 is read as the front wheel.
			w.whels[i].gameObject.AddComponent<WheelCollider>().rpm = 10;
		}
		w.fdisk = new[] { Make("Disk").transform, Make("Disk").transform };
		GameObject button = Box("Race", 0, 0, 10, 2, 2, 0.1f);
		// The mouse is at the screen centre, in line with the button box placed 10 units ahead on
		// z.
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2);
		WheelCollider front = w.whels[2].GetComponent<WheelCollider>();
		Touch(button, "Race");
		Assert.Equal((10f, 0f), (front.motorTorque, front.brakeTorque));
		Assert.Equal(w.Center_of_Mass, car.GetComponent<Rigidbody>().centerOfMass);
		Assert.Equal(-0.052f, w.tyres[0].forward.y, 3);
		Touch(button, "rightsteering");
		Frames(1);
		Assert.Equal(6f, front.steerAngle);
		// The disk's forward.x of 0.105 matches a 6 degree yaw, the same as the steer angle.
		Assert.Equal(0.105f, w.fdisk[0].forward.x, 3);
		// Moving off the button and releasing zeroes the steering but leaves the motor torque at
		// 10.
		Input.mousePosition = Vector3.zero;
		Input.Release(KeyCode.Mouse0);
		Frames(1);
		Assert.Equal((0f, 10f), (front.steerAngle, front.motorTorque));
		Assert.Equal(Vector3.forward, w.fdisk[0].forward);
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2);
		Touch(button, "leftsteering");
		Assert.Equal(-6f, front.steerAngle);
		Touch(button, "Brake");
		Input.Release(KeyCode.Mouse0);
		// Brake zeroes motor torque and steering, applies 50 brake torque and switches to the
		// braking centre of mass.
		Assert.Equal((0f, 50f, 0f), (front.motorTorque, front.brakeTorque, front.steerAngle));
		Assert.Equal(w.Center_of_Mass_Break, car.GetComponent<Rigidbody>().centerOfMass);
	}

	/// <summary>
	/// One box serves as every button: renaming it selects the control, then a press without
	/// release and one frame apply it.
	/// </summary>
	static void Touch(GameObject button, string name)
	{
		button.name = name;
		Input.Press(KeyCode.Mouse0);
		Frames(1);
	}
}

/// <summary>Compares tuples of floats to two decimals.</summary>
class FloatsNear : System.Collections.Generic.IEqualityComparer<(float, float)>, System.Collections.Generic.IEqualityComparer<(float, float, float)>
{
	/// <summary>
	/// The 0.005 tolerance makes values that agree to two decimals compare equal.
	/// </summary>
	static bool Near(float a, float b) => System.MathF.Abs(a - b) < 0.005f;
	public bool Equals((float, float) a, (float, float) b) => Near(a.Item1, b.Item1) && Near(a.Item2, b.Item2);
	public bool Equals((float, float, float) a, (float, float, float) b) => Near(a.Item1, b.Item1) && Near(a.Item2, b.Item2) && Near(a.Item3, b.Item3);
	/// <summary>
	/// A constant hash forces every comparison through Equals, since near values could hash
	/// differently.
	/// </summary>
	public int GetHashCode((float, float) t) => 0;
	public int GetHashCode((float, float, float) t) => 0;
}
