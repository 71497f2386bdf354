// Stand-in for the script runtime that the game's scripts were compiled against.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// The whole number that a text holds, or the whole part of a number.
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
		public static int parseInt(float value) { return (int)value; }
	}
}
