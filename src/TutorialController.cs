/*
 * Relays tutorial trigger reports through static events that other code subscribes to, and hides
 * the TutorialUI object once the tutorial is passed.
 */
using UnityEngine;
using UnityEngine.Events;

public class TutorialController : MonoBehaviour
{
	public static IntEvent OnChangeDirectionEvent = new IntEvent();
	public static UnityEvent OnLostDirectionEvent = new UnityEvent();
	public static UnityEvent OnTutorialPass = new UnityEvent();

	[ContextMenu("ToggleRenderersMenu")]
	public void ToggleRenderersMenu()
	{
		ToggleRenderers(transform);
	}

	private void ToggleRenderers(Transform root)
	{
		// Recurses through all descendants and flips each renderer found; the root's own renderer
		// is left as it is.
		foreach (Transform child in root)
		{
			var renderer = child.gameObject.GetComponent<Renderer>();
			if (renderer)
			{
				renderer.enabled = !renderer.enabled;
			}
			ToggleRenderers(child);
		}
	}

	public void SetCurrentDirection(TutorialTriggerDirection direction)
	{
		OnChangeDirectionEvent.Invoke((int)direction);
	}

	public void SetLostDirection()
	{
		OnLostDirectionEvent.Invoke();
	}

	public void SetTutorialPass()
	{
		// GameObject.Find returns null for a missing or inactive object, so this throws if
		// TutorialUI is not active.
		GameObject.Find("TutorialUI").SetActive(false);
	}
	
}
