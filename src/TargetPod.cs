using UnityEngine;
using System.Collections;

/// <summary>
/// The guidance arrow: each frame it turns to face its target; each method points it at the spot it names.
/// </summary>
public class TargetPod : MonoBehaviour {

	public Transform target;
	public Transform main, first_Parking, truckparking, crane_firstParking;

	// Update is called once per frame
	void Update () {
		transform.LookAt(target);
	}

	public void BackTomain () {
		target = main;
	}

	public void backToFirst_Parking () {
		target = first_Parking;
	}

	public void back_toTruckparking () {
		target = truckparking;
	}

	public void backTOcrane_firstParking () {
		target = crane_firstParking;
	}
}
