/*
 * Removes its own GameObject one second after it starts, so whatever spawned it needs no further
 * call to clean it up.
 */
using UnityEngine;
using System.Collections;

public class bgAlertSelfDestroyer : MonoBehaviour {
	
	void Start () {
		StartCoroutine (SelfDestroy ());
	}

	IEnumerator SelfDestroy(){
		yield return new WaitForSeconds (1);
		Destroy (this.gameObject);
	}
}
