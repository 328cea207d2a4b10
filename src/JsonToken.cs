/// <summary>
/// The kinds of JSON token. JsonTextWriter indexes its state table by the first five values.
/// </summary>
internal enum JsonToken {
	None = 0,
	StartObject = 1,
	StartArray = 2,
	PropertyName = 3,
	Comment = 4,
	Integer,
	Float,
	String,
	Boolean,
	Null,
	Undefined,
	EndObject,
	EndArray,
	Date
}

/// <summary>
/// The state of a JsonTextWriter as seen from outside.
/// </summary>
internal enum WriteState {
	Start,
	Property,
	Object,
	Array,
	Closed,
	Error
}

/// <summary>
/// Whether JsonTextWriter breaks lines and indents.
/// </summary>
internal enum Formatting {
	None,
	Indented
}

/// <summary>
/// The kind of an open JSON container.
/// </summary>
internal enum ContainerKind {
	None,
	Object,
	Array
}
