// Stand-in for the UnityScript runtime's Array (UnityScript.Lang.Array): a growable list of
// objects, with the members the game calls.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public Array() { }
		public Array(params object[] items) { this.items.AddRange(items); }

		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }

		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		/// <summary>Removes and returns the first item.</summary>
		public object Shift()
		{
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}

		public void Clear() => items.Clear();
		public void clear() => items.Clear();

		/// <summary>A typed array (float[], int[], Transform[], ...) of the items.</summary>
		public System.Array ToBuiltin(System.Type type)
		{
			var array = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
			return array;
		}
	}
}
