/*
 * Previous and next buttons for one clothing category: each button maps the category to its pair
 * of Changes values and sends the matching one to EventSystem.instance.OnClickChange.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TEMP_Selection : MonoBehaviour {

	Changes pre;
	Changes next;
	string label;

	public CategoryClothing category;

	public void OnPreButton()
	{
		switch(category)
		{
		case CategoryClothing.Body:
			pre = Changes.pBody;
			next = Changes.nBody;
			label = "Body";
			break;
		case CategoryClothing.Head:
			pre = Changes.pHead;
			next = Changes.nHead;
			label = "Head";
			break;
		case CategoryClothing.Legs:
			pre = Changes.pLegs;
			next = Changes.nLegs;
			label = "Legs";
			break;
		case CategoryClothing.Shose:
			pre = Changes.pShose;
			next = Changes.nShose;
			label = "Shose";
			break;
		// Any category outside the four listed uses the Body pair.
		default:
			pre = Changes.pBody;
			next = Changes.nBody;
			label = "Body";
			break;
		}
			
		// Only the previous-item change is sent here; OnNextButton runs the same switch and sends
		// the next one.
		EventSystem.instance.OnClickChange(pre);
	}

	public void OnNextButton()
	{
		switch(category)
		{
		case CategoryClothing.Body:
			pre = Changes.pBody;
			next = Changes.nBody;
			label = "Body";
			break;
		case CategoryClothing.Head:
			pre = Changes.pHead;
			next = Changes.nHead;
			label = "Head";
			break;
		case CategoryClothing.Legs:
			pre = Changes.pLegs;
			next = Changes.nLegs;
			label = "Legs";
			break;
		case CategoryClothing.Shose:
			pre = Changes.pShose;
			next = Changes.nShose;
			label = "Shose";
			break;
		default:
			pre = Changes.pBody;
			next = Changes.nBody;
			label = "Body";
			break;
		}
			
		EventSystem.instance.OnClickChange(next);
	}
}
