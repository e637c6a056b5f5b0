using UnityEngine;

[System.Serializable]
public class playerCharacterMatchup : MonoBehaviour
{
	public string playerName;
}
