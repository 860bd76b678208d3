using UnityEngine;
using Xunit;

// The stand-in's scene is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	static Level Parked(int number)
	{
		Level level = new Level(number);
		level.Drive(1);
		level.Enter(level.truck, level.truckparking);
		level.Run(2.1f);
		return level;
	}

	static GameObject Success(Level level) => level.mainCamera.GetComponent<GameDialogs>().successPanel;

	static bool Drivable(GameObject vehicle) =>
		vehicle.GetComponent<CarController>().enabled && !vehicle.GetComponent<Rigidbody>().isKinematic;

	// The camera sits at its offset from what it follows once a frame has run.
	static void AssertFollows(Level level, GameObject target)
	{
		level.Run(0.02f);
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
		level.Enter(level.truck, level.backParking);
		level.Run(2.1f);
		Assert.True(Drivable(level.truck));

		level.Enter(level.truck, level.truckparking);
		level.Run(2.1f);
		level.Drive(1);
		Vector3 craneAt = level.crane.transform.position;
		level.Enter(level.truck, level.truckparking);
		level.Run(2.1f);
		Assert.Equal(craneAt, level.crane.transform.position);
	}

	[Fact]
	public void ATapBesideTheButtonStartsNothing()
	{
		Level level = Parked(2);
		level.Enter(level.crane, level.parking);
		Host.Press(level.pick.transform.localPosition.x + 1, level.pick.transform.localPosition.y);
		level.Run(5.1f);
		Assert.True(level.pick.activeSelf);
		Assert.True(level.crane.GetComponent<CraneButton>().Wallhide[0].activeSelf);
	}
}
