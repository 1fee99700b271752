/*
 * Acts as a fullscreen fade overlay that attaches itself to the Canvas on Start. Callers start In
 * to play the in clip and remove the overlay, or Out to play the out clip and then load a scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class blackScreen : MonoBehaviour {
	private Animator anim;
	private RectTransform rect;

	void Awake(){
		anim = GetComponent<Animator> ();
		rect = GetComponent<RectTransform> ();
	}
	void Start () {
		// The overlay is parented under Canvas so that the UI renders it, and the Canvas position
		// is then copied so it sits on the Canvas center.
		rect.SetParent(GameObject.Find ("Canvas").GetComponent<RectTransform> ());
		rect.position = GameObject.Find ("Canvas").GetComponent<RectTransform> ().position;
	}
    
	/// <summary>
	/// The 0.33 s wait is how long the clip plays before the object is destroyed or the scene
	/// changes. These are iterators, so calling them without StartCoroutine does nothing.
	/// </summary>
	public IEnumerator In(){
		anim.Play ("blackScreen_in");
		yield return new WaitForSeconds (0.33f);
		Destroy (this.gameObject);
	}
	public IEnumerator  Out(string sceneValue){
		anim.Play ("blackScreen_out");
		yield return new WaitForSeconds (0.33f);
		Application.LoadLevel (sceneValue);
	}
	public void Stand(){
		anim.Play ("blackScreen_stand");
	}
}
