using UnityEngine;
using System.Collections;

/// <summary>
/// On the main camera: follows its target at a fixed offset. The scripts switch the target by
/// messages: SetTar to the crane arm, SetTar2 and SetLastTarget to the crane, ChangeTarget to the truck.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public Transform target;
	public Transform crane_arm, crane, truck;
	public Vector3 offset;

	void LateUpdate () {
		transform.position = target.position + offset;
	}

	void SetTar () {
		target = crane_arm;
	}

	void SetTar2 () {
		target = crane;
	}

	void SetLastTarget () {
		target = crane;
	}

	void ChangeTarget () {
		target = truck;
	}
}
