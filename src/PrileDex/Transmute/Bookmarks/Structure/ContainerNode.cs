/*
 * A tree node with an ordered child collection whose constructors register this node as the owner
 * of its child list. The copy constructor deep-clones the children unless cloning is suppressed on
 * the node being copied. ApplyModificationActions walks the tree twice without recursion. The
 * first pass removes nodes marked Delete or Detach and overwrites unmodified actions; the second
 * sets each surviving node's pinned flag from its remaining action. Child add, insert, remove and
 * find calls are delegated to NodeTree with this node as the parent.
 */
using System;
using System.Collections.Generic;
using PrileDex.Transmute.Bookmarks.Porting;

namespace PrileDex.Transmute.Bookmarks.Structure
{
	[Serializable()]
	class ContainerNode : Node, ICloneable, ParentNode, IBookmarkItem
	{
		/// <summary>
		/// Normally, when a container node is cloned its children are cloned too.
		/// When this value is true no children are copied in ContainerNode.
		/// </summary>
		public bool _suppressChildCloning = true;

		#region Constructors
		public ContainerNode():base()
		{
			// Instance field initializers cannot refer to this, so each constructor has to tie the
			// child list to this node itself.
			_children.SetContainingNodeForChildList(this);
		}

		public ContainerNode(Node copy):base(copy)
		{
			_children.SetContainingNodeForChildList(this);
		}

		public ContainerNode(ContainerNode copy) : base(copy)
		{
			// The flag read here belongs to the node being copied, and it defaults to true. A
			// plain Clone therefore copies no children unless SetChildCloningSuppressed(false) was
			// called on the source first.
			if(!copy.IsChildCloningSuppressed())
				foreach (Node node in copy.GetChildren())
					GetChildren().Add((IBookmarkItem)node.Clone());
	
			_children.SetContainingNodeForChildList(this);
		}
		#endregion

		public bool IsChildCloningSuppressed()
		{
			return _suppressChildCloning;
		}

		public void SetChildCloningSuppressed(bool value)
		{
			_suppressChildCloning = value;
		}

		#region Children
		NodeCollection _children = new NodeCollection();

		public NodeCollection GetChildren() {
			return _children;
		}

		public void SetChildren(NodeCollection value) {
			_children = value;
		}
		#endregion

		#region ICloneable
		public override object Clone() 
		{
			return new ContainerNode(this);
		}
		#endregion

