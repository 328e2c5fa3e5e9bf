/*
 * Tab-style button row where the selected button is coloured and drawn above the background, and
 * the others are drawn below it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopButtonSlibController : MonoBehaviour {

  public Image[] buttons;
  public Transform backGround;

  public Color selectedColor;
  public Color deselectedColor;
  [Header("Reset as last sibling OnEnable")]
  public Transform firstSlib;

  // Use this for initialization
  void Start() {
    SetSlib(transform.GetChild(transform.childCount - 1));
  }

  private void OnEnable() {
    if (firstSlib) {
      SetSlib(firstSlib);
    }
  }

  public void SetSlib(Transform t) {
    // The background moves to the end first and the chosen button after it, so only that button
    // renders in front.
    backGround.SetAsLastSibling();
    foreach (var item in buttons) {
      if (item.transform == t) {
        t.SetAsLastSibling();
        item.color = selectedColor;
      } else {
        item.color = deselectedColor;
      }
    }
  }
}
