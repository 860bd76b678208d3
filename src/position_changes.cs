using UnityEngine;
using System.Collections;

/// <summary>
/// On the crane: each stage's method moves that stage's objects to their reference poses and shows them.
/// </summary>
public class position_changes : MonoBehaviour {

	public GameObject[] change_objects, change1_objects, change2_objects;
	public Transform[] change_refs, change1_refs, change2_refs;

	public void change () {
		place(change_objects, change_refs);
	}

	public void change1 () {
		place(change1_objects, change1_refs);
	}

	public void change2 () {
		place(change2_objects, change2_refs);
	}

	void place (GameObject[] objects, Transform[] refs) {
		for(int i=0;i<objects.Length;i++)
		{
			objects[i].transform.position = refs[i].position;
			objects[i].transform.rotation = refs[i].rotation;
			objects[i].SetActive(true);
		}
	}
}
