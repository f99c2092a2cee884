/*
 * Polls the attached particle system every half second once enabled, and removes the object as
 * soon as the effect has finished.
 */
using UnityEngine;
using System.Collections;

//works only with shuriken effects
[RequireComponent(typeof(ParticleSystem))]public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	void OnEnable()  
	{
		StartCoroutine("CheckIfAlive");
	}	
	
	IEnumerator CheckIfAlive ()
	{
		ParticleSystem ps = this.GetComponent<ParticleSystem>();

		while(true && ps != null)
		{			
			yield return new WaitForSeconds(0.5f);
			// IsAlive(true) also counts child systems; OnlyDeactivate deactivates the object
			// instead of destroying it.
			if(!ps.IsAlive(true))
			{
				if(OnlyDeactivate)
				{
					this.gameObject.SetActive(false);
				}
				else
					GameObject.Destroy(this.gameObject);
				break;
			}
		}
	}
}
