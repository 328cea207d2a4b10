/*
 * Root of a bookmark tree: a ContainerNode that also keeps references to the incoming, toolbar,
 * menu, other, trash and root folders. This makes those folders reachable without walking the
 * children.
 */
using System;

namespace PrileDex.Transmute.Bookmarks.Structure
{
	[Serializable()]
	sealed class Document : ContainerNode
	{
		public Document ():base(){}

		#region Structure Folders
            /// <summary>
            /// Each folder reference is null until set, and the setters only store the reference
            /// without adding the folder to the children.
            /// </summary>
            private Folder _incomingFolder = null;
            public Folder GetIncomingFolder()
            {
                return _incomingFolder;
            }
            public void SetIncomingFolder(Folder value)
            {
                _incomingFolder = value;
            }

            private Folder _toolbarFolder = null;
            public Folder GetToolbarFolder()
			{
				return _toolbarFolder;
			}
			public void SetToolbarFolder(Folder value)
			{
				_toolbarFolder = value;
			}

			private Folder _menuFolder = null;
			public Folder GetMenuFolder()
			{
				return _menuFolder;
			}
			public void SetMenuFolder(Folder value)
			{
				_menuFolder = value;
			}

			private Folder _otherFolder = null;
			public Folder GetOtherFolder()
			{
				return _otherFolder;
			}
			public void SetOtherFolder(Folder value)
			{
				_otherFolder = value;
			}

			private Folder _trashFolder = null;
			public Folder GetTrashFolder()
			{
				return _trashFolder;
			}
			public void SetTrashFolder(Folder value)
			{
				_trashFolder = value;
			}

			private Folder _rootFolder = null;
			public Folder GetRootFolder()
			{
				return _rootFolder;
			}
			public void SetRootFolder(Folder value)
			{
				_rootFolder = value;
				// Setting the root folder also clears its selected flag; a null value is stored
				// without any further action.
				if (_rootFolder != null)
					_rootFolder.SetIsSelected(false);
			}
		#endregion
	}
}
