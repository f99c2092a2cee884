/*
 * On each enable, counts down effectDuration, then stops the particle system and its children and
 * disables any CFX_Demo_Translate on the same object.
 */
using UnityEngine;

// AutoStopLoopedEffect: Stops Looping ParticleSystems after a certain duration has elapsed

[RequireComponent(typeof(ParticleSystem))]

public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;

	float timer;

	void OnEnable ()
	{
		timer = effectDuration;
	}

	void Update ()
	{
		// The timer > 0 guard makes the stop run once per enable, and a duration of zero or less
		// never stops anything.
		if (timer > 0)
		{
			timer -= Time.deltaTime;
			if (timer <= 0)
			{
				//Stop
				GetComponent<ParticleSystem>().Stop(true);
                
                CFX_Demo_Translate cfx_demo_translate = gameObject.GetComponent<CFX_Demo_Translate>();
                if (cfx_demo_translate != null) {
                    cfx_demo_translate.enabled = false;
                }
			}
		}
	}
}
