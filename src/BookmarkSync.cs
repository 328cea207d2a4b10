/*
 * Writes a bookmark document into a SQLite database file by loading three tables into an in-memory
 * DataSet, changing rows there and saving them back in one transaction. OnDoWork drives the run:
 * it resets the per-run caches, then SyncDatabase fills the DataSet, maps the three reserved root
 * folders onto stored rows and walks each folder tree. Folder and bookmark actions become inserts,
 * updates or deletes of rows in the segments table, with linked rows in the top-sites and
 * thumbnails tables. New ids and positions come from counters and lookup caches built lazily from
 * the loaded rows, so they are only valid after the tables are filled and until ReportStarting
 * clears them. Last, the adapters push the changes, the file's prior bytes may be uploaded as a
 * backup, and the transaction commits.
 */
using System;
using System.IO;
using System.Net;
using System.Data;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

using System.Data.SQLite;

using PrileDex.Transmute.Bookmarks.Structure;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Processing;

internal sealed class BookmarkSync : BackupWorker {
	/// <summary>
	/// Its single value's name is the key of the one progress entry created in OnBeforeRun and
	/// updated after each exported row.
	/// </summary>
	protected enum ProgressStage : int { Export }

	/// <summary>
	/// Number of Bookmark items in the document, set in AfterConnectionCheck; the divisor for the
	/// export percentage.
	/// </summary>
	private int mbopProgressTotal;
	/// <summary>
	/// Count of folder and bookmark rows inserted so far; it is not raised for updates, deletes or
	/// tag rows.
	/// </summary>
	private int mbopProgressActual;
	/// <summary>
	/// Holds the three tables loaded in SyncDatabase; every helper below reads and writes rows
	/// through it, so none may run before SyncDatabase fills it.
	/// </summary>
	private DataSet mds;
	/// <summary>
	/// Ids read from the database before export; mdelFolder refuses to delete a folder whose id is
	/// in this list.
	/// </summary>
	private List<long> mlkod;
	/// <summary>
	/// Last row id handed out for the segments table; null means mgetRowIdNext must first scan the
	/// table for the current maximum.
	/// </summary>
	private Nullable<long> mlRowIdNext;

	/// <summary>
	/// Maps a parent id to the last position handed out under that parent, so siblings added in one
	/// run get increasing positions without rescanning.
	/// </summary>
	private Dictionary<long,long> mdlPosition = new Dictionary<long,long>();

	/// <summary>
	/// Last position handed out to a new tag folder, computed once from the rows whose parent value
	/// is 4.
	/// </summary>
	private Nullable<long> mliVisitIdNext;
	private Nullable<long> mliThumbnailIdNext;
	private Nullable<long> mliTopSiteIdNext;
	/// <summary>
	/// Lookup of top-sites rows by address string, filled lazily by mgetSegment and extended by
	/// mgetSegmentIdNew.
	/// </summary>
	private Dictionary<string,long> mdlSegment;
	/// <summary>
	/// Set of thumbnail URLs already in use; only the keys matter, and the values are always null.
	/// </summary>
	private Dictionary<string,object> mdsThumbnail;

	/// <summary>
	/// Table names resolved once per type; they name the DataTables in SyncDatabase and are the
	/// keys every helper uses to reach them in the DataSet.
	/// </summary>
	private static string kslTabSegments = StringLookup.GetString(-1911976825);
	private static string kslTabTopSites = StringLookup.GetString(-1911976837);
	private static string kslTabThumbnails = StringLookup.GetString(-1911976856);

	/// <summary>
	/// Runs first in OnDoWork so that a worker reused for another job starts with no cached ids,
	/// positions or lookups from the previous DataSet.
	/// </summary>
	protected override void ReportStarting() {
		base.ReportStarting();

		// reset vars
		this.mbopProgressTotal = 0;
		this.mbopProgressActual = 0;
		this.mds = null;
		// A fresh list rather than clearing the old one, so a list handed out through GetKnownIds
		// earlier is left untouched.
		this.mlkod = new List<long>();
		this.mlRowIdNext = null;
		this.mdlPosition = new Dictionary<long, long>();
		this.mliVisitIdNext = null;
		this.mliThumbnailIdNext = null;
		this.mliTopSiteIdNext = null;
		this.mdlSegment = null;
		this.mdsThumbnail = null;
	}
	/// <summary>
	/// Replaces any earlier entries with a single one whose maximum is 100, matching the
	/// percentages written in the export methods.
	/// </summary>
	protected override void OnBeforeRun() {
		this.GetProgressTracker().GetEntries().Clear();
		this.GetProgressTracker().GetEntries().Add(BookmarkSync.ProgressStage.Export.ToString(), new ProgressTracker(100f));
	}

	protected int GetTotalSteps() {
		return this.mbopProgressTotal;
	}
	protected void SetTotalSteps(int aiProgressTotal) {
		this.mbopProgressTotal = aiProgressTotal;
	}
	protected int GetDoneSteps() {
		return this.mbopProgressActual;
	}
	protected void SetDoneSteps(int aiProgressActual) {
		this.mbopProgressActual = aiProgressActual;
	}

	public DataSet GetDataSet() {
		return this.mds;
	}
	public void SetDataSet(DataSet adsDataSet) {
		this.mds = adsDataSet;
	}
	public List<long> GetKnownIds() {
		return this.mlkod;
	}
	public void SetKnownIds(List<long> alKnownIds) {
		this.mlkod = alKnownIds;
	}

	/// <summary>
	/// Counts only Bookmark items, as reported by CountOfType on the document's children; folders
	/// also raise the done count, so the figure is an estimate of the work.
	/// </summary>
	protected override void AfterConnectionCheck() {
		// get start values for calculation
		this.SetTotalSteps(this.GetJob().GetDocument().GetChildren().CountOfType(typeof(Bookmark)));
	}

