/*
 * Applies amount to the image fill and to a colour sampled from the gradient on every frame, in
 * edit mode too. SetAmount only stores the value, which appears on the next Update.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class StatusBarController : MonoBehaviour {

  [SerializeField]
  private Image statusBar;

  [Range(0f, 1f)]
  [SerializeField]
  private float amount;
  [SerializeField]
  private Gradient barColor;

  private void Update() {
    statusBar.fillAmount = amount;
    statusBar.color = barColor.Evaluate(amount);
  }

  public void SetAmount(float value) {
    amount = value;
  }
}
