/// <summary>
/// The swipe a tutorial trigger asks for; sent as an int.
/// </summary>
public enum TutorialTriggerDirection
{
    Left,
    Right,
    Up,
    Down
}
