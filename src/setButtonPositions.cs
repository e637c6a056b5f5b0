using UnityEngine;

[System.Serializable]
public class setButtonPositions : MonoBehaviour
{
	// The on-screen controls (the stick and the stroke buttons), placed in the 960x640 UI.
	public Transform[] buttons;

	private Vector3[] restPositions;
	private Vector3[] restScales;
	private bool gotRestLayout;

	/// <summary>
	/// The first call records the layout the scene gives the buttons, which is their layout at size factor 0.5, so
	/// later calls do not stack. Then the buttons are laid out from the saved factor.
	/// </summary>
	public virtual void initializeButtons()
	{
		if (!gotRestLayout) {
			restPositions = new Vector3[buttons.Length];
			restScales = new Vector3[buttons.Length];
			for (int i = 0; i < buttons.Length; i++) {
				restPositions[i] = buttons[i].localPosition;
				restScales[i] = buttons[i].localScale;
			}
		}
		gotRestLayout = true;
		updatePositions();
	}

	/// <summary>
	/// Uses the player's saved size once customizedControls is 1, else the default size, each kept apart for iPads
	/// (isIpad 1111). A factor f scales the buttons by 0.5 + f.
	/// </summary>
	public virtual void updatePositions()
	{
		float sizeFactor;
		if (PlayerPrefs.GetInt("customizedControls") == 1) {
			if (PlayerPrefs.GetInt("isIpad") == 1111) {
				sizeFactor = PlayerPrefs.GetFloat("customControlSizeFactorIpad");
			} else {
				sizeFactor = PlayerPrefs.GetFloat("customControlSizeFactor");
			}
		} else {
			if (PlayerPrefs.GetInt("isIpad") == 1111) {
				sizeFactor = PlayerPrefs.GetFloat("controlSizeFactorIpad");
			} else {
				sizeFactor = PlayerPrefs.GetFloat("controlSizeFactor");
			}
		}
		float scale = 0.5f + sizeFactor;
		for (int i = 0; i < buttons.Length; i++) {
			// Each button keeps to the bottom corner on its side of the screen, and its distance from that corner
			// grows with its size, so a larger button moves inward and stays on the screen.
			Vector3 corner = new Vector3(Mathf.Sign(restPositions[i].x) * 480, -320, restPositions[i].z);
			buttons[i].localScale = restScales[i] * scale;
			buttons[i].localPosition = corner + (restPositions[i] - corner) * scale;
		}
	}
}
