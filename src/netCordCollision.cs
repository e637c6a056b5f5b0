/*
 * Caches the tagged match controller in Start and reports every collision on this object to it
 * through netCord.
 */
using System;

[Serializable]
public class netCordCollision : UnityEngine.MonoBehaviour
{
	private matchControlScript matchControl;
	
	public virtual void Start()
	{
		this.matchControl = (matchControlScript) UnityEngine.GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript));
	}
	
	public virtual void OnCollisionEnter()
	{
		this.matchControl.netCord();
	}
}
