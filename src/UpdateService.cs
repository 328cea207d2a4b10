using System;
using System.Text;
using System.Threading;
using PrileDex.TransmutePlus.Properties;

/// <summary>
/// Checks for a newer version: reads the version text from the address in
/// Settings.UpdateCheckAddress on a pool thread and raises the completion handlers once per check
/// with the version or the exception.
/// </summary>
internal static class UpdateService
{
	private static EventHandler<CheckResultEventArgs> checkCompleted;

	public static void AddCheckCompletedHandler(EventHandler<CheckResultEventArgs> handler)
	{
		checkCompleted += handler;
	}

	public static void StartCheck(DateTime? lastCompleted)
	{
		string address = Settings.Default.UpdateCheckAddress;
		ThreadPool.QueueUserWorkItem(delegate
		{
			CheckResultEventArgs result;
			try
			{
				byte[] data = UriTransfer.DownloadBytes(new Uri(address), null);
				result = new CheckResultEventArgs(new Version(Encoding.UTF8.GetString(data).Trim()));
			}
			catch (Exception e)
			{
				result = new CheckResultEventArgs(e);
			}
			checkCompleted(null, result);
		});
	}
}
