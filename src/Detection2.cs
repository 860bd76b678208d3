using UnityEngine;
using System.Collections;

/// <summary>
/// On the truck: the two sets of five life icons.
/// </summary>
public class Detection2 : MonoBehaviour {

	public GameObject[] ayazLife;
	public GameObject[] jalnotraLife;
}
