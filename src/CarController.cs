using UnityEngine;
using System.Collections;

/// <summary>
/// Drives its object along its facing by the vertical input; the scripts turn it off, or make the
/// Rigidbody kinematic, to take control away.
/// </summary>
public class CarController : MonoBehaviour {

	public float speed;

	// Update is called once per frame
	void Update () {
		if(!rigidbody.isKinematic)
			transform.position += transform.forward * Input.GetAxis("Vertical") * speed * Time.deltaTime;
	}
}
