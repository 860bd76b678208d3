// The host's part: builds a level's objects as its scene would, with every public field of the
// scripts wired, and plays them as a player would.
using System;
using UnityEngine;

/// <summary>
/// Each instance owns one level's whole scene: the constructor fills the shared scene list, and the
/// public fields are the objects that Program and the tests drive, enter and tap. Building a second
/// Level drops the first one's objects from that list.
/// </summary>
public class Level
{
	public readonly GameObject truck, trailer, crane, mainCamera, pick, drop, truckparking, truckparking2, parking, backParking;

	public Level(int level)
	{
		// LoadLevel empties the shared scene list, so it must run before any Make call; an object
		// made earlier would get no frames.
		Application.LoadLevel(level);
		PlayerPrefs.SetInt("LevelNo", level);
		// A new game starts unpaused.
		TimeController.isGamePaused = false;

		// Only truckparking, at (0, 0, 10) straight ahead of the truck, and Back_Parking, at (25,
		// 0, 18), start active. truckparking2 and Parking start hidden at the origin until scripts
		// such as position_changes place and show them.
		truckparking = Trigger("truckparking", true, 0, 10);
		truckparking2 = Trigger("truckparking2", false, 0, 0);
		parking = Trigger("Parking", false, 0, 0);
		backParking = Trigger("Back_Parking", false, 25, 18);
		// One array is shared by truck_detection, truck_detection2 and CraneButton, so a script
		// that changes one slot changes it for all three.
		GameObject[] controls = { Make("control0"), Make("control1") };
		GameObject gameplay = Make("Gameplay"), craneArrow = Make("crane arrow", false);
		GameObject level_end = Make("level_end", false), change_position = Make("change_position", false), level4_change2 = Make("level4_change2", false);

		truck = Make("truck", true, "truck");
		GameObject truckCamera = Make("truck camera", true, "camera", truck);
		GameObject container = Make("container", true, "Untagged", truck), container2_false = Make("container2_false", true, "Untagged", truck);
		GameObject tuck_firstContainer = Make("tuck_firstContainer", true, "Untagged", truck), Replace_container = Make("Replace_container", false, "Untagged", truck);
		// The truck arrow is the truck's sixth child, index 5, after truck camera, container,
		// container2_false, tuck_firstContainer and Replace_container. The tests reach it by that
		// index, so adding a truck child above this line shifts it.
		Arrow(Make("truck arrow", true, "Untagged", truck), truckparking);
		Arrow(craneArrow, parking);
		Vehicle(truck, false, 5);
		trailer = Make("trailer", true, "truck_back");
		trailer.transform.position = new Vector3(0, 0, -8);
		// Vehicle returns the CarController so it can be switched off in the same statement. The
		// trailer stays non-kinematic but does not drive.
		Vehicle(trailer, false, 5).enabled = false;
		crane = Make("crane", true, "crane");
		crane.transform.position = new Vector3(20, 0, 0);
		// The crane starts kinematic with its CarController and Rotation off, so neither throttle
		// nor steering moves it until scripts hand control over.
		Vehicle(crane, true, 3).enabled = false;
		crane.GetComponent<Rotation>().enabled = false;
		GameObject arm = Make("crane arm", true, "Untagged", crane);
		arm.AddComponent<Animation>();
		Make("crane camera", true, "camera", crane);

		mainCamera = Make("Main Camera", true, "MainCamera");
		SmoothFollow follow = mainCamera.AddComponent<SmoothFollow>();
		follow.target = follow.truck = truck.transform;
		follow.crane_arm = arm.transform;
		follow.crane = crane.transform;
		follow.offset = new Vector3(0, 5, -10);
		GameDialogs dialogs = mainCamera.AddComponent<GameDialogs>();
		dialogs.successPanel = Make("success panel", false);
		dialogs.failedPanel = Make("failed panel", false);
		mainCamera.AddComponent<TimeController>();
		// Both buttons start hidden and are children of the main camera, so they keep their offset
		// from it while SmoothFollow moves the camera.
		pick = Make("pick button", false, "Untagged", mainCamera);
		pick.transform.localPosition = new Vector3(-3, -2, 1);
		pick.AddComponent<Collider>();
		drop = Make("drop button", false, "Untagged", mainCamera);
		drop.transform.localPosition = new Vector3(3, -2, 1);
		drop.AddComponent<Collider>();

		truck_detection td = truck.AddComponent<truck_detection>();
		td.parking = truckparking;
		// parking_ref and front_truck_parked are one object at (0, 0, 12), as are backTruck_ref
		// and back_truck_parked at (0, 0, 4).
		td.parking_ref = td.front_truck_parked = Pose("front_truck_parked", 0, 12, 0);
		td.backTruck_ref = td.back_truck_parked = Pose("back_truck_parked", 0, 4, 0);
		td.controls = controls;
		td.back_truck = trailer;
		td.crane = crane;
		td.gameobj = Pose("gameobj", 15, 18, 0).transform;
		td.parking_crane = parking;
		td.container = container;
		td.container2_false = container2_false;
		td.truck_obj = Pose("truck_obj", 12, 12, 0).transform;
		td.truck_obj2 = Pose("truck_obj2", 12, 14, 0).transform;
		td.floor_cont = Make("floor_cont", false);
		td.floor_cont2 = Make("floor_cont2", false);
		td.crane_rumtime = Pose("crane_rumtime", 15, 12, 180).transform;
		td.final_parking_obj = Pose("final_parking_obj", 30, 30, 90).transform;
		td.final_craneParking = Make("final_craneParking");
		td.floor_obj = Pose("floor_obj", 30, 12, 0).transform;
		td.floor_obj2 = Pose("floor_obj2", 30, 14, 0);
		td.truck_cont = Make("truck_cont");
		td.truck_cont2 = Make("truck_cont2");
		td.level_end = level_end;
		td.crane_arrow = craneArrow;
		td.change_position = change_position;

		truck_detection2 td2 = truck.AddComponent<truck_detection2>();
		td2.truck_parking = truckparking2;
		td2.front_truck_parked = Pose("front_truck_parked 1", 40, 0, 90);
		td2.truck_par_obj = td2.front_truck_parked.transform;
		td2.back_truck_parked = Pose("back_truck_parked 1", 32, 0, 90);
		td2.front_truck_park2 = Pose("front_truck_park2", 60, 0, 90);
		td2.back_truck_park2 = Pose("back_truck_park2", 52, 0, 90);
		td2.level4_change2 = level4_change2;
		td2.controls = controls;
		td2.crane_arrow = craneArrow;
		td2.crane = crane;
		td2.crane_parkingfirst = parking;
		td2.back_truck = trailer;

		truck.AddComponent<Detection>().GuiObjects = Make("GuiObjects", false);
		Detection2 lives = truck.AddComponent<Detection2>();
		// Five icons in each set: the ayazLife icons start shown and the jalnotraLife icons start
		// hidden.
		lives.ayazLife = new GameObject[5];
		lives.jalnotraLife = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			lives.ayazLife[i] = Make("ayazLife" + i);
			lives.jalnotraLife[i] = Make("jalnotraLife" + i, false);
		}

