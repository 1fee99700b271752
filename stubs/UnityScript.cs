// Stand-in for the UnityScript runtime helpers (UnityScript.Lang) that the converted scripts call:
// the growable Array and the parse built-ins. No package registry here serves UnityScript.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public int length => items.Count;

		public void Add(object value) => items.Add(value);

		public object this[int index]
		{
			get => items[index];
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public string join(string separator) => string.Join(separator, items);

		public override string ToString() => join(",");
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
		public static int parseInt(double value) => (int)value;
		public static float parseFloat(double value) => (float)value;
	}
}
