using UnityEngine;

[System.Serializable]
public class aiCharacterMatchup : MonoBehaviour
{
	public string aiName;
}
