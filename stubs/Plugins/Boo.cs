// Stand-in for the Boo and UnityScript runtime libraries that the scripts made from UnityScript
// names; Boo.Lang is not served on NuGet.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's == on two objects: both null, or equal.
		public static bool EqualityOperator(object lhs, object rhs) { return object.Equals(lhs, rhs); }
	}
}

namespace UnityScript.Lang
{
	// The scripts import this namespace but call nothing in it.
	static class Namespace { }
}
