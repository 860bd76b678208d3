/*
 * Snaps the crane into one of two reference poses when it enters the "Parking" or "Back_Parking"
 * trigger, and fails the level on its first collision with a civilian. Each parking entry hides
 * the trigger it hit, freezes the crane and turns off the loader arrow, rotation and game
 * controls. Parking aligns to parkingRef and activates Craneplayer, while Back_Parking aligns to
 * mainref and activates Mainpositionplayer. A civilian hit plays that civilian's death, stops its
 * movement coroutines and opens the failure dialog two seconds later.
 */
using UnityEngine;
using System.Collections;

public class CraneParking : MonoBehaviour {
		RaycastHit hit;

		public GameObject parking, parkingRef;
		public GameObject loaderarrow;
		public GameObject gamecontrol;
		private Camera cam ;
		public GameObject main, mainref;
		public GameObject Craneplayer, Mainpositionplayer;
		private  SmoothFollow smoothFollowScript;
		bool atParking;
		bool atBackParking;
		int i;

		public bool end;

		// Use this for initialization
		void Start () {

				i = 0;
		}
		
		// Update is called once per frame
		void Update () {


		}

		void OnTriggerEnter (Collider col)
		{

				// atParking and atBackParking alternate so each bay triggers once before the other
				// bay is used; the bay trigger is also hidden.
				if (col.collider.name == "Parking" && atParking == false) {
						col.collider.gameObject.SetActive (false);
						transform.rigidbody.isKinematic = true;
						loaderarrow.SetActive (false);
						transform.gameObject.GetComponent<Rotation> ().enabled = false;
						gamecontrol.SetActive (false);

						
				// Only x and z come from parkingRef; the crane keeps its current height.
				transform.position =  new Vector3(parkingRef.transform.position.x,transform.position.y, parkingRef.transform.position.z) ;
						transform.rotation = parkingRef.transform.rotation ;
						// The camera retarget is sent once here, while the Back_Parking branch
						// sends it both before and after moving.
						GameObject.FindWithTag ("MainCamera").SendMessageUpwards ("SetTar");
		
						Craneplayer.SetActive (true);
		
						atParking = true;
						atBackParking = false;
				}
				if (col.collider.name == "Back_Parking" && atBackParking == false) {
						GameObject.FindWithTag ("MainCamera").SendMessageUpwards ("SetTar");
						col.collider.gameObject.SetActive (false);
						transform.rigidbody.isKinematic = true;
						loaderarrow.SetActive (false);
						transform.gameObject.GetComponent<Rotation> ().enabled = false;
						gamecontrol.SetActive (false);

			
				transform.position = new Vector3(mainref.transform.position.x,transform.position.y, mainref.transform.position.z) ;
					
			transform.rotation = mainref.transform.rotation;
						GameObject.FindWithTag ("MainCamera").SendMessageUpwards ("SetTar");
						Mainpositionplayer.SetActive (true);
						atBackParking = true;
						atParking = false;
						// Counts entries into the back parking.
						i = i + 1;
				}
		}
    void OnCollisionEnter(Collision Col){
				// The first civilian hit ends the level: later hits neither replay the death
				// nor open the failure dialog again.
				if(Col.collider.tag=="Civilian" && end == false)
				{
						end = true;
						// The civilian must have an Animation with a "Death" clip and a hoMove
						// component.
						Col.gameObject.GetComponent<Animation>().Play("Death");
						Col.gameObject.GetComponent<hoMove>().StopAllCoroutines();

						StartCoroutine(FailWait());
		
				}
		}
		/// <summary>
		/// Opens the failure dialog two seconds after the civilian hit.
		/// </summary>
		IEnumerator FailWait()
		{
				
				yield return new WaitForSeconds(2f);
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
		}
}
