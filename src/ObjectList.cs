using System.Collections.Generic;

/// <summary>
/// Represents a list of arbitrary objects.
/// </summary>
sealed class ObjectList : List<object> {
	public ObjectList() {
	}

	/// <summary>
	/// Copies the given elements; a null collection throws ArgumentNullException.
	/// </summary>
	public ObjectList(IEnumerable<object> collection)
		: base(collection) {
	}

	public ObjectList(int capacity)
		: base(capacity) {
	}
}
