using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using PrileDex.TransmutePlus.Properties;

internal static class Program
{
	/// <summary>
	/// "Transmute.exe [PROFILE]" opens the main window, with the profile if given;
	/// "Transmute.exe --run PROFILE" runs the profile without a window and returns its exit code.
	/// </summary>
	[STAThread]
	private static int Main(string[] args)
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);

		// the cultures the main window saved when it last closed
		if (string.IsNullOrEmpty(Settings.Default.LastCulture) == false)
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo(Settings.Default.LastCulture);
		}
		if (string.IsNullOrEmpty(Settings.Default.LastUICulture) == false)
		{
			Localizer.SetCulture(Settings.Default.LastUICulture);
		}

		TransmuteLauncher launcher = new TransmuteLauncher();
		if (args.Length == 2 && args[0] == "--run")
		{
			return launcher.ImportProfile(args[1]);
		}
		return launcher.RunForm(args.Length > 0 ? args[0] : null);
	}
}
