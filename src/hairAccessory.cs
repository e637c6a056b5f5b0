using UnityEngine;

/// <summary>
/// Sits on each hair object of the player creator. myHair is the hair mesh (unset on a style with
/// no separate hair mesh) and prop1 the accessory worn with it; both take the hair texture.
/// </summary>
[System.Serializable]
public class hairAccessory : MonoBehaviour
{
	public GameObject myHair;
	public GameObject prop1;

	/// <summary>
	/// Shows the prop for the accessory index: 1 is no accessory, 2 is prop1.
	/// </summary>
	public virtual void updateProp(int accessoryIndex)
	{
		if(accessoryIndex == 1)
			prop1.SetActive(false);
		else if(accessoryIndex == 2)
			prop1.SetActive(true);
	}
}
