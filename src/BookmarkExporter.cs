/*
 * Exports the job's bookmark tree into a JSON object, writes it to the job's place path, and
 * computes an MD5 digest over the exported names and URLs. AfterConnectionCheck runs first: it
 * creates the hash, counts bookmarks for progress and builds the root with MakeHead. It then walks
 * the toolbar, other and menu folders through ExportFolder, which adds entries with
 * CreateFolderEntry and ExportBookmark and feeds each item's text into the hash. The final digest
 * goes under "datas", and AfterBackupCheck then serializes the root as indented JSON.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PrileDex.Transmute.Bookmarks.Structure;
using PrileDex.Transmute.Bookmarks.Serialization;
using System.IO;
using PrileDex.Transmute.Bookmarks.Porting;

sealed class BookmarkExporter : BackupWorker
{
	/// <summary>
	/// Incremental hash shared by every HashString call during one export; it must be created
	/// before the first folder is exported and is finalized once by ComputeHash.
	/// </summary>
	private System.Security.Cryptography.MD5 checksum;
	/// <summary>
	/// Number of Bookmark items in the whole document, used only as the progress denominator.
	/// </summary>
	private int childrenTotal;
	/// <summary>
	/// Counts exported bookmarks only, not folders, so progress reaches 100 when the last bookmark
	/// is written.
	/// </summary>
	private int childrenSoFar;
	private JsonObject bmkcurrent;
	/// <summary>
	/// Next id to hand out; folders and bookmarks each take one in the order they are visited,
	/// starting at 1.
	/// </summary>
	private int autoref = 1;
	private StringBuilder buffer = new StringBuilder();

	public BookmarkExporter()
	{
	}

	/// <summary>
	/// Resets the progress counts and the buffer, but leaves the id counter and the hash untouched.
	/// </summary>
	protected override void ReportStarting()
	{
		base.ReportStarting();

		this.childrenSoFar = 0;
		this.childrenTotal = 0;
		buffer = new StringBuilder();
	}

	/// <summary>
	/// Replaces any earlier progress entries with a single Export step whose maximum is 100, which
	/// matches the percentage the export methods report.
	/// </summary>
	protected override void OnBeforeRun()
	{
		this.GetProgressTracker().GetEntries().Clear();
		this.GetProgressTracker().GetEntries().Add(ProgressStep.Export.ToString(), new ProgressTracker(100f));
	}

	protected int GetNextId()
	{
		return this.autoref;
	}

	protected void SetNextId(int value)
	{
		this.autoref = value;
	}

	public System.Security.Cryptography.MD5 GetHashAlgorithm()
	{
		return this.checksum;
	}

	public void SetHashAlgorithm(System.Security.Cryptography.MD5 value)
	{
		this.checksum = value;
	}

	protected int GetTotalCount()
	{
		return this.childrenTotal;
	}

	protected void SetTotalCount(int value)
	{
		this.childrenTotal = value;
	}

	protected int GetProcessedCount()
	{
		return this.childrenSoFar;
	}

	protected void SetProcessedCount(int value)
	{
		this.childrenSoFar = value;
	}

	protected StringBuilder GetBuffer()
	{
		return this.buffer;
	}

	protected void SetBuffer(StringBuilder value)
	{
		this.buffer = value;
	}

	protected JsonObject GetRoot()
	{
		return this.bmkcurrent;
	}

	protected void SetRoot(JsonObject value)
	{
		this.bmkcurrent = value;
	}

	protected override void AfterConnectionCheck()
	{
		this.SetHashAlgorithm(System.Security.Cryptography.MD5.Create());

		// Counts Bookmark items only, so folders add nothing to the progress total.
		this.SetTotalCount(this.GetJob().GetDocument().GetChildren().CountOfType(typeof(Bookmark)));

		this.SetRoot(MakeHead());

		// The root must have at least three keys, a "cdat" marker matching the expected text
		// (case-insensitive), a "datas" key, and a "maintaset" value that is a JsonObject;
		// otherwise the export stops with a localized error.
		if (this.GetRoot() == null)
			throw new Exception(Localizer.Translate("Incompatible or malformed storage"));

		if (this.GetRoot().Count < 3)
			throw new Exception(Localizer.Translate("Incompatible or malformed storage"));

		if (!this.GetRoot().ContainsKey("cdat")
			|| string.Compare(this.GetRoot()["cdat"].ToString(), "MyBookmark Bookmark List File", true) != 0)
			throw new Exception(Localizer.Translate("Not a MyBookmark Bookmark List file (incompatible)"));

		if (!this.GetRoot().ContainsKey("datas"))
			throw new Exception(Localizer.Translate("Incompatible or malformed storage"));

		if (!this.GetRoot().ContainsKey("maintaset"))
			throw new Exception(Localizer.Translate("Incompatible or malformed storage"));

		JsonObject children = this.GetRoot()["maintaset"] as JsonObject;

		if (children == null)
			throw new Exception(Localizer.Translate("Incompatible or malformed storage"));

		// The top-level folders are exported in a fixed order: toolbar, then other, then menu.
		// This order fixes both the id sequence and the sequence of bytes fed to the hash.
		if (this.GetJob().GetDocument().GetToolbarFolder() != null)
		{
			this.ExportFolder(this.GetJob().GetDocument().GetToolbarFolder(), children, true);
		}

		if (this.GetJob().GetDocument().GetOtherFolder() != null)
		{
			this.ExportFolder(this.GetJob().GetDocument().GetOtherFolder(), children, true);
		}

		if (this.GetJob().GetDocument().GetMenuFolder() != null)
		{
			this.ExportFolder(this.GetJob().GetDocument().GetMenuFolder(), children, true);
		}

		// Finalizing with an empty string adds no bytes, so the stored value is the lowercase hex
		// MD5 of everything hashed by the exports above, 32 characters long.
		this.GetRoot()["datas"] = this.ComputeHash(string.Empty, Encoding.UTF8);
	}

	/// <summary>
	/// Runs after the root is complete and overwrites the target file with the whole tree as
	/// indented JSON.
	/// </summary>
	protected override void AfterBackupCheck()
	{
		using (StreamWriter stream = FileHelper.CreateText(this.GetJob().GetPlace().Path))
		{
			using (JsonTextWriter jsonWriter = new JsonTextWriter(stream))
			{
				jsonWriter.SetFormatting(Formatting.Indented);
				JsonDeserializer serializer = new JsonDeserializer();
				serializer.Serialize(jsonWriter, this.GetRoot());
			}
		}
	}

	/// <summary>
	/// Cancellation is checked before the folder and before each child, and a TaskCancelException
	/// is always rethrown. Any other exception from a child is swallowed, so that child is skipped
	/// and the loop goes on to the next one.
	/// </summary>
	private void ExportFolder(Folder folder, JsonObject journeyBase, bool isParent)
	{
		if (this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
			throw new PrileDex.Transmute.Bookmarks.Processing.TaskCancelException();

		JsonObject str = CreateFolderEntry(folder, journeyBase, isParent);

		// CreateFolderEntry has already set the folder's name to its id text, so the id is what
		// gets hashed here.
		HashString(folder.GetName(), Encoding.UTF8);
		HashString(folder.GetUrl(), Encoding.Unicode);
		HashString("folder", Encoding.UTF8);

		foreach (IBookmarkItem item in folder.GetChildren())
		{
			if (this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
				throw new PrileDex.Transmute.Bookmarks.Processing.TaskCancelException();

			try
			{
				if ((item is Folder))
				{
					var modDirective = item.GetAction();
					// Children marked Delete or Detach are left out of the output and out of the
					// hash.
					if (!(modDirective == ModificationAction.Delete
						|| modDirective == ModificationAction.Detach
						))
						this.ExportFolder((Folder)item, str, false);
				}
			}
			catch (PrileDex.Transmute.Bookmarks.Processing.TaskCancelException)
			{
				throw;
			}
			catch (Exception)
			{
			}

			// A bookmark's entry is added before its text is hashed. If ExportBookmark throws,
			// nothing of that bookmark is hashed.
			try
			{
				if ((item is Bookmark))
				{
					var modDirective = item.GetAction();
					if (!(modDirective == ModificationAction.Delete
						|| modDirective == ModificationAction.Detach
						))
					{
						Bookmark bookmark = (Bookmark)item;
						this.ExportBookmark(bookmark, str);
						HashString(bookmark.GetName(), Encoding.UTF8);
						HashString(bookmark.GetUrl(), Encoding.Unicode);
						HashString("url", Encoding.UTF8);
						HashString(bookmark.GetAddress().AbsoluteUri, Encoding.UTF8);
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// Returns a root with exactly three keys: an empty "datas" placeholder, an empty "maintaset"
	/// object that receives the top-level folders, and the "cdat" marker checked in
	/// AfterConnectionCheck.
	/// </summary>
	private JsonObject MakeHead()
	{
		JsonObject datas = new JsonObject();

		JsonObject mk1 = new JsonObject();

		datas.Add("datas", string.Empty);
		datas.Add("maintaset", mk1);
		datas.Add("cdat", "MyBookmark Bookmark List File");

		return datas;
	}

	/// <summary>
	/// Adds the encoded bytes of the input (null counts as empty) to the running hash without
	/// finalizing it. Input longer than the 65535-byte buffer is fed in chunks: 100,000 bytes go in
	/// as 65535 and then 34465.
	/// </summary>
	public void HashString(string input, Encoding encoding)
	{
		byte[] data = new byte[65535];
		MemoryStream stream = new MemoryStream(encoding.GetBytes(input ?? string.Empty), false);

		// Empty input is skipped entirely, so it adds nothing to the hash.
		if (stream.Length > 0)
		{
			do
			{
				int read = stream.Read(data, 0, data.Length);
				this.GetHashAlgorithm().TransformBlock(data, 0, read, data, 0);
			} while (stream.Position < stream.Length);
		}
	}

	/// <summary>
	/// Feeds the input, then calls TransformFinalBlock on the last chunk and returns the digest as
	/// lowercase hex without dashes. For empty input the first Read returns 0 and Position 0 &gt;=
	/// Length 0, so the hash is finalized at once.
	/// </summary>
	public string ComputeHash(string input, Encoding encoding)
	{
		byte[] data = new byte[65535];
		MemoryStream stream = new MemoryStream(encoding.GetBytes(input ?? string.Empty), false);

		while (true)
		{
			int read = stream.Read(data, 0, data.Length);
			if (stream.Position >= stream.Length)
			{
				this.GetHashAlgorithm().TransformFinalBlock(data, 0, read);
				return BitConverter.ToString(this.GetHashAlgorithm().Hash).Replace("-", string.Empty).ToLowerInvariant();
			}
			this.GetHashAlgorithm().TransformBlock(data, 0, read, data, 0);
		}
	}

	private JsonObject CreateFolderEntry(Folder folder, JsonObject journeyBase, bool isParent)
	{
		JsonObject mk0d;

		DateTime now = DateTime.Now; //last fallback

		// Nested folders take their "name" from GetUrl, not GetName.
		string name = folder.GetUrl();
		string type = "folder";
		ObjectList contents = new ObjectList();

		long created = this.ToTimestamp(folder.GetCreated() ?? now);
		string createdText = created.ToString();

		// The id is taken before the entry is built. With toolbar folder id 1, its first exported
		// child gets id 2.
		int id = this.GetNextId();
		this.SetNextId(id + 1);
		string idText = id.ToString();

		long modified = this.ToTimestamp(folder.GetModified() ?? now);
		string modifiedText = modified.ToString();

		mk0d = new JsonObject();

		// A nested folder entry is appended to the parent's "contents" list. A top-level entry
		// gets dates of "0", a fixed name and a fixed key under maintaset. A top-level folder that
		// matches none of the three roots is returned but never attached.
		if (!isParent)
		{
			if (!journeyBase.ContainsKey("contents"))
				throw new Exception();

			mk0d.Add("contents", contents);
			mk0d.Add("date_added", createdText);
			mk0d.Add("date_modified", modifiedText);
			mk0d.Add("id", idText);
			mk0d.Add("name", name);
			mk0d.Add("type", type);

			ObjectList chf = journeyBase["contents"] as ObjectList;
			if (chf == null)
				throw new Exception();

			chf.Add(mk0d);
		}
		else
		{
			mk0d.Add("contents", new ObjectList());
			mk0d.Add("date_added", "0");
			mk0d.Add("date_modified", "0");
			mk0d.Add("id", idText);

			if (folder == this.GetJob().GetDocument().GetToolbarFolder())
			{
				mk0d.Add("name", "Bookmarks bar");
				mk0d.Add("type", "folder");
				journeyBase.Add("toolbar_____v", mk0d);
			}
			else if (folder == this.GetJob().GetDocument().GetOtherFolder())
			{
				mk0d.Add("name", "Other Bookmarks");
				mk0d.Add("type", "folder");
				journeyBase.Add("other_______v", mk0d);
			}
			else if (folder == this.GetJob().GetDocument().GetMenuFolder())
			{
				mk0d.Add("name", "Mobile Bookmarks");
				mk0d.Add("type", "folder");
				journeyBase.Add("sync_____v", mk0d);
			}
		}

		// The folder's name is overwritten with its id text. ExportFolder then hashes that id.
		folder.SetName(idText);

		// The guard keeps an empty document from dividing by zero. Because processed counts only
		// bookmarks, a folder reports the percentage reached so far, e.g. 3 of 4 gives 75.
		if (this.GetTotalCount() > 0)
		{
			this.GetProgressTracker()[ProgressStep.Export.ToString()].SetCurrentValue((int)(this.GetProcessedCount() * 100f / this.GetTotalCount()));
			this.UpdateProgress();
		}

		return mk0d;
	}

	/// <summary>
	/// Appends one "url" entry to the given folder entry's "contents" list, renames the bookmark to
	/// its id, and advances the progress count. It throws if the parent has no "contents" list.
	/// </summary>
	private void ExportBookmark(Bookmark bmk, JsonObject mk0d)
	{
		JsonObject entry;

		DateTime now = DateTime.Now; //last fallback

		string name = bmk.GetUrl();
		string type = "url";
		string url = bmk.GetAddress().AbsoluteUri;

		long created = this.ToTimestamp(bmk.GetCreated() ?? now);
		string createdText = created.ToString();

		int id = this.GetNextId();
		this.SetNextId(id + 1);
		string idText = id.ToString();

		long modified = this.ToTimestamp(bmk.GetModified() ?? now);
		string modifiedText = modified.ToString();

		if (!mk0d.ContainsKey("contents"))
			throw new Exception();

		ObjectList nes = mk0d["contents"] as ObjectList;
		if (nes == null)
			throw new Exception();

		entry = new JsonObject();
		entry.Add("date_added", createdText);
		entry.Add("date_modified", modifiedText);
		entry.Add("id", idText);
		entry.Add("name", name);
		entry.Add("type", type);
		entry.Add("url", url);

		nes.Add(entry);

		bmk.SetName(idText);

		this.SetProcessedCount(this.GetProcessedCount() + 1);

		if (this.GetTotalCount() > 0)
		{
			this.GetProgressTracker()[ProgressStep.Export.ToString()].SetCurrentValue((int)(this.GetProcessedCount() * 100f / this.GetTotalCount()));
			this.UpdateProgress();
		}
	}

	/// <summary>
	/// Converts to UTC, takes whole seconds since 1970-01-01 (fractions are dropped by the cast),
	/// multiplies by 1,000,000 and adds a fixed offset. For example, 10 seconds after the 1970
	/// start gives 10,000,000 + 11644473600000000 = 11644473610000000.
	/// </summary>
	private long ToTimestamp(DateTime x)
	{
		DateTime epoch = new DateTime(1970, 01, 01, 0, 0, 0, DateTimeKind.Utc);
		TimeSpan span = (x.ToUniversalTime() - epoch);
		long stamp = (long)(span.TotalSeconds) * 1000 * 1000 + 11644473600000000;
		return stamp;
	}

	protected enum ProgressStep : int
	{
		Export = 0
	}
}
