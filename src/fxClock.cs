/*
 * Counts down a duration read from gameConfig, showing it as a whole number. When the countdown
 * reaches zero, it plays the out animation and sound and destroys its own object half a second
 * later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

[Serializable]
public class fxClock : MonoBehaviour
{
	private gameConfig gameConfig;

	private Animator anim;

	private sound sound;

	private bool isDestroy;

	public Text uiLabelFxClockTimer;

	public float fxClockTimer;

	public fxClock()
	{
	}

	public virtual void Start()
	{
		sound = GameObject.Find("_sound").GetComponent<sound>();
		gameConfig = GameObject.Find("_var").GetComponent<gameConfig>();
		fxClockTimer = gameConfig.FxClockDuration();
		anim = ((Component)this).GetComponent<Animator>();
		anim.Play("fxClock_in");
		sound.PlaySfxTimer();
		isDestroy = false;
	}

	public virtual void Update()
	{
		fxClockTimer -= Time.deltaTime;
		// "N0" rounds to a whole number, so 2.6 seconds left shows "3".
		uiLabelFxClockTimer.text = fxClockTimer.ToString("N0");
		// Update keeps running during the 0.5-second out animation, with the timer going negative,
		// so isDestroy keeps SelfDestroy from being started more than once.
		if (!(fxClockTimer > 0f) && !isDestroy)
		{
			StartCoroutine(SelfDestroy());
			isDestroy = true;
		}
	}

	public virtual IEnumerator SelfDestroy()
	{
		sound.PlaySfxClockIn();
		anim.Play("fxClock_out");
		yield return new WaitForSeconds(0.5f);
		Destroy(((Component)this).gameObject);
	}
}
