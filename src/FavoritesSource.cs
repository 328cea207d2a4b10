/*
 * Describes the user's Favorites special folder as a bookmark source with fixed texts, an image,
 * worker objects and capability flags. Caption wraps Title, and Tooltip and StatusText both wrap
 * Caption, so changing Title's string changes all three.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Describes the system Favorites folder as a bookmark source.
/// </summary>
internal sealed class FavoritesSource : ItemDescriptor {
	/// <summary>
	/// Created once per instance, so Container and Category return the same objects on every read.
	/// </summary>
	private BookmarkFileTask container = new FolderScanTask();
	private BackupWorker category = new BookmarkExporter2();

	public FavoritesSource() {
	}

	public override string StorageKey {
		get { return StringLookup.GetString(-1911949101); }
	}

	public override string Title {
		get { return StringLookup.GetString(-1911949114); }
	}

	public override string Caption {
		get { return string.Format(Localizer.Translate(StringLookup.GetString(-1911949126)), Title); }
	}

	public override string Tooltip {
		get { return string.Format(Localizer.Translate(StringLookup.GetString(-1911949152)), Caption); }
	}

	public override string StatusText {
		get { return string.Format(Localizer.Translate(StringLookup.GetString(-1911949138)), Caption); }
	}

	/// <summary>
	/// Resolved from the system each time it is read rather than stored.
	/// </summary>
	public override string FolderPath {
		get { return Environment.GetFolderPath(Environment.SpecialFolder.Favorites); }
	}

	public override Image Thumbnail {
		get { return Images.GetBitmap06(); }
	}

	public override BookmarkFileTask Container {
		get { return container; }
	}

	public override BackupWorker Category {
		get { return category; }
	}

	public override string Description {
		get { return string.Format(StringLookup.GetString(-1911949164), Caption, Localizer.Translate(StringLookup.GetString(-1911949176))); }
	}

	public override HandlerKind Kind {
		get { return HandlerKind.Folder; }
	}

	public override bool IsAvailable {
		get { return true; }
	}

	public override bool IsReadOnly {
		get { return false; }
	}

	/// <summary>
	/// The flags allow entries to be edited and checked, but not deleted, moved, copied or renamed.
	/// </summary>
	public override bool CanEdit {
		get { return true; }
	}

	public override bool CanDelete {
		get { return false; }
	}

	public override bool CanMove {
		get { return false; }
	}

	public override bool CanCopy {
		get { return false; }
	}

	public override bool CanRename {
		get { return false; }
	}

	public override bool CanCheck {
		get { return true; }
	}

	public override bool IsHidden {
		get { return false; }
	}

	public override bool HasChildren {
		get { return true; }
	}

	public override bool IsLinked {
		get { return false; }
	}

	/// <summary>
	/// Returns a list holding the Favorites path, or an empty list if resolving it throws; the
	/// exception itself is dropped.
	/// </summary>
	public override List<string> GetPaths() {
		List<string> paths = new List<string>();
		try {
			paths.Add(Environment.GetFolderPath(Environment.SpecialFolder.Favorites));
		}
		catch (Exception) {
		}
		return paths;
	}
}
