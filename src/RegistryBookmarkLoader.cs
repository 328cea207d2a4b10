/*
 * Reorders a folder's children after the base scan to match an order stored in the registry. The
 * target is made relative to a folder under local application data, and a binary value is read
 * from a key under HKEY_CLASSES_ROOT named after that path. The children are then sorted by their
 * position in the loaded package. Any missing piece or exception leaves the scanned order and
 * returns the base scan's messages.
 */
using System;
using System.Collections;
using Microsoft.Win32;
using PrileDex.Transmute.Bookmarks.Structure;

sealed class RegistryBookmarkLoader : FolderScanTask
{
	public RegistryBookmarkLoader()
	{
		;
	}

	#region Load/Save
	protected override System.Collections.Generic.List<string> ScanFolder(Folder folder, string target, bool noFilterLabel, bool noFilterModel) {
		System.Collections.Generic.List<string> errorMessageLst = base.ScanFolder(folder, target, noFilterLabel, noFilterModel);

		try {
			string rootPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringLookup.GetString(-1911978454));
			if (string.IsNullOrEmpty(rootPath)) {
				return errorMessageLst;
			}
			// A target outside the root path gives null here, and the folder keeps its scanned
			// order.
			string trimmedTarget = PathHelper.TryGetRelativePath(rootPath, target, false);
			if (trimmedTarget == null) {
				return errorMessageLst;
			}
			// Counts the relative path's segments, e.g. "a\b\c" gives 3, which is passed to the
			// package loader.
			uint baseIndex = (uint)(trimmedTarget.Split(System.IO.Path.DirectorySeparatorChar).Length);
			string key = AppPaths.GetRegistryKeyName() + StringLookup.GetString(-1911978810) + trimmedTarget;

			byte[] bytes = null;
			using (RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(key, false)) {
				if (regKey == null) {
					return errorMessageLst;
				}
				bytes = regKey.GetValue(StringLookup.GetString(-1911978802)) as byte[];
			}
			if (bytes == null) {
				return errorMessageLst;
			}

			ItemPackage package = new ItemPackage();
			package.Load(bytes, baseIndex);
			SortByStoredOrder(folder, package);
		}
		catch (System.Exception) {
			// Failures here are swallowed, so reordering adds no errors.
			;
		}
		return errorMessageLst;
	}

	protected void SortByStoredOrder(Folder folder, ItemPackage storedOrder) {
		OrderComparer cmp = new OrderComparer(storedOrder);
		// Adapter wraps the child list itself, so the sort reorders that list in place.
		ArrayList sorter = ArrayList.Adapter((IList)folder.GetChildren());
		sorter.Sort(new ComparisonComparer<IBookmarkItem>(cmp.Compare));
	}

	private class OrderComparer
	{
		private IBookmarkItem firstItem;
		private IBookmarkItem secondItem;

		private ItemPackage storedOrder;

		public OrderComparer(ItemPackage storedOrder) {
			this.storedOrder = storedOrder;
		}

		/// <summary>
		/// Each call stores the pair in fields for the predicates, then compares stored positions.
		/// An item with no matching entry gets -1 and sorts ahead of all matched items.
		/// </summary>
		public int Compare(IBookmarkItem first, IBookmarkItem second) {
			firstItem = first;
			secondItem = second;
			int indexChild1 = storedOrder.Entries().FindIndex(MatchesFirst);
			int indexChild2 = storedOrder.Entries().FindIndex(MatchesSecond);
			return indexChild1.CompareTo(indexChild2);
		}

		private bool MatchesFirst(BookmarkNode e) {
			// An entry matches when its folder flag agrees with the item's type and its
			// description equals the item's URL.
			return e.IsFolder() == (firstItem is Folder) && e.GetDescription() == firstItem.GetUrl();
		}

		private bool MatchesSecond(BookmarkNode e) {
			return e.IsFolder() == (secondItem is Folder) && e.GetDescription() == secondItem.GetUrl();
		}
	}

	#endregion
}
