/*
 * Schedules its own object for destruction one second after it starts.
 */
using UnityEngine;
using System;

[Serializable]
public class fxPointParticle : MonoBehaviour
{
	public fxPointParticle()
	{
	}

	public virtual void Start()
	{
		SelfDestroy();
	}

	public virtual void Update()
	{
	}

	public virtual void SelfDestroy()
	{
		Destroy(((Component)this).gameObject, 1f);
	}
}
