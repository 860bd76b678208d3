using UnityEngine;
using System.Collections;

/// <summary>
/// On the main camera: the time scale follows isGamePaused each frame.
/// </summary>
public class TimeController : MonoBehaviour {

	public static bool isGamePaused;

	// Update is called once per frame
	void Update () {
		Time.timeScale = isGamePaused ? 0 : 1;
	}
}
