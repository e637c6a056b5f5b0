using UnityEngine;

[System.Serializable]
public class playerCharacterMatchup : MonoBehaviour
{
	public string playerName;

	void Start()
	{
		// The name the player creator saved.
		playerName = PlayerPrefs.GetString("player1name");
	}
}
