/*
 * Builds a plain-text diagnostic report for an exception. BuildReport appends these sections in
 * order: license value and product version, OS version with service pack, process bitness, runtime
 * version, license kind, conversion settings when the exception is a TransmuterException, the
 * innermost stack trace, and then each exception in the inner chain. GetHierarchy flattens the
 * chain outermost first, so its last element is the root cause, which GetRootException also
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrileDex.Transmute.Bookmarks.Porting;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;

public static class ErrorReportBuilder
{
	/// <summary>
	/// Returns an empty string for null. Otherwise the chain is flattened once and reused for both
	/// the stack trace and the per-level listing.
	/// </summary>
	public static string BuildReport(Exception ex)
	{
		if (ex == null) return string.Empty;

		List<Exception> exceptions = GetHierarchy(ex);

		StringBuilder feedback = new StringBuilder();

		feedback.Append(LicenseStore.GetStoredValue()).Append(StringLookup.GetString(-1911995563));

		feedback.AppendLine(Application.ProductVersion);

		feedback.AppendLine();
		feedback.Append(StringLookup.GetString(-1911995573));
		feedback.Append(Environment.OSVersion.ToString());

		// The service pack fragment is added only when the registry lookup gives non-empty text; a
		// failed lookup returns null and skips it.
		string sp = GetOSServicePack();
		if (!string.IsNullOrEmpty(sp))
		    feedback.Append(StringLookup.GetString(-1911995616)).Append(sp).Append(StringLookup.GetString(-1911995607));

		feedback.AppendLine();
		feedback.AppendLine();

		feedback.Append(StringLookup.GetString(-1911995631));
		feedback.AppendLine(GetProcessorArchitecture());

		feedback.AppendLine();
		feedback.Append(StringLookup.GetString(-1911995638));
		feedback.Append(RuntimeEnvironment.GetSystemVersion());

		// The extra runtime value is appended only when PlatformChecks returns non-empty text.
		string fp = PlatformChecks.ReadRuntimeValue();
		if (!string.IsNullOrEmpty(fp))
		    feedback.Append(StringLookup.GetString(-1911996205)).Append(fp);

		feedback.AppendLine();
		feedback.AppendLine();

		feedback.Append(StringLookup.GetString(-1911988235));
		// A null license and a TypeLicense get different labels; any other license type adds
		// nothing after the heading.
		if (LicenseStore.GetLicense() == null) 
		    feedback.Append(StringLookup.GetString(-1911996018));
		else if (LicenseStore.GetLicense() is TypeLicense)
		    feedback.Append(StringLookup.GetString(-1911988250));

		feedback.AppendLine();
		feedback.AppendLine();

		// Conversion details are written only for a TransmuterException; other exception types go
		// straight to the stack trace.
		var trEx = ex as TransmuterException;
		if (trEx != null) 
		{        
		    // The format line is written only when Activity, Source and Target are all present.
		    if (trEx.Activity != null && trEx.Activity.Source != null && trEx.Activity.Target != null)
		    {
		        string formats = trEx.GetFormats();

		        feedback.Append(StringLookup.GetString(-1911996199));
		        feedback.AppendLine(formats);
		        feedback.AppendLine();
		    }

		    if (trEx.Activity != null)
		    {
		        if (trEx.Activity.Actions != null)
		        {
		            feedback.AppendLine(StringLookup.GetString(-1911996215)).AppendLine();
		            feedback.AppendLine(trEx.Activity.Actions.ToDetailedString());
		            feedback.AppendLine();
		        }

		        feedback.AppendLine(StringLookup.GetString(-1911996231)).AppendLine();

		        // Source settings are placement, overwrite flag, duplicate handling and
		        // empty-folder removal. An enum value not listed here writes neither a value nor a
		        // line break, so the next label joins this line.
		        feedback.Append(StringLookup.GetString(-1911996248));
		        if (trEx.Activity.Source.PlacementKind == BookmarkPlacementKind.RootFolder)
		            feedback.AppendLine(StringLookup.GetString(-1911973733));
		        else if (trEx.Activity.Source.PlacementKind == BookmarkPlacementKind.SpecifiedFolder)
		            feedback.AppendLine(StringLookup.GetString(-1911996261));
		        else if (trEx.Activity.Source.PlacementKind == BookmarkPlacementKind.NewFolder)
		            feedback.AppendLine(StringLookup.GetString(-1911996278));

		        feedback.Append(StringLookup.GetString(-1911996304))
		            .AppendLine(trEx.Activity.Source.Overwrite.ToString());

		        feedback.Append(StringLookup.GetString(-1911996314));
		        if (trEx.Activity.Source.DuplicateRemoveKind == DuplicateSearchKind.RemoveNone)
		            feedback.AppendLine(StringLookup.GetString(-1911996324));
		        else if (trEx.Activity.Source.DuplicateRemoveKind == DuplicateSearchKind.RemoveAll)
		            feedback.AppendLine(StringLookup.GetString(-1911996341));
		        else if (trEx.Activity.Source.DuplicateRemoveKind == DuplicateSearchKind.RemovePerFolder)
		            feedback.AppendLine(StringLookup.GetString(-1911996356));        

		        feedback.Append(StringLookup.GetString(-1911996371))
		            .AppendLine(trEx.Activity.Source.RemoveEmptyFolders.ToString());

		        feedback.AppendLine();

		        // The target block uses the same labels and order as the source block, so the two
		        // sections line up.
		        feedback.AppendLine(StringLookup.GetString(-1911996402)).AppendLine();

		        feedback.Append(StringLookup.GetString(-1911996248));
		        if (trEx.Activity.Target.PlacementKind == BookmarkPlacementKind.RootFolder)
		            feedback.AppendLine(StringLookup.GetString(-1911973733));
		        else if (trEx.Activity.Target.PlacementKind == BookmarkPlacementKind.SpecifiedFolder)
		            feedback.AppendLine(StringLookup.GetString(-1911996261));
		        else if (trEx.Activity.Target.PlacementKind == BookmarkPlacementKind.NewFolder)
		            feedback.AppendLine(StringLookup.GetString(-1911996278));

		        feedback.Append(StringLookup.GetString(-1911996304))
		            .AppendLine(trEx.Activity.Target.Overwrite.ToString());

		        feedback.Append(StringLookup.GetString(-1911996314));
		        if (trEx.Activity.Target.DuplicateRemoveKind == DuplicateSearchKind.RemoveNone)
		            feedback.AppendLine(StringLookup.GetString(-1911996324));
		        else if (trEx.Activity.Target.DuplicateRemoveKind == DuplicateSearchKind.RemoveAll)
		            feedback.AppendLine(StringLookup.GetString(-1911996341));
		        else if (trEx.Activity.Target.DuplicateRemoveKind == DuplicateSearchKind.RemovePerFolder)
		            feedback.AppendLine(StringLookup.GetString(-1911996356));

		        feedback.Append(StringLookup.GetString(-1911996371))
		            .AppendLine(trEx.Activity.Target.RemoveEmptyFolders.ToString());

		        feedback.AppendLine();        
		    }                
		}

		// Uses the stack trace of the innermost exception in the chain.
		feedback.AppendLine(StringLookup.GetString(-1911995911)).AppendLine();
		feedback.AppendLine(exceptions[exceptions.Count - 1].StackTrace);

		feedback.AppendLine();
		feedback.AppendLine(StringLookup.GetString(-1911995923));

		// Levels count from 1 for the outermost exception, and each level writes its type name and
		// message after its depth number. For example, an exception wrapping one inner exception
		// yields levels 1 and 2.
		int nestingDept = 0;

		foreach (var e in exceptions)
		{
			nestingDept++;

			feedback.AppendLine();

			string typeName = e.GetType().Name;

			feedback.Append(StringLookup.GetString(-1911995967)).Append(nestingDept).Append(StringLookup.GetString(-1911995982));
			feedback.AppendLine(typeName);

			feedback.Append(StringLookup.GetString(-1911995967)).Append(nestingDept).AppendLine(StringLookup.GetString(-1911995971));
			feedback.AppendLine(e.Message);
		}

		feedback.AppendLine();

		return feedback.ToString();
	}

	/// <summary>
	/// Throws on null, unlike BuildReport. For a chain where A wraps B and B wraps C, it returns C.
	/// </summary>
	public static Exception GetRootException(Exception ex)
	{
		if (ex == null) throw new ArgumentNullException();

		List<Exception> exceptions = GetHierarchy(ex);

		return exceptions[exceptions.Count - 1];
	}

	/// <summary>
	/// Follows InnerException links from e, outermost first. The list always holds at least e
	/// itself, so indexing Count - 1 is valid.
	/// </summary>
	private static List<Exception> GetHierarchy(Exception e)
	{
		if (e == null) throw new ArgumentNullException();

		List<Exception> hierarchy = new List<Exception>();

		Exception nextEx = e;
		do
		{                
		    hierarchy.Add(nextEx);
		    nextEx = nextEx.InnerException;
		}
		while (nextEx != null);

		return hierarchy;
	}

	/// <summary>
	/// Pointer size reflects the running process, not the OS: 4 bytes means a 32-bit process and 8
	/// a 64-bit one. Any other size gets the same text the report uses for a missing license.
	/// </summary>
	private static string GetProcessorArchitecture()
	{
		if (IntPtr.Size == 4)
			return StringLookup.GetString(-1911996016);
		else if (IntPtr.Size == 8)
			return StringLookup.GetString(-1911996003);
		else
			return StringLookup.GetString(-1911996018);
	}

	/// <summary>
	/// Any failure, including a missing key, is caught and returned as null so the report still
	/// builds. When the key is missing, OpenSubKey yields null and the chained GetValue call
	/// throws.
	/// </summary>
	private static string GetOSServicePack()
	{
	    try
	    {
	        return Registry.LocalMachine.OpenSubKey(StringLookup.GetString(-1911996040), false).GetValue(StringLookup.GetString(-1911996097)).ToString();
	    }
	    catch (Exception)
	    {
	    }
	    return null;
	}
}
