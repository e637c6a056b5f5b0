// Stand-in for the Fast Shadows kit's FS_ShadowSimple: a blob shadow that is on while enabled.
using UnityEngine;

public class FS_ShadowSimple : MonoBehaviour
{
}
