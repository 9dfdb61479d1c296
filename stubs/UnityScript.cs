// Stand-in for the UnityScript and Boo runtime libraries that ship with Unity: parseInt and parseFloat, and the
// Boo.Lang namespaces that the scripts import.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(float value) { return (int)value; }
		public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
	}
}

namespace Boo.Lang
{
	public static class Builtins { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices { }
}
