/*
 * Keeps a count button showing the player's shield count, set on enable and refreshed on each
 * OnShieldUpdated event while enabled.
 */
using UnityEngine;

public class ShieldViewInfo : CountButton {

  private void OnEnable() {
    GameController.OnShieldUpdated.AddListener(OnShieldUpdatedEvent);
    SetText(GameController.instance.shields.ToString());
  }

  private void OnDisable() {
    GameController.OnShieldUpdated.RemoveListener(OnShieldUpdatedEvent);
  }

  void OnShieldUpdatedEvent() {
    SetText(GameController.instance.shields.ToString());
  }
}
