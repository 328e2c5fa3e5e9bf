/*
 * Swaps one image between its base sprite and an override sprite that is used while the element is
 * marked active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SelectionAreaElement {

  [SerializeField]
  private Image targetImage;
  [SerializeField]
  private Sprite baseSprite;
  [SerializeField]
  private Sprite overrideSprite;

  public void SetActive(bool value) {
    targetImage.sprite = value ? overrideSprite : baseSprite;
  }
}
