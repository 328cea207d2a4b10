/*
 * Startup logic that checks the license, then either opens the main window or runs a saved
 * profile's activities from the command line. An instance can only be created if the license
 * passes. The constructor validates through LicenseManager, stores the result in LicenseStore, and
 * throws LicenseException when nothing was stored. Both run methods return process exit codes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Sync;

[LicenseProvider(typeof(LicenseFileProvider))]
sealed class TransmuteLauncher
{
	internal TransmuteLauncher()
	{
		LicenseStore.SetLicense(LicenseManager.Validate(typeof(TransmuteLauncher), this));
		if (LicenseStore.GetLicense() == null)
		{
			throw new LicenseException(typeof(TransmuteLauncher));
		}
	}

	internal int RunForm(string profilePath)
	{
		MainForm mainForm = null;
		try
		{
			mainForm = new MainForm(profilePath);
		}
		catch (Exception)
		{
			// A failure while building MainForm is shown in a message box and returns exit code 1.
			// Otherwise Application.Run blocks until the form closes, then the method returns 0.
			MessageBox.Show(null, string.Format(Localizer.Translate("NotEnoughMemory_WillLaunchBristol"), LicenseStore.GetStoredValue(), "Bristol"), LicenseStore.GetStoredValue(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return 1;
		}
		Application.Run(mainForm);
		return 0;
	}

	/// <summary>
	/// Returns 0 on success, 1 when the run is cancelled, and 2 when the profile can't be read or
	/// the run fails. Errors print the message of the root exception.
	/// </summary>
	internal int ImportProfile(string profilePath)
	{
		var activityLog = new ActivityLog();
		activityLog.SetContext(ActivityContext.ExecutedFromCommandLine);
		try
		{
			TransmuteProfile transmuteProfile = null;
			var xmlSerializer = new XmlSerializer(typeof(TransmuteProfile));
			// DTDs are rejected and no resolver is set, so reading the profile loads nothing
			// beyond the file itself.
			var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
			using (FileStream fileStream = File.OpenRead(profilePath))
			using (XmlReader xmlReader = XmlReader.Create(fileStream, readerSettings))
			{
				transmuteProfile = (xmlSerializer.Deserialize(xmlReader) as TransmuteProfile);
				// If the profile has no activity list, the log gets no activities set. Otherwise
				// the list is copied into a new one for the log.
				List<Activity> activities = transmuteProfile?.Activities;
				if (activities != null)
				{
					activityLog.SetActivities(new List<Activity>(activities));
				}
			}
		}
		catch (Exception e)
		{
			Console.WriteLine(ErrorReportBuilder.GetRootException(e).Message);
			return 2;
		}
		TransmuteWorker worker = new TransmuteWorker();
		worker.ResetState();
		// The run happens synchronously on this thread, and its completion args decide the exit
		// code.
		var runWorkerCompletedEventArgs = worker.RunSynchronously(activityLog);
		if (runWorkerCompletedEventArgs.Cancelled)
		{
			Console.WriteLine(Localizer.Translate("ExecutionCancelled"));
			return 1;
		}
		if (runWorkerCompletedEventArgs.Error != null)
		{
			Console.WriteLine(ErrorReportBuilder.GetRootException(runWorkerCompletedEventArgs.Error).Message);
			return 2;
		}
		return 0;
	}
}
