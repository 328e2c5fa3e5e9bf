/*
 * On wake, activates one randomly chosen module from the serialized array.
 */
using UnityEngine;


public class SelectRandomModule : MonoBehaviour {

	[SerializeField]private GameObject[] modules;

	void Awake()
	{
		modules[Random.Range(0, modules.Length)].SetActive(true);
	}

}
