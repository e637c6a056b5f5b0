using UnityEngine;

[System.Serializable]
public class hairAccessory : MonoBehaviour
{
	public GameObject myHair;
	public GameObject prop1;

	public virtual void updateProp(int accessoryIndex)
	{
	}
}
