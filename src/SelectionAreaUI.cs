/*
 * Highlights the element whose position matches the stored character index, both on enable and
 * whenever the selector reports a character change.
 */
using UnityEngine;

public class SelectionAreaUI : MonoBehaviour {

  [SerializeField]
  private SelectionAreaElement[] elements;

  private void OnEnable() {
    Selector.OnChangeCharNameEvent.AddListener(HandleOnChangeCharNameEvent);
    ApplySelection();
  }

  private void OnDisable() {
    Selector.OnChangeCharNameEvent.RemoveListener(HandleOnChangeCharNameEvent);
  }

  void HandleOnChangeCharNameEvent(string value) {
    ApplySelection();
  }

  private void ApplySelection() {
    // GetInt gives 0 when the key is missing. An index outside the array leaves no element
    // highlighted.
    var targetIndex = PlayerPrefs.GetInt("CURRENT_CHAR_INDEX");
    var index = 0;

    foreach (var element in elements) {
      element.SetActive(index == targetIndex);
      index++;
    }
  }
}
