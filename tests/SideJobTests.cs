/*
 * Tests for scripts outside the main level flow: the crane's collisions with walkers,
 * CollisionEffects' damage visuals and DelItSelf's rise. Walker builds a tagged object that walks
 * toward (0, 0, 100) at speed 1. Model builds a nested hierarchy whose visuals Shown reads back as
 * a string of indices.
 */
using UnityEngine;
using Xunit;

public class SideJobTests
{
	static GameObject Walker(string tag)
	{
		GameObject walker = new GameObject(tag) { tag = tag };
		walker.AddComponent<Collider>();
		walker.AddComponent<Animation>();
		hoMove move = walker.AddComponent<hoMove>();
		move.waypoints = new[] { new GameObject("waypoint").transform };
		move.waypoints[0].position = new Vector3(0, 0, 100);
		move.speed = 1;
		return walker;
	}

	[Fact]
	public void TheCraneHittingACivilianFailsTheLevelTwoSecondsLater()
	{
		Level level = new Level(2);
		GameObject failed = level.mainCamera.GetComponent<GameDialogs>().failedPanel;
		GameObject other = Walker("Untagged"), civilian = Walker("Civilian");
		// Half a second, 25 frames, starts both walkers, so each has moved about 0.5 units before
		// the collisions.
		level.Run(0.5f);
		// An untagged hit comes first and must change nothing; the Civilian hit must start its
		// Death clip and stop its walk.
		level.crane.SendMessage("OnCollisionEnter", new Collision { collider = other.GetComponent<Collider>() });
		level.crane.SendMessage("OnCollisionEnter", new Collision { collider = civilian.GetComponent<Collider>() });
		Assert.True(civilian.animation.IsPlaying("Death"));
		Vector3 civilianAt = civilian.transform.position, otherAt = other.transform.position;
		level.Run(1.9f);
		Assert.False(failed.activeSelf);
		// The failure panel must appear between 1.9 s and 2.1 s after the hit.
		level.Run(0.2f);
		Assert.True(failed.activeSelf);
		Assert.Equal(civilianAt, civilian.transform.position);
		Assert.False(other.animation.IsPlaying("Death"));
		Assert.NotEqual(otherAt, other.transform.position);
	}

	// An object with child 0, whose child 0 holds count hidden visuals.
	static GameObject Model(string name, int count)
	{
		GameObject model = new GameObject(name), set = new GameObject("set");
		new GameObject("body").transform.parent = model.transform;
		// Child 0 is body, and set hangs under body, so Shown's path
		// GetChild(0).GetChild(0).GetChild(i) reaches each visual.
		set.transform.parent = model.transform.GetChild(0);
		for (int i = 0; i < count; i++)
		{
			GameObject visual = new GameObject("visual" + i);
			visual.transform.parent = set.transform;
			visual.SetActive(false);
		}
		return model;
	}

	// The indices of the shown visuals, as one string.
	static string Shown(GameObject model, int count)
	{
		string shown = "";
		for (int i = 0; i < count; i++)
			if (model.transform.GetChild(0).GetChild(0).GetChild(i).gameObject.activeSelf)
				shown += i;
		return shown;
	}

	[Fact]
	public void EachSidesExitShowsItsDamageAndTheExitAfterTheThirdHitTheFinalState()
	{
		// Clears the scene so only this test's objects get frames.
		Application.LoadLevel(0);
		PlayerPrefs.SetInt("BusNo", 1);
		GameObject[] buses = { Model("bus0", 5), Model("bus1", 5) };
		GameObject root = Model("root", 9), bus = buses[1];
		GameObject body = new GameObject("collider");
		body.transform.parent = root.transform;
		body.AddComponent<CollisionEffects>().playerBuses = buses;
		// One frame lets CollisionEffects run Start before any exit is sent.
		Host.Frame();

		// Each entry gives the exit's tag and the visuals expected to be shown on the bus and on
		// the root after it. The test expects BusNo 1 to pick buses[1], so buses[0] must stay
		// blank.
		foreach (var (tag, busShows, rootShows) in new[] { ("PFCol", "1", "0"), ("Untagged", "1", "0"), ("PBCol", "0", "3"), ("PSCol", "2", "7"), ("PFCol", "3", "8") })
		{
			body.SendMessage("OnTriggerExit", new GameObject(tag) { tag = tag }.AddComponent<Collider>());
			Assert.Equal(busShows, Shown(bus, 5));
			Assert.Equal(rootShows, Shown(root, 9));
		}
		Assert.Equal("", Shown(buses[0], 5));
	}

	[Fact]
	public void DelItSelfRisesATenthEachFrame()
	{
		Application.LoadLevel(0);
		GameObject parent = new GameObject("parent"), riser = new GameObject("riser");
		parent.transform.position = new Vector3(0, 5, 0);
		riser.transform.parent = parent.transform;
		riser.AddComponent<DelItSelf>();
		for (int i = 0; i < 3; i++)
			Host.Frame();
		// Three frames at a tenth each give a local y of 0.3, compared to four decimal places. The
		// parent's y of 5 is not part of localPosition.
		Assert.Equal(0.3f, riser.transform.localPosition.y, 4);
	}
}
