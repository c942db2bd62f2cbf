// Stand-in for Unity's UnityScript runtime library, whose namespace the scripts made from
// UnityScript import; it ships with Unity and is not served on NuGet.
namespace UnityScript.Lang
{
	// The scripts import this namespace but call nothing in it.
	static class Namespace { }
}
