using UnityEngine;

/// <summary>
/// On each character: its glasses, if it has any.
/// </summary>
public class AnimationEventReciever : MonoBehaviour
{
    public bool hasGlasses;

    [SerializeField]
    private GameObject glasses;

    public bool isEnabled
    {
        get { return hasGlasses && glasses.activeSelf; }
    }

    public void ToggleGlasses()
    {
        glasses.SetActive(!glasses.activeSelf);
    }
}
