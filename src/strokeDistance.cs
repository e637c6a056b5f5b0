/*
 * Prints this object's world x position to the console every frame.
 */
using System;
using UnityEngine;

[System.Serializable]
public class strokeDistance : MonoBehaviour
{
	public strokeDistance() {}
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		print(this.transform.position.x);
	}
}