		#region Iteration Methods
		/// <summary>
		/// When isConclusive is true, overwritten nodes get a null action; otherwise they get
		/// NoChange. A node is overwritten only when its action is null or NoChange, unless
		/// doApplyAll overwrites every surviving node. For example, a non-conclusive call leaves a
		/// Create node as Create but turns a null node into NoChange.
		/// </summary>
		public void ApplyModificationActions(bool isConclusive, bool doApplyAll) {
			//Create and pre-generate stack for non-recursion.
			Stack<ParentNode> iterationNodes = new Stack<ParentNode>();
			ModificationAction? modificationAction = null;
			
			//If the iteration isn't conclusive, then a new modified flag
			//needs to be generated to avoid messing up any actual modifications
			//leftover in the tree.
			if(!isConclusive)
				modificationAction = ModificationAction.NoChange;

			//DELETE : remove nodes marked for deletion or detachment.
			//APPLY : push using pre-order loop
			iterationNodes.Push(this);
			// Pre-order walk using an explicit stack. Children are pushed in index order, so they
			// are popped last-first.
			while (iterationNodes.Count > 0) {
				ParentNode iterationNode = iterationNodes.Pop();

				if(iterationNode != null) {
					//Remove iteration nodes that shouldn't be included.
					if(iterationNode.GetAction() == ModificationAction.Delete || iterationNode.GetAction() == ModificationAction.Detach)
					{
						// A container marked Delete or Detach is removed only when it is popped,
						// and its whole subtree goes with it unvisited. Leaf children are removed
						// in the loop below instead.
						iterationNode.GetParent().GetChildren().Remove((IBookmarkItem)iterationNode);
						continue;
					}

					//Apply current values to node
                    if((iterationNode.GetAction() ?? ModificationAction.NoChange) == ModificationAction.NoChange || doApplyAll)
						iterationNode.SetAction(modificationAction);

                        //Push all child iteration nodes.
                        for (int child = 0; child < iterationNode.GetChildren().Count; child++ )
                        {
                            IBookmarkItem childNode = iterationNode.GetChildren()[child];
                            ParentNode iterationChild = childNode as ParentNode;

                            if (iterationChild != null)
                            {
                                iterationNodes.Push(iterationChild);
                            }
                            else
                            {
                                //Remove nodes that must be removed.
                                if(childNode.GetAction() == ModificationAction.Delete || childNode.GetAction() == ModificationAction.Detach)
                                {
                                    iterationNode.GetChildren().Remove(childNode);
                                    // Steps the index back after Remove so the next child, which
                                    // has shifted into this slot, is not skipped. For example,
                                    // with children [a, b] and a deleted, the index goes to -1 and
                                    // then back to 0 for b.
                                    child--;
                                    continue;
                                }
    
                                //Apply changes like normally
                                if((childNode.GetAction() ?? ModificationAction.NoChange) == ModificationAction.NoChange || doApplyAll)
                                    childNode.SetAction(modificationAction);
                            }
                        }
                }
            }

            //Re-enter stack.
            iterationNodes = new Stack<ParentNode>();
            
            //APPLY : push using pre-order loop
            iterationNodes.Push(this);
            // Runs after all deletions, so only surviving nodes are touched. A node is pinned when
            // it still holds an action other than null or NoChange; with doApplyAll every node is
            // unpinned.
            while (iterationNodes.Count > 0) {
                ParentNode iterationNode = iterationNodes.Pop();

                if(iterationNode != null) {
                    //Apply current values to node
					if((iterationNode.GetAction() ?? ModificationAction.NoChange) == ModificationAction.NoChange || doApplyAll)
                        iterationNode.SetIsPinned(false);
					else
						iterationNode.SetIsPinned(true);

					foreach (IBookmarkItem node in iterationNode.GetChildren()) {
						ParentNode iterationChild = node as ParentNode;

                        if (iterationChild != null)
						{
							iterationNodes.Push(iterationChild);
						}
						else
						{
							if((node.GetAction() ?? ModificationAction.NoChange) == ModificationAction.NoChange || doApplyAll)
								node.SetIsPinned(false);
							else
								node.SetIsPinned(true);
						}
						
					}
                }
			}
		}

		/// <summary>
		/// Recurses only into ContainerNode children. Other items have their own flag cleared, but
		/// nothing below them is visited.
		/// </summary>
		internal void ClearFlagsRecursive() {
			SetIsPinned(false);
			foreach (IBookmarkItem node in this.GetChildren())
			{
				ContainerNode containerNode = node as ContainerNode;
				if(containerNode != null)
					containerNode.ClearFlagsRecursive();
				else
					node.SetIsPinned(false);
			}
		}

		/// <summary>
		/// Gives the action to this node and to every nested ContainerNode, while each
		/// non-container child gets null. For example, Delete on a folder holding a bookmark and a
		/// subfolder leaves the bookmark null and the subfolder Delete.
		/// </summary>
		internal void SetActionRecursive(ModificationAction? action, bool doIterateChildren) {
			SetAction(action);

			if(doIterateChildren)
                foreach (IBookmarkItem node in this.GetChildren())
				{
					node.SetAction(null);
					ContainerNode containerNode = node as ContainerNode;
					
					if (containerNode != null)
                        containerNode.SetActionRecursive(action, true);
				}
		}
		#endregion
		#region Container Members

		/// <summary>
		/// Each child operation here delegates to NodeTree, passing this node as the parent.
		/// </summary>
		public IBookmarkItem AddChild(IBookmarkItem child) {
			return NodeTree.AddChild(this, child);
		}

		public IBookmarkItem InsertChild(IBookmarkItem child, IBookmarkItem sibling) {
			return NodeTree.InsertChild(this, child, sibling);
		}

		public void RemoveChild(IBookmarkItem child) {
			NodeTree.RemoveChild(this, child);
		}

		public void DetachChild(IBookmarkItem child) {
			NodeTree.DetachChild(this, child);
		}

		public IBookmarkItem FindChildNode(IBookmarkItem child) {
			return NodeTree.FindChildNode(this, child);
		}

		public Folder FindFolder(string folderName) {
			return NodeTree.FindFolder(this, folderName);
		}
		#endregion
	}
}
