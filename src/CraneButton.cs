/*
 * Drives a crane's pick-and-drop sequence from taps on two clickable objects, then hands control
 * between the crane and a truck depending on the loaded scene index. Update raycasts from cam on
 * each mouse-down: hitting craneanimator plays the crane animation and starts Pick, and hitting
 * craneunanimator plays "Drop" and starts Drop. Each button hides itself once it is clicked. Pick
 * and Drop hide or show wall objects chosen by scene and by the counters i and j, wait for the
 * animation, retarget the main camera and re-enable driving. Drop may start delay, which can show
 * the success dialog and then activates the truck, its controls and its indicators.
 */
using UnityEngine;
using System.Collections;

public class CraneButton : MonoBehaviour {
		public Camera cam;
		RaycastHit hit ;
		Ray ray;
		public	GameObject craneanimator;
		public	GameObject craneunanimator;
		public GameObject Crane;
		public GameObject HookWall;
		public GameObject CraneArrow;
		public GameObject Cranemainparking;
		/// <summary>
		/// Walls hidden on pick and shown on drop; in scenes 3 and 4 they are indexed by i and j,
		/// so both arrays need at least two entries.
		/// </summary>
		public GameObject[] Wallhide;
		public GameObject[] WallShow;
		public GameObject Gameplay;
		public GameObject craneparking;
		public GameObject[] controls;
		public int levelSelected;
		public GameObject camera, lifes;
		public GameObject level_end;
		public GameObject level4_change2;
		public GameObject change_position;
		public GameObject tuck_firstContainer;
		private  SmoothFollow smoothFollowScript;
		public GameObject first_parking;
		public GameObject Replace_container;
		/// <summary>
		/// Pick counter, starting at -1 so the first pick uses index 0.
		/// </summary>
		int i;
		/// <summary>
		/// Drop counter, starting at -1 so the first drop uses index 0.
		/// </summary>
		int j;
		
		// Use this for initialization
		void Start () {
				i = -1;
				j = -1;
				levelSelected = PlayerPrefs.GetInt("LevelNo");
				smoothFollowScript = (SmoothFollow)gameObject.transform.gameObject.GetComponent("SmoothFollow");
		}
	
