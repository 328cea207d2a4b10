/*
 * Describes a fixed file-kind item with a constant key and title and localized captions built from
 * that title. Its flags allow edit, delete, move and check but not rename. Each descriptor creates
 * its task and worker once and returns those same instances from Container and Category.
 */
using System.Collections.Generic;
using PrileDex.Transmute.Properties;

sealed class PluginDescriptor : ItemDescriptor
{
	/// <summary>
	/// Created together with the descriptor, so every read of Container returns the same
	/// ImportTask.
	/// </summary>
	readonly BookmarkFileTask container = new ImportTask();
	readonly BackupWorker category = new BookmarkXmlExporter();

	public PluginDescriptor()
	{
	}

	public override string StorageKey  { get { return "Composing"; } }
	public override string Title       { get { return "Composing"; } }
	/// <summary>
	/// Caption wraps Title in a localized format, and Tooltip, StatusText and DisplayName each wrap
	/// Caption in turn. Changing Title therefore changes all four.
	/// </summary>
	public override string Caption     { get { return string.Format(Resources.SPrileDexColumnPlugin, Title); } }
	public override string Tooltip     { get { return string.Format(Resources.SPrileDexColumnPluginLong, Caption); } }
	public override string StatusText  { get { return string.Format(Localizer.Translate(StringLookup.GetString(-1911949138)), Caption); } }
	public override string DialogGroupName { get { return null; } }
	public override System.Drawing.Image Thumbnail { get { return Images.GetBitmap24(); } }
	public override BookmarkFileTask Container { get { return container; } }
	public override BackupWorker Category { get { return category; } }
	public override string DisplayName { get { return string.Format(StringLookup.GetString(-1911973264), Caption, Localizer.Translate(StringLookup.GetString(-1911949176))); } }
	public override HandlerKind Kind { get { return HandlerKind.File; } }
	public override bool IsEnabled { get { return true; } }
	public override bool IsVisible { get { return true; } }
	public override bool CanEdit { get { return true; } }
	public override bool CanDelete { get { return true; } }
	public override bool CanMove { get { return true; } }
	public override bool IsReadOnly { get { return false; } }
	public override bool CanRename { get { return false; } }
	public override bool CanCheck { get { return true; } }
	public override bool IsBuiltIn { get { return false; } }
	public override bool HasChildren { get { return false; } }
	public override bool IsLinked { get { return false; } }

	public override List<string> GetPaths()
	{
		// A new empty list is returned on each call, so callers can add to it without affecting
		// other calls.
		return new List<string>();
	}
}
