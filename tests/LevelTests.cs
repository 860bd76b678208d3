/*
 * xUnit tests that build levels through Level, play them with throttle, direct trigger entries and
 * button taps, and then check panels, drivability, the camera's target and which objects are
 * shown. Most tests start from Parked, where the truck has been driven and has entered its
 * parking. Each new Level clears the shared scene and unpauses the game. Time.time and
 * Time.timeScale carry over between tests, and TimeController restores a scale of 1 during the
 * first frame.
 */
using UnityEngine;
using Xunit;

// The stand-in's scene is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	/// <summary>
	/// Drive(1) takes the truck to about z = 5, and the entry is then sent directly. The 2.1 s run
	/// is 105 frames.
	/// </summary>
	static Level Parked(int number)
	{
		Level level = new Level(number);
		level.Drive(1);
		level.Enter(level.truck, level.truckparking);
		level.Run(2.1f);
		return level;
	}

	static GameObject Success(Level level) => level.mainCamera.GetComponent<GameDialogs>().successPanel;

	/// <summary>
	/// Both conditions are needed: the scripts take control away either by disabling the
	/// CarController or by making the Rigidbody kinematic.
	/// </summary>
	static bool Drivable(GameObject vehicle) =>
		vehicle.GetComponent<CarController>().enabled && !vehicle.GetComponent<Rigidbody>().isKinematic;

	// The camera sits at its offset from what it follows once a frame has run.
	static void AssertFollows(Level level, GameObject target)
	{
		// One frame runs first so that SmoothFollow's LateUpdate has placed the camera.
		level.Run(Host.frameSeconds);
		Assert.Equal(target.transform.position + level.mainCamera.GetComponent<SmoothFollow>().offset, level.mainCamera.transform.position);
	}

	[Fact]
	public void Level2_PlaysFromTheTrucksParkingToTheSuccessPanel()
	{
		Level level = Parked(2);
		CraneButton crane = level.crane.GetComponent<CraneButton>();
		Assert.True(level.truck.GetComponent<Rigidbody>().isKinematic);
		Assert.False(level.truck.GetComponent<CarController>().enabled);
		Vector3 truckAt = level.truck.transform.position, craneAt = level.crane.transform.position;
		// After parking, the throttle must move only the crane, leaving the truck where it
		// stopped.
		level.Drive(1);
		Assert.Equal(truckAt, level.truck.transform.position);
		Assert.NotEqual(craneAt, level.crane.transform.position);
		AssertFollows(level, level.crane);

		level.Round();
		Assert.False(crane.Wallhide[0].activeSelf);
		Assert.True(crane.WallShow[0].activeSelf);
		level.Run(5.1f);
		Assert.True(Success(level).activeSelf);
		Assert.True(Drivable(level.truck));
	}

	[Fact]
	public void ASecondParkingEntryOrAnotherColliderChangesNothing()
	{
		Level level = new Level(2);
		level.Run(0.1f);
		// Back_Parking is not the truck's trigger, so the truck must stay drivable.
		level.Enter(level.truck, level.backParking);
		level.Run(2.1f);
		Assert.True(Drivable(level.truck));

		level.Enter(level.truck, level.truckparking);
		level.Run(2.1f);
		level.Drive(1);
		Vector3 craneAt = level.crane.transform.position;
		// A second entry into the same parking must not move the crane again.
		level.Enter(level.truck, level.truckparking);
		level.Run(2.1f);
		Assert.Equal(craneAt, level.crane.transform.position);
	}

	[Fact]
	public void ATapBesideTheButtonStartsNothing()
	{
		Level level = Parked(2);
		level.Enter(level.crane, level.parking);
		// The press lands one unit right of pick's x. Pick sits at local x = -3 and the ray at -2,
		// and the gap of 1 is over the raycast's 0.5 tolerance, so nothing is hit.
		Host.Press(level.pick.transform.localPosition.x + 1, level.pick.transform.localPosition.y);
		level.Run(5.1f);
		Assert.True(level.pick.activeSelf);
		Assert.True(level.crane.GetComponent<CraneButton>().Wallhide[0].activeSelf);
	}

	[Theory]
	[InlineData(3)]
	[InlineData(4)]
	public void Levels3And4_PlayTwoRoundsToTheSuccessPanel(int number)
	{
		Level level = Parked(number);
		truck_detection td = level.truck.GetComponent<truck_detection>();
		CraneButton crane = level.crane.GetComponent<CraneButton>();
		Assert.False(td.container2_false.activeSelf);
		Assert.True(td.floor_cont2.activeSelf);
		Assert.Equal(td.truck_obj2.position, td.floor_cont2.transform.position);
		Assert.Equal(td.floor_obj2.transform.position, td.truck_cont2.transform.position);

		level.Round();
		// After the first round, only the first wall pair has flipped.
		Assert.Equal(new[] { false, true }, new[] { crane.Wallhide[0].activeSelf, crane.Wallhide[1].activeSelf });
		Assert.Equal(new[] { true, false }, new[] { crane.WallShow[0].activeSelf, crane.WallShow[1].activeSelf });
		Assert.True(level.parking.activeSelf);
		Assert.True(Drivable(level.crane));
		Assert.Same(level.parking.transform, crane.CraneArrow.GetComponent<TargetPod>().target);

		level.Round();
		Assert.False(crane.Wallhide[1].activeSelf);
		Assert.True(crane.WallShow[1].activeSelf);
		// The panel must appear between 4.5 s (225 frames) and 5.0 s after the second round.
		level.Run(4.5f);
		Assert.False(Success(level).activeSelf);
		level.Run(0.5f);
		Assert.True(Success(level).activeSelf);
		Assert.True(Drivable(level.truck));
		AssertFollows(level, level.truck);
	}

	[Theory]
	[InlineData(5)]
	[InlineData(6)]
	public void Levels5And6_HandControlToTheTruckThenPauseAfterTheLastDrop(int number)
	{
		Level level = Parked(number);
		CraneButton crane = level.crane.GetComponent<CraneButton>();
		Assert.True(crane.change_position.activeSelf);

		level.Round();
		level.Run(3.1f);
		Assert.True(Drivable(level.truck));
		AssertFollows(level, level.truck);
		// Child 5 of the truck is its arrow.
		Assert.Same(level.truckparking2.transform, level.truck.transform.GetChild(5).GetComponent<TargetPod>().target);
		Assert.True(level.truckparking2.activeSelf);
		Assert.False(crane.tuck_firstContainer.activeSelf);
		Assert.True(crane.Replace_container.activeSelf);
		Assert.All(level.truck.GetComponent<Detection2>().jalnotraLife, life => Assert.True(life.activeSelf));

		level.Enter(level.truck, level.truckparking2);
		level.Run(3.1f);
		level.Round();
		level.Run(5.1f);
		Assert.True(level.truckparking2.activeSelf);
		Assert.Equal(level.truck.GetComponent<truck_detection2>().front_truck_park2.transform.position, level.truckparking2.transform.position);
		Assert.False(Success(level).activeSelf);

		level.Enter(level.truck, level.truckparking2);
		level.Run(3.1f);
		level.Round();
		level.Run(4.5f);
		Assert.False(TimeController.isGamePaused);
		// Time.timeScale reads 0 only after a frame has run in which TimeController saw the pause.
		level.Run(0.6f);
		Assert.True(Success(level).activeSelf);
		Assert.True(TimeController.isGamePaused);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TheTrucksTwoStopsSnapToTheirPosesAndOnlyTheSecondCallsChange2()
	{
		Level level = Parked(5);
		level.Round();
		level.Run(3.1f);
		truck_detection2 td2 = level.truck.GetComponent<truck_detection2>();
		Transform secondBay = level.crane.GetComponent<position_changes>().change2_refs[0];
		level.Enter(level.truck, level.truckparking2);
		// Enter acts without any frame, so the truck and trailer have already snapped to their
		// poses.
		Assert.Equal(td2.front_truck_parked.transform.position, level.truck.transform.position);
		Assert.Equal(td2.back_truck_parked.transform.rotation, level.trailer.transform.rotation);
		Assert.True(td2.level4_change2.activeSelf);
		Assert.NotEqual(secondBay.position, level.parking.transform.position);
		// The crane's bay and drivability come back between 2.9 s and 3.1 s after the stop.
		level.Run(2.9f);
		Assert.False(level.parking.activeSelf || Drivable(level.crane));
		level.Run(0.2f);
		Assert.True(level.parking.activeSelf);
		Assert.True(Drivable(level.crane));

		level.Enter(level.truck, level.truckparking2);
		Assert.Equal(td2.front_truck_park2.transform.position, level.truck.transform.position);
		Assert.Equal(td2.back_truck_park2.transform.position, level.trailer.transform.position);
		Assert.Equal(secondBay.position, level.parking.transform.position);
	}
}
