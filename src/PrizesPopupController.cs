/*
 * Popup behaviour that hides itself from its close button or when Escape is pressed, checked every
 * frame.
 */
using UnityEngine;

public class PrizesPopupController : MonoBehaviour {

	public void OnCloseButtonPressed() {
		gameObject.SetActive(false);
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnCloseButtonPressed();
		}
	}
}