		CraneButton cb = crane.AddComponent<CraneButton>();
		// The Camera goes on the main camera beside SmoothFollow, so rays cast from cb.cam start
		// wherever the follow last put the camera.
		cb.cam = mainCamera.AddComponent<Camera>();
		cb.craneanimator = pick;
		cb.craneunanimator = drop;
		cb.Crane = arm;
		cb.HookWall = Make("HookWall", false);
		cb.CraneArrow = craneArrow;
		// Both fields point at Back_Parking.
		cb.Cranemainparking = cb.craneparking = backParking;
		// Wallhide pieces start shown and WallShow pieces start hidden; the tests watch one of
		// each flip per round.
		cb.Wallhide = new[] { Make("Wallhide0"), Make("Wallhide1") };
		cb.WallShow = new[] { Make("WallShow0", false), Make("WallShow1", false) };
		cb.Gameplay = gameplay;
		cb.controls = controls;
		cb.camera = truckCamera;
		cb.lifes = Make("lifes");
		cb.level_end = level_end;
		cb.level4_change2 = level4_change2;
		cb.change_position = change_position;
		cb.tuck_firstContainer = tuck_firstContainer;
		cb.first_parking = parking;
		cb.Replace_container = Replace_container;

		CraneParking cp = crane.AddComponent<CraneParking>();
		cp.parking = parking;
		cp.parkingRef = Pose("parkingRef", 15, 20, 90);
		cp.loaderarrow = craneArrow;
		cp.gamecontrol = gameplay;
		cp.main = backParking;
		cp.mainref = Pose("mainref", 25, 20, 270);
		cp.Craneplayer = pick;
		cp.Mainpositionplayer = drop;

