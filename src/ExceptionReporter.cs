using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using PrileDex.Transmute.Bookmarks.Porting;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32;

/// <summary>Provides helper methods.</summary>
internal static class ExceptionReporter
{
	#region BuildReport(Exception)
	/// <summary>Gets the details of the specified exception.</summary>
	/// <param name="e">The exception for which to get details.</param>
	/// <returns>The details of the specified exception, or an empty string if e is null.</returns>
	public static string BuildReport(Exception e)
	{
		// A null exception yields an empty report rather than throwing, unlike
		// GetInnermostException.
		if (e == null) return string.Empty;

		//Build exception list.
		List<Exception> exceptions = GetExceptions(e);

		//Add assembly details.
		StringBuilder detailsBuilder = new StringBuilder();

		detailsBuilder.Append(LicenseStore.GetStoredValue());
		detailsBuilder.Append(" for TransmutePlus version ");
		detailsBuilder.AppendLine(Application.ProductVersion);
		detailsBuilder.AppendLine();

		detailsBuilder.Append("Operating system: ");
		detailsBuilder.Append(Environment.OSVersion.ToString());

		//MY: Now identify wine.
		string wine = GetWineVersion();
		// A null or empty result leaves the operating system line unchanged.
		if (!string.IsNullOrEmpty(wine))
		{
			detailsBuilder.Append(" Using Wine ");
			detailsBuilder.Append(wine);
			detailsBuilder.Append(".");
		}

		// The first call ends the operating system line and the second leaves a blank separator
		// line.
		detailsBuilder.AppendLine();
		detailsBuilder.AppendLine();
		detailsBuilder.Append("Bit size: ");
		detailsBuilder.AppendLine(AppBitSize());
		detailsBuilder.AppendLine();
		detailsBuilder.Append("CLR version: ");
		detailsBuilder.Append(RuntimeEnvironment.GetSystemVersion());
		//MY: Now identify Mono.
		string mono = PlatformChecks.ReadRuntimeValue();
		// Append is used, not AppendLine, so the Mono note stays on the same line as the CLR
		// version.
		if (!string.IsNullOrEmpty(mono))
		{
			detailsBuilder.Append(" Using Mono runtime ");
			detailsBuilder.Append(mono);
		}
		detailsBuilder.AppendLine();
		detailsBuilder.AppendLine();

		//Add transmuter details if the exception is a transmuter exception.
		TransmuterException transmuterException = e as TransmuterException;
		if (transmuterException != null)
		{
			//Add source/target details.
			if (transmuterException.Activity != null && transmuterException.Activity.Source != null && transmuterException.Activity.Target != null)
			{
				// This needs both Source and Target to be set. The activity block below only
				// checks Activity and Actions.
				string formats = transmuterException.GetFormats();
				detailsBuilder.Append("Format of source/target: ");
				detailsBuilder.AppendLine(formats);
				detailsBuilder.AppendLine();
			}

			//Add activity.
			if (transmuterException.Activity != null)
			{
				//Actions.
				if (transmuterException.Activity.Actions != null)
				{
					detailsBuilder.AppendLine("# Actions");
					detailsBuilder.AppendLine();
					detailsBuilder.AppendLine(transmuterException.Activity.Actions.ToDetailedString());
					detailsBuilder.AppendLine();
				}

				//Source.
				detailsBuilder.AppendLine("Source:");
				detailsBuilder.AppendLine();
				detailsBuilder.Append("Placement: ");
				if (transmuterException.Activity.Source.PlacementKind == BookmarkPlacementKind.RootFolder) detailsBuilder.AppendLine("Root folder");
				else if (transmuterException.Activity.Source.PlacementKind == BookmarkPlacementKind.SpecifiedFolder) detailsBuilder.AppendLine("Specified folder");
				else if (transmuterException.Activity.Source.PlacementKind == BookmarkPlacementKind.NewFolder) detailsBuilder.AppendLine("Undefined");
				detailsBuilder.Append("Overwrite: ");
				detailsBuilder.AppendLine(transmuterException.Activity.Source.Overwrite.ToString());
				detailsBuilder.Append("Duplicate kind: ");
				if (transmuterException.Activity.Source.DuplicateRemoveKind == DuplicateSearchKind.RemoveNone) detailsBuilder.AppendLine("Undefined");
				else if (transmuterException.Activity.Source.DuplicateRemoveKind == DuplicateSearchKind.RemoveAll) detailsBuilder.AppendLine("Search complete");
				else if (transmuterException.Activity.Source.DuplicateRemoveKind == DuplicateSearchKind.RemovePerFolder) detailsBuilder.AppendLine("Remove by folder");
				detailsBuilder.Append("Remove empty folders: ");
				detailsBuilder.AppendLine(transmuterException.Activity.Source.RemoveEmptyFolders.ToString());
				detailsBuilder.AppendLine();

				//Target.
				detailsBuilder.AppendLine("Target:");
				detailsBuilder.AppendLine();
				detailsBuilder.Append("Placement: ");
				if (transmuterException.Activity.Target.PlacementKind == BookmarkPlacementKind.RootFolder) detailsBuilder.AppendLine("Root folder");
				else if (transmuterException.Activity.Target.PlacementKind == BookmarkPlacementKind.SpecifiedFolder) detailsBuilder.AppendLine("Specified folder");
				else if (transmuterException.Activity.Target.PlacementKind == BookmarkPlacementKind.NewFolder) detailsBuilder.AppendLine("Undefined");
				detailsBuilder.Append("Overwrite: ");
				detailsBuilder.AppendLine(transmuterException.Activity.Target.Overwrite.ToString());
				detailsBuilder.Append("Duplicate kind: ");
				if (transmuterException.Activity.Target.DuplicateRemoveKind == DuplicateSearchKind.RemoveNone) detailsBuilder.AppendLine("Undefined");
				else if (transmuterException.Activity.Target.DuplicateRemoveKind == DuplicateSearchKind.RemoveAll) detailsBuilder.AppendLine("Search complete");
				else if (transmuterException.Activity.Target.DuplicateRemoveKind == DuplicateSearchKind.RemovePerFolder) detailsBuilder.AppendLine("Remove by folder");
				detailsBuilder.Append("Remove empty folders: ");
				detailsBuilder.AppendLine(transmuterException.Activity.Target.RemoveEmptyFolders.ToString());
				detailsBuilder.AppendLine();
			}
		}

		//Add stack trace.
		detailsBuilder.AppendLine("# Stack trace");
		detailsBuilder.AppendLine();
		// GetExceptions puts e first and each InnerException after it, so the last item is the
		// innermost exception. The stack trace shown is that one's, not the one from e.
		detailsBuilder.AppendLine(exceptions[exceptions.Count - 1].StackTrace);
		detailsBuilder.AppendLine();

		//Add exception details.
		detailsBuilder.AppendLine("# Exception details");

		// Numbering starts at 1 and runs from outer to inner, so "Exception 1" is always e itself.
		int index = 0;
		foreach (Exception ex in exceptions)
		{
			index++;
			detailsBuilder.AppendLine();

			//Type.
			string type = ex.GetType().Name;
			detailsBuilder.Append("Exception ");
			detailsBuilder.Append(index);
			detailsBuilder.Append(" type is ");
			detailsBuilder.AppendLine(type);

			//Message.
			detailsBuilder.Append("Exception ");
			detailsBuilder.Append(index);
			detailsBuilder.AppendLine(" message is:");
			detailsBuilder.AppendLine(ex.Message);
		}

		detailsBuilder.AppendLine();

		return detailsBuilder.ToString();
	}
	#endregion BuildReport(Exception)

