/// <summary>
/// Generation key.
/// </summary>
using UnityEngine;

public class GenerationKey : MonoBehaviour {

	GameObject key;
	
	public int probability = 10;
	
	void Awake () {
		
		// The roll runs 0–99, so the default probability of 10 gives an 11 in 100 chance of
		// spawning a key.
		if (Random.Range(0,100) <= probability)
		{
			key = Resources.Load<GameObject>("Items/Key/Key");
			Instantiate(key, transform.position, transform.rotation);
			
		}
	}

}
