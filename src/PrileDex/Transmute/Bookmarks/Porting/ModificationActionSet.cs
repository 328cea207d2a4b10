/*
 * Holds the sixteen actions a bookmark port applies: eight for source items and eight for target
 * items, one per comparison outcome such as same, newer, older, missing or unmatched. It also
 * holds three flags for matching the toolbar, menu and other folders. Four static presets are
 * built with the positional constructor. The instance Name, Id, Description and Icon properties
 * compare the set value by value against those presets in Add, Update, Mirror, Synchronize order,
 * and fall back to the Custom values when none match. Clone gives the copy its own partition
 * objects, so editing it never changes the original.
 */
using System;

using PrileDex.Transmute.Bookmarks.Structure;
using PrileDex.Transmute.Bookmarks.Resources;
using System.Drawing;

namespace PrileDex.Transmute.Bookmarks.Porting
{
	/// <summary>
	/// Equality is by value: two sets are equal when all nineteen settings match, whichever
	/// partition objects hold them.
	/// </summary>
	[Serializable()]
	public class ModificationActionSet : IEquatable<ModificationActionSet>, ICloneable
	{
		#region Constructors
		/// <summary>
		/// Leaves both partitions freshly created and all three match flags true; the actions are
		/// whatever a new ActionPartition starts with. Clone starts from this constructor.
		/// </summary>
		public ModificationActionSet(){}
		/// <summary>
		/// Constructor for a modification action set.
		/// </summary>
		/// <param name="sourceBookmarkSame">Action to perform when a source bookmark is same as a target id.</param>
		/// <param name="sourceBookmarkNewer">Action to perform when a source bookmark is newer from a target id.</param>
		/// <param name="sourceBookmarkOlder">Action to perform when a source bookmark is older from a target id.</param>
		/// <param name="sourceBookmarkMissing">Action to perform when a source bookmark is missing from a target id.</param>
		/// <param name="sourceBookmarkOnly">Action to perform when a source bookmark has no target id.</param>
		/// <param name="sourceFolderMatched">Action to perform when a source matched a target id.</param>
		/// <param name="sourceFolderMissing">Action to perform when a source folder is missing from a target id.</param>
		/// <param name="sourceFolderOnly">Action to perform when a source folder has no target id.</param>
		/// <param name="targetBookmarkSame">Action to perform when a target bookmark is same as a source id.</param>
		/// <param name="targetBookmarkNewer">Action to perform when a target bookmark is newer from a source id.</param>
		/// <param name="targetBookmarkOlder">Action to perform when a target bookmark is older from a source id.</param>
		/// <param name="targetBookmarkMissing">Action to perform when a target bookmark is missing from a source id.</param>
		/// <param name="targetBookmarkOnly">Action to perform when a target bookmark has no source id.</param>
		/// <param name="targetFolderMatched">Action to perform when a target matched a source id.</param>
		/// <param name="targetFolderMissing">Action to perform when a target folder is missing from a source id.</param>
		/// <param name="targetFolderOnly">Action to perform when a target folder has no source id.</param>
		/// <param name="matchBookmarkToolbars">When true, bookmarks are matched with the bookmark bar.</param>
		/// <param name="matchMenuFolders">When true, bookmarks are matched with the menu folder.</param>
		/// <param name="matchOtherFolders">When true, bookmarks are matched with the other folder.</param>
		public ModificationActionSet(
			ModificationAction sourceBookmarkSame, ModificationAction sourceBookmarkNewer, ModificationAction sourceBookmarkOlder, ModificationAction sourceBookmarkMissing, ModificationAction sourceBookmarkOnly, ModificationAction sourceFolderMatched, ModificationAction sourceFolderMissing, ModificationAction sourceFolderOnly, 
			ModificationAction targetBookmarkSame, ModificationAction targetBookmarkNewer, ModificationAction targetBookmarkOlder, ModificationAction targetBookmarkMissing, ModificationAction targetBookmarkOnly, ModificationAction targetFolderMatched, ModificationAction targetFolderMissing, ModificationAction targetFolderOnly, bool matchBookmarkToolbars, bool matchMenuFolders, bool matchOtherFolders)
		{
			// Arguments are positional: eight source actions, then eight target actions, then the
			// three flags. The preset calls below rely on this order, so reordering parameters
			// silently changes every preset.
			SourceActions.BookmarkSame = sourceBookmarkSame;
			SourceActions.BookmarkNewer = sourceBookmarkNewer;
			SourceActions.BookmarkOlder = sourceBookmarkOlder;
			SourceActions.BookmarkMissing = sourceBookmarkMissing;
			SourceActions.BookmarkOnly = sourceBookmarkOnly;
			SourceActions.FolderMatched = sourceFolderMatched;
			SourceActions.FolderMissing = sourceFolderMissing;
			SourceActions.FolderOnly = sourceFolderOnly;

			TargetActions.BookmarkSame = targetBookmarkSame;
			TargetActions.BookmarkNewer = targetBookmarkNewer;
			TargetActions.BookmarkOlder = targetBookmarkOlder;
			TargetActions.BookmarkMissing = targetBookmarkMissing;
			TargetActions.BookmarkOnly = targetBookmarkOnly;
			TargetActions.FolderMatched = targetFolderMatched;
			TargetActions.FolderMissing = targetFolderMissing;
			TargetActions.FolderOnly = targetFolderOnly;

			MatchBookmarkToolbars = matchBookmarkToolbars;
			MatchMenuFolders = matchMenuFolders;
			MatchOtherFolders = matchOtherFolders;
		}
		#endregion

