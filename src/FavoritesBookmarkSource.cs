/*
 * Describes Internet Explorer favorites as a bookmark source. It uses fixed capability flags and
 * folder-kind handling, and its captions come from localized templates filled with Title, then
 * Caption. Description and GetPaths both point at the user's Favorites special folder. Each
 * instance creates its own container task and backup worker once and returns them on every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

sealed class FavoritesBookmarkSource : ItemDescriptor
{
	/// <summary>
	/// Null until the first Subtitle call; after that it holds the found path or an empty string.
	/// </summary>
	private string applicationPath;
	private BookmarkFileTask container = new FolderScanTask();
	private BackupWorker category = new BookmarkExporter2();

	[SpecialName]
	public override string StorageKey()
	{
		return "InternetExplorer";
	}

	[SpecialName]
	public override string Title()
	{
		return "Internet Explorer";
	}

	[SpecialName]
	public override string Caption()
	{
		return string.Format(Localizer.Translate("TabSubtitle_XFavorites"), Title());
	}

	[SpecialName]
	public override string Tooltip()
	{
		return string.Format(Localizer.Translate("SplashText_NoXProfilesToDisplay"), Caption());
	}

	[SpecialName]
	public override string StatusText()
	{
		return string.Format(Localizer.Translate("SplashText_XIsUnavailableMessage"), Caption());
	}

	[SpecialName]
	public override string Description()
	{
		return Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
	}

	[SpecialName]
	public override Image Thumbnail()
	{
		return Images.GetBitmap16();
	}

	[SpecialName]
	public override BookmarkFileTask Container()
	{
		return container;
	}

	[SpecialName]
	public override BackupWorker Category()
	{
		return category;
	}

	[SpecialName]
	public override string MissingMessage()
	{
		return string.Format("{0} ({1})", Caption(), Localizer.Translate("Invariant_UnifiedBookmarksTable"));
	}

	[SpecialName]
	public override HandlerKind Kind()
	{
		return HandlerKind.Folder;
	}

	[SpecialName]
	public override bool CanExport()
	{
		return true;
	}

	[SpecialName]
	public override bool CanImport()
	{
		return false;
	}

	[SpecialName]
	public override bool IsReadOnly()
	{
		return true;
	}

	[SpecialName]
	public override string Subtitle()
	{
		// The result is cached even when the lookup fails. An empty string stops any later
		// registry read.
		if (applicationPath == null)
		{
			applicationPath = string.Empty;
			try
			{
				// If the key is missing, OpenSubKey returns null and the next line throws. The
				// catch below swallows that, leaving the empty string.
				using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\IEXPLORE.EXE", false))
				{
					string text = (string)registryKey.GetValue(null);
					// The App Paths default value is kept only when it names a file that exists.
					if (!string.IsNullOrEmpty(text) && File.Exists(text))
					{
						applicationPath = text;
					}
				}
			}
			catch (Exception)
			{
			}
		}
		return applicationPath;
	}

	[SpecialName]
	public override bool CanEdit()
	{
		return true;
	}

	[SpecialName]
	public override bool CanDelete()
	{
		return false;
	}

	[SpecialName]
	public override bool CanMove()
	{
		return false;
	}

	[SpecialName]
	public override bool CanCopy()
	{
		return false;
	}

	[SpecialName]
	public override bool CanRename()
	{
		return false;
	}

	[SpecialName]
	public override bool CanCheck()
	{
		return true;
	}

	[SpecialName]
	public override bool IsFileBased()
	{
		return false;
	}

	[SpecialName]
	public override bool HasChildren()
	{
		return true;
	}

	[SpecialName]
	public override bool IsLinked()
	{
		return false;
	}

	public override List<string> GetPaths()
	{
		var paths = new List<string>();
		// Any failure to resolve the folder yields an empty list instead of an exception.
		try
		{
			paths.Add(Environment.GetFolderPath(Environment.SpecialFolder.Favorites));
		}
		catch (Exception)
		{
		}
		return paths;
	}
}