	/// <summary>
	/// Walks one folder and its subtree, turning each item's action into row changes. Unpinned
	/// folders and folders marked Detach are skipped with their whole subtree. A cancellation
	/// request from the porter is checked before the folder and before each child and ends the walk
	/// with TaskCancelException.
	/// </summary>
	private void mexpFolder(Folder bxf) {
		if (this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
			throw new TaskCancelException();
			
		if (bxf.IsPinned()) {
			// A new folder gets its own row first; that call renames the folder to its new row id,
			// which the children then read back from their parent's name.
			if (bxf.GetAction() == ModificationAction.Create) {
				this.mexpFolder(bxf, bxf.GetParent());
				
				// Under a new folder, every child bookmark is inserted whatever its own action is,
				// while a child folder goes through this method again so its own action decides.
				foreach (IBookmarkItem bxfItem in bxf.GetChildren()) {
					if (this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
						throw new TaskCancelException();
				
					try {
						if (bxfItem is Folder)
							this.mexpFolder((Folder)bxfItem);
						if (bxfItem is Bookmark)
							this.mexpBookmark((Bookmark)bxfItem, bxfItem.GetParent());
					}
					catch (TaskCancelException) {
						throw;
					}
					catch (Exception ex) {
					}
				}
			}
			else if (bxf.GetAction() == ModificationAction.Delete) {
				// The folder's rows are removed first; child bookmarks are then removed one by
				// one, while child folders are again handled by their own action.
				this.mdelFolder(bxf);
				
				foreach (IBookmarkItem bxfItem in bxf.GetChildren()) {
					if (this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
						throw new TaskCancelException();
				
					try {
						if (bxfItem is Folder)
							this.mexpFolder((Folder)bxfItem);
						if (bxfItem is Bookmark)
							this.mdelBookmark((Bookmark)bxfItem);
					}
					catch (TaskCancelException) {
						throw;
					}
					catch (Exception ex) {
					}
				}
			}
			else if (bxf.GetAction() != ModificationAction.Detach) {
				// Any other action, such as Use on a reserved root folder, leaves the folder's own
				// row alone and applies each child's action on its own; child actions other than
				// Delete, Create and Replace cause no change.
				foreach (IBookmarkItem bxfItem in bxf.GetChildren()) {
					if (this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
						throw new TaskCancelException();
				
					if (bxfItem is Folder)
						this.mexpFolder((Folder)bxfItem);
					else if (bxfItem is Bookmark) {
						if (bxfItem.GetAction() == ModificationAction.Delete)
							this.mdelBookmark((Bookmark)bxfItem);
						else if (bxfItem.GetAction() == ModificationAction.Create)
							this.mexpBookmark((Bookmark)bxfItem, bxfItem.GetParent());
						else if (bxfItem.GetAction() == ModificationAction.Replace)
							this.mupdBookmark((Bookmark)bxfItem, bxfItem.GetParent());
					}
				}
			}
		}
	}
	/// <summary>
	/// Hands out the next segments row id: on first call it scans live rows for the largest id,
	/// then each call adds one. Example: stored ids 3, 9 and 5 give 10, then 11 on the next call;
	/// an empty table gives 0.
	/// </summary>
	private long mgetRowIdNext() {
		if (!this.mlRowIdNext.HasValue) {
			long liRowId = -1;
			this.mlRowIdNext = -1;

			foreach (DataRow robRow in this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Rows) {
				// Rows deleted or detached earlier in this run are skipped, so their ids do not
				// count toward the maximum.
				if (robRow.RowState != DataRowState.Deleted && robRow.RowState != DataRowState.Detached) {
					liRowId = (long)robRow[StringLookup.GetString(-1911949043)];

					if (liRowId > this.mlRowIdNext)
						this.mlRowIdNext = liRowId;
				}
			}
		}

		return (this.mlRowIdNext = this.mlRowIdNext + 1).Value;
	}
	/// <summary>
	/// Returns the next position under parent aiSearchId. The first call for a parent scans live
	/// rows with that parent for the largest position; later calls just add one to the cached
	/// value. Example: children at positions 1 and 3 give 4, then 5; a parent with no children
	/// gives 1.
	/// </summary>
	private long mgetPositionNext(long aiSearchId) {
		if (!this.mdlPosition.ContainsKey(aiSearchId)) {
			long liSearchId = -1;
			long liPosition = 0;

			foreach (DataRow robRow in this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Rows) {
				if (robRow.RowState != DataRowState.Deleted && robRow.RowState != DataRowState.Detached) {
					if ((long)robRow[StringLookup.GetString(-1911976279)] == aiSearchId) {
						liSearchId = (long)robRow[StringLookup.GetString(-1911976865)];
						if (liSearchId > liPosition)
							liPosition = liSearchId;
					}
				}
			}

			// The cache starts at the scanned maximum plus one, so the value returned by this
			// first call is already recorded for the next increment.
			this.mdlPosition.Add(aiSearchId, liPosition + 1);
		}
		else
			this.mdlPosition[aiSearchId] = (++this.mdlPosition[aiSearchId]);

		return (this.mdlPosition[aiSearchId]);
	}
	/// <summary>
	/// Like mgetRowIdNext, but over positions of rows whose parent value is 4, the parent used for
	/// tag folders in mexpTagFolder; with no such rows the first result is 0.
	/// </summary>
	private long mgetVisitIdNext() {
		if (!this.mliVisitIdNext.HasValue) {
			long liIdentifier = -1;
			long liTyped = 0;

			this.mliVisitIdNext = -1;

			foreach (DataRow robRow in this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Rows) {
				if (robRow.RowState != DataRowState.Deleted && robRow.RowState != DataRowState.Detached) {
					liTyped = (long)robRow[StringLookup.GetString(-1911976279)];
					liIdentifier = (long)robRow[StringLookup.GetString(-1911976865)];

					if (liTyped == 4 && liIdentifier > this.mliVisitIdNext)
						this.mliVisitIdNext = liIdentifier;
				}
			}
		}

		return (this.mliVisitIdNext = this.mliVisitIdNext + 1).Value;
	}
	/// <summary>
	/// Deletes the stored rows of a folder marked for deletion, but only if it is selected and has
	/// a name. The name is parsed with long.Parse, so a non-numeric name throws FormatException to
	/// the caller.
	/// </summary>
	private void mdelFolder(Folder bxfToDelete) {
		if (!bxfToDelete.IsSelected())
			return ;

		if (!string.IsNullOrEmpty(bxfToDelete.GetName())) {
			long liFolderId = long.Parse(bxfToDelete.GetName());

			// Folders whose id was present in the database when the run began are kept.
			if (this.GetKnownIds().Contains(liFolderId))
				return ;

			// The filter is built from a looked-up prefix plus the folder's name, and only current
			// rows are matched, so rows already deleted in this run are not hit again.
			foreach (DataRow robRow in this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Select(StringLookup.GetString(-1911976882) + bxfToDelete.GetName(), null, DataViewRowState.CurrentRows)) {
				robRow.Delete();
			}
		}
	}
	/// <summary>
	/// Rewrites the stored row of an existing bookmark. Bookmarks without an address and bookmarks
	/// with no matching row are left alone; if several rows match, only the first is changed.
	/// </summary>
	private void mupdBookmark(Bookmark bxfToUpdate, ParentNode bxfParent) {
		if (bxfToUpdate.GetAddress() == null)
			return ;

		DataRow[] roaUpdate = this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Select(StringLookup.GetString(-1911976882) + bxfToUpdate.GetName(), null, DataViewRowState.CurrentRows);

		if (roaUpdate.Length > 0) {
			DateTime dtmNow = System.DateTime.Now;

			// get new values for fields
			long liSegmentId = this.mgetSegmentId(bxfToUpdate);
			string strTitle = bxfToUpdate.GetUrl();

			Nullable<DateTime> dtmCreateDate = bxfToUpdate.GetCreated();
			// Missing create or modify dates fall back to the current time, converted as in
			// doConvertDateTimeToUnix.
			long liTimeStarted = this.doConvertDateTimeToUnix(dtmCreateDate.HasValue ? dtmCreateDate.Value : dtmNow);

			Nullable<DateTime> dtmModified = bxfToUpdate.GetModified();
			long liTimeUpdated = this.doConvertDateTimeToUnix(dtmModified.HasValue ? dtmModified.Value : dtmNow);

			// update old entry
			roaUpdate[0][StringLookup.GetString(-1911976902)] = liSegmentId;
			roaUpdate[0][StringLookup.GetString(-1911979744)] = strTitle;
			roaUpdate[0][StringLookup.GetString(-1911979732)] = liTimeStarted;
			roaUpdate[0][StringLookup.GetString(-1911979748)] = liTimeUpdated;
			// Called with the row's id and the new segment id, after the new values are set;
			// mupdPosition then removes matching rows as described there.
			this.mupdPosition((long)roaUpdate[0][StringLookup.GetString(-1911949043)], liSegmentId);

			// New tags get link rows; tags already linked to this segment are left as they are by
			// mupdTag, and tags removed from the bookmark are not unlinked here.
			foreach (string strTag in bxfToUpdate.GetTags()) {
				this.mupdTag(liSegmentId, strTag);
			}
		}
	}
	/// <summary>
	/// Deletes the first stored row of a bookmark found by the same name filter as mupdBookmark;
	/// with no match nothing happens.
	/// </summary>
	private void mdelBookmark(Bookmark bxfToDelete) {
		DataRow[] roaUpdate = this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Select(StringLookup.GetString(-1911976882) + bxfToDelete.GetName(), null, DataViewRowState.CurrentRows);

		if (roaUpdate.Length > 0) {
			Nullable<long> liSegmentId = new Nullable<long>();
			// The segment column may be null, so it is read only when set; mupdPosition runs only
			// when there is a value to pass.
			if (!roaUpdate[0].IsNull(StringLookup.GetString(-1911976902))) {
				liSegmentId = new Nullable<long>((long)roaUpdate[0][StringLookup.GetString(-1911976902)]);
			}

			if (liSegmentId.HasValue)
				this.mupdPosition((long)roaUpdate[0][StringLookup.GetString(-1911949043)], liSegmentId.Value);
				
			roaUpdate[0].Delete();
		}
	}

	/// <summary>
	/// Takes a row id and a segment id and builds a filter from them with looked-up text. For each
	/// matching row it looks up a row through the match's parent value; when one is found, it
	/// deletes that row if a third filter combining both ids finds nothing, and then deletes the
	/// match itself. Matches for which that lookup finds no row are kept.
	/// </summary>
	private void mupdPosition(long aiSegmentId, long aiPosition) {
		DataRow[] roaUpdate = this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Select(StringLookup.GetString(-1911976925) + aiSegmentId.ToString() + StringLookup.GetString(-1911976916) + aiPosition.ToString() + StringLookup.GetString(-1911976931), null, DataViewRowState.CurrentRows);

		for (int liPos = 0; liPos < roaUpdate.Length; liPos++) {
			DataRow[] robRow = this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Select(StringLookup.GetString(-1911976882) + roaUpdate[liPos][StringLookup.GetString(-1911976279)].ToString() + StringLookup.GetString(-1911976463), null, DataViewRowState.CurrentRows);
			if (robRow.Length > 0) {
				if (this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Select(StringLookup.GetString(-1911976925) + roaUpdate[liPos][StringLookup.GetString(-1911949043)].ToString() + StringLookup.GetString(-1911976486) + robRow[0][StringLookup.GetString(-1911949043)].ToString() + StringLookup.GetString(-1911976931), null, DataViewRowState.CurrentRows).Length == 0) {
					robRow[0].Delete();
				}

				roaUpdate[liPos].Delete();
			}
		}
	}
	
	/// <summary>
	/// The folder's name is used as its row id when it parses as a number; otherwise a fresh id is
	/// taken from mgetRowIdNext.
	/// </summary>
	private long mexpFolder(Folder bxf, ParentNode bxfParent) {
		Nullable<long> liFolderId = null;
		long liFolderIdParsed;
		if (long.TryParse(bxf.GetName(), out liFolderIdParsed))
			liFolderId = liFolderIdParsed;

		return mexpFolder(bxf, bxfParent, liFolderId);
	}
	/// <summary>
	/// Inserts one folder row, type 2, under the parent whose name must already be a numeric row
	/// id, since long.Parse throws otherwise. An id passed in that already exists in the table
	/// makes Rows.Add throw ConstraintException, because SyncDatabase set the id column as primary
	/// key.
	/// </summary>
	private long mexpFolder(Folder bxf, ParentNode bxfParent, Nullable<long> aiId) {
		DataRow flrNew;

		DateTime dtmNow = System.DateTime.Now;

		// assign new row id
		long liRowId;
		if (aiId.HasValue)
			liRowId = aiId.Value;
		else
			liRowId = this.mgetRowIdNext();

		long liType = 2;
		long liId = long.Parse(bxfParent.GetName());
		// The position counts among all rows under the same parent, folders and bookmarks alike.
		long liUrlRank = this.mgetPositionNext(liId);

		string strTitle = bxf.GetUrl();

		Nullable<DateTime> dtmCreateDate = bxf.GetCreated();
		long liTimeStarted = this.doConvertDateTimeToUnix(dtmCreateDate.HasValue ? dtmCreateDate.Value : dtmNow);

		Nullable<DateTime> dtmModified = bxf.GetModified();
		long liTimeUpdated = this.doConvertDateTimeToUnix(dtmModified.HasValue ? dtmModified.Value : dtmNow);

		// create and insert new row
		flrNew = this.GetDataSet().Tables[BookmarkSync.kslTabSegments].NewRow();
		flrNew[StringLookup.GetString(-1911949043)] = liRowId;
		flrNew[StringLookup.GetString(-1911978246)] = liType;

		flrNew[StringLookup.GetString(-1911976279)] = liId;
		flrNew[StringLookup.GetString(-1911976865)] = liUrlRank;
		flrNew[StringLookup.GetString(-1911979744)] = strTitle;
		flrNew[StringLookup.GetString(-1911979732)] = liTimeStarted;
		flrNew[StringLookup.GetString(-1911979748)] = liTimeUpdated;

		this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Rows.Add(flrNew);

		int liProgressActual = this.GetDoneSteps() + 1;
		this.SetDoneSteps(liProgressActual);

		// Skipped when there are no bookmarks, which avoids a division by zero. Example: 50 done
		// of 200 gives 25.
		if (this.GetTotalSteps() > 0) {
			this.GetProgressTracker()[BookmarkSync.ProgressStage.Export.ToString()].SetCurrentValue((int)(this.GetDoneSteps() * 100.0f / this.GetTotalSteps()));
			this.UpdateProgress();
		}

		// Renaming the folder to its row id lets its children find their parent id, and a later
		// run will treat the number as the existing id.
		bxf.SetName(liRowId.ToString());

		return (liRowId);
	}
	/// <summary>
	/// Same id rule as the folder overload: a numeric name becomes the row id, anything else gets a
	/// new one.
	/// </summary>
	private Nullable<long> mexpBookmark(Bookmark bxf, ParentNode bxfParent) {
		Nullable<long> liBookmarkId = null;
		long liBookmarkIdParsed;
		if (long.TryParse(bxf.GetName(), out liBookmarkIdParsed))
			liBookmarkId = liBookmarkIdParsed;

		return mexpBookmark(bxf, bxfParent, liBookmarkId);
	}
	/// <summary>
	/// Inserts one bookmark row, type 1, linked to a top-sites row, plus tag link rows, and returns
	/// the row id. A bookmark without an address gets no row, no progress step and keeps its name,
	/// and null is returned.
	/// </summary>
	private Nullable<long> mexpBookmark(Bookmark bxf, ParentNode bxfParent, Nullable<long> aiId) {
		DataRow flrNew;

		DateTime dtmNow = System.DateTime.Now;

		if (bxf.GetAddress() == null)
			return null;

		// assign new row id - export identifier
		long liRowId;
		if (aiId.HasValue)
			liRowId = aiId.Value;
		else
			liRowId = this.mgetRowIdNext();

		// get new values for fields
		long liSegmentId = this.mgetSegmentId(bxf);
		long liType = 1;
		long liId = long.Parse(bxfParent.GetName());
		long liUrlRank = this.mgetPositionNext(liId);

		string strTitle = bxf.GetUrl();

		Nullable<DateTime> dtmCreateDate = bxf.GetCreated();
		long liTimeStarted = doConvertDateTimeToUnix(dtmCreateDate.HasValue ? dtmCreateDate.Value : dtmNow);
		
		Nullable<DateTime> dtmModified = bxf.GetModified();
		long liTimeUpdated = doConvertDateTimeToUnix(dtmModified.HasValue ? dtmModified.Value : dtmNow);

		// create and insert new row
		flrNew = this.GetDataSet().Tables[BookmarkSync.kslTabSegments].NewRow();
		flrNew[StringLookup.GetString(-1911949043)] = liRowId;
		flrNew[StringLookup.GetString(-1911978246)] = liType;
		flrNew[StringLookup.GetString(-1911976902)] = liSegmentId;

		flrNew[StringLookup.GetString(-1911976279)] = liId;
		flrNew[StringLookup.GetString(-1911976865)] = liUrlRank;
		flrNew[StringLookup.GetString(-1911979744)] = strTitle;
		flrNew[StringLookup.GetString(-1911979732)] = liTimeStarted;
		flrNew[StringLookup.GetString(-1911979748)] = liTimeUpdated;

		this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Rows.Add(flrNew);

		// create a record for each tag of this page
		foreach (string strTag in bxf.GetTags()) {
			this.mupdTag(liSegmentId, strTag);
		}

		int liProgressActual = this.GetDoneSteps() + 1;
		this.SetDoneSteps(liProgressActual);

		if (this.GetTotalSteps() > 0) {
			this.GetProgressTracker()[BookmarkSync.ProgressStage.Export.ToString()].SetCurrentValue((int)(this.GetDoneSteps() * 100.0f / this.GetTotalSteps()));
			this.UpdateProgress();
		}

		// The bookmark is renamed to its row id, which the name filters in mupdBookmark and
		// mdelBookmark later use to find the row.
		bxf.SetName(liRowId.ToString());

		return (liRowId);
	}
	/// <summary>
	/// Links a segment to the tag folder named astTag, creating the folder when missing. Folders
	/// are matched by type 2, parent value 4 and a case-insensitive title comparison; when several
	/// match, the last one in row order wins.
	/// </summary>
	private void mupdTag(long auiSegmentId, string astTag) {
		Nullable<long> liFolderId = null;

		// find the folder of this tag
		for (int liRow = 0; liRow < this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Rows.Count; liRow++) {
			DataRow robRow = this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Rows[liRow];

			if (robRow.RowState != DataRowState.Deleted && robRow.RowState != DataRowState.Detached) {
				long liType = (long)robRow[StringLookup.GetString(-1911978246)];
				long liParent = (long)robRow[StringLookup.GetString(-1911976279)];
				string strTitle = robRow[StringLookup.GetString(-1911979744)] as string;

				if (liType == 2 && liParent == 4 && string.Equals(astTag, strTitle, StringComparison.InvariantCultureIgnoreCase))
					liFolderId = (long)robRow[StringLookup.GetString(-1911949043)];
			}
		}

		if (liFolderId.HasValue) {
			// the tag is already assigned
			for (int liRow = 0; liRow < this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Rows.Count; liRow++) {
				DataRow robRow = this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Rows[liRow];

				if (robRow.RowState != DataRowState.Deleted && robRow.RowState != DataRowState.Detached) {
					long liParent = (long)robRow[StringLookup.GetString(-1911976279)];

					Nullable<long> liSegmentId = null;
					if (!robRow.IsNull(StringLookup.GetString(-1911976902)))
						liSegmentId = (long)robRow[StringLookup.GetString(-1911976902)];

					// A null segment value never equals the id, so such rows never count as an
					// existing link; a found link means the tag is already assigned and nothing is
					// added.
					if (liParent == liFolderId.Value && liSegmentId == auiSegmentId)
						return;
				}
			}
		}
		else
			liFolderId = this.mexpTagFolder(astTag);

		this.mexpTag(auiSegmentId, liFolderId.Value);
	}
	/// <summary>
	/// Creates a tag folder row of type 2 under parent value 4 with no segment, titled with the
	/// tag, and returns its new row id.
	/// </summary>
	private long mexpTagFolder(string astTag) {
		DataRow flrNew;
		DateTime dtmNow = System.DateTime.Now;

		// get new values for fields
		long liRowId = this.mgetRowIdNext();
		long liType = 2;
		long liParent = 4;
		// Tag folders take positions from their own counter, not from mgetPositionNext.
		long liPosition = this.mgetVisitIdNext();
		string strTitle = astTag;
		long liTimeStarted = doConvertDateTimeToUnix(dtmNow);
		long liTimeUpdated = doConvertDateTimeToUnix(dtmNow);

		// create and insert new row
		flrNew = this.GetDataSet().Tables[BookmarkSync.kslTabSegments].NewRow();
		flrNew[StringLookup.GetString(-1911949043)] = liRowId;
		flrNew[StringLookup.GetString(-1911978246)] = liType;
		flrNew[StringLookup.GetString(-1911976902)] = DBNull.Value;
		flrNew[StringLookup.GetString(-1911976279)] = liParent;
		flrNew[StringLookup.GetString(-1911976865)] = liPosition;
		flrNew[StringLookup.GetString(-1911979744)] = strTitle;
		flrNew[StringLookup.GetString(-1911979732)] = liTimeStarted;
		flrNew[StringLookup.GetString(-1911979748)] = liTimeUpdated;

		this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Rows.Add(flrNew);

		return liRowId;
	}
	/// <summary>
	/// Adds one link row of type 1 under the tag folder that points at the segment; position is
	/// always 0 and the title is null.
	/// </summary>
	private void mexpTag(long auiSegmentId, long aiFolderId) {
		DataRow flrNew;
		DateTime dtmNow = System.DateTime.Now;

		// get new values for fields
		long liRowId = this.mgetRowIdNext();
		long liType = 1;
		long liParent = aiFolderId;
		long liPosition = 0;
		long liTimeStarted = doConvertDateTimeToUnix(dtmNow);
		long liTimeUpdated = doConvertDateTimeToUnix(dtmNow);

		// create and insert new row
		flrNew = this.GetDataSet().Tables[BookmarkSync.kslTabSegments].NewRow();
		flrNew[StringLookup.GetString(-1911949043)] = liRowId;
		flrNew[StringLookup.GetString(-1911978246)] = liType;
		flrNew[StringLookup.GetString(-1911976902)] = auiSegmentId;
		flrNew[StringLookup.GetString(-1911976279)] = liParent;
		flrNew[StringLookup.GetString(-1911976865)] = liPosition;
		flrNew[StringLookup.GetString(-1911979744)] = DBNull.Value;
		flrNew[StringLookup.GetString(-1911979732)] = liTimeStarted;
		flrNew[StringLookup.GetString(-1911979748)] = liTimeUpdated;

		this.GetDataSet().Tables[BookmarkSync.kslTabSegments].Rows.Add(flrNew);
	}

	/// <summary>
	/// Returns the top-sites id for the bookmark's address, creating a top-sites row on a miss so
	/// that bookmarks sharing an address share one row.
	/// </summary>
	private long mgetSegmentId(Bookmark bxf) {
		long? liId = this.mgetSegment(bxf);
		if (!liId.HasValue) {
			liId = new long?(this.mgetSegmentIdNew(bxf));
		}

		return liId.Value;
	}
	/// <summary>
	/// The first id registered for a key is kept; later registrations of the same key are ignored.
	/// </summary>
	private void mdetSegment(string astKey, long aiExportIdentifier) {
		if (!this.mdlSegment.ContainsKey(astKey))
			this.mdlSegment.Add(astKey, aiExportIdentifier);
	}
	/// <summary>
	/// Finds an existing top-sites id for the bookmark's address. On first use it builds the cache
	/// from all live top-sites rows; when an address appears twice, the first row in table order is
	/// the one kept.
	/// </summary>
	private Nullable<long> mgetSegment(Bookmark bxf) {
		// check cache
		if (this.mdlSegment == null) {
			this.mdlSegment = new Dictionary<string, long>();

			long liId = -1;
			string strUrl = null;

			for (int liRow = 0; liRow < this.GetDataSet().Tables[BookmarkSync.kslTabTopSites].Rows.Count; liRow++) {
				DataRow robRow = this.GetDataSet().Tables[BookmarkSync.kslTabTopSites].Rows[liRow];

				if (robRow.RowState != DataRowState.Deleted && robRow.RowState != DataRowState.Detached) {
					liId = (long)robRow[StringLookup.GetString(-1911949043)];
					strUrl = (string)robRow[StringLookup.GetString(-1911949005)];

					this.mdetSegment(strUrl, liId);
				}
			}
		}

		// For addresses whose scheme equals the looked-up value and that have a raw address, the
		// rewritten raw address is tried first; otherwise, or on a miss, the normalized URI string
		// is used. The scheme comparison is ordinal and case-sensitive.
		if (bxf.GetAddress().Scheme.Equals(StringLookup.GetString(-1911978211)) && bxf.GetRawAddress() != null && this.mdlSegment.ContainsKey(this.mgetSegmentIdMenu(bxf.GetRawAddress())))
			return (this.mdlSegment[this.mgetSegmentIdMenu(bxf.GetRawAddress())]);
		else if (this.mdlSegment.ContainsKey(Bookmark.UriToString(bxf.GetAddress())))
			return (this.mdlSegment[Bookmark.UriToString(bxf.GetAddress())]);

		return null;
	}
	/// <summary>
	/// Rewrites a raw address by replacing every occurrence of one looked-up string with another;
	/// null or empty input is returned unchanged.
	/// </summary>
	private string mgetSegmentIdMenu(string astValue) {
		if (string.IsNullOrEmpty(astValue)) return astValue;

		return (astValue.Replace(StringLookup.GetString(-1911976499), StringLookup.GetString(-1911976523)));
	}
	private long mgetSegmentIdNew(Bookmark bxf) {
		return (this.mgetSegmentIdNew(bxf, null));
	}
	/// <summary>
	/// Creates a top-sites row for the bookmark under the given id or the next free one, and
	/// registers its key in the cache first so that later bookmarks with the same address reuse it.
	/// </summary>
	private long mgetSegmentIdNew(Bookmark bxf, Nullable<long> auiSegmentId) {
		DataRow flrNew;

		long liSegmentId;
		if (auiSegmentId.HasValue)
			liSegmentId = auiSegmentId.Value;
		else
			liSegmentId = this.mgetTopSiteIdNext();
			
		string strName = null;
		// The key is chosen the same way as in mgetSegment, so a lookup and a creation for the
		// same bookmark always agree.
		if (bxf.GetAddress().Scheme.Equals(StringLookup.GetString(-1911978211)) && bxf.GetRawAddress() != null) {
			strName = this.mgetSegmentIdMenu(bxf.GetRawAddress());
		}
		else
			strName = Bookmark.UriToString(bxf.GetAddress());

		this.mdetSegment(strName, liSegmentId);

		string strTitle = bxf.GetUrl();
		// The host is reversed character by character before a looked-up suffix is added; for
		// example a host "example.com" becomes "moc.elpmaxe" plus that suffix.
		string strHostAndSubs = this.mrevString(bxf.GetAddress().Host) + StringLookup.GetString(-1911950216);
		long liVisitLength = 0;
		long liIndexedCount = 0;
		long liLastVisited = 0;
		long? ltiThumbnailId = null;
		// A thumbnail row is made only for bookmarks with an icon; without one the thumbnail
		// column is not set on the new row.
		if (bxf.GetIcon() != null)
			ltiThumbnailId = this.mgetThumbnailIdNew(bxf);
		long liUsageCount = 0;

		// create and insert new row
		flrNew = this.GetDataSet().Tables[BookmarkSync.kslTabTopSites].NewRow();
		flrNew[StringLookup.GetString(-1911949043)] = liSegmentId;
		flrNew[StringLookup.GetString(-1911949005)] = strName;
		if (ltiThumbnailId.HasValue)
			flrNew[StringLookup.GetString(-1911976583)] = ltiThumbnailId.Value;
		flrNew[StringLookup.GetString(-1911979744)] = strTitle;
		flrNew[StringLookup.GetString(-1911976541)] = strHostAndSubs;
		flrNew[StringLookup.GetString(-1911976558)] = liVisitLength;
		flrNew[StringLookup.GetString(-1911976576)] = liIndexedCount;
		flrNew[StringLookup.GetString(-1911976563)] = liLastVisited;
		flrNew[StringLookup.GetString(-1911976594)] = liUsageCount;

		this.GetDataSet().Tables[BookmarkSync.kslTabTopSites].Rows.Add(flrNew);

		return liSegmentId;
	}

	/// <summary>
	/// Stores the bookmark's icon as a new thumbnail row: a fresh id, an unused URL from
	/// mgetThumbnail, the PNG bytes, a fixed looked-up content type and the current time.
	/// </summary>
	private long mgetThumbnailIdNew(Bookmark bxf) {
		DataRow flrNew;

		long liThumbnailId = this.mgetThumbnailIdNext();
		string strUrl = this.mgetThumbnail();
		byte[] arrThumbnail = this.mgetThumbnail(bxf.GetIcon());
		string strContentType = StringLookup.GetString(-1911976615);
		long liTime = this.doConvertDateTimeToUnix(DateTime.Now);

		// create and insert new row
		flrNew = this.GetDataSet().Tables[BookmarkSync.kslTabThumbnails].NewRow();
		flrNew[StringLookup.GetString(-1911949043)] = liThumbnailId;
		flrNew[StringLookup.GetString(-1911949005)] = strUrl;
		flrNew[StringLookup.GetString(-1911976631)] = arrThumbnail;
		flrNew[StringLookup.GetString(-1911976652)] = strContentType;
		flrNew[StringLookup.GetString(-1911976668)] = liTime;

		this.GetDataSet().Tables[BookmarkSync.kslTabThumbnails].Rows.Add(flrNew);

		return liThumbnailId;
	}

	/// <summary>
	/// Same max-plus-one scheme as mgetRowIdNext, over the thumbnails table; an empty table gives 0
	/// first.
	/// </summary>
	private long mgetThumbnailIdNext() {
		if (!this.mliThumbnailIdNext.HasValue) {
			long liIdent = -1;

			this.mliThumbnailIdNext = -1;

			foreach (DataRow robRow in this.GetDataSet().Tables[BookmarkSync.kslTabThumbnails].Rows) {
				if (robRow.RowState != DataRowState.Deleted && robRow.RowState != DataRowState.Detached) {
					liIdent = (long)robRow[StringLookup.GetString(-1911949043)];

					if (liIdent > this.mliThumbnailIdNext)
						this.mliThumbnailIdNext = liIdent;
				}
			}
		}

		return (this.mliThumbnailIdNext = this.mliThumbnailIdNext + 1).Value;
	}
	/// <summary>
	/// Same max-plus-one scheme over the top-sites table, used when mgetSegmentIdNew gets no
	/// explicit id.
	/// </summary>
	private long mgetTopSiteIdNext() {
		if (!this.mliTopSiteIdNext.HasValue) {
			long liIdent = -1;

			this.mliTopSiteIdNext = -1;

			foreach (DataRow robRow in this.GetDataSet().Tables[BookmarkSync.kslTabTopSites].Rows) {
				if (robRow.RowState != DataRowState.Deleted && robRow.RowState != DataRowState.Detached) {
					liIdent = (long)robRow[StringLookup.GetString(-1911949043)];

					if (liIdent > this.mliTopSiteIdNext)
						this.mliTopSiteIdNext = liIdent;
				}
			}
		}

		return (this.mliTopSiteIdNext = this.mliTopSiteIdNext + 1).Value;
	}

	private void mdetThumbnail(string astKey) {
		if (!this.mdsThumbnail.ContainsKey(astKey))
			this.mdsThumbnail.Add(astKey, null);
	}
	/// <summary>
	/// Returns a thumbnail URL not yet in use and marks it as used. The cache is first filled from
	/// stored thumbnail URLs; absolute ones are keyed by AbsoluteUri so they compare like the
	/// candidates built below.
	/// </summary>
	private string mgetThumbnail() {
		// check cache
		if (this.mdsThumbnail == null) {
			this.mdsThumbnail = new Dictionary<string, object>();

			Uri uri = null;

			for (int liRow = 0; liRow < this.GetDataSet().Tables[BookmarkSync.kslTabThumbnails].Rows.Count; liRow++) {
				DataRow robRow = this.GetDataSet().Tables[BookmarkSync.kslTabThumbnails].Rows[liRow];

				if (robRow.RowState != DataRowState.Deleted && robRow.RowState != DataRowState.Detached) {
					if (Uri.TryCreate((string)robRow[StringLookup.GetString(-1911949005)], UriKind.RelativeOrAbsolute, out uri)) {
						if (uri.IsAbsoluteUri)
							this.mdetThumbnail(uri.AbsoluteUri);
						else
							this.mdetThumbnail(uri.ToString());
					}
				}
			}
		}

		Uri point = null;

		int liPoint = -1;
		string strPoint = null;
		// Candidates use counters padded to ten digits, so 0 gives "0000000000" and 42 gives
		// "0000000042"; the first one not in the set wins.
		do {
			liPoint++;
			strPoint = liPoint.ToString().PadLeft(10, '0');
			point = new Uri(StringLookup.GetString(-1911976683) + strPoint + StringLookup.GetString(-1911977240));
		}
		while (this.mdsThumbnail.ContainsKey(point.AbsoluteUri));

		// Marked as used at once so the next call in the same run moves on to a different URL.
		this.mdetThumbnail(point.AbsoluteUri);
		return point.AbsoluteUri;
	}
	/// <summary>
	/// Encodes the image as PNG into memory and returns the bytes; the stream is disposed once the
	/// array has been copied out.
	/// </summary>
	private byte[] mgetThumbnail(System.Drawing.Image imgToSave) {
		byte[] arrImage = null;

		using (MemoryStream ms = new MemoryStream()) {
			imgToSave.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
			arrImage = ms.ToArray();
		}

		return (arrImage);
	}
	private string mrevString(string astValue) {
		char[] arrChars = astValue.ToCharArray();
		Array.Reverse(arrChars);
		return (new string(arrChars));
	}

	/// <summary>
	/// Returns microseconds since 1970-01-01 UTC: ticks are 100 ns, so dividing by 10 gives
	/// microseconds. Example: one second after the epoch is 10,000,000 ticks, which gives
	/// 1,000,000. Local times are converted to UTC first.
	/// </summary>
	private long doConvertDateTimeToUnix(DateTime transferTime) {
		long unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

		return ((transferTime.ToUniversalTime().Ticks - unixStart) / 10);
	}

	/// <summary>
	/// Runs the whole export against the database file. The order matters: the original bytes are
	/// read before the file may be recreated, the known ids and tables are loaded before any id
	/// counter is used, and the reserved root folders are named before the trees are walked.
	/// </summary>
	protected void SyncDatabase() {
		byte[] arrFileOriginal = null;

		// get original file content
		if (this.ShouldBackup()) {
			using (FileStream fosFile = File.OpenRead(this.GetJob().GetPlace().Path)) {
				using (BinaryReader breFile = new BinaryReader(fosFile)) {
					arrFileOriginal = breFile.ReadBytes((int)fosFile.Length);
				}
			}
		}

		// check if need to create this file
		if (this.NeedsDatabaseCreation()) {
			this.CreateDatabaseFromResource();
		}

		using (SQLiteConnection conSqlite = new SQLiteConnection(StringLookup.GetString(-1911977257) + this.GetJob().GetPlace().Path + StringLookup.GetString(-1911977269))) {
			conSqlite.Open();
			using (SQLiteTransaction trnSqlite = conSqlite.BeginTransaction()) {
				SQLiteCommand comSqlite, comSqlite1, comSqlite2;
				
				// Each table gets an adapter whose insert, update and delete commands come from a
				// command builder; passing true makes the builder name parameters after the
				// columns.
				SQLiteDataAdapter DbAdapterSegments = new SQLiteDataAdapter(comSqlite = new SQLiteCommand(StringLookup.GetString(-1911977296), conSqlite));
				SQLiteCommandBuilder DbCommandBuilderSegments = new SQLiteCommandBuilder(DbAdapterSegments);
				DbAdapterSegments.UpdateCommand = DbCommandBuilderSegments.GetUpdateCommand(true);
				DbAdapterSegments.InsertCommand = DbCommandBuilderSegments.GetInsertCommand(true);
				DbAdapterSegments.DeleteCommand = DbCommandBuilderSegments.GetDeleteCommand(true);

				SQLiteDataAdapter DbAdapterTopSites = new SQLiteDataAdapter(comSqlite1 = new SQLiteCommand(StringLookup.GetString(-1911977321), conSqlite));
				SQLiteCommandBuilder DbCommandBuilderTopSites = new SQLiteCommandBuilder(DbAdapterTopSites);
				DbAdapterTopSites.UpdateCommand = DbCommandBuilderTopSites.GetUpdateCommand(true);
				DbAdapterTopSites.InsertCommand = DbCommandBuilderTopSites.GetInsertCommand(true);
				DbAdapterTopSites.DeleteCommand = DbCommandBuilderTopSites.GetDeleteCommand(true);

				SQLiteDataAdapter DbAdapterThumbnails = new SQLiteDataAdapter(comSqlite2 = new SQLiteCommand(StringLookup.GetString(-1911977353), conSqlite));
				SQLiteCommandBuilder DbCommandBuilderThumbnails = new SQLiteCommandBuilder(DbAdapterThumbnails);
				DbAdapterThumbnails.UpdateCommand = DbCommandBuilderThumbnails.GetUpdateCommand(true);
				DbAdapterThumbnails.InsertCommand = DbCommandBuilderThumbnails.GetInsertCommand(true);
				DbAdapterThumbnails.DeleteCommand = DbCommandBuilderThumbnails.GetDeleteCommand(true);

				try {
					// get all known ids
					using (SQLiteCommand cmdSqlite = new SQLiteCommand(StringLookup.GetString(-1911977387), conSqlite)) {
						using (SQLiteDataReader rdrSqlite = cmdSqlite.ExecuteReader()) {
							while (rdrSqlite.Read()) {
								// Filled before any export so mdelFolder can tell ids that were in
								// the database from ids made in this run.
								this.GetKnownIds().Add((long) rdrSqlite[StringLookup.GetString(-1911977454)]);
							}
						}
					}

					// clear the dataset
					this.SetDataSet(new DataSet());

					// load the other entries for comparison from the original file
					DataTable dtbSegments = new DataTable(BookmarkSync.kslTabSegments);
					DbAdapterSegments.Fill(dtbSegments);
					// The primary key on the id column lets the adapters build their update and
					// delete commands, and makes Rows.Add reject a second row with an id already
					// present.
					dtbSegments.PrimaryKey = new DataColumn[] { dtbSegments.Columns[StringLookup.GetString(-1911949043)] };
					this.GetDataSet().Tables.Add(dtbSegments);

					DataTable dtbTopSites = new DataTable(BookmarkSync.kslTabTopSites);
					DbAdapterTopSites.Fill(dtbTopSites);
					dtbTopSites.PrimaryKey = new DataColumn[] { dtbTopSites.Columns[StringLookup.GetString(-1911949043)] };
					this.GetDataSet().Tables.Add(dtbTopSites);

					DataTable dtbThumbnails = new DataTable(BookmarkSync.kslTabThumbnails);
					DbAdapterThumbnails.Fill(dtbThumbnails);
					dtbThumbnails.PrimaryKey = new DataColumn[] { dtbThumbnails.Columns[StringLookup.GetString(-1911949043)] };
					this.GetDataSet().Tables.Add(dtbThumbnails);

					// FIND RESERVED ORGANIZE: BAR
					object ofound = null;
					using (SQLiteCommand comsSqlite = new SQLiteCommand(conSqlite)) {
						comsSqlite.CommandText = StringLookup.GetString(-1911977470);
						ofound = comsSqlite.ExecuteScalar();
					}
					// When the reserved folder exists in the database, the document's folder takes
					// its id; a folder marked Create is switched to Use, so its row is not
					// inserted again and only its children are handled.
					if (ofound != null) {
						long liKey = (long)ofound;
						if (this.GetJob().GetDocument().GetToolbarFolder() != null) {
							this.GetJob().GetDocument().GetToolbarFolder().SetName(liKey.ToString());

							if (this.GetJob().GetDocument().GetToolbarFolder().GetAction() == ModificationAction.Create)
								this.GetJob().GetDocument().GetToolbarFolder().SetAction(ModificationAction.Use);
						}
					}

					// FIND RESERVED ORGANIZE: MENU
					ofound = null;
					using (SQLiteCommand comsSqlite = new SQLiteCommand(conSqlite)) {
						comsSqlite.CommandText = StringLookup.GetString(-1911977013);
						ofound = comsSqlite.ExecuteScalar();
					}
					if (ofound != null) {
						long liKey = (long)ofound;
						if (this.GetJob().GetDocument().GetMenuFolder() != null) {
							this.GetJob().GetDocument().GetMenuFolder().SetName(liKey.ToString());

							if (this.GetJob().GetDocument().GetMenuFolder().GetAction() == ModificationAction.Create)
								this.GetJob().GetDocument().GetMenuFolder().SetAction(ModificationAction.Use);
						}
					}

					// FIND RESERVED ORGANIZE: OTHER
					ofound = null;
					using (SQLiteCommand comsSqlite = new SQLiteCommand(conSqlite)) {
						comsSqlite.CommandText = StringLookup.GetString(-1911977097);
						ofound = comsSqlite.ExecuteScalar();
					}
					if (ofound != null) {
						long liKey = (long)ofound;
						if (this.GetJob().GetDocument().GetOtherFolder() != null) {
							this.GetJob().GetDocument().GetOtherFolder().SetName(liKey.ToString());

							if (this.GetJob().GetDocument().GetOtherFolder().GetAction() == ModificationAction.Create)
								this.GetJob().GetDocument().GetOtherFolder().SetAction(ModificationAction.Use);
						}
					}

					// export stuff
					if (this.GetJob().GetDocument().GetToolbarFolder() != null)
						mexpFolder(this.GetJob().GetDocument().GetToolbarFolder());
					if (this.GetJob().GetDocument().GetMenuFolder() != null)
						mexpFolder(this.GetJob().GetDocument().GetMenuFolder());
					if (this.GetJob().GetDocument().GetOtherFolder() != null)
						mexpFolder(this.GetJob().GetDocument().GetOtherFolder());

					// save stuff
					DbAdapterSegments.Update(dtbSegments);
					DbAdapterTopSites.Update(dtbTopSites);
					DbAdapterThumbnails.Update(dtbThumbnails);

					// The backup upload comes before Commit, so if it throws the transaction is
					// not committed and the database changes are rolled back when it is disposed.
					if (this.ShouldBackup() && arrFileOriginal != null)
						this.mimpWriteEncryptedFile(arrFileOriginal);

					trnSqlite.Commit();
				}
				finally {
					// Commands and adapters are disposed whether or not the export succeeded; the
					// connection and transaction are closed by their using blocks.
					comSqlite.Dispose();

					DbAdapterSegments.UpdateCommand.Dispose();
					DbAdapterSegments.InsertCommand.Dispose();
					DbAdapterSegments.DeleteCommand.Dispose();
					DbAdapterSegments.Dispose();

					comSqlite1.Dispose();

					DbAdapterTopSites.UpdateCommand.Dispose();
					DbAdapterTopSites.InsertCommand.Dispose();
					DbAdapterTopSites.DeleteCommand.Dispose();
					DbAdapterTopSites.Dispose();

					comSqlite2.Dispose();

					DbAdapterThumbnails.UpdateCommand.Dispose();
					DbAdapterThumbnails.InsertCommand.Dispose();
					DbAdapterThumbnails.DeleteCommand.Dispose();
					DbAdapterThumbnails.Dispose();
				}
			}
		}
	}

	/// <summary>
	/// Returns true when the target is a local file that must be created, either because it is
	/// missing and creation is allowed or because overwriting is requested. Paths that do not parse
	/// as a file URI, and any exception, give false.
	/// </summary>
	protected bool NeedsDatabaseCreation() {
		try {
			Uri uriTest = null;
			if (Uri.TryCreate(this.GetJob().GetPlace().Path, UriKind.RelativeOrAbsolute, out uriTest) && uriTest.Scheme == Uri.UriSchemeFile) {
				if (!File.Exists(this.GetJob().GetPlace().Path)) {
					if (!this.GetJob().GetPlace().Create)
						throw new FileNotFoundException(this.GetJob().GetPlace().Path);

					return true;
				}
				
				if (this.GetJob().GetPlace().Overwrite)
					return true;
					
				return false;
			}
		}
		catch (Exception ex) {
		}

		return false;
	}
	/// <summary>
	/// Reads the database file embedded in the assembly and writes it to the target path through
	/// UriTransfer with no credentials.
	/// </summary>
	protected void CreateDatabaseFromResource() {
		byte[] arrDatabaseOriginal = null;

		using (Stream stmDatabase = GetType().Assembly.GetManifestResourceStream(StringLookup.GetString(-1911977181))) {
			BinaryReader ireDatabase = new BinaryReader(stmDatabase);
			arrDatabaseOriginal = ireDatabase.ReadBytes((int)stmDatabase.Length);
		}

		UriTransfer.UploadBytes(arrDatabaseOriginal, new Uri(this.GetJob().GetPlace().Path), null);
	}
	/// <summary>
	/// Uploads the given bytes unchanged to the backup URI. User and password come from the URI's
	/// user info, split once on a looked-up separator with empty parts dropped; a missing part
	/// stays an empty string.
	/// </summary>
	protected void mimpWriteEncryptedFile(byte[] arrStreamEncrypted) {
		Uri uriPath = this.GetBackupUri();

		string strUser = string.Empty;
		string strPass = string.Empty;

		string[] arrCredentials = uriPath.UserInfo.Split(new string[] { StringLookup.GetString(-1911951307) }, 2, StringSplitOptions.RemoveEmptyEntries);

		if (arrCredentials.Length >= 1) {
			strUser = arrCredentials[0];
		}
		if (arrCredentials.Length >= 2) {
			strPass = arrCredentials[1];
		}

		UriTransfer.UploadBytes(arrStreamEncrypted, uriPath, new NetworkCredential(strUser, strPass));
	}

	/// <summary>
	/// Entry point of the background work. Only a pinned document is written to the database;
	/// otherwise, when a backup is wanted, the current file is copied to the backup location as it
	/// is. Progress is set to 0 before and 100 after either path.
	/// </summary>
	protected override void OnDoWork(object sender, DoWorkEventArgs e) {
		this.ReportStarting();
		this.OnBeforeRun();
		this.UpdateProgressTo(0);
		
		this.ReadArgument(e);
		this.ValidateJob();

		// Without pinning and without backup, nothing is written and only the progress moves to
		// 100.
		if (this.GetJob().GetDocument().IsPinned()) {
			this.SyncDatabase();
		}
		else if (this.ShouldBackup()) {
			this.mimpWriteEncryptedFile(File.ReadAllBytes(this.GetJob().GetPlace().Path));
		}

		this.UpdateProgressTo(100);
	}
}
