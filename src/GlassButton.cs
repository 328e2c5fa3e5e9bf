/*
 * Shows the on or off sprite to match the glasses state passed to Setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlassButton : MonoBehaviour {
    public Sprite toggleOn;
    public Sprite toggleOff;

    public Image toggeImge;

    public void Setup(bool value)
    {
        toggeImge.sprite = value ? toggleOn : toggleOff;
    }
}