		#region Shortcuts
		/// <summary>
		/// The field initializer gives each instance its own partition, which is what keeps a Clone
		/// independent of its source.
		/// </summary>
		ActionPartition _sourceActions = new ActionPartition();
		/// <summary>
		/// The setter swaps the whole partition reference, so a partition assigned here is shared
		/// with whoever else holds it and later edits show through both.
		/// </summary>
		public ActionPartition SourceActions
		{
			get { return _sourceActions; }
			set { _sourceActions = value; }
		}

		ActionPartition _targetActions = new ActionPartition();
		public ActionPartition TargetActions
		{
			get { return _targetActions; }
			set { _targetActions = value; }
		}
		#endregion
		#region Options
		/// <summary>
		/// All three flags default to true, so a set built with the parameterless constructor
		/// matches every special folder.
		/// </summary>
		bool _matchBookmarkToolbars = true;
		public bool MatchBookmarkToolbars
		{
			get	{ return _matchBookmarkToolbars; }
			set { _matchBookmarkToolbars = value; }
		}

		bool _matchMenuFolders = true;
		public bool MatchMenuFolders
		{
			get { return _matchMenuFolders; }
			set { _matchMenuFolders = value; }
		}

		bool _matchOtherFolders = true;
		public bool MatchOtherFolders
		{
			get { return _matchOtherFolders; }
			set { _matchOtherFolders = value; }
		}
		#endregion

