using UnityEngine;
using System.Collections;

/// <summary>
/// On the truck: the on-screen objects shown when control goes to the crane.
/// </summary>
public class Detection : MonoBehaviour {

	public GameObject GuiObjects;
}
