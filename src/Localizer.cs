using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Looks up the user-interface text for a key. No translation data ships with the program, so
/// every key is its own text.
/// </summary>
internal static class Localizer
{
	public static string Translate(string key)
	{
		return key;
	}

	/// <summary>
	/// Every culture a satellite resource folder exists for.
	/// </summary>
	public static List<string> GetSupportedCultures()
	{
		List<string> cultures = new List<string>();
		string resourceFile = Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".resources.dll";
		foreach (string directory in Directory.GetDirectories(Application.StartupPath))
		{
			string name = Path.GetFileName(directory);
			if (File.Exists(Path.Combine(directory, resourceFile)) && !cultures.Contains(name))
				cultures.Add(name);
		}
		return cultures;
	}

	public static void SetCulture(string name)
	{
		Thread.CurrentThread.CurrentUICulture = new CultureInfo(name);
	}
}
