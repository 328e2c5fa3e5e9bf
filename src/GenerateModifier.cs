/*
 * On Awake, spawns the modifier prefab here when a roll of 0–99 is at most probability, which is
 * 31 in 100 at 30.
 */
using UnityEngine;

public class GenerateModifier : MonoBehaviour {

	GameObject modifier;
	
	public int probability = 30;
	
	void Awake () {
		
		if (Random.Range(0,100) <= probability)
		{
			modifier = Resources.Load<GameObject>("Items/Modifier/Modifier");
			Instantiate(modifier, transform.position, transform.rotation);
			
		}
	}
}
