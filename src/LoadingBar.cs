/*
 * Animated loading indicator: every 0.3 seconds the current image gets the disable sprite and the
 * next one the enable sprite, wrapping around the list. LoadChildImages fills the list from direct
 * children that carry an Image, run from the context menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LoadingBar : MonoBehaviour {

    [SerializeField]
    private Sprite enableSprite;

    [SerializeField]
    private Sprite disableSprite;

    [SerializeField]
    private List<Image> images = new List<Image>();
    
    private float nextToggleSpriteEvent;

    private int currentIndex;

    private bool allowToggleSprite
    {
        get
        {
            return (Time.time >= nextToggleSpriteEvent);
        }
    }

    [ContextMenu("Load images")]
    public void LoadChildImages()
    {
        images.Clear();
        foreach (Transform t in transform)
        {
            Image img = t.GetComponent<Image>();
            if(img != null)
            {
                images.Add(img);
            }
        }
    }

	private void FixedUpdate() {
        if (allowToggleSprite)
        {
            // Needs at least one image; with four images the lit index runs 0, 1, 2, 3, 0 and so
            // on.
            images[currentIndex].sprite = disableSprite;

            if(currentIndex < images.Count - 1)
            {
                currentIndex++;
            } else
            {
                currentIndex = 0;
            }

            images[currentIndex].sprite = enableSprite;

            nextToggleSpriteEvent = Time.time + 0.3f;
        }
	}
}
