/*
 * Context-menu setup that tags each direct child carrying a ButtonHandler with
 * "<category>@<index>", such as "1@0" and "1@1", and collects those children in buttons.
 * CustomizeStateUIControls later splits that string on "@".
 */
using UnityEngine;
using System.Collections.Generic;

public class ClothEventSetup : MonoBehaviour
{
    public int category = 1;

    public List<ButtonHandler> buttons = new List<ButtonHandler>();
  
    public void Awake()
    {
    }

    [ContextMenu("Setup")]
    public void Setup()
    {
        buttons.Clear();

        // Only children with a ButtonHandler advance the index, so other children leave no gaps.
        var index = 0;

        foreach (Transform t in transform)
        {
            ButtonHandler button = t.GetComponent<ButtonHandler>();
            if(button != null)
            {
                button.SetInfo(category + "@" + index);
                buttons.Add(button);
                index++;
            }
        }
    }
}
