// Stand-in for the Boo runtime's RuntimeServices (Boo.Lang.Runtime), as the compiled
// UnityScript scripts call it.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
		public static int UnboxInt32(object value) => Convert.ToInt32(value);
	}
}
