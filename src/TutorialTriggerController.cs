/*
 * Reports the serialized direction when the player enters and a lost direction when the player
 * leaves.
 */
using UnityEngine;
using UnityEngine.Events;

public class TutorialTriggerController : MonoBehaviour
{
	[SerializeField]private TutorialTriggerDirection direction;
    [SerializeField]private TutorialController tutorialController;
	
	private bool triggerEnter = false;
	private bool triggerExit = false;

	void OnTriggerEnter(Collider c)
	{
		if(triggerEnter)
			return;

		if(c.CompareTag("Player"))
		{
			triggerEnter = true;
			tutorialController.SetCurrentDirection(direction);
		}
	}

	void OnTriggerExit(Collider c)
	{
		if(triggerExit)
			return;

		// Any collider leaving clears triggerEnter, but triggerExit allows only one lost-direction
		// report per trigger.
		triggerEnter = false;
		if(c.CompareTag("Player"))
		{
			triggerExit = true;
			tutorialController.SetLostDirection();
		}
	}
}
