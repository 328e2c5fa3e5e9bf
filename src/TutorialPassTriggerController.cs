/*
 * On the first Player collider to enter, marks the tutorial as passed and hides the tutorial UI;
 * later entries are ignored.
 */
using UnityEngine;           

public class TutorialPassTriggerController : MonoBehaviour
{
	[SerializeField]private TutorialController tutorialController;

	private bool triggerEnter = false;

	void OnTriggerEnter(Collider c)
	{
		if(triggerEnter)
			return;

		if(c.CompareTag("Player"))
		{
			SaveLoadData.SaveTutorial();
			tutorialController.SetTutorialPass();
			triggerEnter = true;
		}
	}

}
