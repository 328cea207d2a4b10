namespace PrileDex.Transmute.Bookmarks.Porting {
	using System;
	using System.Collections.Generic;

	using PrileDex.Transmute.Bookmarks.Filtering;

	/// <summary>
	/// Describes the modification action to take for entries that appear in both the source and the target.
	/// </summary>
	[Serializable]
	public class ActionPartition {
		/// <summary>
		/// Each action holds the default value of ModificationAction until a setter assigns it.
		/// </summary>
		ModificationAction _bookmarkSame;
		ModificationAction _bookmarkNewer;
		ModificationAction _bookmarkOlder;
		ModificationAction _bookmarkMissing;
		ModificationAction _bookmarkOnly;
		/// <summary>
		/// Bookmarks found on both sides are split into same, newer and older by modification time.
		/// Folders found on both sides share the single FolderMatched action.
		/// </summary>
		ModificationAction _folderMatched;
		ModificationAction _folderMissing;
		ModificationAction _folderOnly;

		public ActionPartition() {
		}

		/// <summary>
		/// Gets or sets the modification action to take when the modification time of a source entry and a target entry are the same.
		/// </summary>
		public ModificationAction BookmarkSame {
			get {
				return _bookmarkSame;
			}
			set {
				_bookmarkSame = value;
			}
		}

		/// <summary>
		/// Gets or sets the modification action to take when the modification time of the source entry is newer than the target entry.
		/// </summary>
		public ModificationAction BookmarkNewer {
			get {
				return _bookmarkNewer;
			}
			set {
				_bookmarkNewer = value;
			}
		}

		/// <summary>
		/// Gets or sets the modification action to take when the modification time of the source entry is older than the target entry.
		/// </summary>
		public ModificationAction BookmarkOlder {
			get {
				return _bookmarkOlder;
			}
			set {
				_bookmarkOlder = value;
			}
		}

		/// <summary>
		/// Gets or sets the modification action to take for bookmarks that exist in the source but do not exist at the target.
		/// </summary>
		public ModificationAction BookmarkMissing {
			get {
				return _bookmarkMissing;
			}
			set {
				_bookmarkMissing = value;
			}
		}

		/// <summary>
		/// Gets or sets the modification action to take for bookmarks that do not exist in the source but exist at the target.
		/// </summary>
		public ModificationAction BookmarkOnly {
			get {
				return _bookmarkOnly;
			}
			set {
				_bookmarkOnly = value;
			}
		}

		/// <summary>
		/// Gets or sets the modification action to take for folders that exist in both the source and the target.
		/// </summary>
		public ModificationAction FolderMatched {
			get {
				return _folderMatched;
			}
			set {
				_folderMatched = value;
			}
		}

		/// <summary>
		/// Gets or sets the modification action to take for folders that exist in the source but do not exist at the target.
		/// </summary>
		public ModificationAction FolderMissing {
			get {
				return _folderMissing;
			}
			set {
				_folderMissing = value;
			}
		}

		/// <summary>
		/// Gets or sets the modification action to take for folders that do not exist in the source but exist at the target.
		/// </summary>
		public ModificationAction FolderOnly {
			get {
				return _folderOnly;
			}
			set {
				_folderOnly = value;
			}
		}
	}

	[Serializable]
	public class Activity : ICloneable {
		/// <summary>
		/// The three parts start non-null, but the setters accept null. Clone and Copy read them
		/// without checks and would then throw NullReferenceException.
		/// </summary>
		BookmarksPlace _source = new BookmarksPlace();
		BookmarksPlace _target = new BookmarksPlace();
		ModificationActionSet _actions = new ModificationActionSet();

		public Activity() {
		}

		/// <summary>
		/// Gets or sets the Source.
		/// </summary>
		public BookmarksPlace Source {
			get {
				return _source;
			}
			set {
				_source = value;
			}
		}

		/// <summary>
		/// Gets or sets the Target.
		/// </summary>
		public BookmarksPlace Target {
			get {
				return _target;
			}
			set {
				_target = value;
			}
		}

		/// <summary>
		/// Gets or sets the modification actions.
		/// </summary>
		public ModificationActionSet Actions {
			get {
				return _actions;
			}
			set {
				_actions = value;
			}
		}

		/// <summary>
		/// Each part is replaced by its own Clone, so assigning properties on the clone's Source or
		/// Target leaves the original's unchanged.
		/// </summary>
		public object Clone() {
			return new Activity {
				Source = (BookmarksPlace)Source.Clone(),
				Target = (BookmarksPlace)Target.Clone(),
				Actions = (ModificationActionSet)Actions.Clone()
			};
		}

		/// <summary>
		/// Copies the property values of the specified instance into this instance.
		/// </summary>
		/// <param name="other">The instance from which to copy.</param>
		public void Copy(Activity other) {
			// Copies into the existing parts instead of replacing them, so references already held
			// to Source, Target or Actions see the new values. Both instances need non-null parts.
			Source.Copy(other.Source);
			Target.Copy(other.Target);
			Actions.Copy(other.Actions);
		}
	}

	[Serializable]
	public class BookmarksPlace : ICloneable {
		string _path;
		/// <summary>
		/// Starts as RootFolder. Create, Backup, BackupOnlyWhenChanged, BackupAppendTimestamp and
		/// AppendTimestamp start true, and every other flag starts false.
		/// </summary>
		BookmarkPlacementKind _placementKind = BookmarkPlacementKind.RootFolder;
		string _username;
		string _password;
		DuplicateSearchKind _duplicateRemoveKind;
		bool _removeEmptyFolders;
		string _placement;
		List<Expression> _filterExpressions = new List<Expression>();
		string _options;
		bool _create = true;
		bool _createNamedFolder;
		bool _overwrite;
		bool _backup = true;
		bool _backupOnlyWhenChanged = true;
		string _backupPath;
		bool _backupAppendTimestamp = true;
		bool _appendTimestamp = true;
		string _timestampFormat;
		SortTypeKind _typeSortOrder;
		SortItemKind _bookmarkSortOrder;
		bool _bookmarkSortOrderReversed;
		SortItemKind _folderSortOrder;
		bool _folderSortOrderReversed;
		SortItemKind _allSortOrder;
		bool _allSortOrderReversed;
		string _bookmarkHandler;
		bool _validateBookmarks;

		public BookmarksPlace() {
		}

		/// <summary>
		/// Read from the string table once, when the class is first used, and shared by all
		/// instances.
		/// </summary>
		public static readonly string OAuthUsername = StringLookup.GetString(-1911973675);

		/// <summary>
		/// Gets or sets the Path.
		/// </summary>
		public string Path {
			get {
				return _path;
			}
			set {
				_path = value;
			}
		}

		/// <summary>
		/// Gets or sets the Username.
		/// </summary>
		public string Username {
			get {
				return _username;
			}
			set {
				_username = value;
			}
		}

		/// <summary>
		/// Gets or sets the Password.
		/// </summary>
		public string Password {
			get {
				return _password;
			}
			set {
				_password = value;
			}
		}

		/// <summary>
		/// Gets or sets the PlacementKind.
		/// </summary>
		public BookmarkPlacementKind PlacementKind {
			get {
				return _placementKind;
			}
			set {
				_placementKind = value;
			}
		}

		/// <summary>
		/// Gets or sets the DuplicateRemoveKind.
		/// </summary>
		public DuplicateSearchKind DuplicateRemoveKind {
			get {
				return _duplicateRemoveKind;
			}
			set {
				_duplicateRemoveKind = value;
			}
		}

		/// <summary>
		/// Gets or sets the RemoveEmptyFolders flag.
		/// </summary>
		public bool RemoveEmptyFolders {
			get {
				return _removeEmptyFolders;
			}
			set {
				_removeEmptyFolders = value;
			}
		}

		/// <summary>
		/// Gets or sets the Placement.
		/// </summary>
		public string Placement {
			get {
				return _placement;
			}
			set {
				_placement = value;
			}
		}

		/// <summary>
		/// Gets or sets the FilterExpressions.
		/// </summary>
		public List<Expression> FilterExpressions {
			get {
				return _filterExpressions;
			}
			set {
				_filterExpressions = value;
			}
		}

		/// <summary>
		/// Gets or sets other options.
		/// </summary>
		public string Options {
			get {
				return _options;
			}
			set {
				_options = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to create the file/folder if it does not exist.
		/// </summary>
		public bool Create {
			get {
				return _create;
			}
			set {
				_create = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to create the top folder with the same name if it does not exist.
		/// </summary>
		public bool CreateNamedFolder {
			get {
				return _createNamedFolder;
			}
			set {
				_createNamedFolder = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to overwrite the file/folder.
		/// </summary>
		public bool Overwrite {
			get {
				return _overwrite;
			}
			set {
				_overwrite = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to create a backup copy of the file/folder.
		/// </summary>
		public bool Backup {
			get {
				return _backup;
			}
			set {
				_backup = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to create a backup copy only when the file/folder has changed.
		/// </summary>
		public bool BackupOnlyWhenChanged {
			get {
				return _backupOnlyWhenChanged;
			}
			set {
				_backupOnlyWhenChanged = value;
			}
		}

		/// <summary>
		/// Gets or sets the BackupPath.
		/// </summary>
		public string BackupPath {
			get {
				return _backupPath;
			}
			set {
				_backupPath = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to append a timestamp to the backup file/folder name.
		/// </summary>
		public bool BackupAppendTimestamp {
			get {
				return _backupAppendTimestamp;
			}
			set {
				_backupAppendTimestamp = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to append a timestamp to the file/folder name.
		/// </summary>
		public bool AppendTimestamp {
			get {
				return _appendTimestamp;
			}
			set {
				_appendTimestamp = value;
			}
		}

		/// <summary>
		/// Gets or sets the timestamp format.
		/// </summary>
		public string TimestampFormat {
			get {
				return _timestampFormat;
			}
			set {
				_timestampFormat = value;
			}
		}

		/// <summary>
		/// Gets or sets the TypeSortOrder.
		/// </summary>
		public SortTypeKind TypeSortOrder {
			get {
				return _typeSortOrder;
			}
			set {
				_typeSortOrder = value;
			}
		}

		/// <summary>
		/// Gets or sets the BookmarkSortOrder.
		/// </summary>
		public SortItemKind BookmarkSortOrder {
			get {
				return _bookmarkSortOrder;
			}
			set {
				_bookmarkSortOrder = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the BookmarkSortOrder is reversed.
		/// </summary>
		public bool BookmarkSortOrderReversed {
			get {
				return _bookmarkSortOrderReversed;
			}
			set {
				_bookmarkSortOrderReversed = value;
			}
		}

		/// <summary>
		/// Gets or sets the FolderSortOrder.
		/// </summary>
		public SortItemKind FolderSortOrder {
			get {
				return _folderSortOrder;
			}
			set {
				_folderSortOrder = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the FolderSortOrder is reversed.
		/// </summary>
		public bool FolderSortOrderReversed {
			get {
				return _folderSortOrderReversed;
			}
			set {
				_folderSortOrderReversed = value;
			}
		}

		/// <summary>
		/// Gets or sets the AllSortOrder.
		/// </summary>
		public SortItemKind AllSortOrder {
			get {
				return _allSortOrder;
			}
			set {
				_allSortOrder = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the AllSortOrder is reversed.
		/// </summary>
		public bool AllSortOrderReversed {
			get {
				return _allSortOrderReversed;
			}
			set {
				_allSortOrderReversed = value;
			}
		}

		/// <summary>
		/// Gets or sets the handler name.
		/// </summary>
		public string BookmarkHandler {
			get {
				return _bookmarkHandler;
			}
			set {
				_bookmarkHandler = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to perform extensive bookmark validation.
		/// </summary>
		public bool ValidateBookmarks {
			get {
				return _validateBookmarks;
			}
			set {
				_validateBookmarks = value;
			}
		}

		/// <summary>
		/// Returns string representation of this object.
		/// </summary>
		public override string ToString() {
			BookmarkHandler handler = null;

			// A null handler name skips the registry lookup, leaving only Path or the empty string
			// as results.
			if (BookmarkHandler != null) {
				handler = BookmarkHandlerRegistry.GetInstance().GetHandlers()[BookmarkHandler];
			}

			// A non-empty Path always wins. The handler's default file name is used only for
			// handlers of kind Bookmarks. Anything else yields an empty string, never null.
			if (!string.IsNullOrEmpty(Path)) {
				return Path;
			} else if (handler != null && handler.Kind() == HandlerKind.HardCode) {
				return handler.Subtitle();
			} else {
				return string.Empty;
			}
		}

		/// <summary>
		/// Every property is listed here. A property added to the class must also be added here and
		/// in Copy, or it is lost when cloning or copying.
		/// </summary>
		public object Clone() {
			return new BookmarksPlace {
				AllSortOrder = AllSortOrder,
				AllSortOrderReversed = AllSortOrderReversed,
				AppendTimestamp = AppendTimestamp,
				Backup = Backup,
				BackupAppendTimestamp = BackupAppendTimestamp,
				BackupOnlyWhenChanged = BackupOnlyWhenChanged,
				BackupPath = BackupPath,
				BookmarkHandler = BookmarkHandler,
				BookmarkSortOrder = BookmarkSortOrder,
				BookmarkSortOrderReversed = BookmarkSortOrderReversed,
				Create = Create,
				CreateNamedFolder = CreateNamedFolder,
				DuplicateRemoveKind = DuplicateRemoveKind,
				FilterExpressions = FilterExpressions == null ? null : new List<Expression>(FilterExpressions),
				FolderSortOrder = FolderSortOrder,
				FolderSortOrderReversed = FolderSortOrderReversed,
				Options = Options,
				Overwrite = Overwrite,
				Password = Password,
				Path = Path,
				Placement = Placement,
				PlacementKind = PlacementKind,
				RemoveEmptyFolders = RemoveEmptyFolders,
				TimestampFormat = TimestampFormat,
				TypeSortOrder = TypeSortOrder,
				Username = Username,
				ValidateBookmarks = ValidateBookmarks
			};
		}

		/// <summary>
		/// Copies the property values of the specified instance into this instance.
		/// </summary>
		/// <param name="other">The instance from which to copy.</param>
		public void Copy(BookmarksPlace other) {
			AllSortOrder = other.AllSortOrder;
			AllSortOrderReversed = other.AllSortOrderReversed;
			AppendTimestamp = other.AppendTimestamp;
			Backup = other.Backup;
			BackupAppendTimestamp = other.BackupAppendTimestamp;
			BackupOnlyWhenChanged = other.BackupOnlyWhenChanged;
			// string.Copy throws ArgumentNullException for null, hence the guard on every string.
			// The result is a new instance with equal text.
			BackupPath = other.BackupPath == null ? null : string.Copy(other.BackupPath);
			BookmarkHandler = other.BookmarkHandler == null ? null : string.Copy(other.BookmarkHandler);
			BookmarkSortOrder = other.BookmarkSortOrder;
			BookmarkSortOrderReversed = other.BookmarkSortOrderReversed;
			Create = other.Create;
			CreateNamedFolder = other.CreateNamedFolder;
			DuplicateRemoveKind = other.DuplicateRemoveKind;
			// The new list holds the same Expression objects. Adding or removing items on one side
			// leaves the other alone, but editing an Expression shows in both. A null list on
			// other throws ArgumentNullException.
			FilterExpressions = new List<Expression>(other.FilterExpressions);
			FolderSortOrder = other.FolderSortOrder;
			FolderSortOrderReversed = other.FolderSortOrderReversed;
			Options = other.Options == null ? null : string.Copy(other.Options);
			Overwrite = other.Overwrite;
			Password = other.Password == null ? null : string.Copy(other.Password);
			Path = other.Path == null ? null : string.Copy(other.Path);
			Placement = other.Placement == null ? null : string.Copy(other.Placement);
			PlacementKind = other.PlacementKind;
			RemoveEmptyFolders = other.RemoveEmptyFolders;
			TimestampFormat = other.TimestampFormat == null ? null : string.Copy(other.TimestampFormat);
			TypeSortOrder = other.TypeSortOrder;
			Username = other.Username == null ? null : string.Copy(other.Username);
			ValidateBookmarks = other.ValidateBookmarks;
		}
	}
}
