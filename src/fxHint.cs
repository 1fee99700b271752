/*
 * Moves the hint under the Canvas at the canvas's position and plays its in animation. FxHintOut
 * plays the out animation and destroys the object after half a second, while SelfDestroy destroys
 * it at once.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class fxHint : MonoBehaviour
{
	private Animator anim;

	private RectTransform rect;

	public fxHint()
	{
	}

	public virtual void Start()
	{
		rect = ((Component)this).GetComponent<RectTransform>();
		rect.SetParent(GameObject.Find("Canvas").GetComponent<RectTransform>());
		((Component)rect).transform.localScale = new Vector3(1f, 1f, 1f);
		rect.position = GameObject.Find("Canvas").GetComponent<RectTransform>().position;
		anim = ((Component)this).GetComponent<Animator>();
		anim.Play("fxHint_in");
	}

	public virtual IEnumerator FxHintOut()
	{
		print("-----------------------");
		anim.Play("fxHint_out");
		yield return new WaitForSeconds(0.5f);
		SelfDestroy();
	}

	public virtual void SelfDestroy()
	{
		print("-----------------------");
		Destroy(((Component)this).gameObject);
	}
}
