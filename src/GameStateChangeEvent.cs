using UnityEngine.Events;

/// <summary>
/// Carries the old state and the new one.
/// </summary>
public class GameStateChangeEvent : UnityEvent<GameState, GameState>
{
}
