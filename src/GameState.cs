/// <summary>
/// The game's screens. LaunchState, the menu, comes first, so it is the default.
/// </summary>
public enum GameState
{
    LaunchState,
    GameState,
    CustomizationCharacterState,
    ShoppingState,
    Pause,
    Settings,
    Missions,
    GameOver
}
