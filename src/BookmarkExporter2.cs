using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Processing;
using PrileDex.Transmute.Bookmarks.Structure;
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;

internal class BookmarkExporter2 : BackupWorker
{
	private int itemCount = 0;
	private int currentItem = 0;
	
	/// <summary>
	/// Constructor.
	/// </summary>
	public BookmarkExporter2()
	{
		// do nothing
	}
	
	#region overridden base methods
	
	protected override void ReportStarting()
	{
		base.ReportStarting();
		// The counters are reset after the base call so that each run starts from zero.
		this.itemCount = 0;
		this.currentItem = 0;
	}
	
	/// <summary>
	/// Initializes the progress trackers.
	/// </summary>
	protected override void OnBeforeRun()
	{
		// The list is cleared first so that a repeated run keeps a single Export tracker.
		this.GetProgressTracker().GetEntries().Clear();
		this.GetProgressTracker().GetEntries().Add(ProgressKey.Export.ToString(), new ProgressTracker(100f));
	}
	#endregion
	
	/// <summary>
	/// Gets the total number of bookmarks to export.
	/// </summary>
	protected int GetTotalCount()
	{
		return this.itemCount;
	}
	
	/// <summary>
	/// Sets the number of export passes.
	/// </summary>
	/// <param name="value">The number of passes to export.</param>
	protected void SetTotalCount(int value)
	{
		this.itemCount = value;
	}

	/// <summary>
	/// Gets the number of processed export passes.
	/// </summary>
	protected int GetProcessedCount()
	{
		return this.currentItem;
	}
	
	/// <summary>
	/// Sets the number of processed passes.
	/// </summary>
	/// <param name="value">The count of processed passes.</param>
	protected void SetProcessedCount(int value)
	{
		this.currentItem = value;
	}

	/// <summary>
	/// Called when the main task is to execute.
	/// </summary>
	protected override void AfterConnectionCheck()
	{
		// The total is taken before the export-folder check, so without an export folder nothing
		// is written and progress is never updated.
		this.SetTotalCount(this.GetJob().GetDocument().GetChildren().CountOfType(typeof(Bookmark)));
		
		if(this.GetJob().GetDocument().GetRootFolder() != null)
		{
			// create export directory, if not already created
			if(!Directory.Exists(this.GetJob().GetPlace().Path))
				Directory.CreateDirectory(this.GetJob().GetPlace().Path);
			
			ExportFolder(this.GetJob().GetDocument().GetRootFolder(), this.GetJob().GetPlace().Path, true);
		}
	}
	
	protected override void AfterBackupCheck()
	{
	}
	
