/*
 * Base for UI scripts: while enabled, it subscribes its abstract handlers to the static events of
 * Selector, GameController, GameManager and PopupMessageManager, and it removes them on disable,
 * so a disabled UI receives none of them.
 */
using UnityEngine;

/// <summary>
/// Listens to the game's events while enabled and hands each to the method a UI overrides.
/// </summary>
public abstract class UIBase : MonoBehaviour
{
    /// <summary>
    /// A subclass that overrides OnEnable or OnDisable must call the base method, or its handlers
    /// never attach or stay attached after the object is disabled.
    /// </summary>
    protected virtual void OnEnable()
    {
        Selector.OnChangeCharNameEvent.AddListener(OnCharNameChanged);
        GameController.OnMissionCompleted.AddListener(OnMissionCompleted);
        GameController.OnCoinCountChanged.AddListener(OnUpdateCoinUI);
        GameController.OnCoinThisGameCountChanged.AddListener(OnUpdateCurrentCoinUI);
        GameController.OnDistanceUpdated.AddListener(OnUpdateDistanceUI);
        GameManager.OnGameStateChangeEvent.AddListener(OnGameStateChanged);
        PopupMessageManager.OnRatePopupMessageEvent.AddListener(OnRatePopupMessage);
    }

    protected virtual void OnDisable()
    {
        // Each RemoveListener undoes the matching AddListener above, so the two lists must change
        // together when an event is added.
        Selector.OnChangeCharNameEvent.RemoveListener(OnCharNameChanged);
        GameController.OnMissionCompleted.RemoveListener(OnMissionCompleted);
        GameController.OnCoinCountChanged.RemoveListener(OnUpdateCoinUI);
        GameController.OnCoinThisGameCountChanged.RemoveListener(OnUpdateCurrentCoinUI);
        GameController.OnDistanceUpdated.RemoveListener(OnUpdateDistanceUI);
        GameManager.OnGameStateChangeEvent.RemoveListener(OnGameStateChanged);
        PopupMessageManager.OnRatePopupMessageEvent.RemoveListener(OnRatePopupMessage);
    }

    protected abstract void OnCharNameChanged(string name);

    protected abstract void OnMissionCompleted(int prize);

    protected abstract void OnGameStateChanged(GameState fromState, GameState toState);

    protected abstract void OnRatePopupMessage();

    protected abstract void OnUpdateCoinUI();

    protected abstract void OnUpdateCurrentCoinUI();

    protected abstract void OnUpdateDistanceUI();
}
