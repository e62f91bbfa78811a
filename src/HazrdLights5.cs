/*
 * Flashes an indicator object and sounds an alarm after any collision. OnCollisionEnter starts the
 * OnAndOff coroutine, which starts AlarmSound only if it is silent and then toggles
 * IndicatorsObject on and off. Each collision starts its own coroutine, and all of them share
 * TotalSeconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class HazrdLights5 : MonoBehaviour
{
	public GameObject IndicatorsObject;

	public AudioSource AlarmSound;

	private int TotalSeconds;

	private float TimeInterval = 0.5f;

	public virtual void Start()
	{
	}

	public virtual IEnumerator OnAndOff()
	{
		if (!this.AlarmSound.isPlaying)
		{
			this.AlarmSound.Play();
		}
		this.TotalSeconds = 0;
		while (true)
		{
			this.IndicatorsObject.SetActive(true);
			yield return new WaitForSeconds(this.TimeInterval);
			this.IndicatorsObject.SetActive(false);
			yield return new WaitForSeconds(this.TimeInterval);
			this.TotalSeconds++;
			// One pass spends two TimeInterval waits, 1 second at 0.5, so four passes flash for
			// about 4 seconds and leave the indicators off.
			if (this.TotalSeconds >= 4)
			{
				yield break;
			}
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.collider)
		{
			this.StartCoroutine(this.OnAndOff());
		}
	}

	public virtual void Main()
	{
	}
}
