/*
 * Synchronizes the bookmarks of two documents as a background task, walking matched folder pairs
 * in both directions and choosing, for each pair of items, what to do on each side from a
 * configured set of actions. OnDoWork takes the job from the work argument, resolves a starting
 * folder in the source and target documents, and runs SynchronizeFolders twice: source to target,
 * then target to source. SynchronizeFolders pairs subfolders through MatchFolder and
 * FindMatchingFolder and pairs bookmarks through FindMatchingBookmark. It then calls
 * DetermineActions to pick an action per side and ApplyActions to carry it out. A node's action
 * doubles as a visited mark: a null action means the item has not been handled yet, and the search
 * helpers only consider such items.
 */
using System;
using System.ComponentModel;
using PrileDex.Transmute.Bookmarks.Filtering;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;

internal sealed class BookmarkSyncWorker : BackgroundTaskBase
{
	/// <summary>
	/// Holds the job for the current run. OnDoWork overwrites it with the work argument, so a value
	/// passed to the constructor does not survive into a run.
	/// </summary>
	private PortingContext job;
	public BookmarkSyncWorker()
	{
	}
	public BookmarkSyncWorker(PortingContext job)
	{
		this.job = job;
	}
	protected PortingContext GetJob()
	{
		return this.job;
	}
	protected void SetJob(PortingContext e)
	{
		this.job = e;
	}
	protected override void OnDoWork(object sender, DoWorkEventArgs e)
	{
		// If the argument is not a PortingContext, the cast gives null and the check below throws
		// an ArgumentNullException with no parameter name.
		this.SetJob(e.Argument as PortingContext);
		if (this.GetJob() == null || this.GetJob().GetActivity() == null || this.GetJob().GetSourceDocument() == null || this.GetJob().GetTargetDocument() == null)
		{
			throw new System.ArgumentNullException();
		}
		// These calls run on both documents before any folder is resolved or matched. The walks
		// below read each node's action, with null meaning not yet handled.
		this.GetJob().GetSourceDocument().ApplyModificationActions(true, false);
		this.GetJob().GetTargetDocument().ApplyModificationActions(true, false);
		// Each side's start folder comes from its own placement settings; see
		// ResolvePlacementFolder.
		Folder A_ = this.ResolvePlacementFolder(this.GetJob().GetSourceDocument(), this.GetJob().GetActivity().Source);
		Folder c = this.ResolvePlacementFolder(this.GetJob().GetTargetDocument(), this.GetJob().GetActivity().Target);
		// Forward pass: the source document drives the walk, so source items with or without a
		// partner in the target are handled.
		this.SynchronizeFolders(this.GetJob().GetSourceDocument(), A_, this.GetJob().GetActivity().Actions.SourceActions, this.GetJob().GetActivity().Source.FilterExpressions, this.GetJob().GetTargetDocument(), c, this.GetJob().GetActivity().Actions.TargetActions, this.GetJob().GetActivity().Target.FilterExpressions, true);
		// Backward pass with the roles swapped, so target items left unmarked by the first pass
		// are handled from the target side. Passing false makes DetermineActions still receive the
		// source side as its start parameters.
		this.SynchronizeFolders(this.GetJob().GetTargetDocument(), c, this.GetJob().GetActivity().Actions.TargetActions, this.GetJob().GetActivity().Target.FilterExpressions, this.GetJob().GetSourceDocument(), A_, this.GetJob().GetActivity().Actions.SourceActions, this.GetJob().GetActivity().Source.FilterExpressions, false);
	}
	/// <summary>
	/// Walks the start tree from startFolder and pairs each visited folder with an end folder,
	/// which may be null when no partner exists or is wanted. For each pair it handles the start
	/// folder's unhandled bookmarks first, then the end folder's remaining ones. The forward flag
	/// only controls which side DetermineActions sees as its start side.
	/// </summary>
	private void SynchronizeFolders(Document startDocument, Folder startFolder, ActionPartition startActions, System.Collections.Generic.List<Expression> startExpressions, Document endDocument, Folder endFolder, ActionPartition endActions, System.Collections.Generic.List<Expression> endExpressions, bool forward)
	{
		Bookmark node = null;
		Bookmark node2 = null;
		// The two stacks are always pushed and popped together, so the n-th entry of one is the
		// partner of the n-th entry of the other.
		System.Collections.Generic.Stack<Folder> stack = new System.Collections.Generic.Stack<Folder>();
		System.Collections.Generic.Stack<Folder> stack2 = new System.Collections.Generic.Stack<Folder>();
		stack.Push(startFolder);
		stack2.Push(endFolder);
		Folder folder = null;
		Folder folder2 = null;
		Folder folder3 = null;
		Folder y = null;
		node = null;
		node2 = null;
		// The toolbar folders are paired directly when the option is on, both exist and both pass
		// their side's filters. The menu and other folders below follow the same rule. They are
		// pushed after the start folders, so they are popped and processed first.
		if (this.GetJob().GetActivity().Actions.MatchBookmarkToolbars && startDocument.GetToolbarFolder() != null && endDocument.GetToolbarFolder() != null && FilterEvaluator.MatchesFilters(startDocument.GetToolbarFolder(), startExpressions) && FilterEvaluator.MatchesFilters(endDocument.GetToolbarFolder(), endExpressions))
		{
			// Giving these folders an action also stops the child-folder loop, which only takes
			// folders with no action, from pushing them a second time if they show up as children
			// of a walked folder.
			if (startDocument.GetToolbarFolder().GetAction() == null)
			{
				startDocument.GetToolbarFolder().SetAction(ModificationAction.NoChange);
			}
			if (endDocument.GetToolbarFolder().GetAction() == null)
			{
				endDocument.GetToolbarFolder().SetAction(ModificationAction.NoChange);
			}
			stack.Push(startDocument.GetToolbarFolder());
			stack2.Push(endDocument.GetToolbarFolder());
		}
		if (this.GetJob().GetActivity().Actions.MatchMenuFolders && startDocument.GetMenuFolder() != null && endDocument.GetMenuFolder() != null && FilterEvaluator.MatchesFilters(startDocument.GetMenuFolder(), startExpressions) && FilterEvaluator.MatchesFilters(endDocument.GetMenuFolder(), endExpressions))
		{
			if (startDocument.GetMenuFolder().GetAction() == null)
			{
				startDocument.GetMenuFolder().SetAction(ModificationAction.NoChange);
			}
			if (endDocument.GetMenuFolder().GetAction() == null)
			{
				endDocument.GetMenuFolder().SetAction(ModificationAction.NoChange);
			}
			stack.Push(startDocument.GetMenuFolder());
			stack2.Push(endDocument.GetMenuFolder());
		}
		if (this.GetJob().GetActivity().Actions.MatchOtherFolders && startDocument.GetOtherFolder() != null && endDocument.GetOtherFolder() != null && FilterEvaluator.MatchesFilters(startDocument.GetOtherFolder(), startExpressions) && FilterEvaluator.MatchesFilters(endDocument.GetOtherFolder(), endExpressions))
		{
			if (startDocument.GetOtherFolder().GetAction() == null)
			{
				startDocument.GetOtherFolder().SetAction(ModificationAction.NoChange);
			}
			if (endDocument.GetOtherFolder().GetAction() == null)
			{
				endDocument.GetOtherFolder().SetAction(ModificationAction.NoChange);
			}
			stack.Push(startDocument.GetOtherFolder());
			stack2.Push(endDocument.GetOtherFolder());
		}
		while (stack.Count > 0)
		{
			folder2 = stack.Pop();
			folder = stack2.Pop();
			folder3 = null;
			y = null;
			// When the end side is the end document's root and that document has an incoming
			// folder, items are compared against and added to the incoming folder instead.
			if (object.ReferenceEquals(folder, endDocument.GetRootFolder()) && endDocument.GetIncomingFolder() != null)
			{
				folder = endDocument.GetIncomingFolder();
			}
			int num;
			// Only subfolders with no action yet that pass the start filters are descended into.
			// MatchFolder may return null, and that null is pushed as the partner.
			for (num = 0; num < folder2.GetChildren().Count; num++)
			{
				folder3 = (folder2.GetChildren()[num] as Folder);
				y = null;
				if (folder3 != null)
				{
					Nullable<ModificationAction> nullable;
					nullable = folder3.GetAction();
					if (!nullable.HasValue && FilterEvaluator.MatchesFilters(folder3, startExpressions))
					{
						y = this.MatchFolder(folder2, folder3, startActions, folder, endExpressions, endActions);
						stack.Push(folder3);
						stack2.Push(y);
					}
				}
			}
			node = null;
			node2 = null;
			ModificationAction? modificationAction = null;
			ModificationAction? modificationAction2 = null;
			// The start folder's own bookmarks are skipped entirely when it is read-only.
			for (int i = 0; i < folder2.GetChildren().Count; i++)
			{
				node = (folder2.GetChildren()[i] as Bookmark);
				if (node != null)
				{
					Nullable<ModificationAction> nullable;
					nullable = node.GetAction();
					if (!nullable.HasValue && !folder2.IsReadOnly())
					{
						Nullable<ModificationAction> nullable2;
						modificationAction = (nullable2 = default(Nullable<ModificationAction>));
						modificationAction2 = nullable2;
						// The bookmark is marked before matching so it is not picked again as a
						// candidate. FindMatchingBookmark only accepts bookmarks with no action.
						node.SetAction(ModificationAction.NoChange);
						if (FilterEvaluator.MatchesFilters(node, startExpressions))
						{
							node2 = this.FindMatchingBookmark(node, folder, endExpressions);
							// In the backward pass the arguments are swapped, so DetermineActions
							// always gets the source document's item and ActionPartition as its
							// start side.
							if (forward)
							{
								this.DetermineActions(node, startActions, out modificationAction, node2, endActions, out modificationAction2);
							}
							else
							{
								this.DetermineActions(node2, endActions, out modificationAction2, node, startActions, out modificationAction);
							}
							// Both computed actions are applied right away. The children of both
							// folders may change while these loops are still iterating over them.
							this.ApplyActions(folder2, node, modificationAction, folder, node2, modificationAction2);
						}
					}
				}
			}
			node = null;
			node2 = null;
			modificationAction = null;
			modificationAction2 = null;
			// With no end partner there is nothing left to compare on the end side, so end-only
			// bookmarks are not looked at for this pair.
			if (folder != null)
			{
				// This loop handles end-side bookmarks that were not matched above, searching the
				// start folder for a partner. The results go through the same DetermineActions and
				// ApplyActions as before.
				for (int j = 0; j < folder.GetChildren().Count; j++)
				{
					node2 = (folder.GetChildren()[j] as Bookmark);
					if (node2 != null)
					{
						Nullable<ModificationAction> nullable;
						nullable = node2.GetAction();
						if (!nullable.HasValue && !folder.IsReadOnly())
						{
							Nullable<ModificationAction> nullable2;
							modificationAction = (nullable2 = default(Nullable<ModificationAction>));
							modificationAction2 = nullable2;
							node2.SetAction(ModificationAction.NoChange);
							if (FilterEvaluator.MatchesFilters(node2, endExpressions))
							{
								node = this.FindMatchingBookmark(node2, folder2, startExpressions);
								if (forward)
								{
									this.DetermineActions(node, startActions, out modificationAction, node2, endActions, out modificationAction2);
								}
								else
								{
									this.DetermineActions(node2, endActions, out modificationAction2, node, startActions, out modificationAction);
								}
								this.ApplyActions(folder2, node, modificationAction, folder, node2, modificationAction2);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Looks for the partner of startFolder under targetParentFolder and applies the folder-level
	/// actions. It first applies the start side's action to startFolder, then decides the end side.
	/// It returns the end folder the walk should descend into, or null if no end partner should be
	/// walked.
	/// </summary>
	private Folder MatchFolder(Folder matchingParentFolder, Folder startFolder, ActionPartition startActions, Folder targetParentFolder, System.Collections.Generic.List<Expression> targetExpressions, ActionPartition endActions)
	{
		Folder folder = this.FindMatchingFolder(matchingParentFolder, startFolder, targetParentFolder, targetExpressions);
		if (folder != null)
		{
			if (folder.GetAction() == null)
			{
				folder.SetAction(ModificationAction.NoChange);
			}
			// Delete only removes a folder the user has selected. An unselected folder is marked
			// NoChange, so it is kept and not processed again.
			if (startActions.FolderMatched == ModificationAction.Delete)
			{
				if (startFolder.IsSelected())
				{
					matchingParentFolder.RemoveChild(startFolder);
				}
				else
				{
					startFolder.SetAction(ModificationAction.NoChange);
				}
			}
			else if (startActions.FolderMatched == ModificationAction.Replace)
			{
				// Replace uses the same InsertChild call that ApplyActions uses, with the matched
				// target folder as the second argument.
				matchingParentFolder.InsertChild(startFolder, folder);
			}
			else if (startActions.FolderMatched == ModificationAction.Use)
			{
				startFolder.SetAction(ModificationAction.Use);
			}
			else if (startActions.FolderMatched == ModificationAction.NoChange)
			{
				startFolder.SetAction(ModificationAction.NoChange);
			}
			// From here on, each end-side action decides the returned partner. NoChange and Delete
			// return null, so the start folder's subtree is walked with no end partner and its
			// bookmarks are only compared against nothing.
			if (endActions.FolderMatched == ModificationAction.NoChange)
			{
				return null;
			}
			if (endActions.FolderMatched == ModificationAction.Use)
			{
				folder.SetAction(ModificationAction.Use);
				return folder;
			}
			if (endActions.FolderMatched == ModificationAction.Create)
			{
				// Create returns the node that FindChildNode on the target parent gives back for a
				// clone of the start folder, and the walk continues into it.
				return (Folder)targetParentFolder.FindChildNode(startFolder.Clone() as Folder);
			}
			if (endActions.FolderMatched == ModificationAction.Delete)
			{
				if (folder.IsSelected())
				{
					targetParentFolder.RemoveChild(folder);
				}
				else
				{
					folder.SetAction(ModificationAction.NoChange);
				}
				return null;
			}
			if (endActions.FolderMatched == ModificationAction.Replace)
			{
				// Replace walks into the folder InsertChild returns.
				return (Folder)targetParentFolder.InsertChild(folder, startFolder);
			}
		}
		else
		{
			// No partner was found: the start folder gets its FolderOnly action, and the end side
			// may create a copy according to FolderMissing.
			if (startActions.FolderOnly == ModificationAction.Delete)
			{
				if (startFolder.IsSelected())
				{
					matchingParentFolder.RemoveChild(startFolder);
				}
				else
				{
					startFolder.SetAction(ModificationAction.NoChange);
				}
			}
			else if (startActions.FolderOnly == ModificationAction.Use)
			{
				startFolder.SetAction(ModificationAction.Use);
			}
			else if (startActions.FolderOnly == ModificationAction.NoChange)
			{
				startFolder.SetAction(ModificationAction.NoChange);
			}
			if (endActions.FolderMissing == ModificationAction.NoChange)
			{
				return null;
			}
			if (endActions.FolderMissing == ModificationAction.Create)
			{
				return (Folder)targetParentFolder.FindChildNode(startFolder.Clone() as Folder);
			}
		}
		// Any FolderMatched or FolderMissing value not handled above gives no end partner.
		return null;
	}
	/// <summary>
	/// Chooses the action for each side of a pair, where either item (but not both) may be null. A
	/// missing item takes the Missing setting on its own side, and the present one takes the Only
	/// setting. Two folders take FolderMatched. Two bookmarks are compared by modification time. A
	/// setting value not listed in a branch leaves that side null, and ApplyActions treats null as
	/// NoChange.
	/// </summary>
	private void DetermineActions(IBookmarkItem startNode, ActionPartition startActions, out Nullable<ModificationAction> startAction, IBookmarkItem endNode, ActionPartition endActions, out Nullable<ModificationAction> endAction)
	{
		startAction = null;
		endAction = null;
		if (startNode == null && endNode == null)
		{
			throw new System.ArgumentNullException();
		}
		// Only the end item exists: the start side gets its Missing action and the end side gets
		// its Only action.
		if (startNode == null)
		{
			if (endNode is Bookmark)
			{
				if (startActions.BookmarkMissing == ModificationAction.NoChange)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
				}
				else if (startActions.BookmarkMissing == ModificationAction.Create)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Create);
				}
			}
			else if (endNode is Folder)
			{
				if (startActions.FolderMissing == ModificationAction.NoChange)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
				}
				else if (startActions.FolderMissing == ModificationAction.Create)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Create);
				}
			}
			if (endNode is Bookmark)
			{
				if (endActions.BookmarkOnly == ModificationAction.NoChange)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
					return;
				}
				if (endActions.BookmarkOnly == ModificationAction.Delete)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Delete);
					return;
				}
			}
			else if (endNode is Folder)
			{
				if (endActions.FolderOnly == ModificationAction.NoChange)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
					return;
				}
				if (endActions.FolderOnly == ModificationAction.Delete)
				{
					// As in MatchFolder, deleting a folder requires it to be selected; otherwise
					// it is left as NoChange.
					if (((Folder)endNode).IsSelected())
					{
						endAction = new Nullable<ModificationAction>(ModificationAction.Delete);
						return;
					}
					endAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
				}
			}
			return;
		}
		// Only the start item exists: this mirrors the branch above with the sides swapped.
		if (endNode == null)
		{
			if (startNode is Bookmark)
			{
				if (startActions.BookmarkOnly == ModificationAction.NoChange)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
				}
				else if (startActions.BookmarkOnly == ModificationAction.Delete)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Delete);
				}
			}
			else if (startNode is Folder)
			{
				if (startActions.FolderOnly == ModificationAction.NoChange)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
				}
				else if (startActions.FolderOnly == ModificationAction.Delete)
				{
					if (((Folder)startNode).IsSelected())
					{
						startAction = new Nullable<ModificationAction>(ModificationAction.Delete);
					}
					else
					{
						startAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
					}
				}
			}
			if (startNode is Bookmark)
			{
				if (endActions.BookmarkMissing == ModificationAction.NoChange)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
					return;
				}
				if (endActions.BookmarkMissing == ModificationAction.Create)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Create);
					return;
				}
			}
			else if (startNode is Bookmark)
			{
				if (endActions.FolderMissing == ModificationAction.NoChange)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
					return;
				}
				if (endActions.FolderMissing == ModificationAction.Create)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Create);
				}
			}
			return;
		}
		// If either item is a folder, both sides take FolderMatched. The casts assume both items
		// are folders in that case.
		if (startNode is Folder || endNode is Folder)
		{
			if (startActions.FolderMatched == ModificationAction.Delete)
			{
				// A Delete on an unselected folder becomes Use rather than NoChange here, unlike
				// the one-sided branches.
				if (((Folder)startNode).IsSelected())
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Delete);
				}
				else
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Use);
				}
			}
			else
			{
				startAction = new Nullable<ModificationAction>(startActions.FolderMatched);
			}
			if (endActions.FolderMatched == ModificationAction.Delete)
			{
				if (((Folder)endNode).IsSelected())
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Delete);
				}
				else
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Use);
				}
			}
			else
			{
				endAction = new Nullable<ModificationAction>(endActions.FolderMatched);
			}
			return;
		}
		// A missing modification time counts as older than any present one. If both times are
		// missing, the items count as the same age. For example, a start time with no end time
		// leads to BookmarkNewer on the start side and BookmarkOlder on the end side.
		System.DateTime? bookmarkModified = startNode.GetModified();
		if (!bookmarkModified.HasValue)
		{
			bookmarkModified = endNode.GetModified();
			if (!bookmarkModified.HasValue)
			{
				// Only NoChange, Delete, Replace and Create are carried over from each setting.
				// Any other value leaves that side null.
				if (startActions.BookmarkSame == ModificationAction.NoChange)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
				}
				else if (startActions.BookmarkSame == ModificationAction.Delete)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Delete);
				}
				else if (startActions.BookmarkSame == ModificationAction.Replace)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Replace);
				}
				else if (startActions.BookmarkSame == ModificationAction.Create)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Create);
				}
				if (endActions.BookmarkSame == ModificationAction.NoChange)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
					return;
				}
				if (endActions.BookmarkSame == ModificationAction.Delete)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Delete);
					return;
				}
				if (endActions.BookmarkSame == ModificationAction.Replace)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Replace);
					return;
				}
				if (endActions.BookmarkSame == ModificationAction.Create)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Create);
				}
				return;
			}
		}
		// Reaching this line means the start time exists, or the start time is missing while the
		// end time exists. The next check catches a start time with no end time.
		bookmarkModified = endNode.GetModified();
		if (!bookmarkModified.HasValue)
		{
			if (startActions.BookmarkNewer == ModificationAction.NoChange)
			{
				startAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
			}
			else if (startActions.BookmarkNewer == ModificationAction.Delete)
			{
				startAction = new Nullable<ModificationAction>(ModificationAction.Delete);
			}
			else if (startActions.BookmarkNewer == ModificationAction.Replace)
			{
				startAction = new Nullable<ModificationAction>(ModificationAction.Replace);
			}
			else if (startActions.BookmarkNewer == ModificationAction.Create)
			{
				startAction = new Nullable<ModificationAction>(ModificationAction.Create);
			}
			if (endActions.BookmarkOlder == ModificationAction.NoChange)
			{
				endAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
				return;
			}
			if (endActions.BookmarkOlder == ModificationAction.Delete)
			{
				endAction = new Nullable<ModificationAction>(ModificationAction.Delete);
				return;
			}
			if (endActions.BookmarkOlder == ModificationAction.Replace)
			{
				endAction = new Nullable<ModificationAction>(ModificationAction.Replace);
				return;
			}
			if (endActions.BookmarkOlder == ModificationAction.Create)
			{
				endAction = new Nullable<ModificationAction>(ModificationAction.Create);
			}
			return;
		}
		// Here the end time exists, so a missing start time makes the start side the older one.
		bookmarkModified = startNode.GetModified();
		if (!bookmarkModified.HasValue)
		{
			if (startActions.BookmarkOlder == ModificationAction.NoChange)
			{
				startAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
			}
			else if (startActions.BookmarkOlder == ModificationAction.Delete)
			{
				startAction = new Nullable<ModificationAction>(ModificationAction.Delete);
			}
			else if (startActions.BookmarkOlder == ModificationAction.Replace)
			{
				startAction = new Nullable<ModificationAction>(ModificationAction.Replace);
			}
			else if (startActions.BookmarkOlder == ModificationAction.Create)
			{
				startAction = new Nullable<ModificationAction>(ModificationAction.Create);
			}
			if (endActions.BookmarkNewer == ModificationAction.NoChange)
			{
				endAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
				return;
			}
			if (endActions.BookmarkNewer == ModificationAction.Delete)
			{
				endAction = new Nullable<ModificationAction>(ModificationAction.Delete);
				return;
			}
			if (endActions.BookmarkNewer == ModificationAction.Replace)
			{
				endAction = new Nullable<ModificationAction>(ModificationAction.Replace);
				return;
			}
			if (endActions.BookmarkNewer == ModificationAction.Create)
			{
				endAction = new Nullable<ModificationAction>(ModificationAction.Create);
			}
			return;
		}
		else
		{
			bookmarkModified = startNode.GetModified();
			System.DateTime value = bookmarkModified.Value;
			bookmarkModified = endNode.GetModified();
			// Both times exist. For example, a start time of 10:00 against an end time of 09:00
			// gives a positive result: the start side takes BookmarkNewer and the end side takes
			// BookmarkOlder.
			int num = System.DateTime.Compare(value, bookmarkModified.Value);
			if (num == 0)
			{
				if (startActions.BookmarkSame == ModificationAction.NoChange)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
				}
				else if (startActions.BookmarkSame == ModificationAction.Delete)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Delete);
				}
				else if (startActions.BookmarkSame == ModificationAction.Replace)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Replace);
				}
				else if (startActions.BookmarkSame == ModificationAction.Create)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Create);
				}
				if (endActions.BookmarkSame == ModificationAction.NoChange)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
					return;
				}
				if (endActions.BookmarkSame == ModificationAction.Delete)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Delete);
					return;
				}
				if (endActions.BookmarkSame == ModificationAction.Replace)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Replace);
					return;
				}
				if (endActions.BookmarkSame == ModificationAction.Create)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Create);
				}
				return;
			}
			else if (num > 0)
			{
				if (startActions.BookmarkNewer == ModificationAction.NoChange)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
				}
				else if (startActions.BookmarkNewer == ModificationAction.Delete)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Delete);
				}
				else if (startActions.BookmarkNewer == ModificationAction.Replace)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Replace);
				}
				else if (startActions.BookmarkNewer == ModificationAction.Create)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Create);
				}
				if (endActions.BookmarkOlder == ModificationAction.NoChange)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
					return;
				}
				if (endActions.BookmarkOlder == ModificationAction.Delete)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Delete);
					return;
				}
				if (endActions.BookmarkOlder == ModificationAction.Replace)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Replace);
					return;
				}
				if (endActions.BookmarkOlder == ModificationAction.Create)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Create);
					return;
				}
			}
			else if (num < 0)
			{
				if (startActions.BookmarkOlder == ModificationAction.NoChange)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
				}
				else if (startActions.BookmarkOlder == ModificationAction.Delete)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Delete);
				}
				else if (startActions.BookmarkOlder == ModificationAction.Replace)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Replace);
				}
				else if (startActions.BookmarkOlder == ModificationAction.Create)
				{
					startAction = new Nullable<ModificationAction>(ModificationAction.Create);
				}
				if (endActions.BookmarkNewer == ModificationAction.NoChange)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
					return;
				}
				if (endActions.BookmarkNewer == ModificationAction.Delete)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Delete);
					return;
				}
				if (endActions.BookmarkNewer == ModificationAction.Replace)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Replace);
					return;
				}
				if (endActions.BookmarkNewer == ModificationAction.Create)
				{
					endAction = new Nullable<ModificationAction>(ModificationAction.Create);
				}
			}
			return;
		}
	}
	/// <summary>
	/// Carries out one action per side, each applied in its own parent folder. Create and Replace
	/// clone the item from the other side, and Delete removes the item from its own parent. The
	/// start side is applied before the end side.
	/// </summary>
	private void ApplyActions(Folder startParentFolder, IBookmarkItem startNode, Nullable<ModificationAction> startAction, Folder endParentFolder, IBookmarkItem endNode, Nullable<ModificationAction> endAction)
	{
		// A null action from DetermineActions means do nothing, but any item present is still
		// marked.
		if (!startAction.HasValue)
		{
			startAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
		}
		if (!endAction.HasValue)
		{
			endAction = new Nullable<ModificationAction>(ModificationAction.NoChange);
		}
		Nullable<ModificationAction> nullable = startAction;
		ModificationAction value = ModificationAction.NoChange;
		if (nullable.GetValueOrDefault() == value && nullable.HasValue)
		{
			if (startNode != null)
			{
				startNode.SetAction(ModificationAction.NoChange);
			}
		}
		else
		{
			nullable = startAction;
			value = ModificationAction.Create;
			if (nullable.GetValueOrDefault() == value && nullable.HasValue)
			{
				// Create adds, through FindChildNode, a clone of the other side's item to the
				// start parent. The start item, if there is one, is then marked handled.
				startParentFolder.FindChildNode((IBookmarkItem)endNode.Clone());
				if (startNode != null)
				{
					startNode.SetAction(ModificationAction.NoChange);
				}
			}
			else
			{
				nullable = startAction;
				value = ModificationAction.Delete;
				if (nullable.GetValueOrDefault() == value && nullable.HasValue)
				{
					// Delete removes the start item without setting an action on it.
					startParentFolder.RemoveChild(startNode);
				}
				else
				{
					nullable = startAction;
					value = ModificationAction.Replace;
					if (nullable.GetValueOrDefault() == value && nullable.HasValue)
					{
						// Replace passes the existing start item and a clone of the end item to
						// InsertChild.
						startParentFolder.InsertChild(startNode, (IBookmarkItem)endNode.Clone());
					}
				}
			}
		}
		// The end side mirrors the start side, with parent and item taken from the end.
		nullable = endAction;
		value = ModificationAction.NoChange;
		if (nullable.GetValueOrDefault() == value && nullable.HasValue)
		{
			if (endNode != null)
			{
				endNode.SetAction(ModificationAction.NoChange);
				return;
			}
		}
		else
		{
			nullable = endAction;
			value = ModificationAction.Create;
			if (nullable.GetValueOrDefault() == value && nullable.HasValue)
			{
				endParentFolder.FindChildNode((IBookmarkItem)startNode.Clone());
				if (endNode != null)
				{
					endNode.SetAction(ModificationAction.NoChange);
					return;
				}
			}
			else
			{
				nullable = endAction;
				value = ModificationAction.Delete;
				if (nullable.GetValueOrDefault() == value && nullable.HasValue)
				{
					endParentFolder.RemoveChild(endNode);
					return;
				}
				nullable = endAction;
				value = ModificationAction.Replace;
				if (nullable.GetValueOrDefault() == value && nullable.HasValue)
				{
					endParentFolder.InsertChild(endNode, (IBookmarkItem)startNode.Clone());
				}
			}
		}
	}
	/// <summary>
	/// Returns the 1-based position of targetFolder among the folders in startFolder that share its
	/// GetUrl value, compared case-insensitively. It returns 0 if targetFolder is not counted.
	/// </summary>
	private int GetFolderOrdinal(Folder startFolder, Folder targetFolder)
	{
		int num = 0;
		Folder folder = null;
		foreach (Node node in startFolder.GetChildren())
		{
			folder = (node as Folder);
			if (folder != null)
			{
				// Folders whose action is set to something other than Replace, Use or Create, such
				// as NoChange or Delete, are left out of the count. Folders with no action are
				// counted.
				Nullable<ModificationAction> nullable = folder.GetAction();
				if (nullable.HasValue)
				{
					nullable = folder.GetAction();
					ModificationAction value = ModificationAction.Replace;
					if (!(nullable.GetValueOrDefault() == value && nullable.HasValue))
					{
						nullable = folder.GetAction();
						value = ModificationAction.Use;
						if (!(nullable.GetValueOrDefault() == value && nullable.HasValue))
						{
							nullable = folder.GetAction();
							value = ModificationAction.Create;
							if (!(nullable.GetValueOrDefault() == value && nullable.HasValue))
							{
								continue;
							}
						}
					}
				}
				// For example, children News, news, Work, News with the target being the last one
				// count News=1, news=2, News=3, so the result is 3.
				if (string.Equals(folder.GetUrl(), targetFolder.GetUrl(), StringComparison.InvariantCultureIgnoreCase))
				{
					num++;
					if (folder == targetFolder)
					{
						return num;
					}
				}
			}
		}
		return 0;
	}
	/// <summary>
	/// Pairs the n-th folder with a given GetUrl value on the start side with the n-th such folder
	/// on the target side. This keeps folders with the same name apart by their order. Only target
	/// folders that pass targetExpressions are counted.
	/// </summary>
	private Folder FindMatchingFolder(Folder matchingParentFolder, Folder startFolder, Folder targetParentFolder, System.Collections.Generic.List<Expression> targetExpressions)
	{
		if (targetParentFolder == null)
		{
			return null;
		}
		// An ordinal of 0 can never equal the counter, which is at least 1 when compared, so in
		// that case the result is null.
		int num = this.GetFolderOrdinal(matchingParentFolder, startFolder);
		int num2 = 0;
		Folder folder = null;
		foreach (Node node in targetParentFolder.GetChildren())
		{
			folder = (node as Folder);
			if (folder != null)
			{
				Nullable<ModificationAction> nullable = folder.GetAction();
				if (nullable.HasValue)
				{
					nullable = folder.GetAction();
					ModificationAction value = ModificationAction.Replace;
					if (!(nullable.GetValueOrDefault() == value && nullable.HasValue))
					{
						nullable = folder.GetAction();
						value = ModificationAction.Use;
						if (!(nullable.GetValueOrDefault() == value && nullable.HasValue))
						{
							nullable = folder.GetAction();
							value = ModificationAction.Create;
							if (!(nullable.GetValueOrDefault() == value && nullable.HasValue))
							{
								continue;
							}
						}
					}
				}
				// The start-side ordinal ignores filters, while the target count applies them. A
				// filtered-out target folder therefore shifts which folder is taken as the n-th.
				if (string.Equals(startFolder.GetUrl(), folder.GetUrl(), StringComparison.InvariantCultureIgnoreCase) && FilterEvaluator.MatchesFilters(folder, targetExpressions))
				{
					num2++;
					if (num == num2)
					{
						return folder;
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the first unhandled bookmark in matchingParentFolder that passes the filters and
	/// whose GetUrl value, compared case-insensitively, and address both equal those of
	/// targetBookmark. Bookmarks already marked in this walk are never returned.
	/// </summary>
	private Bookmark FindMatchingBookmark(Bookmark targetBookmark, Folder matchingParentFolder, System.Collections.Generic.List<Expression> targetExpressions)
	{
		if (matchingParentFolder == null || targetBookmark == null)
		{
			return null;
		}
		Bookmark bookmark = null;
		foreach (Node node in matchingParentFolder.GetChildren())
		{
			bookmark = (node as Bookmark);
			if (bookmark != null && !bookmark.GetAction().HasValue && FilterEvaluator.MatchesFilters(bookmark, targetExpressions) && string.Equals(targetBookmark.GetUrl(), bookmark.GetUrl(), StringComparison.InvariantCultureIgnoreCase) && UriAndStringComparer.AreUrisEqual(targetBookmark.GetAddress(), bookmark.GetAddress()))
			{
				return bookmark;
			}
		}
		return null;
	}
	/// <summary>
	/// Finds the folder where a document's synchronization starts. RootFolder returns the root.
	/// SpecifiedFolder looks for a folder path, optionally creating what is missing, or falls back
	/// to searching by name and then by GetUrl value. NewFolder calls FindFolder with a generated
	/// name. If nothing is found, it throws.
	/// </summary>
	private Folder ResolvePlacementFolder(Document rootNode, BookmarksPlace place)
	{
		if (place.PlacementKind == BookmarkPlacementKind.RootFolder)
		{
			return rootNode.GetRootFolder();
		}
		if (place.PlacementKind == BookmarkPlacementKind.SpecifiedFolder)
		{
			System.Collections.Generic.Stack<Folder> stack = new System.Collections.Generic.Stack<Folder>();
			// The placement is split into path components with a separator from StringLookup, and
			// empty components are dropped.
			string[] array = place.Placement.Split(new string[]
			{
				StringLookup.GetString(-1911978810)
			}, StringSplitOptions.RemoveEmptyEntries);
			System.Collections.Generic.Stack<Folder> stack2 = null;
			stack.Push(rootNode.GetRootFolder());
			// The stack holds the current path with the root at the bottom, so its depth picks the
			// component to compare. stack2 keeps the deepest path reached. Building a stack from a
			// stack reverses its order, so stack2 has the root on top.
			stack2 = new System.Collections.Generic.Stack<Folder>(stack);
			while (stack.Count > 0)
			{
				Folder folder = stack.Peek();
				Folder folder3 = null;
				foreach (IBookmarkItem child in folder.GetChildren())
				{
					Folder folder4 = child as Folder;
					// Components are compared case-sensitively with GetUrl values. Only the first
					// matching child is followed at each level.
					if (folder4 != null && folder4.GetUrl().Equals(array[stack.Count - 1]))
					{
						if (stack.Count == array.Length)
						{
							return folder4;
						}
						folder3 = folder4;
						break;
					}
				}
				if (folder3 != null)
				{
					stack.Push(folder3);
					// stack2 is replaced only when the path gets deeper, so it keeps the deepest
					// partial match.
					if (stack2 == null || stack.Count > stack2.Count)
					{
						stack2 = new System.Collections.Generic.Stack<Folder>(stack);
					}
				}
				else
				{
					// On a dead end, the top folder is replaced with its next sibling folder, or
					// the search climbs further. The loop ends when this clears the stack.
					this.AdvanceToNextSibling(stack);
				}
			}
			// Starting from the deepest matched folder, FindFolder is called for each component
			// not yet matched.
			if (place.CreateNamedFolder)
			{
				// Because stack2 is reversed, ToArray lists the root first and the deepest folder
				// last. For example, with components A, B, C, if root, A and B matched, Count is 3
				// and the loop calls FindFolder on B with C only.
				Folder[] array2 = stack2.ToArray();
				Folder folder5 = array2[array2.Length - 1];
				for (int i = stack2.Count - 1; i < array.Length; i++)
				{
					folder5 = folder5.FindFolder(array[i]);
				}
				return folder5;
			}
			// Without CreateNamedFolder, the whole tree is searched depth-first for a folder whose
			// name equals the full placement string.
			stack.Clear();
			stack.Push(rootNode.GetRootFolder());
			while (stack.Count > 0)
			{
				Folder folder = stack.Pop();
				foreach (IBookmarkItem child in folder.GetChildren())
				{
					Folder folder4 = child as Folder;
					if (folder4 != null)
					{
						if (!string.IsNullOrEmpty(folder4.GetName()) && folder4.GetName().Equals(place.Placement))
						{
							return folder4;
						}
						stack.Push(folder4);
					}
				}
			}
			// The second fallback compares the full placement string with each folder's GetUrl
			// value. If that also fails, control falls through to the exception below.
			stack.Clear();
			stack.Push(rootNode.GetRootFolder());
			while (stack.Count > 0)
			{
				Folder folder = stack.Pop();
				foreach (IBookmarkItem child in folder.GetChildren())
				{
					Folder folder4 = child as Folder;
					if (folder4 != null)
					{
						if (!string.IsNullOrEmpty(folder4.GetUrl()) && folder4.GetUrl().Equals(place.Placement))
						{
							return folder4;
						}
						stack.Push(folder4);
					}
				}
			}
		}
		else if (place.PlacementKind == BookmarkPlacementKind.NewFolder)
		{
			// As in SynchronizeFolders, the document's incoming folder, when present, is used
			// instead of the root.
			if (rootNode.GetIncomingFolder() != null)
			{
				return rootNode.GetIncomingFolder().FindFolder(this.BuildPlacementName(place, true));
			}
			return rootNode.GetRootFolder().FindFolder(this.BuildPlacementName(place, true));
		}
		// Reached for a placement kind not handled above, or when a specified folder is not found
		// and is not to be created.
		throw new System.Exception(Localizer.Translate(StringLookup.GetString(-1911969836)));
	}
	/// <summary>
	/// Moves the path in folders to the next folder in depth-first order. It pops the top, pushes
	/// the next sibling folder after it, and climbs upward when there is none. The root is never
	/// popped this way. When no sibling is left at any level, the stack is cleared and null is
	/// returned.
	/// </summary>
	private Folder AdvanceToNextSibling(System.Collections.Generic.Stack<Folder> folders)
	{
		while (folders.Count > 1)
		{
			Folder item = folders.Pop();
			Folder folder = folders.Peek();
			for (int i = folder.GetChildren().IndexOf(item) + 1; i < folder.GetChildren().Count; i++)
			{
				Folder folder2 = folder.GetChildren()[i] as Folder;
				if (folder2 != null)
				{
					folders.Push(folder2);
					return folder2;
				}
			}
		}
		// Clearing the stack is what ends the search loop in ResolvePlacementFolder, which ignores
		// the returned folder.
		folders.Clear();
		return null;
	}
	/// <summary>
	/// Builds a folder name from the placement text, optionally followed by the current local time
	/// formatted with TimestampFormat. If the result is empty and processVariables is true, a
	/// localized default name is used.
	/// </summary>
	protected string BuildPlacementName(BookmarksPlace place, bool processVariables)
	{
		System.DateTime now = System.DateTime.Now;
		string text = place.Placement;
		if (place.AppendTimestamp && !string.IsNullOrEmpty(place.TimestampFormat))
		{
			string text2 = null;
			// An invalid format string leaves text2 null, so the name is used without a timestamp
			// instead of the call failing.
			try
			{
				text2 = now.ToString(place.TimestampFormat);
			}
			catch (System.Exception)
			{
			}
			if (!string.IsNullOrEmpty(text2))
			{
				// The timestamp is joined to the name with a separator from StringLookup. If the
				// placement text is empty, the timestamp alone becomes the name.
				if (!string.IsNullOrEmpty(text))
				{
					text = text + StringLookup.GetString(-1911976499) + text2;
				}
				else
				{
					text = text2;
				}
			}
		}
		// The default name is used only when neither placement text nor a timestamp produced any
		// text.
		if (string.IsNullOrEmpty(text) & processVariables)
		{
			text = string.Format(Localizer.Translate(StringLookup.GetString(-1911969854)), StringLookup.GetString(-1911969848));
		}
		return text;
	}
}
