// Stand-in for UnityScript's UnityScript.Lang.Array: a list that grows when an index past its end is set.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();
		public int length { get { return items.Count; } }
		public object this[int i]
		{
			get { return i < items.Count ? items[i] : null; }
			set { while (items.Count <= i) items.Add(null); items[i] = value; }
		}
		public void Push(object v) { items.Add(v); }
		public void Add(object v) { items.Add(v); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}