		#region IEquatable Members
		/// <summary>
		/// Compares stored values rather than partition identity, so two sets built separately from
		/// the same arguments are equal.
		/// </summary>
		public bool Equals(ModificationActionSet other)
		{
			// A null argument yields false instead of throwing, so callers may compare against a
			// missing set.
			if (other == null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			// One differing setting out of nineteen is enough to make the sets unequal, which in
			// turn makes Name, Id, Description and Icon report the Custom values.
			if (SourceActions.BookmarkSame == other.SourceActions.BookmarkSame
			&&	SourceActions.BookmarkNewer == other.SourceActions.BookmarkNewer
			&&	SourceActions.BookmarkOlder == other.SourceActions.BookmarkOlder
			&&	SourceActions.BookmarkMissing == other.SourceActions.BookmarkMissing
			&&	SourceActions.BookmarkOnly == other.SourceActions.BookmarkOnly
			&&	SourceActions.FolderMatched == other.SourceActions.FolderMatched
			&&	SourceActions.FolderMissing == other.SourceActions.FolderMissing
			&&	SourceActions.FolderOnly == other.SourceActions.FolderOnly
			&&	TargetActions.BookmarkSame == other.TargetActions.BookmarkSame
			&&	TargetActions.BookmarkNewer == other.TargetActions.BookmarkNewer
			&&	TargetActions.BookmarkOlder == other.TargetActions.BookmarkOlder
			&&	TargetActions.BookmarkMissing == other.TargetActions.BookmarkMissing
			&&	TargetActions.BookmarkOnly == other.TargetActions.BookmarkOnly
			&&	TargetActions.FolderMatched == other.TargetActions.FolderMatched
			&&	TargetActions.FolderMissing == other.TargetActions.FolderMissing
			&&	TargetActions.FolderOnly == other.TargetActions.FolderOnly
			&&	MatchBookmarkToolbars == other.MatchBookmarkToolbars
			&&	MatchMenuFolders == other.MatchMenuFolders
			&&	MatchOtherFolders == other.MatchOtherFolders)
				return true;

			return false;
		}
		#endregion

		public object Clone()
		{
			// Starting from a new instance gives the clone new partition objects; values are then
			// copied one by one instead of sharing references.
			ModificationActionSet modificationActionSet = new ModificationActionSet();

			modificationActionSet.SourceActions.BookmarkSame = this.SourceActions.BookmarkSame;
			modificationActionSet.SourceActions.BookmarkNewer = this.SourceActions.BookmarkNewer;
			modificationActionSet.SourceActions.BookmarkOlder = this.SourceActions.BookmarkOlder;
			modificationActionSet.SourceActions.BookmarkMissing = this.SourceActions.BookmarkMissing;
			modificationActionSet.SourceActions.BookmarkOnly = this.SourceActions.BookmarkOnly;
			modificationActionSet.SourceActions.FolderMatched = this.SourceActions.FolderMatched;
			modificationActionSet.SourceActions.FolderMissing = this.SourceActions.FolderMissing;
			modificationActionSet.SourceActions.FolderOnly = this.SourceActions.FolderOnly;
			modificationActionSet.TargetActions.BookmarkSame = this.TargetActions.BookmarkSame;
			modificationActionSet.TargetActions.BookmarkNewer = this.TargetActions.BookmarkNewer;
			modificationActionSet.TargetActions.BookmarkOlder = this.TargetActions.BookmarkOlder;
			modificationActionSet.TargetActions.BookmarkMissing = this.TargetActions.BookmarkMissing;
			modificationActionSet.TargetActions.BookmarkOnly = this.TargetActions.BookmarkOnly;
			modificationActionSet.TargetActions.FolderMatched = this.TargetActions.FolderMatched;
			modificationActionSet.TargetActions.FolderMissing = this.TargetActions.FolderMissing;
			modificationActionSet.TargetActions.FolderOnly = this.TargetActions.FolderOnly;
			modificationActionSet.MatchBookmarkToolbars = this.MatchBookmarkToolbars;
			modificationActionSet.MatchMenuFolders = this.MatchMenuFolders;
			modificationActionSet.MatchOtherFolders = this.MatchOtherFolders;

			return modificationActionSet;
		}
		/// <summary>
		/// Overwrites this set's values in place while keeping its own partition objects, so anyone
		/// holding this set or its partitions sees the new values. The other set must not be null.
		/// </summary>
		public void Copy(ModificationActionSet other)
		{
			this.SourceActions.BookmarkSame = other.SourceActions.BookmarkSame;
			this.SourceActions.BookmarkNewer = other.SourceActions.BookmarkNewer;
			this.SourceActions.BookmarkOlder = other.SourceActions.BookmarkOlder;
			this.SourceActions.BookmarkMissing = other.SourceActions.BookmarkMissing;
			this.SourceActions.BookmarkOnly = other.SourceActions.BookmarkOnly;
			this.SourceActions.FolderMatched = other.SourceActions.FolderMatched;
			this.SourceActions.FolderMissing = other.SourceActions.FolderMissing;
			this.SourceActions.FolderOnly = other.SourceActions.FolderOnly;
			this.TargetActions.BookmarkSame = other.TargetActions.BookmarkSame;
			this.TargetActions.BookmarkNewer = other.TargetActions.BookmarkNewer;
			this.TargetActions.BookmarkOlder = other.TargetActions.BookmarkOlder;
			this.TargetActions.BookmarkMissing = other.TargetActions.BookmarkMissing;
			this.TargetActions.BookmarkOnly = other.TargetActions.BookmarkOnly;
			this.TargetActions.FolderMatched = other.TargetActions.FolderMatched;
			this.TargetActions.FolderMissing = other.TargetActions.FolderMissing;
			this.TargetActions.FolderOnly = other.TargetActions.FolderOnly;
			this.MatchBookmarkToolbars = other.MatchBookmarkToolbars;
			this.MatchMenuFolders = other.MatchMenuFolders;
			this.MatchOtherFolders = other.MatchOtherFolders;
		}

		#region Preset Report Profiles
		/// <summary>
		/// Add: source folders that are matched or source-only get Use, and every other source
		/// action is NoChange. On the target, same, newer, older and missing bookmarks plus matched
		/// and missing folders get Create, while target-only items are left unchanged.
		/// </summary>
		private static ModificationActionSet _addActionSet = new ModificationActionSet(
			ModificationAction.NoChange,ModificationAction.NoChange,ModificationAction.NoChange,ModificationAction.NoChange,ModificationAction.NoChange,ModificationAction.Use,ModificationAction.NoChange,ModificationAction.Use,
			ModificationAction.Create,ModificationAction.Create,ModificationAction.Create,ModificationAction.Create,ModificationAction.NoChange,ModificationAction.Create,ModificationAction.Create,ModificationAction.NoChange, true, true, true);
		/// <summary>
		/// Update differs from Add only on the target side: same, newer and older bookmarks become
		/// Replace, and matched folders become Use.
		/// </summary>
		private static ModificationActionSet _updateActionSet = new ModificationActionSet(
			ModificationAction.NoChange,ModificationAction.NoChange,ModificationAction.NoChange,ModificationAction.NoChange,ModificationAction.NoChange,ModificationAction.Use,ModificationAction.NoChange,ModificationAction.Use,
			ModificationAction.Replace,ModificationAction.Replace,ModificationAction.Replace,ModificationAction.Create,ModificationAction.NoChange,ModificationAction.Use,ModificationAction.Create,ModificationAction.NoChange, true, true, true);
		/// <summary>
		/// Mirror equals Update except that target-only bookmarks and folders become Delete.
		/// </summary>
		private static ModificationActionSet _mirrorActionSet = new ModificationActionSet(
			ModificationAction.NoChange,ModificationAction.NoChange,ModificationAction.NoChange,ModificationAction.NoChange,ModificationAction.NoChange,ModificationAction.Use,ModificationAction.NoChange,ModificationAction.Use,
			ModificationAction.Replace,ModificationAction.Replace,ModificationAction.Replace,ModificationAction.Create,ModificationAction.Delete,ModificationAction.Use,ModificationAction.Create,ModificationAction.Delete, true, true, true);
		/// <summary>
		/// Synchronize is the only preset with source-side Replace and Create: older source
		/// bookmarks are Replaced, and missing source bookmarks and folders are Created. On the
		/// target, newer bookmarks are left unchanged while same and older ones are Replaced, and
		/// target-only folders get Use.
		/// </summary>
		private static ModificationActionSet _synchronizeActionSet = new ModificationActionSet(
			ModificationAction.NoChange,ModificationAction.NoChange,ModificationAction.Replace,ModificationAction.Create,ModificationAction.NoChange,ModificationAction.Use,ModificationAction.Create,ModificationAction.Use,
			ModificationAction.Replace,ModificationAction.NoChange,ModificationAction.Replace,ModificationAction.Create,ModificationAction.NoChange,ModificationAction.Use,ModificationAction.Create,ModificationAction.Use, true, true, true);


		/// <summary>
		/// Returns the shared static instance, not a copy. Editing it through its setters or Copy
		/// changes the preset itself and what every other set is recognised as afterwards, so Clone
		/// it before changing anything.
		/// </summary>
		public static ModificationActionSet AddActionSet {
			get {
				return _addActionSet;
			}
		}

		public static ModificationActionSet UpdateActionSet {
			get {
				return _updateActionSet;
			}
		}

		public static ModificationActionSet MirrorActionSet {
			get {
				return _mirrorActionSet;
			}
		}

		public static ModificationActionSet SynchronizeActionSet {
			get {
				return _synchronizeActionSet;
			}
		}

		/// <summary>
		/// Returned by Description when the set equals none of the four presets.
		/// </summary>
		public static String CustomDescription {
			get { return Strings.Convert.Convert64301030CE6D4214941FAC32F07F9117; }
		}
		/// <summary>
		/// The four presets differ pairwise: Add and Update differ on target same bookmarks, Update
		/// and Mirror on target-only items, and Synchronize on source older bookmarks. So at most
		/// one check can succeed, and the order does not change the result. For example, Mirror
		/// with its target BookmarkOnly and FolderOnly set to NoChange equals Update and reports
		/// Update's description.
		/// </summary>
		public String Description {
			get {
				if(this.Equals(AddActionSet)) return Strings.Convert.Convert7158EC28DE06439FB4BAA29F381755A9;
				if(this.Equals(UpdateActionSet)) return Strings.Convert.ConvertA067E28F610B420A94B9C2C68360F664;
				if(this.Equals(MirrorActionSet)) return Strings.Convert.Convert572EF43759A54388AC4BE8A38BE1B289;
				if(this.Equals(SynchronizeActionSet)) return Strings.Convert.Convert6137A2586A8644FB831EE4CDD37283AB;
				return CustomDescription;
			}
		}

		/// <summary>
		/// Unlike Name and Description, the Id values are fixed literals rather than entries from
		/// Strings.
		/// </summary>
		public static String CustomId {
			get {
				return "Custom"; }
		}
		/// <summary>
		/// Uses the same preset checks as Description, so a set's Id, Name, Description and Icon
		/// always agree on which preset it is.
		/// </summary>
		public String Id {
			get {
				if(this.Equals(AddActionSet)) return "Add";
				if(this.Equals(UpdateActionSet)) return "Update";
				if(this.Equals(MirrorActionSet)) return "Mirror";
				if(this.Equals(SynchronizeActionSet)) return "Synchronize";
				return CustomId;
			}
		}

		public static String CustomName {
			get { return Strings.Convert.Convert6FF3B25E8C29432B9A5F9855F002175B; }
		}
		/// <summary>
		/// Each call runs up to four full Equals comparisons; ToString returns this value, so any
		/// list showing these sets shows the preset or custom name.
		/// </summary>
		public String Name {
			get {
				if(this.Equals(AddActionSet)) return Strings.Convert.ConvertF39A4104ABB7422BB5A816CF17A224E0;
				if(this.Equals(UpdateActionSet)) return Strings.Convert.ConvertA4D9E4EE586440D0948F9321C03202AF;
				if(this.Equals(MirrorActionSet)) return Strings.Convert.ConvertAE6B257859DC419482006F0A0387F50F;
				if(this.Equals(SynchronizeActionSet)) return Strings.Convert.Convert0BD18A5761C04CB6A1A044979C806FD8;
				return CustomName;
			}
		}

		public static Image CustomIcon {
			get { return Images.GetBitmap02(); }
		}
		/// <summary>
		/// Falls back to the same bitmap that CustomIcon returns.
		/// </summary>
		public Image Icon {
			get {
				if(this.Equals(AddActionSet)) return Images.GetBitmap01();
				if(this.Equals(UpdateActionSet)) return Images.GetBitmap05();
				if(this.Equals(MirrorActionSet)) return Images.GetBitmap03();
				if(this.Equals(SynchronizeActionSet)) return Images.GetBitmap04();
				return Images.GetBitmap02();
			}
		}

		public override string ToString() {
			return this.Name;
		}
		/// <summary>
		/// Writes each of the sixteen actions as a line of the form "Partition.Field: value", using
		/// each value's ToString, and then appends the three match options.
		/// </summary>
		public string ToDetailedString() {
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

			stringBuilder.Append("SourceActions.BookmarkSame: ").AppendLine(this.SourceActions.BookmarkSame.ToString());
			stringBuilder.Append("SourceActions.BookmarkNewer: ").AppendLine(this.SourceActions.BookmarkNewer.ToString());
			stringBuilder.Append("SourceActions.BookmarkOlder: ").AppendLine(this.SourceActions.BookmarkOlder.ToString());
			stringBuilder.Append("SourceActions.BookmarkMissing: ").AppendLine(this.SourceActions.BookmarkMissing.ToString());
			stringBuilder.Append("SourceActions.BookmarkOnly: ").AppendLine(this.SourceActions.BookmarkOnly.ToString());
			stringBuilder.Append("SourceActions.FolderMatched: ").AppendLine(this.SourceActions.FolderMatched.ToString());
			stringBuilder.Append("SourceActions.FolderMissing: ").AppendLine(this.SourceActions.FolderMissing.ToString());
			stringBuilder.Append("SourceActions.FolderOnly: ").AppendLine(this.SourceActions.FolderOnly.ToString());

			stringBuilder.Append("TargetActions.BookmarkSame: ").AppendLine(this.TargetActions.BookmarkSame.ToString());
			stringBuilder.Append("TargetActions.BookmarkNewer: ").AppendLine(this.TargetActions.BookmarkNewer.ToString());
			stringBuilder.Append("TargetActions.BookmarkOlder: ").AppendLine(this.TargetActions.BookmarkOlder.ToString());
			stringBuilder.Append("TargetActions.BookmarkMissing: ").AppendLine(this.TargetActions.BookmarkMissing.ToString());
			stringBuilder.Append("TargetActions.BookmarkOnly: ").AppendLine(this.TargetActions.BookmarkOnly.ToString());
			stringBuilder.Append("TargetActions.FolderMatched: ").AppendLine(this.TargetActions.FolderMatched.ToString());
			stringBuilder.Append("TargetActions.FolderMissing: ").AppendLine(this.TargetActions.FolderMissing.ToString());
			stringBuilder.Append("TargetActions.FolderOnly: ").AppendLine(this.TargetActions.FolderOnly.ToString());

			stringBuilder.Append("MatchBookmarkToolbars: ").Append(this.MatchBookmarkToolbars.ToString());
			stringBuilder.Append("MatchMenuFolders: ").Append(this.MatchMenuFolders.ToString());
			stringBuilder.Append("MatchOtherFolders: ").Append(this.MatchOtherFolders.ToString());

			return stringBuilder.ToString();
		}
		#endregion
	}
}
