/*
 * Destroys the parent of any entering collider whose tag contains "JHAZ".
 */
using UnityEngine;

public class DestroyerScript : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{

		print ("CAOLLL" + col.gameObject.name);
		if (col.tag.Contains ("JHAZ")) {
			Destroy (col.gameObject.transform.parent.gameObject);
		}
	}
}
