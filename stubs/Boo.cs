// Stand-in for the one helper of Boo's runtime that CarController calls; not Boo itself.
namespace Boo.Lang.Runtime {

public static class RuntimeServices {
	// Boo's string + object: the string followed by the object's text.
	public static string op_Addition (string left, object right) {
		return left + right;
	}
}
}
