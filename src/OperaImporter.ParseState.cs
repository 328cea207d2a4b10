internal sealed partial class OperaImporter {

	/// <summary>
	/// Where the line reader is: before the first line, between blocks, or inside a folder or
	/// bookmark block.
	/// </summary>
	protected enum ParseState {
		None,
		Scanning,
		Folder,
		Bookmark,
	}

}
