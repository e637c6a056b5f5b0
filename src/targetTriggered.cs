/*
 * On trigger entry, plays its sound and hides its renderer.
 */
using System;
using UnityEngine;

[System.Serializable]
public class targetTriggered : MonoBehaviour
{
	public bool triggered;
	
	public targetTriggered() {}
	public virtual void OnTriggerEnter()
	{
		// Once the flag is set, later trigger entries do nothing.
		if (!triggered)
		{
			  audio.Play();
			  this.renderer.enabled = false;
			  triggered = true;   
		} 
	}
}
