// Replacement of the UnityScript language runtime (UnityScript.Lang): the built-in parseInt that
// UnityScript-converted code calls; a number is cut to its whole part.
namespace UnityScript.Lang {

	public static class UnityBuiltins {
		public static int parseInt (float value) {
			return (int)value;
		}
	}
}
