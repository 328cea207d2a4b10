/*
 * Describes Firefox as a file-kind bookmark source that can both import and export. Its captions
 * come from localized templates filled with Title, then Caption. GetPaths looks for profiles.ini
 * under a platform-dependent Firefox folder. Subtitle probes the registry for an install location
 * and caches the result. Each instance creates its own XML importer and export task once and
 * returns them on every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

sealed class ProfileBookmarkSource : ItemDescriptor
{
	private string applicationPath;
	private BookmarkFileTask container = new XmlBookmarkImporter();
	private BackupWorker category = new ExportTask();

	[SpecialName]
	public override string StorageKey()
	{
		return "Firefox";
	}

	[SpecialName]
	public override string Title()
	{
		return "Firefox";
	}

	[SpecialName]
	public override string Caption()
	{
		return string.Format(Localizer.Translate("TabSubtitle_XBookmarks"), Title());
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
		return null;
	}

	[SpecialName]
	public override Image Thumbnail()
	{
		return Images.GetBitmap22();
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
		return string.Format("{0}; {1}", Caption(), Localizer.Translate("Invariant_UnifiedBookmarksTable"));
	}

	[SpecialName]
	public override HandlerKind Kind()
	{
		return HandlerKind.File;
	}

	[SpecialName]
	public override bool CanExport()
	{
		return true;
	}

	[SpecialName]
	public override bool CanImport()
	{
		return true;
	}

	[SpecialName]
	public override bool IsReadOnly()
	{
		return true;
	}

	[SpecialName]
	public override string Subtitle()
	{
		if (applicationPath == null)
		{
			applicationPath = string.Empty;
			try
			{
				// A missing key makes registryKey null, so the next line throws. The catch leaves
				// the cached empty string.
				using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("Software\\Clients\\StartMenuInternet\\FIREFOX.EXE\\shell\\open\\command", false))
				{
					// The command value is combined with a fixed file name, and the path is kept
					// only if that file exists.
					string text = Path.Combine((string)registryKey.GetValue(null), "Recolor.blank");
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
	public override string Extension()
	{
		return "InstallPath";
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
		return false;
	}

	[SpecialName]
	public override bool IsLinked()
	{
		return false;
	}

	public override List<string> GetPaths()
	{
		var paths = new List<string>();
		try
		{
			string folder = null;
			// The && binds tighter than ||. So the macOS branch is taken for PlatformID.MacOSX, or
			// for Unix when PlatformChecks.IsMacOS is true; every other platform uses
			// ApplicationData.
			if (Environment.OSVersion.Platform == PlatformID.MacOSX || Environment.OSVersion.Platform == PlatformID.Unix && PlatformChecks.IsMacOS())
			{
				folder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library/Application Support/Firefox");
			}
			else
			{
				folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Mozilla/Firefox");
			}
			string path = Path.Combine(folder, "profiles.ini");
			// The list holds at most one entry, and only when profiles.ini is present. Any
			// exception, such as an unset HOME, leaves it empty.
			if (!string.IsNullOrEmpty(path) && File.Exists(path))
			{
				paths.Add(path);
			}
		}
		catch (Exception)
		{
		}
		return paths;
	}
}
