using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads "key = value" lines, one a line; blank lines are skipped.
/// </summary>
public class Parser
{
	private Dictionary<string, string> values = new Dictionary<string, string>();

	public Parser(string text)
	{
		foreach (string line in text.Split('\n')) {
			int i = line.IndexOf('=');
			if (i > 0)
				values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
		}
	}

	public int getInt(string key)
	{
		return int.Parse(values[key], CultureInfo.InvariantCulture);
	}

	public float getFloat(string key)
	{
		return float.Parse(values[key], CultureInfo.InvariantCulture);
	}
}
