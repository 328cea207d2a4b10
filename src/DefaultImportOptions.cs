using System;
using System.IO;
using System.Text;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Processing;
using PrileDex.Transmute.Bookmarks.Structure;

/// <summary>
/// Writes the line-based file OperaImporter reads: a header line opens a folder or bookmark block,
/// key/value lines fill it, a blank line closes it, and a marker line closes a folder after its
/// children. The text is built in AfterConnectionCheck and written in AfterBackupCheck.
/// </summary>
internal sealed class DefaultImportOptions : BackupWorker
{
	private StringBuilder output = new StringBuilder();

	protected override void ReportStarting()
	{
		base.ReportStarting();
		this.output = new StringBuilder();
	}

	protected override void OnBeforeRun()
	{
		this.GetProgressTracker().GetEntries().Clear();
		this.GetProgressTracker().GetEntries().Add(ProgressKey.Export.ToString(), new ProgressTracker(100f));
	}

	protected override void AfterConnectionCheck()
	{
		if (this.GetJob().GetDocument().GetRootFolder() != null)
			this.WriteChildren(this.GetJob().GetDocument().GetRootFolder());
	}

	protected override void AfterBackupCheck()
	{
		using (StreamWriter writer = FileHelper.CreateText(this.GetJob().GetPlace().Path))
		{
			writer.Write(this.output.ToString());
		}
	}

	/// <summary>
	/// Items marked Delete or Detach are left out with everything beneath them.
	/// </summary>
	private void WriteChildren(Folder folder)
	{
		if (this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
			throw new TaskCancelException();

		foreach (IBookmarkItem child in folder.GetChildren())
		{
			if (child.GetAction() == ModificationAction.Delete || child.GetAction() == ModificationAction.Detach)
				continue;
			if (child is Folder)
			{
				this.output.AppendLine(StringLookup.GetString(-1911975264));
				this.WriteValue(StringLookup.GetString(-1911979961), child.GetUrl());
				this.WriteValue(StringLookup.GetString(-1911975408), this.FormatDate(((Folder)child).GetCreated()));
				this.output.AppendLine();
				this.WriteChildren((Folder)child);
				this.output.AppendLine(StringLookup.GetString(-1911963274));
			}
			else if (child is Bookmark)
			{
				Bookmark bookmark = (Bookmark)child;
				this.output.AppendLine(StringLookup.GetString(-1911975012));
				this.WriteValue(StringLookup.GetString(-1911979961), bookmark.GetUrl());
				this.WriteValue(StringLookup.GetString(-1911948480), bookmark.GetAddress() != null ? Bookmark.UriToString(bookmark.GetAddress()) : bookmark.GetRawAddress());
				this.WriteValue(StringLookup.GetString(-1911975408), this.FormatDate(bookmark.GetCreated()));
				this.WriteValue(StringLookup.GetString(-1911975029), this.FormatDate(bookmark.GetVisited()));
				this.WriteValue(StringLookup.GetString(-1911980010), bookmark.GetDescription());
				this.output.AppendLine();
			}
		}
	}

	/// <summary>
	/// Empty values are left out; line breaks in a value are replaced by spaces.
	/// </summary>
	private void WriteValue(string key, string value)
	{
		if (!string.IsNullOrEmpty(value))
			this.output.Append(key).Append(StringLookup.GetString(-1911947305)).AppendLine(value.Replace("\r", " ").Replace("\n", " "));
	}

	/// <summary>
	/// Seconds since 1970-01-01 UTC.
	/// </summary>
	private string FormatDate(DateTime? date)
	{
		if (!date.HasValue)
			return null;
		return ((long)(date.Value.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString();
	}

	private enum ProgressKey
	{
		Export = 0
	}
}
