/*
 * Imports a line-based bookmark text file into the task's document as OperaFolder and
 * OperaBookmark nodes under the root folder. OnOverwrite walks the lines with a ParseState
 * machine. While Scanning, marker lines open a folder or bookmark record or move the current
 * folder up a level. Within a record, key and value lines are collected until a blank line passes
 * them to ParseFolder or ParseBookmark. Each parsed folder becomes the current folder for the
 * records that follow. ResetProgress must run first, since both parsers use the _visitedFolders
 * set it creates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using PrileDex.Transmute.Bookmarks.Formats.Opera;
using PrileDex.Transmute.Bookmarks.Processing;
using PrileDex.Transmute.Bookmarks.Structure;

internal sealed partial class OperaImporter : BookmarkFileTask {

	private ParseState _parseState;
	/// <summary>
	/// Holds every unique ID already assigned, upper-cased; only the keys matter and the values
	/// stay null. Folders and bookmarks share it, so an ID is assigned at most once across both.
	/// </summary>
	private Dictionary<string, object> _visitedFolders;

	public OperaImporter() { }

	#region Protected, ThreadTask

	/// <summary>
	/// Resets the state machine and starts a fresh ID set, so a second import does not inherit IDs
	/// from the first.
	/// </summary>
	protected override void ResetProgress() {
		base.ResetProgress();

		_parseState = ParseState.None;
		_visitedFolders = new Dictionary<string, object>();
	}

	/// <summary>
	/// Leaves a single tracker under the Import key with a maximum of 100, which OnOverwrite fills
	/// as a percentage.
	/// </summary>
	protected override void OnPrepare() {
		this.GetProgressTracker().GetEntries().Clear();

		this.GetProgressTracker().GetEntries().Add(ProgressKey.Import.ToString(), new ProgressTracker(100F));
	}

	protected ParseState GetParseState() {
		return _parseState;
	}

	protected void SetParseState(ParseState value) {
		_parseState = value;
	}

	protected Dictionary<string, object> GetVisitedFolders() {
		return _visitedFolders;
	}

	protected void SetVisitedFolders(Dictionary<string, object> value) {
		_visitedFolders = value;
	}

	protected override void OnOverwrite() {
		// The current folder: records attach to it, folder records replace it, and the move-up
		// marker moves it to its parent.
		ParentNode folder = this.GetArguments().GetDocument().GetRootFolder();
		this.GetArguments().GetDocument().SetIncomingFolder(this.GetArguments().GetDocument().GetRootFolder());

		Dictionary<string, string> values = new Dictionary<string, string>();

		this.GetProgressTracker()[ProgressKey.Import.ToString()].SetCurrentValue(0F);
		this.UpdateProgress();

		using ( StreamReader sr = File.OpenText(this.GetArguments().GetPlace().Path) ) {
			string line = null;
			while ( ( line = sr.ReadLine() ) != null ) {
				// Cancellation is checked once per line, and the exception unwinds through the
				// using block so the reader is closed.
				if ( this.GetArguments().GetPorter() != null && this.GetArguments().GetPorter().IsCancellationPending() ) {
					throw new TaskCancelException();
				}

				// None occurs only before the first line and after a record flushed at end of
				// file; the first line promotes it to Scanning.
				if (_parseState == ParseState.None) {
					_parseState = ParseState.Scanning;
				}

				if (_parseState == ParseState.Scanning) {
					if (String.Compare(StringLookup.GetString(-1911975264), line, false) == 0) {
						values.Clear();
						_parseState = ParseState.Folder;
					} else if (String.Compare(StringLookup.GetString(-1911975012), line, false) == 0) {
						values.Clear();
						_parseState = ParseState.Bookmark;
					}
					// Moves the current folder one level up. At the root it stays put, and a
					// folder with no parent falls back to the root rather than becoming null.
					if (String.Compare(StringLookup.GetString(-1911963274), line, false) == 0) {
						values.Clear();
						if (folder != this.GetArguments().GetDocument().GetRootFolder()) {
							if (folder.GetParent() == null) {
								folder = this.GetArguments().GetDocument().GetRootFolder();
							} else {
								folder = folder.GetParent();
							}
						}
					}
				} else if (_parseState == ParseState.Folder) {
					// A blank line ends the record. The new folder becomes the current folder, so
					// later records nest inside it until a move-up marker.
					if (String.Compare(String.Empty, line, false) == 0) {
						folder = ParseFolder(folder, values);
						values.Clear();
						_parseState = ParseState.Scanning;
					} else {
						int index = line.IndexOf(StringLookup.GetString(-1911947305));
						// The separator must come after at least one character, so a line without
						// it, or starting with it, is ignored. The value is everything after the
						// first separator, untrimmed, so any further separators stay in the value.
						// A repeated key overwrites the earlier value.
						if (index > 0) {
							string key = line.Substring(0, index).Trim();
							string value = line.Substring(index + 1);
							if (!String.IsNullOrEmpty(key)) {
								values[key] = value;
							}
						}
					}
				} else if (_parseState == ParseState.Bookmark) {
					if (String.Compare(String.Empty, line, false) == 0) {
						// Unlike a folder, a bookmark leaves the current folder unchanged.
						ParseBookmark(folder, values);
						values.Clear();
						_parseState = ParseState.Scanning;
					} else {
						int index = line.IndexOf(StringLookup.GetString(-1911947305));
						if (index > 0) {
							string key = line.Substring(0, index).Trim();
							string value = line.Substring(index + 1);
							if (!String.IsNullOrEmpty(key)) {
								values[key] = value;
							}
						}
					}
				}

				// Progress is the underlying stream position as a whole percentage, truncated: 512
				// of 2048 bytes gives 25. StreamReader reads ahead in blocks, so this can run
				// ahead of the lines parsed. The length check avoids dividing by zero on an empty
				// file.
				if ( sr.BaseStream.Length > 0 ) {
					this.GetProgressTracker()[ProgressKey.Import.ToString()].SetCurrentValue((int) ( (float) sr.BaseStream.Position * (float) 100 / (float) sr.BaseStream.Length ));
					this.UpdateProgress();
				}
			}

			// A file that ends without a trailing blank line still has its last record flushed
			// here.
			if (_parseState == ParseState.Folder) {
				if (values != null && values.Count > 0 && folder != null) {
					folder = ParseFolder(folder, values);
					values.Clear();
					_parseState = ParseState.None;
				}
			} else if (_parseState == ParseState.Bookmark && values != null && values.Count > 0 && folder != null) {
				ParseBookmark(folder, values);
				values.Clear();
				_parseState = ParseState.None;
			}
		}
	}

	#endregion

	/// <summary>
	/// Builds a folder from the record and appends it to the parent's children. Only the first
	/// occurrence of a unique ID, compared upper-cased, is kept; later ones leave the ID unset. A
	/// creation time that fails to parse is dropped silently. A flag counts as set only when its
	/// value matches the lookup string case-insensitively. A matching trash flag also makes this
	/// the document's trash folder, so the last such folder wins.
	/// </summary>
	private Folder ParseFolder(ParentNode parent, Dictionary<string, string> values) {
		OperaFolder folder = new OperaFolder();
		folder.SetParent(parent);
		folder.SetUrl(GetValue(values, StringLookup.GetString(-1911979961)));
		folder.SetNickname(GetValue(values, StringLookup.GetString(-1911975422)));

		string uniqueId = GetValue(values, StringLookup.GetString(-1911974925));
		if (!String.IsNullOrEmpty(uniqueId) && !GetVisitedFolders().ContainsKey(uniqueId.ToUpperInvariant())) {
			folder.SetUniqueId(uniqueId.ToUpperInvariant());
			GetVisitedFolders()[uniqueId.ToUpperInvariant()] = null;
		}

		string created = GetValue(values, StringLookup.GetString(-1911975408));
		if (!String.IsNullOrEmpty(created)) {
			try {
				folder.SetCreated(GetDate(created));
			} catch (Exception) {
			}
		}

		string onPersonalBar = GetValue(values, StringLookup.GetString(-1911974956));
		if (!String.IsNullOrEmpty(onPersonalBar) && String.Equals(onPersonalBar, StringLookup.GetString(-1911974967), StringComparison.InvariantCultureIgnoreCase)) {
			folder.SetIsOnPersonalBar(true);
			int position;
			// TryParse fails on the null that GetValue returns for a missing key, leaving the
			// position unset while the flag is true.
			if (int.TryParse(GetValue(values, StringLookup.GetString(-1911974985)), out position)) {
				folder.SetPersonalBarPosition(position);
			}
		} else {
			folder.SetIsOnPersonalBar(false);
			folder.SetPersonalBarPosition(null);
		}

		string active = GetValue(values, StringLookup.GetString(-1911974942));
		if (!String.IsNullOrEmpty(active) && String.Equals(active, StringLookup.GetString(-1911974967), StringComparison.InvariantCultureIgnoreCase)) {
			folder.SetIsActive(true);
		} else {
			folder.SetIsActive(false);
		}

		string trash = GetValue(values, StringLookup.GetString(-1911974999));
		if (!String.IsNullOrEmpty(trash) && String.Equals(trash, StringLookup.GetString(-1911974967), StringComparison.InvariantCultureIgnoreCase)) {
			folder.SetIsTrashFolder(true);
			this.GetArguments().GetDocument().SetTrashFolder(folder);
		} else {
			folder.SetIsTrashFolder(false);
		}

		parent.GetChildren().Add(folder);
		return folder;
	}

	/// <summary>
	/// Same pattern as ParseFolder, plus visited time, address, panel membership and description.
	/// The raw address is kept whenever present, but Address is set only if it parses as an
	/// absolute URI. Unlike the other flags, Active defaults to true and turns false only when its
	/// value matches a different lookup string.
	/// </summary>
	private Bookmark ParseBookmark(ParentNode parent, Dictionary<string, string> values) {
		OperaBookmark bookmark = new OperaBookmark();
		bookmark.SetParent(parent);
		if (parent != null && parent is Folder) {
			bookmark.SetOriginatingFolder(((Folder) parent).GetUrl());
		}
		bookmark.SetUrl(GetValue(values, StringLookup.GetString(-1911979961)));
		bookmark.SetNickname(GetValue(values, StringLookup.GetString(-1911975422)));

		string uniqueId = GetValue(values, StringLookup.GetString(-1911974925));
		if (!String.IsNullOrEmpty(uniqueId) && !GetVisitedFolders().ContainsKey(uniqueId.ToUpperInvariant())) {
			bookmark.SetUniqueId(uniqueId.ToUpperInvariant());
			GetVisitedFolders()[uniqueId.ToUpperInvariant()] = null;
		}

		string created = GetValue(values, StringLookup.GetString(-1911975408));
		if (!String.IsNullOrEmpty(created)) {
			try {
				bookmark.SetCreated(GetDate(created));
			} catch (Exception) {
			}
		}

		string visited = GetValue(values, StringLookup.GetString(-1911975029));
		if (!String.IsNullOrEmpty(visited)) {
			try {
				bookmark.SetVisited(GetDate(visited));
			} catch (Exception) {
			}
		}

		string rawAddress = GetValue(values, StringLookup.GetString(-1911948480));
		if (!String.IsNullOrEmpty(rawAddress)) {
			bookmark.SetRawAddress(rawAddress);
			Uri address;
			if (Uri.TryCreate(rawAddress, UriKind.Absolute, out address)) {
				bookmark.SetAddress(address);
			}
		}

		string onPersonalBar = GetValue(values, StringLookup.GetString(-1911974956));
		if (!String.IsNullOrEmpty(onPersonalBar) && String.Equals(onPersonalBar, StringLookup.GetString(-1911974967), StringComparison.InvariantCultureIgnoreCase)) {
			bookmark.SetIsOnPersonalBar(true);
			int position;
			if (int.TryParse(GetValue(values, StringLookup.GetString(-1911974985)), out position)) {
				bookmark.SetPersonalBarPosition(position);
			}
		} else {
			bookmark.SetIsOnPersonalBar(false);
			bookmark.SetPersonalBarPosition(null);
		}

		string inPanel = GetValue(values, StringLookup.GetString(-1911975051));
		if (!String.IsNullOrEmpty(inPanel) && String.Equals(inPanel, StringLookup.GetString(-1911974967), StringComparison.InvariantCultureIgnoreCase)) {
			bookmark.SetIsInPanel(true);
			int position;
			if (int.TryParse(GetValue(values, StringLookup.GetString(-1911975068)), out position)) {
				bookmark.SetPanelPosition(position);
			}
		} else {
			bookmark.SetIsInPanel(false);
			bookmark.SetPanelPosition(null);
		}

		string active = GetValue(values, StringLookup.GetString(-1911974942));
		if (!String.IsNullOrEmpty(active) && String.Equals(active, StringLookup.GetString(-1911974929), StringComparison.InvariantCultureIgnoreCase)) {
			bookmark.SetIsActive(false);
		} else {
			bookmark.SetIsActive(true);
		}

		bookmark.SetDescription(GetValue(values, StringLookup.GetString(-1911980010)));

		parent.GetChildren().Add(bookmark);
		return bookmark;
	}

	/// <summary>
	/// Returns null for a missing key, so callers treat absent and empty values alike through
	/// IsNullOrEmpty.
	/// </summary>
	private string GetValue(Dictionary<string,string> values, string key) {
		if (!values.ContainsKey(key)) {
			return null;
		} else {
			return values[key];
		}
	}

	/// <summary>
	/// int.Parse throws on non-numeric or out-of-range text; every caller catches that and skips
	/// the date.
	/// </summary>
	private DateTime GetDate(string seconds) {
		int value = int.Parse(seconds);
		return GetDate(value);
	}

	/// <summary>
	/// Counts seconds from the Unix epoch in UTC: 86400 gives exactly one day after the epoch, and
	/// negative values give earlier times.
	/// </summary>
	private DateTime GetDate(int seconds) {
		DateTime date = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return date.AddSeconds(seconds);
	}

	/// <summary>
	/// Its ToString name is the key that OnPrepare registers and OnOverwrite updates.
	/// </summary>
	protected enum ProgressKey {
		Import,
	}

}
