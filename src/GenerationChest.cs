/*
 * On Awake, spawns the chest prefab here when a roll of 0–99 is at most probability, giving 31 in
 * 100 at 30.
 */
using UnityEngine;

public class GenerationChest : MonoBehaviour {

	GameObject chest;

	public int probability = 30;
	
	void Awake () {
		
		if (Random.Range(0,100) <= probability)
		{
			chest = Resources.Load<GameObject>("Items/Chest/Chest");
			Instantiate(chest, transform.position, transform.rotation);
			
		}
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
