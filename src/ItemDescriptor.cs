/*
 * Abstract base for a bookmark source. Subclasses supply the key, title, container, category and
 * kind, and inherit defaults for labels, capabilities and availability. Caption wraps Title in a
 * translated format, and Tooltip and StatusText wrap Caption, so overriding Title changes all
 * three. IsAvailable combines CanCheck, Kind and GetPaths to test the file system, so a Folder or
 * File subclass becomes available only by overriding GetPaths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using PrileDex.Transmute.Bookmarks.Structure;

abstract class ItemDescriptor : BookmarkHandler
{
	#region Localizable Labels

	[System.Runtime.CompilerServices.SpecialName]
	public abstract string StorageKey();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract string Title();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract BookmarkFileTask Container();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract BackupWorker Category();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract HandlerKind Kind();

	[System.Runtime.CompilerServices.SpecialName]
	public virtual string Caption() {
		// Title is the only format argument, filled into the translated pattern; Tooltip and
		// StatusText call this, so overriding it also changes them.
		return string.Format(Localizer.Translate(StringLookup.GetString(-1911949126)), Title());
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual string Tooltip() {
		return string.Format(Localizer.Translate(StringLookup.GetString(-1911949152)), Caption());
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual string StatusText() {
		return string.Format(Localizer.Translate(StringLookup.GetString(-1911949138)), Caption());
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual string Description() {
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual System.Drawing.Image Thumbnail() {
		// ToBitmap builds a new bitmap on each call, so each caller gets its own image.
		return Images.GetIcon02().ToBitmap();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual string MissingMessage() {
		// Only the inner string goes through Localizer and becomes the format argument; the outer
		// pattern is used as looked up.
		return string.Format(StringLookup.GetString(-1911949164), Localizer.Translate(StringLookup.GetString(-1911949176)));
	}
	
	#endregion

	#region Capabilities

	/// <summary>
	/// By default a descriptor can be exported and imported and is writable; overrides can return
	/// false to restrict this.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool CanExport() {
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool CanImport() {
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool IsReadOnly()
	{
		return false;
	}
	#endregion

	#region Environment and Installation
	
	[System.Runtime.CompilerServices.SpecialName]
	public virtual string Subtitle() {
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool IsHidden() {
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual string Extension()
	{
		return StringLookup.GetString(-1911951320);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool IsDefault() {
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool CanOpen() {
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool CanEdit() {
		return true;
	}

	/// <summary>
	/// Delete, move, copy and rename default to false, while open, edit and check default to true.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool CanDelete() {
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool CanMove() {
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool CanCopy() {
		return false;
	}
	#endregion

	#region Properties

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool CanRename() {
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool CanCheck() {
		return true;
	}

	/// <summary>
	/// Availability rules. CanCheck false means unavailable. Folder needs the first path to be
	/// an existing directory, and File needs it to be an existing file. Only paths[0] is looked
	/// at. Every other kind is unavailable.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool IsAvailable() {
		if (!CanCheck()) {
			return false;
		}
		// Any exception from Kind, GetPaths, an override or the file-system checks lands in the
		// catch below and makes the place unavailable.
		try {
			// Example: Kind Folder with paths {"C:\a", "C:\b"} returns true when C:\a is a
			// directory, whatever C:\b is.
			if (Kind() == HandlerKind.Folder) {
				List<string> paths = GetPaths();
				if (paths == null) return false;
				if (paths.Count == 0) return false;
				if (System.IO.Directory.Exists(paths[0])) {
					return true;
				}
				else {
					return false;
				}
			}
			else if (Kind() == HandlerKind.File) 
			{
				List<string> paths = GetPaths();
				if (paths == null) return false;
				if (paths.Count == 0) return false;
				if (System.IO.File.Exists(paths[0])) {
					return true;
				}
				else {
					return false;
				}
			}
			else if (Kind() == HandlerKind.HardCode) {
				return false;
			}
		}
		catch (System.Exception) {
			return false;
		}
		// Reached for any kind that none of the branches above names.
		return false;
	}
	#endregion

	#region File Format

	/// <summary>
	/// File-format flags all default to false until a subclass overrides them.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool IsFileBased() {
		return false;
	} 

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool HasChildren() {
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool IsLinked() {
		return false;
	}
	#endregion

	/// <summary>
	/// Returns an empty list by default, so Folder and File places are unavailable unless a
	/// subclass overrides this.
	/// </summary>
	public virtual List<string> GetPaths() {
		return new List<string>();
	}

	#region Editing State

	/// <summary>
	/// Every editing-state query returns a fixed default; only CanEmptyFolderTitle defaults to
	/// true, and the rest default to false.
	/// </summary>
	public virtual bool CanEmptyFolderTitle() { return true; }
	public virtual bool IsDirty() { return false; }
	public virtual bool IsEmpty() { return false; }
	public virtual bool HasChanges() { return false; }
	public virtual bool HasFolders() { return false; }
	public virtual bool HasBookmarks() { return false; }
	public virtual bool IsEncrypted() { return false; }
	public virtual bool IsShared() { return false; }
	public virtual bool CanUndo() { return false; }
	public virtual bool IsAuthenticated() { return false; }
	#endregion
}