	#region GetInnermostException(Exception)
	/// <summary>Gets the basic of the specified exception.</summary>
	/// <param name="e">The exception for which to get the basic.</param>
	/// <returns>The basic of the specified exception.</returns>
	/// <exception cref="ArgumentNullException">e is null.</exception>
	public static Exception GetInnermostException(Exception e)
	{
		// This is checked here so the caller gets the error before any list is built.
		if (e == null) throw new ArgumentNullException();

		List<Exception> exceptions = GetExceptions(e);
		return exceptions[exceptions.Count - 1];
	}
	#endregion GetInnermostException(Exception)

	/// <summary>Gets the exception chain from an add exception.</summary>
	/// <param name="e">The exception for which to get the exception chain.</param>
	/// <returns>The exception chain from the specified exception.</returns>
	/// <remarks>The last item is the top of the chain.</remarks>
	/// <exception cref="ArgumentNullException">e is null.</exception>
	private static List<Exception> GetExceptions(Exception e)
	{
		if (e == null) throw new ArgumentNullException();

		List<Exception> exceptions = new List<Exception>();
		Exception temp = e;
		// The do-while adds e before testing, so the list always has at least one item and
		// indexing Count - 1 is in range. For example, A wrapping B wrapping C gives [A, B, C].
		do
		{
			//Add to list.
			exceptions.Add(temp);

			//Advance to next.
			temp = temp.InnerException;
		} while (temp != null);

		return exceptions;
	}
	#region AppBitSize()
	/// <summary>
	/// IntPtr.Size reflects the running process, not the operating system, so a 32-bit process on a
	/// 64-bit system reports "32".
	/// </summary>
	private static string AppBitSize()
	{
		//MY: Now determine if program runs as 64 or 32 bit and show it.
		if (IntPtr.Size == 4)
		{
			return "32";
		}
		else if (IntPtr.Size == 8)
		{
			return "64";
		}
		return "Undetermined";
	}
	#endregion AppBitSize()

	#region GetWineVersion()
	private static string GetWineVersion()
	{
		try
		{
			// Any failure here, such as a missing key or value, returns null, so the report simply
			// leaves out the Wine clause.
			return Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", false).GetValue("CurrentVersion").ToString();
		}
		catch (Exception)
		{
			return null;
		}
	}
	#endregion GetWineVersion()
}
