/*
 * Stops a looping particle effect a fixed time after each enable. OnEnable restarts the countdown,
 * and when Update takes it to zero, Stop(true) halts this system and its child systems and
 * disables any CFX_Demo_Translate on the object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;

	private float timeLeft;

	void OnEnable()
	{
		timeLeft = effectDuration;
	}

	void Update()
	{
		// The positive check makes the stop run once per enable, not on every later frame.
		if(timeLeft > 0)
		{
			timeLeft -= Time.deltaTime;

			if(timeLeft <= 0)
			{
				GetComponent<ParticleSystem>().Stop(true);

				CFX_Demo_Translate _translate = gameObject.GetComponent<CFX_Demo_Translate>();

				if (_translate != null)
				{
					_translate.enabled = false;
				}
			}
		}
	}
}
