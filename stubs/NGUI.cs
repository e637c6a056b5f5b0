// Stand-in for NGUI's widgets (UILabel, UISprite, UISlider, UILocalize): they keep what the scripts set;
// UILocalize shows its key's entry from src/Resources/Localization.txt ("KEY,English"), or the key itself.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UILocalize : MonoBehaviour
{
	public string key;
	static Dictionary<string, string> entries;

	public static string Get(string key)
	{
		if (entries == null)
		{
			entries = new Dictionary<string, string>();
			string file = Path.Combine(Resources.folder, "Localization.txt");
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int comma = line.IndexOf(',');
					if (comma > 0) entries[line.Substring(0, comma)] = line.Substring(comma + 1);
				}
		}
		return key != null && entries.TryGetValue(key, out string v) ? v : key;
	}

	public void Localize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null) label.text = Get(key);
	}

	public virtual void OnEnable() { Localize(); }
}