		// Update is called once per frame
		void Update () {
				// A ray is built every frame from the mouse position, but only a mouse-down tests
				// it.
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if(Input.GetMouseButtonDown(0) )
				{
						// The button is deactivated at once, so its collider stops receiving
						// raycasts and further clicks cannot restart Pick while it runs.
						if(Physics.Raycast(ray,out hit) && hit.collider.gameObject==craneanimator)
						{
								i = i + 1;
								Crane.animation.Play();
								craneanimator.SetActive(false);
								StartCoroutine("Pick");
						}
						if(Physics.Raycast(ray,out hit) && hit.collider.gameObject==craneunanimator)
						{

								j = j + 1;
								Crane.animation.Play("Drop");
								craneunanimator.SetActive(false);
								StartCoroutine("Drop");
						}
				}
		}
		/// <summary>
		/// Waits three seconds for the lift animation before changing walls, then two more before
		/// giving control back to the crane.
		/// </summary>
		IEnumerator Pick()
		{
				yield return new WaitForSeconds(3f);
				if(Application.loadedLevel==2)
				{
						Wallhide[0].SetActive(false);
				}


		// In scenes 5 and 6, wall 0 is hidden whichever state change_position is in; wall 1 is
		// also hidden while level4_change2 is active.
		if(Application.loadedLevel==5 || Application.loadedLevel==6 )
		{
			
			if(!change_position.activeSelf)
			{
				Wallhide[0].SetActive(false);
			}
			if(change_position.activeSelf)
			{
				Wallhide[0].SetActive(false);
			}
			if(level4_change2.activeSelf)
			{
				Wallhide[1].SetActive(false);
			}
		}
		if (Application.loadedLevel==3 || Application.loadedLevel==4 ) {
				Debug.Log(i);
				// Wraps the pick counter over two walls: picks 1, 2, 3 and 4 give i = 0, 1, 2→0
				// and 1.
				if(i==2)
				{
					i=0;
				}
				Wallhide[i].SetActive (false);
		}

		// HookWall stays active from the pick until Drop hides it.
		HookWall.SetActive(true);
		yield return new WaitForSeconds(2f);
				// SendMessageUpwards calls SetTar2 on the camera object and its parents; with the
				// default options Unity logs an error if no receiver exists.
				GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");
				// Unfreezes physics and re-enables driving so the player can move the crane with
				// its load.
				transform.rigidbody.isKinematic = false;
				transform.GetComponent<CarController>().enabled = true;
				transform.GetComponent<Rotation>().enabled = true;
				Gameplay.SetActive(true);

				craneparking.SetActive(true);
				CraneArrow.SetActive(true);
				CraneArrow.GetComponent<TargetPod>().BackTomain();
				
		}
		/// <summary>
		/// Releases the load: after one second it hides HookWall and shows the walls for the scene,
		/// then after two more seconds it decides who drives next.
		/// </summary>
		IEnumerator Drop(){
		Debug.Log ("init");
				yield return new WaitForSeconds(1f);
				HookWall.SetActive(false);
		if(Application.loadedLevel==2)
				{
						WallShow[0].SetActive(true);
				}

		if(Application.loadedLevel==5 || Application.loadedLevel==6){
				
			// In scenes 5 and 6, wall 0 is shown only while the truck's truck_detection2.i1 is
			// neither 1 nor 2; both branches do the same thing, so change_position only decides
			// which branch runs.
			if(!change_position.activeSelf && GameObject.FindWithTag("truck").GetComponent<truck_detection2>().i1!=1 && GameObject.FindWithTag("truck").GetComponent<truck_detection2>().i1!=2 )
			{
				WallShow[0].SetActive(true);
			
			}
			else if(change_position.activeSelf && GameObject.FindWithTag("truck").GetComponent<truck_detection2>().i1!=1 && GameObject.FindWithTag("truck").GetComponent<truck_detection2>().i1!=2 )
			{
				WallShow[0].SetActive(true);
				
				
			}
			if(level4_change2.activeSelf )
			{
					WallShow[1].SetActive(true);

			}
		}

			if (Application.loadedLevel==3 || Application.loadedLevel==4) {
				Debug.Log(j);
				// Same two-wall wrap as in Pick, using the drop counter.
				if(j==2)
				{
					j=0;
				}
				WallShow[j].SetActive(true);
		   }
				yield return new WaitForSeconds(2f);
				GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");

				// Scenes 3 and 4 give control back to the crane after a drop; the first drop of
				// each cycle (j == 0) also shows first_parking.
				if(Application.loadedLevel==3 || Application.loadedLevel==4){
						transform.rigidbody.isKinematic = false;
						transform.GetComponent<CarController>().enabled = true;
						transform.GetComponent<Rotation>().enabled = true;
						if(j==0)
						{
						first_parking.SetActive(true);
						}
						Gameplay.SetActive(true);
						CraneArrow.SetActive(true);
						CraneArrow.GetComponent<TargetPod>().backToFirst_Parking();

				}
				if(Application.loadedLevel==5|| Application.loadedLevel==6){
			// In scenes 5 and 6, the crane is frozen and delay hands over to the truck unless
			// change_position is active and level4_change2 is not; in that case control passes to
			// the truck directly below.
			if(!change_position.activeSelf || level4_change2.activeSelf  )
			{
						transform.rigidbody.isKinematic = true;
						transform.GetComponent<CarController>().enabled = false;
						transform.GetComponent<Rotation>().enabled = false;
						CraneArrow.SetActive(false);
						StartCoroutine("delay");
			}
			else if(change_position.activeSelf)
			{
							Debug.Log ("4th level");
					// The object tagged "crane" is stopped before the three-second pause; after
					// the pause the camera follows the truck, and the truck's physics, controls
					// and arrow are enabled.
					GameObject.FindWithTag("crane").GetComponent<CarController>().enabled = false;
					yield return new WaitForSeconds(3f);
					GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget");
					GameObject.FindWithTag("truck").GetComponent<Rigidbody>().isKinematic = false;
					GameObject.FindWithTag("truck").transform.GetChild(5).gameObject.SetActive(true);
					GameObject.FindWithTag("truck").transform.GetChild(5).gameObject.GetComponent<TargetPod>().back_toTruckparking();

					GameObject.FindWithTag("truck").GetComponent<CarController>().enabled = true;
					Gameplay.SetActive(true);
					GameObject.FindWithTag("truck").GetComponent<Rotation>().enabled = true;
						if(Application.loadedLevel==5 || Application.loadedLevel==6)
						{
					GameObject.FindWithTag("truck_back").GetComponent<Rigidbody>().isKinematic = false;
						}
		    		GameObject.FindWithTag("truck").GetComponent<CarController>().enabled = true;
					GetComponent<position_changes>().change();
					WallShow[0].SetActive(false);
					tuck_firstContainer.SetActive(false);
					Replace_container.SetActive(true);
					camera.SetActive(true);

					// Re-activates the first five entries of the truck's jalnotraLife array, which
					// must hold at least five.
					for(int i=0;i<=4;i++)
					{
							GameObject.FindWithTag("truck").GetComponent<Detection2>().jalnotraLife[i].SetActive(true);
					}
					CraneArrow.GetComponent<TargetPod>().backTOcrane_firstParking();



			}
			// Ends the level with the success dialog and a paused game when level4_change2 is
			// active, the truck reports i1 == 2 and check12 is false.
			if(level4_change2.activeSelf && !GameObject.FindWithTag("truck").GetComponent<truck_detection2>().check12&&  GameObject.FindWithTag("truck").GetComponent<truck_detection2>().i1==2)
			{
				yield return new WaitForSeconds(5f);
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
				TimeController.isGamePaused=true;
			}
		}

				// Scene 2 always hands off to the truck after a drop.
				if(Application.loadedLevel==2){
						transform.rigidbody.isKinematic = true;
						transform.GetComponent<CarController>().enabled = false;
						transform.GetComponent<Rotation>().enabled = false;
						CraneArrow.SetActive(false);
						StartCoroutine("delay");
				}
				// Outside scenes 5 and 6, the second drop of a cycle (j == 1) freezes the crane
				// and starts delay; in scenes 3 and 4 this undoes the re-enable done above.
				if(Application.loadedLevel!=6 && Application.loadedLevel!=5 && j==1)
				{
						transform.rigidbody.isKinematic = true;
						transform.GetComponent<CarController>().enabled = false;
						transform.GetComponent<Rotation>().enabled = false;
						CraneArrow.SetActive(false);
						StartCoroutine("delay");
				}
	}
	/// <summary>
	/// Runs five seconds after a hand-off, then makes the truck drivable and restores the gameplay
	/// UI.
	/// </summary>
	IEnumerator delay()
	{
		yield return new WaitForSeconds(5f);
				// In scenes 2, 3 and 4 the success dialog appears only if level_end is active, and
				// both camera objects are turned off; camera is switched on again further down.
				if( Application.loadedLevel==2 && level_end.activeSelf)
				{
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
					  camera.SetActive(false);
					  GameObject.FindWithTag("camera").SetActive(false);
				}
				if( Application.loadedLevel==3 && level_end.activeSelf)
				{
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
					  camera.SetActive(false);
					  GameObject.FindWithTag("camera").SetActive(false);
				}
				if( Application.loadedLevel==4 && level_end.activeSelf)
				{
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
					  camera.SetActive(false);
					  GameObject.FindWithTag("camera").SetActive(false);
				}

		GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget");
				for(int i=0;i<=controls.Length-1;i++)
				{
						controls[i].SetActive(true);
				}

		Gameplay.SetActive(true);
				GameObject.FindWithTag("truck").GetComponent<Rigidbody>().isKinematic = false;
				GameObject.FindWithTag("truck").GetComponent<Rotation>().enabled = true;
				GameObject.FindWithTag("truck").GetComponent<CarController>().enabled = true;
				if(Application.loadedLevel==5 || Application.loadedLevel==6)
				{
						GameObject.FindWithTag("truck_back").GetComponent<CarController>().enabled = true;
						GameObject.FindWithTag("truck_back").GetComponent<Rigidbody>().isKinematic = false;
						GameObject.FindWithTag("truck").GetComponent<Rigidbody>().isKinematic = false;
				}
		// Between this test and the next one, child 5 of the truck is activated in every scene.
		if(Application.loadedLevel != 2 && Application.loadedLevel != 3 && Application.loadedLevel != 5 )
		{
						GameObject.FindWithTag("truck").transform.GetChild(5).gameObject.SetActive(true);
		}

		if(Application.loadedLevel == 2 || Application.loadedLevel == 3 || Application.loadedLevel == 5 || Application.loadedLevel == 6)
		{
						GameObject.FindWithTag("truck").transform.GetChild(5).gameObject.SetActive(true);
			
		}

		lifes.SetActive(true);
				camera.SetActive(true);
				if(Application.loadedLevel==5 || Application.loadedLevel==6)
				{
				
				// While level4_change2 is active, the truck arrow and the crane arrow are pointed
				// at their parkings and five life markers are restored.
				if(level4_change2.activeSelf)
				{
						GameObject.FindWithTag("truck").transform.GetChild(5).gameObject.GetComponent<TargetPod>().back_toTruckparking();
						
						GetComponent<position_changes>().change1();
						CraneArrow.GetComponent<TargetPod>().backTOcrane_firstParking();
					for(int i=0;i<=4;i++)
					{
						GameObject.FindWithTag("truck").GetComponent<Detection2>().jalnotraLife[i].SetActive(true);
					}
				}
				}
	}
}