	/// <summary>
	/// Exports a folder to a directory.
	/// </summary>
	/// <param name="folder">The folder whose contents will be exported.</param>
	/// <param name="parentDir">The folder to export the contents into folder.</param>
	/// <param name="isRoot">Whether folder is the root folder.</param>
	protected virtual void ExportFolder(Folder folder, string parentDir, bool isRoot)
	{
		// A pending cancellation is checked here and before every item. The exception unwinds the
		// whole recursion and leaves files already written on disk.
		if(this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
		{
			throw new TaskCancelException();
		}
		
		// export bookmarks
		foreach(IBookmarkItem record in folder.GetChildren())
		{
			if(this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
			{
				throw new TaskCancelException();
			}
			
			if(record is Bookmark)
			{
				switch(record.GetAction())
				{
					case ModificationAction.Delete:
						string deleteTitle = withoutIllegalFileNameChars(record.GetUrl());
						if(!string.IsNullOrEmpty(deleteTitle))
						{
							// File.Delete raises no error when the file does not exist.
							deleteFile(Path.Combine(parentDir, deleteTitle + ".url"));
						}
						break;
						
					case ModificationAction.Create:
					case ModificationAction.Replace:
						string cleanTitle = withoutIllegalFileNameChars(record.GetUrl());
						if(!string.IsNullOrEmpty(cleanTitle))
						{
							cleanTitle += ".url";
							string exportPath = withoutIllegalPathChars(parentDir + Path.DirectorySeparatorChar + cleanTitle); // have to trim in case directory path contain illegal chars
							this.ExportBookmark(exportPath, (Bookmark)record);
						}
						break;
				}
			}
		}

		// recursively go through each child and save each favorite's file
		foreach(IBookmarkItem record in folder.GetChildren())
		{
			if(this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
			{
				throw new TaskCancelException();
			}
			
			if (record is Folder)
			{
				if (!string.IsNullOrEmpty(record.GetUrl()))
				{
					// the folder to export to
					string cleanTitle = withoutIllegalFileNameChars(record.GetUrl());
					string currentDir = withoutIllegalPathChars(parentDir + Path.DirectorySeparatorChar + cleanTitle);

					// Only a path that lands exactly one level under parentDir is created, deleted
					// or descended into. Names that resolve elsewhere are skipped, but the count
					// and name below are still updated.
					if (isDirectChild(withoutIllegalPathChars(parentDir), currentDir))
					{
						if (record.GetAction() == ModificationAction.Delete)
						{
							this.deleteDirectory(currentDir);
						}
						else if (record.GetAction() == ModificationAction.Create)
						{
							Directory.CreateDirectory(currentDir);
						}
						else if (record.GetAction() == ModificationAction.Replace)
						{
							// Replace drops the old directory and all its contents before
							// recreating it empty.
							this.deleteDirectory(currentDir);
							Directory.CreateDirectory(currentDir);
						}

						// After a Delete the directory is gone, so its children are not exported.
						if (Directory.Exists(currentDir))
						{
							ExportFolder((Folder)record, currentDir, false);
						}
					}

					// The item's name becomes the full target path, even when the folder was
					// skipped.
					record.SetName(currentDir);
					// Progress counts folders as well as bookmarks, while the total counts only
					// bookmarks.
					this.SetProcessedCount(this.currentItem + 1);

					if (this.GetTotalCount() > 0)
					{
						// The value is truncated. For example, 3 processed of 8 gives 37.
						this.GetProgressTracker()[ProgressKey.Export.ToString()].SetCurrentValue((int)((this.GetProcessedCount() * 100f) / this.GetTotalCount()));
						this.UpdateProgress();
					}
				}
			}
		}
	}

	private void deleteDirectory(string path)
	{
		if (Directory.Exists(path))
		{
			// Only the top directory's ReadOnly flag is cleared before the recursive delete.
			FileAttributes fileAttributes = File.GetAttributes(path);

			// NOTE: read-only directory sometimes happens in WinXP with zipped folders.
			// If detected, make the directory writable.
			if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
			{
				File.SetAttributes(path, fileAttributes & ~FileAttributes.ReadOnly);
			}

			Directory.Delete(path, true);
		}
	}
	
	private void deleteFile(string fullPath)
	{
		File.Delete(fullPath);
	}

	private int getDriveLength(string path)
	{
		return (path.Length >= 2 && path[1] == ':' && char.IsLetter(path[0])) ? 2 : 0;
	}

	private bool isDirectChild(string parentDir, string childPath)
	{
		// Trailing separators are trimmed first so that a path ending in a separator is not
		// reported as its own child. A name such as ".." or an empty title resolves to a path
		// whose parent is not parentDir, so it returns false. The comparison ignores case.
		string fullChild = Path.GetFullPath(childPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
		string childParent = Path.GetDirectoryName(fullChild);
		if (string.IsNullOrEmpty(Path.GetFileName(fullChild)) || childParent == null)
			return false;
		string fullParent = Path.GetFullPath(parentDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
		return string.Equals(fullParent, childParent.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
	}
	
	/// <summary>
	/// Writes a bookmark to disk.
	/// </summary>
	/// <param name="exportPath">The path where bookmark is to be exported.</param>
	/// <param name="bookmark">The bookmark to export.</param>
	protected virtual void ExportBookmark(string exportPath, Bookmark bookmark)
	{
		if (bookmark.GetAddress() != null)
		{
			string uniqueFilePath = exportPath;

			// && binds tighter than ||, so a directory with this name always forces a new name. An
			// existing file forces one only when the action is not Replace; on Replace the file is
			// overwritten.
			if (Directory.Exists(exportPath) || 
				File.Exists(exportPath) && bookmark.GetAction() != ModificationAction.Replace)
			{
				uniqueFilePath = this.GetUniquePath(exportPath, false, UniquenessTargets.UniqueFromDirectores | UniquenessTargets.UniqueFromFiles);
			}
			
			using(StreamWriter writer = File.CreateText(uniqueFilePath))
            {
                writer.WriteLine("[InternetShortcut]");
                writer.Write("URL=");
                if (bookmark.GetAddress() == null) writer.WriteLine(string.Empty);
                else if (bookmark.GetAddress().Scheme.Equals("feed")) writer.WriteLine(NormalizeUrlPath(bookmark.GetRawAddress()) ?? bookmark.GetAddress().ToString());
                else writer.WriteLine((bookmark.GetAddress() != null ? Bookmark.UriToString(bookmark.GetAddress()) : string.Empty));

                writer.WriteLine("IconFile=");
                writer.Write("IconIndex=");
                if (bookmark.GetAddress() == null) writer.WriteLine(string.Empty);
                else if (bookmark.GetAddress().Scheme.Equals("feed")) writer.WriteLine((NormalizeUrlPath(bookmark.GetRawAddress()) ?? Bookmark.UriToString(bookmark.GetAddress())));
                else writer.WriteLine((bookmark.GetAddress() != null ? Bookmark.UriToString(bookmark.GetAddress()) : string.Empty));
			}
		}
		
		// This is counted even when the bookmark has no address and nothing was written.
		this.SetProcessedCount(this.currentItem + 1);
		
		// The check keeps an empty collection from dividing by zero.
		if (this.GetTotalCount() > 0)
		{
			this.GetProgressTracker()[ProgressKey.Export.ToString()].SetCurrentValue((int)((this.GetProcessedCount() * 100f) / this.GetTotalCount()));
			this.UpdateProgress();
		}
	}

	/// <summary>
	/// Replaces RSS 'feed' scheme with 'http' scheme, if needed.
	/// </summary>
	/// <param name="uriString"></param>
	/// <returns></returns>
	protected string NormalizeUrlPath(string uriString)
	{
		// Null and empty strings are returned unchanged.
		if(string.IsNullOrEmpty(uriString)) return uriString;
		
		// Every occurrence is replaced, not just a leading one, and the match is case-sensitive.
		return uriString.Replace("feed://", "http://");
	}

	/// <summary>
	/// Writes a value into an INI file.
	/// </summary>
	/// <param name="path">The path to the INI file.</param>
	/// <param name="section">The section to write into.</param>
	/// <param name="key">The key to write.</param>
	/// <param name="value">The value to write.</param>
	private void setIniValue(string path, string section, string key, string value)
    {
        if (value != null)
        {
            IniFile iniFile = new IniFile(path);
            iniFile.SetValue(section, key, (object)value);
        }
	}
	
	/// <summary>
	/// Returns an unique path by adding (#) signs if needed.
	/// </summary>
	/// <param name="searchpathBase">The path to search uniqueness length.</param>
	/// <param name="parenthesesPosition">Where to put addition of parentheses (array or path).</param>
	/// <returns></returns>
	protected string GetUniquePath(string searchpathBase, bool parenthesesPosition)
	{
		return GetUniquePath(searchpathBase, parenthesesPosition, UniquenessTargets.UniqueFromDirectores | UniquenessTargets.UniqueFromFiles);
	}
	
	/// <summary>
	/// Returns an unique path by adding (#) signs if needed.
	/// </summary>
	/// <param name="searchpathBase">The path to search uniqueness length.</param>
	/// <param name="parenthesesPosition">Where to put addition of parentheses (array or path).</param>
	/// <param name="searchTarget"></param>
	/// <returns></returns>
	protected string GetUniquePath(string searchpathBase, bool parenthesesPosition, UniquenessTargets searchTarget)
	{
		string searchpath = searchpathBase;
		int i = 0;

		// If searchTarget has neither flag set, the base path is returned unchanged.
		while (
				Convert.ToBoolean(searchTarget & UniquenessTargets.UniqueFromDirectores) && Directory.Exists(searchpath) || 
				Convert.ToBoolean(searchTarget & UniquenessTargets.UniqueFromFiles) && File.Exists(searchpath)
			  )
		{
			i++;
			if(parenthesesPosition)
			{
				// The number is appended without parentheses. For example, "a.url" gives "a.url1",
				// then "a.url2".
				searchpath = String.Format("{0}{1}", searchpathBase, i);
			}
			else
			{
				// The number goes before the extension. For example, "a.url" gives "a1.url", then
				// "a2.url".
				searchpath = Path.Combine(Path.GetDirectoryName(searchpathBase), 
					String.Format("{0}{1}{2}", Path.GetFileNameWithoutExtension(searchpathBase), i, Path.GetExtension(searchpathBase)));
			}
		}
		
		return searchpath;
	}
	
	/// <summary>
	/// Returns a file or folder name with all illegal characters removed.
	/// </summary>
	private string withoutIllegalFileNameChars(string unclean)
	{
		char[] cArIllegal = Path.GetInvalidFileNameChars();
		string clean = unclean;
		if(!string.IsNullOrEmpty(clean))
		{
            int index = -1;
            // Each pass removes every occurrence of one illegal character, so the loop ends. For
            // example, "a/b/c" becomes "abc". Null or empty input is returned as is.
            while ((index = clean.IndexOfAny(cArIllegal)) >= 0)
			{
				clean = clean.Replace(clean[index].ToString(), string.Empty);
			}
		}
		return clean;
	}

	/// <summary>
	/// Returns a path where some illegal characters are removed.
	/// </summary>
	/// <remarks>
	/// All invalid chars are replaced by empty strings. Also
	/// ':' and '?' are removed, all but a leading drive letter's ':'.
	/// </remarks>
	private string withoutIllegalPathChars(string unclean)
	{
		char[] cArIllegal = Path.GetInvalidPathChars();
		string clean = unclean;
		if (!string.IsNullOrEmpty(clean))
		{
            int index = -1;
            while ((index = clean.IndexOfAny(cArIllegal)) >= 0)
			{
				clean = clean.Replace(clean[index].ToString(), string.Empty);
			}
			int driveLength = getDriveLength(clean);
			clean = clean.Substring(0, driveLength) + clean.Substring(driveLength).Replace(@":", string.Empty); // GetInvalidPathChars doesn't include ':'.
			clean = clean.Replace(@"?", string.Empty);
		}
		return clean;
	}

    private string getDateString(DateTime time)
    {
        string hex = Convert.ToString(time.ToFileTime(), 16).PadLeft(16, '0');
        System.Text.StringBuilder purified = new System.Text.StringBuilder(16);

        for (int i = 14; i >= 0; i -= 2)
        {
            purified.Append(hex, i, 2);
        }

        return purified.ToString() + "]";
    }

	[Flags()]
	protected enum UniquenessTargets
	{
		UniqueFromDirectores = 1,
		UniqueFromFiles = 2,
	}

	protected enum ProgressKey
	{
		Export = 0,
	}
}
