/// <summary>
/// Generation shield.
/// </summary>
using UnityEngine;

public class GenerationShield : MonoBehaviour {
	
	GameObject shield;

	public int probability = 30;
	
	void Awake () {
		
		// The roll runs 0–99 and is compared with <=, so probability 30 spawns the shield 31 times
		// in 100.
		if (Random.Range(0,100) <= probability)
		{
			shield = Resources.Load<GameObject>("Items/Shield/Shield");
			Instantiate(shield, transform.position, transform.rotation);
			
		}
	}
}
