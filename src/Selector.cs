using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The character chosen in the menu carousel. Its name is the carousel object's, like
/// "0_Nova(Clone)": a two-character prefix, the name and the clone suffix.
/// </summary>
public class Selector : MonoBehaviour
{
    public static UnityEvent<string> OnChangeCharNameEvent = new UnityEvent<string>();

    private static Selector _instance;
    public static Selector instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Selector>();
            }
            return _instance;
        }
    }

    public GameObject selectedObject;

    private string selectedName = string.Empty;

    public void Select(GameObject character)
    {
        selectedObject = character;
        selectedName = character.name;
        OnChangeCharNameEvent.Invoke(selectedName);
    }

    public string GetNameSelected()
    {
        return selectedName;
    }

    public void ClearNameSelected()
    {
        selectedName = string.Empty;
    }

    /// <summary>
    /// "0_Nova(Clone)" gives "Nova", the name that the clothes keys "Nova@category@item" use.
    /// </summary>
    public string getClearName
    {
        get { return selectedObject.name.Remove(0, 2).Replace("(Clone)", string.Empty); }
    }
}
