// A plain stand-in for hoMove, the waypoint walker of an outside asset package that no registry
// serves: Start walks its object toward each of its waypoints in turn at its speed.
using System.Collections;
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public Transform[] waypoints;
	public float speed;

	void Start()
	{
		StartCoroutine(Walk());
	}

	IEnumerator Walk()
	{
		foreach (Transform point in waypoints)
			while (transform.position != point.position)
			{
				transform.position = Vector3.MoveTowards(transform.position, point.position, speed * Time.deltaTime);
				yield return null;
			}
	}
}
