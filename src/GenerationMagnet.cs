/// <summary>
/// Generation magnet.
/// </summary>
using UnityEngine;

public class GenerationMagnet : MonoBehaviour {
	
	GameObject magnet;

	public int probability = 30;
	
	void Awake () {
		
		// The roll runs 0–99 and is compared with <=, so probability 30 spawns the magnet 31 times
		// in 100.
		if (Random.Range(0,100) <= probability)
		{
			magnet = Resources.Load<GameObject>("Items/Magnet/Magnet");
			Instantiate(magnet, transform.position, transform.rotation);
			
		}
	}
}
