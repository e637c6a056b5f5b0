/*
 * On each enable, chooses between the NGUI sprite and a low-detail object based on graphicsPref.
 * Values 0 and 1, including an unset key, show the low object; 2 shows the sprite. Setting
 * disableMe always shows the sprite.
 */
using System;

[Serializable]
public class nguiLOD_manage : UnityEngine.MonoBehaviour
{
	public UISprite NGUI_sprite;
	
	public UnityEngine.GameObject lowLOD_go;
	
	public bool disableMe;
	
	public virtual void OnEnable()
	{
		if (!this.disableMe)
		{
			if ((UnityEngine.PlayerPrefs.GetInt("graphicsPref") == 0) || (UnityEngine.PlayerPrefs.GetInt("graphicsPref") == 1))
			{
				this.lowLOD_go.SetActive(true);
				this.NGUI_sprite.enabled = false;
			}
			else
			{
				// Any other graphicsPref value leaves both objects as they were.
				if (UnityEngine.PlayerPrefs.GetInt("graphicsPref") == 2)
				{
					this.NGUI_sprite.enabled = true;
					this.lowLOD_go.SetActive(false);
				}
			}
		}
		else
		{
			this.NGUI_sprite.enabled = true;
			this.lowLOD_go.SetActive(false);
		}
	}
}
