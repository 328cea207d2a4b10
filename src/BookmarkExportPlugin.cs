/*
 * Describes a file-based JSON bookmark handler to the host through ItemDescriptor overrides: fixed
 * identity strings, localized texts built from Title and Caption, capability flags, and the import
 * and export task objects. GetPaths finds at most one existing Bookmarks.json, preferring local
 * application data over roaming application data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

sealed class BookmarkExportPlugin : ItemDescriptor
{
	/// <summary>
	/// The same importer and exporter instances are returned on every call to Container and
	/// Category, so any state they keep is shared by all callers.
	/// </summary>
	private BookmarkFileTask importTask = new JsonBookmarkImporter();
	private BackupWorker exportTask = new BookmarkExporter();

	public BookmarkExportPlugin()
	{
	}

	public override string StorageKey()
	{
		return "JsonBookmarks";
	}

	public override string Title()
	{
		return "JSON";
	}

	/// <summary>
	/// Caption feeds Tooltip, StatusText and MissingMessage, so changing its format changes all
	/// three texts.
	/// </summary>
	public override string Caption()
	{
		return string.Format(Localizer.Translate("engineJsonExportCaption"), this.Title());
	}

	public override string Tooltip()
	{
		return string.Format(Localizer.Translate("engineJsonExportTooltip"), this.Caption());
	}

	public override string StatusText()
	{
		return string.Format(Localizer.Translate("engineJsonExportStatus"), this.Caption());
	}

	public override string Description()
	{
		return null;
	}

	public override Image Thumbnail()
	{
		return Images.GetBitmap08();
	}

	public override BookmarkFileTask Container()
	{
		return importTask;
	}

	public override BackupWorker Category()
	{
		return exportTask;
	}

	public override string MissingMessage()
	{
		return string.Format("{0} - {1}", this.Caption(), Localizer.Translate("engineJsonExportDescription"));
	}

	public override HandlerKind Kind()
	{
		return HandlerKind.File;
	}

	public override bool CanImport()
	{
		return true;
	}

	public override bool CanExport()
	{
		return true;
	}

	public override bool CanEdit()
	{
		return true;
	}

	public override bool CanDelete()
	{
		return false;
	}

	public override bool CanMove()
	{
		return false;
	}

	public override bool CanCopy()
	{
		return false;
	}

	public override bool CanRename()
	{
		return false;
	}

	public override bool CanCheck()
	{
		return true;
	}

	public override bool IsReadOnly()
	{
		return false;
	}

	public override bool HasChildren()
	{
		return false;
	}

	public override bool IsLinked()
	{
		return false;
	}

	/// <summary>
	/// Returns at most one path: the local application data file if it exists, otherwise the
	/// roaming one. If neither file exists, or any exception is thrown while looking, the list
	/// comes back empty rather than null.
	/// </summary>
	public override List<string> GetPaths()
	{
		List<string> result = new List<string>();
		try
		{
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Bookmarks.json");
			if (!string.IsNullOrEmpty(path) && File.Exists(path))
			{
				result.Add(path);
			}
			else
			{
				path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Bookmarks.json");
				if (!string.IsNullOrEmpty(path) && File.Exists(path))
				{
					result.Add(path);
				}
			}
		}
		catch (Exception)
		{
		}
		return result;
	}
}
