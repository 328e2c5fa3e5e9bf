/*
 * Settings popup. The music and sound buttons toggle GameManager state and then re-read it to pick
 * the on or off icon. OnEnable syncs both icons to the current state, and the remaining handlers
 * open external pages or close the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour {

  [SerializeField]
  private Sprite musicOffSprite;
  [SerializeField]
  private Sprite musicOnSprite;

  [SerializeField]
  private Sprite soundsOffSprite;
  [SerializeField]
  private Sprite soundsOnSprite;
  [SerializeField]
  private Image musicImage;
  [SerializeField]
  private Image soundImage;

  private void OnEnable() {
    musicImage.sprite = GameManager.instance.isMusicEnabled
      ? musicOnSprite
      : musicOffSprite;
    soundImage.sprite = GameManager.instance.isSoundsEnabled
      ? soundsOnSprite
      : soundsOffSprite;
  }

  public void OnToggleMusicPressed() {
    // The icon follows the state read after the toggle rather than assuming that it flipped.
    GameManager.instance.TogglMusic();
    musicImage.sprite = GameManager.instance.isMusicEnabled
      ? musicOnSprite
      : musicOffSprite;
  }

  public void OnToggleSoundsPressed() {
    GameManager.instance.TogglSounds();
    soundImage.sprite = GameManager.instance.isSoundsEnabled
      ? soundsOnSprite
      : soundsOffSprite;
  }

  public void CloseButton() {
    gameObject.SetActive(false);
  }

  /// <summary>
  /// Each Open handler passes a fixed address to Application.OpenURL, which hands it to the system.
  /// </summary>
  public void OpenPrivacy() {
    Application.OpenURL("http://www.gamestudio.example/private_policy.html");
  }

  public void OpenTerms() {
    Application.OpenURL("http://www.gamestudio.example/terms_of_use.html");
  }

  public void OpenBros() {
    Application.OpenURL("http://www.gamestudio.example/");
  }

  public void OpenEldaRel() {
    Application.OpenURL("http://musiclabel.example/");
  }

  public void OpenRateLink() {
    Application.OpenURL("https://itunes.apple.com/app/idYOUR_APP_ID");
  }
}
