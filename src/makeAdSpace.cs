/// <summary>
/// Moves this object down to make room for an ad and back again with useAdSpace. The first call to
/// either method records the starting local Y, and both offsets are measured from it, so repeated
/// calls do not stack.
/// </summary>
[System.Serializable]
public class makeAdSpace : UnityEngine.MonoBehaviour
{
	private float myYpos;

	private bool gotOriginalYpos;

	public int keyInt;

	public virtual void makeRoomForAd()
	{
		if (!gotOriginalYpos) {
			myYpos = base.transform.localPosition.y;
		}
		gotOriginalYpos = true;
		if (keyInt == 0) {
			// keyInt 0 drops 65 when isIpad holds 1111, or 50 otherwise. keyInt 1 drops 80, and
			// any other value moves nothing.
			if (UnityEngine.PlayerPrefs.GetInt("isIpad") == 1111) {
				UnityEngine.Vector3 vector = base.transform.localPosition;
				vector.y = myYpos - 65;
				base.transform.localPosition = vector;
			}
			else {
				UnityEngine.Vector3 vector = base.transform.localPosition;
				vector.y = myYpos - 50;
				base.transform.localPosition = vector;
			}
		}
		else if (keyInt == 1) {
			UnityEngine.Vector3 vector = base.transform.localPosition;
			vector.y = myYpos - 80;
			base.transform.localPosition = vector;
		}
	}

	public virtual void useAdSpace()
	{
		if (!gotOriginalYpos) {
			myYpos = base.transform.localPosition.y;
		}
		gotOriginalYpos = true;
		UnityEngine.Vector3 vector = base.transform.localPosition;
		vector.y = myYpos;
		base.transform.localPosition = vector;
	}

	public virtual void Main()
	{
	}
}
