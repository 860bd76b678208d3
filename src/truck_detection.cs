/*
 * Runs the one-time hand-over from truck to crane when the truck enters the trigger named
 * truckparking. The trigger freezes the truck and trailer at the snap poses and turns off truck
 * driving and the first two control objects. It also turns on level_end and moves the crane to its
 * runtime pose. After 2.02 seconds the delay coroutine swaps the containers onto the floor, places
 * the crane parking targets, hides the camera and life icons, and gives driving to the crane. The
 * loaded level index picks the extras: levels 3 and 4 also handle a second container.
 */
using UnityEngine;
using System.Collections;

public class truck_detection :MonoBehaviour {
	
	public GameObject parking;
	public GameObject parking_ref;
	/// <summary>
	/// Starts false and is set true at the end of the trigger branch.
	/// </summary>
	bool parked;
	public GameObject[] controls;
	public GameObject back_truck;
	public GameObject crane;
	public Transform gameobj;
	public GameObject parking_crane;
	public GameObject container;
	public GameObject container2_false;
	public Transform truck_obj;
	public Transform truck_obj2;
	public GameObject floor_cont;
	public GameObject floor_cont2;
	
	public Transform crane_rumtime;
	public Transform final_parking_obj;
	public GameObject final_craneParking;
	public Transform floor_obj;
	public GameObject floor_obj2;
	public GameObject truck_cont;
	public GameObject truck_cont2;
	public GameObject level_end;
	public GameObject crane_arrow;
	public GameObject change_position;
	public GameObject backTruck_ref;
	public GameObject front_truck_parked;
	public GameObject back_truck_parked;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnTriggerEnter(Collider col)
	{
		
		// The trigger object is deactivated and parked set, so this branch runs at most once per load.
		if(col.collider.name=="truckparking" && !parked)
		{
			
			Debug.Log("truck parking1");
			col.collider.gameObject.SetActive(false);
			// Setting the rigidbody kinematic first stops physics from moving the truck off the
			// pose it is snapped to below.
			transform.rigidbody.isKinematic = true;
			level_end.SetActive(true);
			// Only levels 5 and 6 show change_position; other levels leave it as it is.
			if(Application.loadedLevel == 5){
								change_position.SetActive(true);
						}
			
			if(Application.loadedLevel == 6){
				change_position.SetActive(true);
			}
			
			transform.position = front_truck_parked.transform.position;
			transform.rotation = front_truck_parked.transform.rotation;
			
			back_truck.transform.position =  back_truck_parked.transform.position;
			back_truck.transform.rotation = back_truck_parked.transform.rotation;
			
			
			// Only levels 2, 3 and 4 freeze the trailer here, and level 5 freezes the truck_back
			// object further down instead.
			if(Application.loadedLevel == 3 || Application.loadedLevel == 4 || Application.loadedLevel == 2)
				back_truck.GetComponent<Rigidbody>().isKinematic = true;
			if(Application.loadedLevel == 4)
				GameObject.FindWithTag("truck").GetComponent<Rigidbody>().isKinematic = true;

			/*	changing controls off	*/
			
			GameObject.FindWithTag("truck").GetComponent<Rotation>().enabled = false;
			GameObject.FindWithTag("truck").GetComponent<CarController>().enabled = false;
			
			// Only indices 0 and 1 are hidden, so controls needs at least two entries; any further
			// entries stay active.
			for(int i=0;i<=1;i++)	
			controls[i].SetActive(false);

			

			/*	back turck at last level controls */

			if(Application.loadedLevel == 5){
				GameObject.FindWithTag("truck_back").GetComponent<Rigidbody>().isKinematic = true;
			}
			
			crane.transform.position = crane_rumtime.transform.position;
			crane.transform.rotation = crane_rumtime.transform.rotation;


			// Started by name, so renaming delay breaks this call without a compile error.
			StartCoroutine("delay");

						parked=true;
				}
	
	
	
		}

	IEnumerator delay()
	{
		// Everything below runs once, 2.02 seconds after the trigger, when the truck is already
		// frozen in place.
		yield return new WaitForSeconds(2.02f);
		crane_arrow.SetActive(true);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetLastTarget");
		container.SetActive(false);
		floor_cont.SetActive(true);
		
		// Levels 3 and 4 carry a second container, which follows the same pattern as the first:
		// the truck copy is hidden and the floor copy is shown and snapped to truck_obj2.
		if(Application.loadedLevel == 3 || Application.loadedLevel == 4){
			container2_false.SetActive(false);
		}
		
		parking_crane.SetActive(true);
		parking_crane.transform.position = gameobj.transform.position;
		parking_crane.transform.rotation = gameobj.transform.rotation;
		
		if(Application.loadedLevel == 3 || Application.loadedLevel == 4){
			floor_cont2.SetActive(true);
		}
		
		floor_cont.transform.position = truck_obj.transform.position;
		floor_cont.transform.rotation = truck_obj.transform.rotation;
		
		if(Application.loadedLevel == 3 || Application.loadedLevel == 4){
			floor_cont2.transform.position = truck_obj2.transform.position;
			floor_cont2.transform.rotation = truck_obj2.transform.rotation;
		}
		
		// FindWithTag finds only active objects, so an active object tagged camera must exist at
		// this point.
		GameObject.FindWithTag("camera").SetActive(false);
		
		// Hides indices 0 to 4, so Detection2.ayazLife must hold at least five entries.
		for(int i=0;i<5;i++)
			GetComponent<Detection2>().ayazLife[i].SetActive(false);
		
		// These are the same component types that were disabled on the truck, so driving control
		// passes to the crane.
		crane.GetComponent<CarController>().enabled = true;
		crane.GetComponent<Rotation>().enabled = true;
		crane.GetComponent<Rigidbody>().isKinematic = false;
		
		GetComponent<Detection>().GuiObjects.SetActive(true);
		
		final_craneParking.transform.position = final_parking_obj.transform.position;
		final_craneParking.transform.rotation = final_parking_obj.transform.rotation;
		truck_cont.transform.position = floor_obj.transform.position;
		truck_cont.transform.rotation = floor_obj.transform.rotation;
		
		if(Application.loadedLevel == 3 || Application.loadedLevel == 4){
			truck_cont2.transform.position = floor_obj2.transform.position;
			truck_cont2.transform.rotation = floor_obj2.transform.rotation;
		}


	}
}
