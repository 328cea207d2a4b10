namespace PrileDex.Transmute.Bookmarks.Formats.Opera {
	using System;
	using PrileDex.Transmute.Bookmarks.Structure;

	/// <summary>
	/// The Serializable attribute stores the private fields by name, so renaming them breaks
	/// reading bookmarks serialized earlier.
	/// </summary>
	[Serializable]
	sealed class OperaBookmark : Bookmark {
		/// <summary>
		/// A new bookmark is active and is neither on the Personal Bar nor in a panel. Its id and
		/// both positions start null.
		/// </summary>
		private bool _isActive = true;
		private string _uniqueId;
		private bool _isOnPersonalBar;
		private int? _personalBarPosition;
		private bool _isInPanel;
		private int? _panelPosition;

		public OperaBookmark() {
		}

		/// <summary>
		/// The converting constructors fill only the base data. The Opera fields keep their start
		/// values above.
		/// </summary>
		public OperaBookmark(Node node)
			: base(node) {
		}

		public OperaBookmark(Bookmark node)
			: base(node) {
		}

		/// <summary>
		/// Copies every Opera field. A field added to the class must be copied here too, or Clone
		/// drops it.
		/// </summary>
		public OperaBookmark(OperaBookmark other)
			: base(other) {
			SetIsActive(other.GetIsActive());
			SetUniqueId(other.GetUniqueId());
			SetIsOnPersonalBar(other.GetIsOnPersonalBar());
			SetPersonalBarPosition(other.GetPersonalBarPosition());
			SetIsInPanel(other.GetIsInPanel());
			SetPanelPosition(other.GetPanelPosition());
		}

		/// <summary>
		/// Gets a value indicating whether the bookmark is active.
		/// </summary>
		public bool GetIsActive() {
			return _isActive;
		}

		/// <summary>
		/// Sets a value indicating whether the bookmark is active.
		/// </summary>
		public void SetIsActive(bool value) {
			_isActive = value;
		}

		/// <summary>
		/// Gets the bookmark UUID.
		/// </summary>
		public string GetUniqueId() {
			return _uniqueId;
		}

		/// <summary>
		/// Sets the bookmark UUID.
		/// </summary>
		public void SetUniqueId(string value) {
			_uniqueId = value;
		}

		/// <summary>
		/// Gets whether the bookmark is on the Personal Bar.
		/// </summary>
		public bool GetIsOnPersonalBar() {
			return _isOnPersonalBar;
		}

		/// <summary>
		/// Sets whether the bookmark is on the Personal Bar.
		/// </summary>
		public void SetIsOnPersonalBar(bool value) {
			_isOnPersonalBar = value;
		}

		/// <summary>
		/// Gets the bookmark position on the Personal Bar.
		/// </summary>
		public int? GetPersonalBarPosition() {
			return _personalBarPosition;
		}

		/// <summary>
		/// Sets the bookmark position on the Personal Bar.
		/// </summary>
		public void SetPersonalBarPosition(int? value) {
			_personalBarPosition = value;
		}

		/// <summary>
		/// Gets whether the bookmark is in a Bookmark Panel.
		/// </summary>
		public bool GetIsInPanel() {
			return _isInPanel;
		}

		/// <summary>
		/// Sets whether the bookmark is in a Bookmark Panel.
		/// </summary>
		public void SetIsInPanel(bool value) {
			_isInPanel = value;
		}

		/// <summary>
		/// Gets the bookmark position on the Bookmark Panel.
		/// </summary>
		public int? GetPanelPosition() {
			return _panelPosition;
		}

		/// <summary>
		/// Sets the bookmark position on the Bookmark Panel.
		/// </summary>
		public void SetPanelPosition(int? value) {
			_panelPosition = value;
		}

		/// <summary>
		/// The clone is built by the copy constructor, so it stays an OperaBookmark and keeps its
		/// Opera fields.
		/// </summary>
		public override object Clone() {
			return new OperaBookmark(this);
		}
	}

	/// <summary>
	/// As with OperaBookmark, the fields are serialized by name and must keep their names.
	/// </summary>
	[Serializable]
	sealed class OperaFolder : Folder {
		/// <summary>
		/// A new folder is active, is not on the Personal Bar and is not the Trash folder. Its id,
		/// position and nickname start null.
		/// </summary>
		private bool _isActive = true;
		private string _uniqueId;
		private bool _isOnPersonalBar;
		private int? _personalBarPosition;
		private string _nickname;
		private bool _isTrashFolder;

		public OperaFolder() {
		}

		/// <summary>
		/// The converting constructors fill only the base Folder data. The Opera fields keep their
		/// start values above.
		/// </summary>
		public OperaFolder(Node node)
			: base(node) {
		}

		public OperaFolder(Folder node)
			: base(node) {
		}

		/// <summary>
		/// Copies every Opera field. A field added to the class must be copied here too, or Clone
		/// drops it.
		/// </summary>
		public OperaFolder(OperaFolder other)
			: base(other) {
			SetIsActive(other.GetIsActive());
			SetUniqueId(other.GetUniqueId());
			SetIsOnPersonalBar(other.GetIsOnPersonalBar());
			SetPersonalBarPosition(other.GetPersonalBarPosition());
			SetNickname(other.GetNickname());
			SetIsTrashFolder(other.GetIsTrashFolder());
		}

		/// <summary>
		/// Gets a value indicating whether the folder is active.
		/// </summary>
		public bool GetIsActive() {
			return _isActive;
		}

		/// <summary>
		/// Sets a value indicating whether the folder is active.
		/// </summary>
		public void SetIsActive(bool value) {
			_isActive = value;
		}

		/// <summary>
		/// Gets the folder UUID.
		/// </summary>
		public string GetUniqueId() {
			return _uniqueId;
		}

		/// <summary>
		/// Sets the folder UUID.
		/// </summary>
		public void SetUniqueId(string value) {
			_uniqueId = value;
		}

		/// <summary>
		/// Gets whether the folder is on the Personal Bar.
		/// </summary>
		public bool GetIsOnPersonalBar() {
			return _isOnPersonalBar;
		}

		/// <summary>
		/// Sets whether the folder is on the Personal Bar.
		/// </summary>
		public void SetIsOnPersonalBar(bool value) {
			_isOnPersonalBar = value;
		}

		/// <summary>
		/// Gets the folder position on the Personal Bar.
		/// </summary>
		public int? GetPersonalBarPosition() {
			return _personalBarPosition;
		}

		/// <summary>
		/// Sets the folder position on the Personal Bar.
		/// </summary>
		public void SetPersonalBarPosition(int? value) {
			_personalBarPosition = value;
		}

		/// <summary>
		/// Gets the folder's nickname.
		/// </summary>
		public string GetNickname() {
			return _nickname;
		}

		/// <summary>
		/// Sets the folder's nickname.
		/// </summary>
		public void SetNickname(string value) {
			_nickname = value;
		}

		/// <summary>
		/// Gets a value indicating whether this is a Trash folder.
		/// </summary>
		public bool GetIsTrashFolder() {
			return _isTrashFolder;
		}

		/// <summary>
		/// Sets a value indicating whether this is a Trash folder.
		/// </summary>
		public void SetIsTrashFolder(bool value) {
			_isTrashFolder = value;
		}

		/// <summary>
		/// The clone is built by the copy constructor, so it stays an OperaFolder with its Opera
		/// fields.
		/// </summary>
		public override object Clone() {
			return new OperaFolder(this);
		}
	}
}
