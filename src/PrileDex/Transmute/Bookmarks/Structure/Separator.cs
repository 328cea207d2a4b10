using System;

namespace PrileDex.Transmute.Bookmarks.Structure
{
	/// <summary>
	/// A divider line between items; it has only the Node data.
	/// </summary>
	[Serializable()]
	class Separator : Node
	{
		public Separator() : base() { }
		public Separator(Separator copy) : base(copy) { }

		public override object Clone()
		{
			return new Separator(this);
		}
	}
}
