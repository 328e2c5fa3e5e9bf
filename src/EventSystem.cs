using UnityEngine;

/// <summary>
/// The game's own event hub for the previous and next cloth buttons.
/// </summary>
public class EventSystem : MonoBehaviour
{
    private static EventSystem _instance;
    public static EventSystem instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<EventSystem>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Steps that category of the customized character to the previous or next item, wrapping,
    /// as a preview.
    /// </summary>
    public void OnClickChange(Changes change)
    {
        int category = (int)change / 2;
        int step = (int)change % 2 == 0 ? -1 : 1;

        CC cc = FindObjectOfType<CC>();
        int count = BuildCharacter.GetItems((CategoryClothing)category, cc.isMale).Length;

        cc.ApplyChangeTo(category, (cc.GetConfig()[category] + step + count) % count);
    }
}
