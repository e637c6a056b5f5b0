using UnityEngine;

[System.Serializable]
public class setButtonPositions : MonoBehaviour
{

	public virtual void initializeButtons()
	{
	}

	public virtual void updatePositions()
	{
	}
}
