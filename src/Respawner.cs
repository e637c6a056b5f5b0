/*
 * When the target is destroyed, Update instantiates replace with the position, rotation and scale
 * that Start recorded from the original target.
 */
using UnityEngine;

[System.Serializable]
public class Respawner : MonoBehaviour
{
    public Transform target;
    public Transform replace;
    private Vector3 posBuffer;
    private Quaternion rotBuffer;
    private Vector3 scaleBuffer;
    public void Start()
    {
        scaleBuffer = target.localScale;
        posBuffer = target.position;
        rotBuffer = target.rotation;
    }

    public void Update()
    {
        // Unity's overloaded null check is true once the target object has been destroyed, not
        // only when the field is unassigned.
        if (target == null)
        {
            if (replace != null)
            {
                target = (Transform)Instantiate(replace, posBuffer, rotBuffer);
                target.localScale = scaleBuffer;
            }
        }
    }
}
