/*
 * Initializes the Vungle SDK at startup and forwards its ad-finished event to a single callback
 * supplied by the caller.
 */
using UnityEngine;
using UnityEngine.Events;

public static class VungleControls
{
    public static UnityEvent OnAdFinishedEvent = new UnityEvent();

	[RuntimeInitializeOnLoadMethod] 
	static void Init()
	{
		Vungle.init ("YOUR_VUNGLE_APP_ID_1", "YOUR_VUNGLE_APP_ID_2");

		// Listen for the event
		Vungle.onAdFinishedEvent += (obj) => OnAdFinished(); 
		Vungle.onAdStartedEvent += () => OnAdStarted();
	}

    public static void ShowAd(UnityAction callback)
    {
        Debug.Log("VungleControls Trying to show ad");
        // Clearing listeners first means only the latest ShowAd callback runs when an ad finishes.
        OnAdFinishedEvent.RemoveAllListeners();
        OnAdFinishedEvent.AddListener(callback);

        Vungle.playAd(false, string.Empty, 6);
    }

	private static void OnAdStarted()
	{
		Debug.Log("VungleControls ad started");
	}
	
	private static void OnAdFinished()
	{
		Debug.Log("VungleControls ad finished");
        OnAdFinishedEvent.Invoke();
	}
}
