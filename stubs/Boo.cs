// Stand-in for the Boo language runtime helpers (Boo.Lang.Runtime) that the converted scripts call.
// No package registry here serves Boo.Lang.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>The scripts' "+" on mixed operands: both joined as text.</summary>
		public static string op_Addition(object left, object right) => string.Concat(left, right);

		public static object Coerce(object value, Type toType) => toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
	}
}
