/*
 * Destroys the whole root object of any collider tagged Tiledground while that collider stays
 * inside this trigger.
 */
using UnityEngine;

public class DestroyerTiledGrounds : MonoBehaviour {

	void OnTriggerStay(Collider __col)
	{	
		if (__col.CompareTag("Tiledground") )
		{
		       Destroy(__col.transform.root.gameObject);
		}
	}
}
