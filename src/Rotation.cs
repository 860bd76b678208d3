using UnityEngine;
using System.Collections;

/// <summary>
/// Steers its object about the up axis by the horizontal input.
/// </summary>
public class Rotation : MonoBehaviour {

	public float turnSpeed;

	// Update is called once per frame
	void Update () {
		transform.Rotate(0, Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, 0);
	}
}
