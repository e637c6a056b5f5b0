/*
 * Finds the stroke script by the playerStrokes tag at start and calls its hitBall whenever any
 * collider enters this trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class playerHitTrigger : MonoBehaviour
{
	public strokeControl playerStrokeScript;

	
	public playerHitTrigger()
	{
	}

	public virtual void Start()
	{
		this.playerStrokeScript = (strokeControl)((GameObject.FindWithTag("playerStrokes")).GetComponent(typeof(strokeControl)));
	}

	public virtual void OnTriggerEnter()
	{
		this.playerStrokeScript.hitBall();
	}
}
