/*
 * Handles a truck that reaches the trigger named truckparking2, which can happen more than once.
 * The entry count i1 picks the snap pose: the first pose on entry 1, the second pose on entry 2.
 * On entry 2 it also calls change2 on the crane's position_changes. Each entry freezes the truck,
 * turns off truck driving, all controls, the camera and the life icons. A 3-second coroutine then
 * hands driving and the GUI to the crane.
 */
using UnityEngine;
using System.Collections;

public class truck_detection2 :MonoBehaviour {
	
	public GameObject truck_parking;
	public Transform truck_par_obj;
	bool parked;
	
	public GameObject level4_change2;
	public GameObject[] controls;
	public GameObject crane_arrow;
	public GameObject crane;
	public GameObject crane_parkingfirst;

	/// <summary>
	/// After the first entry i1 is 1 and uses front_truck_parked. After the second it is 2 and uses
	/// front_truck_park2. A higher count matches neither branch, so the truck stays frozen where it
	/// stopped.
	/// </summary>
	public int i1;
	/// <summary>
	/// Cleared only on the first entry (check11) and the second entry (check12).
	/// </summary>
	public bool check11;
	public bool check12;
	public GameObject back_truck;
	public GameObject front_truck_parked;
	public GameObject back_truck_parked;
	
	public GameObject front_truck_park2;
	public GameObject back_truck_park2;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnTriggerEnter(Collider col)
	{
		// parked is never set here, so this trigger can fire again; i1 counts the entries.
		if(col.collider.name=="truckparking2" && !parked)
		{
			
			i1++;
			Debug.Log("truck parking1");
			
			col.collider.gameObject.SetActive(false);
			// Kinematic first, so the pose assignments below are not undone by physics.
			transform.rigidbody.isKinematic = true;
			level4_change2.SetActive(true);
			
			if(i1==1)
			{
				transform.position = front_truck_parked.transform.position;
				transform.rotation = front_truck_parked.transform.rotation;
				back_truck.transform.position =  back_truck_parked.transform.position;
				back_truck.transform.rotation = back_truck_parked.transform.rotation;
				back_truck.GetComponent<Rigidbody>().isKinematic = true;
				back_truck.GetComponent<CarController>().enabled = false;
				
				check11 = false;
				
			}
			if(i1==2)
			{
				transform.position = front_truck_park2.transform.position;
				transform.rotation = front_truck_park2.transform.rotation;
				back_truck.transform.position =  back_truck_park2.transform.position;
				back_truck.transform.rotation = back_truck_park2.transform.rotation;
				back_truck.GetComponent<Rigidbody>().isKinematic = true;
				back_truck.GetComponent<CarController>().enabled = false;
				
				check12 = false;
				
				crane.GetComponent<position_changes>().change2();
			}
			
			
			GameObject.FindWithTag("truck").GetComponent<Rotation>().enabled = false;
			GameObject.FindWithTag("truck").GetComponent<CarController>().enabled = false;
			
			// Unlike the single-park version, this hides every entry in controls.
			for(int i=0;i<=controls.Length-1;i++)	
				controls[i].SetActive(false);
			
			// Requires an active object tagged camera at the moment of each entry.
			GameObject.FindWithTag("camera").SetActive(false);
			
			for(int i=0;i<5;i++)
			{
				GetComponent<Detection2>().ayazLife[i].SetActive(false);
			}
			
			
			StartCoroutine("delay");
			
			Debug.Log(i1);
		}
	}
	
	
	IEnumerator delay()
	{
		// Runs 3 seconds after each entry, re-enabling the crane's CarController, Rotation and
		// physics.
		yield return new WaitForSeconds(3);
		
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetLastTarget");
		
		crane_arrow.SetActive(true);
		crane.GetComponent<CarController>().enabled = true;
		crane.GetComponent<Rotation>().enabled = true;
		crane.GetComponent<Rigidbody>().isKinematic = false;
		
		GetComponent<Detection>().GuiObjects.SetActive(true);
		
		crane_parkingfirst.SetActive(true);
	}
}
