/*
 * Share popup that sends button presses to social posting calls and shows an image preview.
 * Enabling the popup sets the flag, so OnGUI draws the gui texture as a screen-width square from
 * the top left corner; SetPreview loads the given image into the raw preview and clears the flag.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class SharePopupController : MonoBehaviour {

	public Texture gui;
	public Image preview;
	[FormerlySerializedAs("previe2")]
	public RawImage rawPreview;
	public ControllerNew vkWrapper;

	bool previewSetted;

	void OnEnable(){
		previewSetted = true;
	}

	public void OnVkButtonPressed(){
		vkWrapper.Login ();
	}

	public void OnInstagramButtonPressed(){
		SocialShare.PostScreenWithInstagram();
	}

	public void OnFBButtonPressed() {
		SocialShare.PostWithFacebook ();
	}

	public void OnTwiiterButtonPressed() {
		SocialShare.PostScreenWithTwitter ();
	}

	public void OnCloseButtonPressed() {
		gameObject.SetActive(false);
	}

	public void SetPreview(byte[] imageData){
		// The 1x1 size is only a placeholder, because LoadImage resizes the texture to the decoded
		// image.
		Texture2D texture2D = new Texture2D(1, 1);
		texture2D.LoadImage (imageData);
		texture2D.Apply ();
		rawPreview.texture = texture2D;
		previewSetted = false;
	}
	
	void OnGUI () {
		if (previewSetted) {
			int squareSize = Screen.width;
			
			GUI.DrawTexture (new Rect (0, 0, squareSize, squareSize), gui);
		}
	}
}
