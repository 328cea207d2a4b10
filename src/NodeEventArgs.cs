using System;
using PrileDex.Transmute.Bookmarks.Structure;

/// <summary>
/// Names the node an event is about.
/// </summary>
internal sealed class NodeEventArgs : EventArgs {
    private Node node;

    public NodeEventArgs(Node node) {
        this.node = node;
    }

    public Node GetNode() {
        return node;
    }
}
