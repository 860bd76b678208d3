using UnityEngine;
using System.Collections;

/// <summary>
/// On the main camera: shows the success or the failure panel.
/// </summary>
public class GameDialogs : MonoBehaviour {

	public GameObject successPanel, failedPanel;

	public void Dia_Success () {
		successPanel.SetActive(true);
	}

	public void Dia_Failed () {
		failedPanel.SetActive(true);
	}
}
