/*
 * Sets the label to the given text and restarts the Notification state on layer 0 at time 0, so
 * each call replays it from the beginning.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class MissionNotification : MonoBehaviour {

  [SerializeField]
  [FormerlySerializedAs("a")]
  private Animator animator;
  [SerializeField]
  private Text prizeText;

  public void Setup(string text) {
    prizeText.text = text;
    animator.Play("Notification", 0, 0);
  }
}
