using UnityEngine;

[System.Serializable]
public class aiCharacterMatchup : MonoBehaviour
{
	// The opponent's name, set on the AI's parent in the scene as matchControlScript.aiNameString is:
	// the saved games name the opponent only by a ranking index, never by name.
	public string aiName;
}
