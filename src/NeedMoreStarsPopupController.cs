/*
 * Popup behaviour whose close handler hides the popup by deactivating its game object.
 */
using UnityEngine;

public class NeedMoreStarsPopupController : MonoBehaviour {

	public void OnCloseButtonPressed() {
		gameObject.SetActive(false);
	}

	public void OnBuyButtonPressed(){
	}
}
