using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// Reads and writes an INI file: "[section]" lines open a section, "key=value" lines fill it.
/// The file is read once by the constructor; SetValue writes the whole file back.
/// </summary>
internal sealed class IniFile
{
	private string path;
	private Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
	private List<string> sectionNames = new List<string>();

	public IniFile(string path)
	{
		this.path = path;
		if (!File.Exists(path))
			return;
		Dictionary<string, string> section = null;
		foreach (string rawLine in File.ReadAllLines(path))
		{
			string line = rawLine.Trim();
			if (line.StartsWith("[") && line.EndsWith("]"))
				section = GetSection(line.Substring(1, line.Length - 2).Trim());
			else if (section != null && line.IndexOf('=') > 0 && !line.StartsWith(";"))
				section[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
		}
	}

	private Dictionary<string, string> GetSection(string name)
	{
		if (!sections.ContainsKey(name))
		{
			sections[name] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			sectionNames.Add(name);
		}
		return sections[name];
	}

	public IEnumerable<string> GetSectionNames()
	{
		return sectionNames;
	}

	/// <summary>
	/// A missing section or key gives defaultValue.
	/// </summary>
	public T GetValueAs<T>(string section, string key, T defaultValue)
	{
		if (!sections.ContainsKey(section) || !sections[section].ContainsKey(key))
			return defaultValue;
		return (T)Convert.ChangeType(sections[section][key], typeof(T), CultureInfo.InvariantCulture);
	}

	public void SetValue(string section, string key, object value)
	{
		GetSection(section)[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
		StringBuilder text = new StringBuilder();
		foreach (string name in sectionNames)
		{
			text.Append('[').Append(name).AppendLine("]");
			foreach (KeyValuePair<string, string> entry in sections[name])
				text.Append(entry.Key).Append('=').AppendLine(entry.Value);
		}
		File.WriteAllText(path, text.ToString());
	}
}
