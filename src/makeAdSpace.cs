[System.Serializable]
public class makeAdSpace : UnityEngine.MonoBehaviour
{
	private float myYpos;

	private bool gotOriginalYpos;

	public int keyInt;

	/// <summary>
	/// The first call records the resting y, so repeated calls do not stack offsets. keyInt 0
	/// shifts down 65 when isIpad is 1111 and 50 otherwise. keyInt 1 shifts down 80.
	/// </summary>
	public virtual void makeRoomForAd()
	{
		if (!gotOriginalYpos) {
			myYpos = base.transform.localPosition.y;
		}
		gotOriginalYpos = true;
		if (keyInt == 0) {
			if (UnityEngine.PlayerPrefs.GetInt("isIpad") == 1111) {
				float y = myYpos - 65;
				UnityEngine.Vector3 vector = base.transform.localPosition;
				vector.y = y;
				base.transform.localPosition = vector;
			}
			else {
				float num = myYpos - 50;
				UnityEngine.Vector3 vector2 = base.transform.localPosition;
				vector2.y = num;
				base.transform.localPosition = vector2;
			}
		}
		else if (keyInt == 1) {
			float y2 = myYpos - 80;
			UnityEngine.Vector3 vector3 = base.transform.localPosition;
			vector3.y = y2;
			base.transform.localPosition = vector3;
		}
	}

	/// <summary>
	/// Restores the recorded y. If called first, it records the current y instead.
	/// </summary>
	public virtual void useAdSpace()
	{
		if (!gotOriginalYpos) {
			myYpos = base.transform.localPosition.y;
		}
		gotOriginalYpos = true;
		float y = myYpos;
		UnityEngine.Vector3 vector = base.transform.localPosition;
		vector.y = y;
		base.transform.localPosition = vector;
	}

	public virtual void Main()
	{
	}
}