		// The truck's two stops put "truckparking2" where the truck parks; the second moves the crane's bay beside it.
		position_changes pc = crane.AddComponent<position_changes>();
		// One one-element array serves both change and change1, so both stages move truckparking2,
		// once to the first front pose and once to the second.
		pc.change_objects = pc.change1_objects = new[] { truckparking2 };
		pc.change_refs = new[] { td2.front_truck_parked.transform };
		pc.change1_refs = new[] { td2.front_truck_park2.transform };
		pc.change2_objects = new[] { parking };
		pc.change2_refs = new[] { Pose("second bay", 55, 10, 0).transform };
	}

	/// <summary>
	/// The tag and parent are set before SetActive. With a null parent the object is a scene root,
	/// and an inactive parent hides its children, because activeInHierarchy walks up the chain.
	/// </summary>
	static GameObject Make(string name, bool active = true, string tag = "Untagged", GameObject parent = null)
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Height is always 0, and yaw is in degrees about the up axis. Poses serve both as reference
	/// spots that scripts copy and as targets that scripts reach by transform.
	/// </summary>
	static GameObject Pose(string name, float x, float z, float yaw)
	{
		GameObject g = Make(name);
		g.transform.position = new Vector3(x, 0, z);
		g.transform.rotation = new Quaternion(yaw);
		return g;
	}

	/// <summary>
	/// A Pose with a Collider, so Enter can pass that collider on to the scripts.
	/// </summary>
	static GameObject Trigger(string name, bool active, float x, float z)
	{
		GameObject g = Pose(name, x, z, 0);
		g.AddComponent<Collider>();
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// turnSpeed is degrees per second at full horizontal input, and speed is units per second at
	/// full vertical input; for example, 5 gives 0.1 units per 0.02 s frame.
	/// </summary>
	static CarController Vehicle(GameObject g, bool kinematic, float speed)
	{
		g.AddComponent<Rigidbody>().isKinematic = kinematic;
		g.AddComponent<Rotation>().turnSpeed = 45;
		CarController car = g.AddComponent<CarController>();
		car.speed = speed;
		return car;
	}

	/// <summary>
	/// This is an instance method because it reads backParking, parking and truckparking2, so the
	/// Trigger calls must run before any Arrow call.
	/// </summary>
	void Arrow(GameObject arrow, GameObject target)
	{
		TargetPod pod = arrow.AddComponent<TargetPod>();
		pod.target = target.transform;
		pod.main = backParking.transform;
		pod.first_Parking = pod.crane_firstParking = parking.transform;
		pod.truckparking = truckparking2.transform;
	}

	public void Run(float seconds)
	{
		// The frame count is seconds / 0.02, rounded: 2.1 s gives 105 frames and 0.5 s gives 25.
		// While timeScale is 0 the frames still run, but Time.time stands still.
		for (int n = (int)MathF.Round(seconds / Host.frameSeconds); n > 0; n--)
			Host.Frame();
	}

	// Holds the accelerator down: whatever is drivable drives.
	public void Drive(float seconds)
	{
		// Every enabled, non-kinematic CarController moves. For example, Drive(1) on a fresh level
		// gives 50 frames × 0.02 × 5, so the truck goes from the origin to about (0, 0, 5).
		Host.SetAxis("Vertical", 1);
		Run(seconds);
		Host.SetAxis("Vertical", 0);
	}

	public void Enter(GameObject who, GameObject trigger)
	{
		Console.WriteLine($"{who.name} enters {trigger.name}");
		// Calls OnTriggerEnter at once on every behaviour of who, with no overlap check and
		// without waiting for a frame.
		who.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
	}

	public void Tap(GameObject button)
	{
		Console.WriteLine($"tap {button.name}");
		// The camera's ray starts at its own position plus this x and y. The button sits at that
		// same x and y and one unit ahead in z, inside the raycast's box, so an active button is
		// hit.
		Host.Press(button.transform.localPosition.x, button.transform.localPosition.y);
		// Exactly one frame sees the press, because Frame clears mouseDown at its end.
		Host.Frame();
	}

	// One crane round: into its bay, pick, back to the main bay, drop.
	public void Round()
	{
		// When the crane is drivable, half a second at speed 3 moves it 1.5 units. The bay entry
		// is then sent directly, so the crane never needs to reach the bay.
		Drive(0.5f);
		Enter(crane, parking);
		Tap(pick);
		Run(5.1f);
		Enter(crane, backParking);
		Tap(drop);
		Run(3.1f);
	}
}
