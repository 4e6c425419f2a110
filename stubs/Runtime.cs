// Plain stand-in for Boo's and UnityScript's runtime (Boo.Lang.Runtime, UnityScript.Lang): only what the
// decompiled scripts call, written from those callers.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's "+" on strings: either side is turned into its text and the two are joined.
		public static string op_Addition(object lhs, object rhs)
		{
			return Text(lhs) + Text(rhs);
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		static string Text(object value)
		{
			return value is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : value?.ToString() ?? string.Empty;
		}
	}
}

namespace UnityScript.Lang
{
	// The scripts import this namespace and call nothing from it.
	internal static class Namespace
	{
	}
}
