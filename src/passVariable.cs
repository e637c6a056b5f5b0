/*
 * Unity component holding one public string, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class passVariable : MonoBehaviour {

	public string stringInfo;
}
