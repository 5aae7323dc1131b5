// Replacement of the Boo language runtime (Boo.Lang, not served by NuGet): the string addition that
// UnityScript-converted code calls.
namespace Boo.Lang.Runtime {

	public static class RuntimeServices {
		public static string op_Addition (string lhs, object rhs) {
			return lhs + rhs;
		}
	}
}
