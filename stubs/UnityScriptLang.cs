// Stand-in for UnityScript's UnityScript.Lang.Array: a list that grows when an index past its end is set.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();
		public int length { get { return items.Count; } }
		public object this[int i]
		{
			get { return i < items.Count ? items[i] : null; }
			set { while (items.Count <= i) items.Add(null); items[i] = value; }
		}
	}
}
