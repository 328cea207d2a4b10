using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

sealed class BookmarkExportPlugin : ItemDescriptor
{
	private BookmarkFileTask importTask = new JsonBookmarkImporter();
	private BackupWorker exportTask = new BookmarkExporter();

	public BookmarkExportPlugin()
	{
	}

	public override string StorageKey
	{
		get { return "JsonBookmarks"; }
	}

	public override string Title
	{
		get { return "JSON"; }
	}

	public override string Caption
	{
		get { return string.Format(Localizer.Translate("engineJsonExportCaption"), this.Title); }
	}

	public override string Tooltip
	{
		get { return string.Format(Localizer.Translate("engineJsonExportTooltip"), this.Caption); }
	}

	public override string StatusText
	{
		get { return string.Format(Localizer.Translate("engineJsonExportStatus"), this.Caption); }
	}

	public override string HelpTopic
	{
		get { return null; }
	}

	public override Image Thumbnail
	{
		get { return Images.GetBitmap08(); }
	}

	public override BookmarkFileTask Container
	{
		get { return importTask; }
	}

	public override BackupWorker Category
	{
		get { return exportTask; }
	}

	public override string Description
	{
		get { return string.Format("{0} - {1}", this.Caption, Localizer.Translate("engineJsonExportDescription")); }
	}

	public override HandlerKind Kind
	{
		get { return HandlerKind.File; }
	}

	public override bool CanImport
	{
		get { return true; }
	}

	public override bool CanExport
	{
		get { return true; }
	}

	public override bool CanEdit
	{
		get { return true; }
	}

	public override bool CanDelete
	{
		get { return false; }
	}

	public override bool CanMove
	{
		get { return false; }
	}

	public override bool CanCopy
	{
		get { return false; }
	}

	public override bool CanRename
	{
		get { return false; }
	}

	public override bool CanCheck
	{
		get { return true; }
	}

	public override bool IsReadOnly
	{
		get { return false; }
	}

	public override bool HasChildren
	{
		get { return false; }
	}

	public override bool IsLinked
	{
		get { return false; }
	}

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
