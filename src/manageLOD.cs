/*
 * Switches between high- and low-detail objects by activating one parent and deactivating the
 * other. Awake overwrites both material fields with the parents' renderer materials.
 */
using UnityEngine;

[System.Serializable]
public class manageLOD : MonoBehaviour
{
		public GameObject highLOD_parent;
		public GameObject lowLOD_parent;
		public Material highLOD_material;
		public Material lowLOD_material;

		public virtual void Awake ()
		{
				// Reading renderer.material gives this renderer its own material instance, so the
				// fields end up holding that instance rather than the assigned asset.
				highLOD_material = highLOD_parent.renderer.material;
				lowLOD_material = lowLOD_parent.renderer.material;
		}

		public virtual void highLOD ()
		{
				highLOD_parent.SetActive (true);
				lowLOD_parent.SetActive (false);
		}

		public virtual void lowLOD ()
		{
				highLOD_parent.SetActive (false);
				lowLOD_parent.SetActive (true);
		}

		public virtual void Main ()
		{
		}
}
