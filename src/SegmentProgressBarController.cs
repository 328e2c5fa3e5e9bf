/*
 * Setting amount shows the first amount children and hides the rest, so 3 with 6 children shows
 * three. Update mirrors the value into the inspector field.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SegmentProgressBarController : MonoBehaviour {

  [Range(0, 6)]
  [SerializeField]
  private int amountController;

  private int currentAmount;

  public int amount {
    get { return currentAmount; }
    set {
      // Only a change refreshes the children, so setting 0 first leaves them as they were.
      if (currentAmount != value) {
        currentAmount = value;
        OnValueChanged(currentAmount);
      }
    }
  }

  private void Start() {
  }

  private void Update() {
    amountController = amount;
  }

  private void OnValueChanged(int value) {
    for (int i = 0; i < transform.childCount; i++) {
      transform.GetChild(i).gameObject.SetActive(i < value);
    }
  }
}
