/*
 * Wraps text in rich-text color tags, which Program.plain removes again. Formats numbers with
 * comma thousands separators in the invariant culture: 1234567 gives "1,234,567". formatDistance
 * truncates the value first.
 */
using System.Globalization;

public class TT {
	public static string red(string inString) {
		return "<color=red>" + inString + "</color>";
	}

	public static string green(string inString) {
		return "<color=green>" + inString + "</color>";
	}

	public static string blue(string inString) {
		return "<color=blue>" + inString + "</color>";
	}

	public static string formatLargeCurrency(int inVal) {
		return inVal.ToString("N0", CultureInfo.InvariantCulture);
	}

	public static string formatDistance(float inVal) {
		return formatLargeCurrency((int)inVal);
	}
}
