/*
 * Unity component that shows a caller-supplied string in an Inspector-assigned UI Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountButton:MonoBehaviour
{
    [SerializeField]
    protected Text text;

    public void SetText(string text)
    {
        this.text.text = text;
    }
}
