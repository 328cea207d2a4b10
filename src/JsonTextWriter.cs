/*
 * Writes JSON tokens to a TextWriter while checking that they arrive in a legal order. Each write
 * first passes through AutoComplete, which looks up the next state in StateArray and writes any
 * needed comma, space or indent; the token text is written after that. Open objects and arrays are
 * tracked on a stack of container kinds. Closing one pops levels until a matching container is
 * reached, and closing the writer ends every level still open.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Writes JSON text to a TextWriter.
/// </summary>
internal sealed class JsonTextWriter : IDisposable {
	/// <summary>
	/// The number of open containers.
	/// </summary>
	private int top;

	/// <summary>
	/// The kinds of the open containers.
	/// </summary>
	private List<ContainerKind> stack;

	/// <summary>
	/// Objects waiting to be written.
	/// </summary>
	private List<object> pendingObjects;

	/// <summary>
	/// The underlying writer.
	/// </summary>
	private TextWriter writer;

	/// <summary>
	/// The output formatting.
	/// </summary>
	private Formatting formatting;

	/// <summary>
	/// The character used for indenting.
	/// </summary>
	private char indentChar;

	/// <summary>
	/// The number of indent characters per level.
	/// </summary>
	private int indentation;

	/// <summary>
	/// The character used to quote strings and names.
	/// </summary>
	private char quoteChar;

	/// <summary>
	/// Whether property names are quoted.
	/// </summary>
	private bool quoteName;

	/// <summary>
	/// The current writer state.
	/// </summary>
	private WriterState state;

	/// <summary>
	/// Initialize the JsonTextWriter.
	/// </summary>
	/// <param name="writer">The writer to write to.</param>
	public JsonTextWriter(TextWriter writer) {
		if (writer == null)
			throw new ArgumentNullException(StringLookup.GetString(-1911985627));
		this.writer = writer;
		quoteChar = '"';
		quoteName = true;
		indentChar = ' ';
		indentation = 2;
		formatting = Formatting.None;
		// The None entry at index 0 gives Peek a kind to return when top is 0, and it lets
		// AutoCompleteClose fall back to the Start state.
		stack = new List<ContainerKind>(1);
		stack.Add(ContainerKind.None);
		state = WriterState.Start;
	}

	/// <summary>
	/// State transitions, indexed by token group and current state.
	/// </summary>
	private static readonly WriterState[,] StateArray = new WriterState[,] {
		{ WriterState.Error, WriterState.Error, WriterState.Error, WriterState.Error, WriterState.Error, WriterState.Error, WriterState.Error, WriterState.Error },
		{ WriterState.ObjectStart, WriterState.ObjectStart, WriterState.Error, WriterState.Error, WriterState.ObjectStart, WriterState.ObjectStart, WriterState.Error, WriterState.Error },
		{ WriterState.ArrayStart, WriterState.ArrayStart, WriterState.Error, WriterState.Error, WriterState.ArrayStart, WriterState.ArrayStart, WriterState.Error, WriterState.Error },
		{ WriterState.Error, WriterState.Error, WriterState.Property, WriterState.Property, WriterState.Error, WriterState.Error, WriterState.Error, WriterState.Error },
		{ WriterState.Start, WriterState.Property, WriterState.ObjectStart, WriterState.Object, WriterState.ArrayStart, WriterState.Array, WriterState.Error, WriterState.Error },
		{ WriterState.Error, WriterState.Object, WriterState.Error, WriterState.Error, WriterState.Array, WriterState.Array, WriterState.Error, WriterState.Error }
	};

	/// <summary>
	/// Created on first use; later calls return the same list.
	/// </summary>
	internal List<object> GetPendingObjects() {
		if (pendingObjects == null)
			pendingObjects = new List<object>();
		return pendingObjects;
	}

	/// <summary>
	/// Collapses the internal states into the public set: ObjectStart and Object both report
	/// Object, and ArrayStart and Array both report Array.
	/// </summary>
	public WriteState GetWriteState() {
		switch (state) {
			case WriterState.Error:
				return WriteState.Error;
			case WriterState.Closed:
				return WriteState.Closed;
			case WriterState.ObjectStart:
			case WriterState.Object:
				return WriteState.Object;
			case WriterState.ArrayStart:
			case WriterState.Array:
				return WriteState.Array;
			case WriterState.Property:
				return WriteState.Property;
			case WriterState.Start:
				return WriteState.Start;
			default:
				throw new ProcessingException(StringLookup.GetString(-1911985648) + state);
		}
	}

	public Formatting GetFormatting() {
		return formatting;
	}

	public void SetFormatting(Formatting value) {
		formatting = value;
	}

	public int GetIndentation() {
		return indentation;
	}

	public void SetIndentation(int value) {
		if (value < 0)
			throw new ArgumentException(StringLookup.GetString(-1911985654));
		indentation = value;
	}

	public char GetQuoteChar() {
		return quoteChar;
	}

	/// <summary>
	/// Only a double or a single quote is accepted; any other character throws and keeps the
	/// current one.
	/// </summary>
	public void SetQuoteChar(char value) {
		switch (value) {
			case '"':
			case '\'':
				quoteChar = value;
				return;
		}
		throw new ArgumentException(StringLookup.GetString(-1911985190));
	}

	public char GetIndentChar() {
		return indentChar;
	}

	public void SetIndentChar(char value) {
		indentChar = value;
	}

	public bool GetQuoteName() {
		return quoteName;
	}

	public void SetQuoteName(bool value) {
		quoteName = value;
	}

	/// <summary>
	/// Slots above top are kept after Pop and overwritten by later pushes, so the list only grows
	/// to the deepest nesting seen.
	/// </summary>
	private void Push(ContainerKind kind) {
		top++;
		if (stack.Count <= top) {
			stack.Add(kind);
			return;
		}
		stack[top] = kind;
	}

	private ContainerKind Pop() {
		ContainerKind kind = Peek();
		top--;
		return kind;
	}

	private ContainerKind Peek() {
		return stack[top];
	}

	public void FlushWriter() {
		writer.Flush();
	}

	public void CloseWriter() {
		AutoCompleteAll();
		writer.Close();
	}

	public void WriteStartObject() {
		AutoComplete(JsonToken.StartObject);
		Push(ContainerKind.Object);
		writer.Write(StringLookup.GetString(-1911985265));
	}

	public void WriteEndObject() {
		AutoCompleteClose(JsonToken.EndObject);
	}

	public void WriteStartArray() {
		AutoComplete(JsonToken.StartArray);
		Push(ContainerKind.Array);
		writer.Write(StringLookup.GetString(-1911973938));
	}

	public void WriteEndArray() {
		AutoCompleteClose(JsonToken.EndArray);
	}

	/// <summary>
	/// When quoteName is set, the name is written as given between quote characters, followed by a
	/// colon; the next value gets its separator from AutoComplete in the Property state.
	/// </summary>
	public void WritePropertyName(string name) {
		AutoComplete(JsonToken.PropertyName);
		if (quoteName)
			writer.Write(quoteChar);
		writer.Write(name);
		if (quoteName)
			writer.Write(quoteChar);
		writer.Write(':');
	}

	/// <summary>
	/// Closes whichever container is innermost; it throws when none is open, because Peek then
	/// returns the None sentinel.
	/// </summary>
	public void WriteEnd() {
		WriteEnd(Peek());
	}

	private void WriteEnd(ContainerKind kind) {
		switch (kind) {
			case ContainerKind.Object:
				WriteEndObject();
				return;
			case ContainerKind.Array:
				WriteEndArray();
				return;
			default:
				throw new ProcessingException(StringLookup.GetString(-1911985289) + kind);
		}
	}

	/// <summary>
	/// Used on close: each pass ends the innermost container until only the sentinel level is left.
	/// </summary>
	private void AutoCompleteAll() {
		while (top > 0)
			WriteEnd();
	}

	private ContainerKind GetContainerKindForCloseToken(JsonToken token) {
		switch (token) {
			case JsonToken.EndObject:
				return ContainerKind.Object;
			case JsonToken.EndArray:
				return ContainerKind.Array;
			default:
				throw new ProcessingException(StringLookup.GetString(-1911985316) + token);
		}
	}

	private JsonToken GetCloseTokenForContainer(ContainerKind kind) {
		switch (kind) {
			case ContainerKind.Object:
				return JsonToken.EndObject;
			case ContainerKind.Array:
				return JsonToken.EndArray;
			default:
				throw new ProcessingException(StringLookup.GetString(-1911985350) + kind);
		}
	}

	/// <summary>
	/// Searches outward from the innermost level for the nearest container of the kind being
	/// closed, then closes every level up to and including it. For example, with an Object and then
	/// an Array open (top 2), WriteEndObject skips the Array at level 2 and finds the Object at
	/// level 1. It then writes the array's closing text followed by the object's. If nothing
	/// matches, including when nothing is open, it throws.
	/// </summary>
	private void AutoCompleteClose(JsonToken tokenBeingClosed) {
		int levelsToComplete = 0;
		for (int i = 0; i < top; i++) {
			int currentLevel = top - i;
			if (stack[currentLevel] == GetContainerKindForCloseToken(tokenBeingClosed)) {
				levelsToComplete = i + 1;
				break;
			}
		}
		if (levelsToComplete == 0)
			throw new ProcessingException(StringLookup.GetString(-1911985382));

		for (int i = 0; i < levelsToComplete; i++) {
			JsonToken token = GetCloseTokenForContainer(Pop());
			// If the state is still ObjectStart or ArrayStart, the closing text follows with no
			// line break before it.
			if (state != WriterState.ObjectStart && state != WriterState.ArrayStart)
				WriteIndent();
			switch (token) {
				case JsonToken.EndObject:
					writer.Write(StringLookup.GetString(-1911985933));
					break;
				case JsonToken.EndArray:
					writer.Write(StringLookup.GetString(-1911973962));
					break;
				default:
					throw new ProcessingException(StringLookup.GetString(-1911985925) + token);
			}
		}

		// The state now follows the container left open, so the next token is checked against that
		// container; reaching the sentinel returns the writer to Start.
		ContainerKind currentKind = Peek();
		switch (currentKind) {
			case ContainerKind.Object:
				state = WriterState.Object;
				return;
			case ContainerKind.Array:
				state = WriterState.Array;
				return;
			case ContainerKind.None:
				state = WriterState.Start;
				return;
			default:
				throw new ProcessingException(StringLookup.GetString(-1911985967) + currentKind);
		}
	}

	/// <summary>
	/// Acts only with indented formatting: it writes a line break, then the indent character
	/// repeated indentation times per open level, so 2 spaces with top 3 gives 6 spaces.
	/// </summary>
	private void WriteIndent() {
		if (formatting == Formatting.Indented) {
			writer.Write(Environment.NewLine);
			for (int level = 0; level < top; level++) {
				for (int i = 0; i < indentation; i++)
					writer.Write(indentChar);
			}
		}
	}

	/// <summary>
	/// All scalar tokens share row 5 of StateArray; any other token uses its enum value as the row,
	/// so the JsonToken order must match the table's rows. The column is the current state.
	/// </summary>
	private void AutoComplete(JsonToken tokenBeingWritten) {
		int tokenIndex;
		switch (tokenBeingWritten) {
			case JsonToken.Integer:
			case JsonToken.Float:
			case JsonToken.String:
			case JsonToken.Boolean:
			case JsonToken.Null:
			case JsonToken.Undefined:
			case JsonToken.Date:
				tokenIndex = 5;
				break;
			default:
				tokenIndex = (int)tokenBeingWritten;
				break;
		}

		// Row 5 rejects a value at Start, or directly inside an object with no property name
		// before it.
		WriterState newState = StateArray[tokenIndex, (int)state];
		if (newState == WriterState.Error)
			throw new ProcessingException(string.Format(StringLookup.GetString(-1911985970), tokenBeingWritten.ToString(), state.ToString()));

		// A comma is needed only after an earlier item in the same container, which the Object and
		// Array states mark; comments never get one.
		if ((state == WriterState.Object || state == WriterState.Array) && tokenBeingWritten != JsonToken.Comment)
			writer.Write(',');
		else if (state == WriterState.Property && formatting == Formatting.Indented)
			writer.Write(' ');

		// The indent check uses the state before it changes. For [1,2] indented: 1 sees ArrayStart
		// and gets a break plus 2 spaces. 2 sees Array and gets a comma, a break and 2 spaces. The
		// close then adds a break at depth 0.
		if (tokenBeingWritten == JsonToken.PropertyName || GetWriteState() == WriteState.Array)
			WriteIndent();

		state = newState;
	}

	private void WriteValueInternal(string value, JsonToken token) {
		AutoComplete(token);
		writer.Write(value);
	}

	public void WriteNull() {
		WriteValueInternal(TicksConverter.Null, JsonToken.Null);
	}

	public void WriteUndefined() {
		WriteValueInternal(TicksConverter.Undefined, JsonToken.Undefined);
	}

	public void WriteRawValue(string json) {
		WriteValueInternal(json, JsonToken.Undefined);
	}

	public void WriteValue(string value) {
		WriteValueInternal(TicksConverter.ToString(value, quoteChar), JsonToken.String);
	}

	public void WriteValue(int value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Integer);
	}

	public void WriteValue(uint value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Integer);
	}

	public void WriteValue(long value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Integer);
	}

	public void WriteValue(ulong value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Integer);
	}

	public void WriteValue(float value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Float);
	}

	public void WriteValue(double value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Float);
	}

	public void WriteValue(bool value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Boolean);
	}

	public void WriteValue(short value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Integer);
	}

	public void WriteValue(ushort value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Integer);
	}

	/// <summary>
	/// A char counts as an integer token for state checks; its text comes from TicksConverter.
	/// </summary>
	public void WriteValue(char value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Integer);
	}

	public void WriteValue(byte value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Integer);
	}

	public void WriteValue(sbyte value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Integer);
	}

	public void WriteValue(decimal value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Float);
	}

	public void WriteValue(DateTime value) {
		WriteValueInternal(TicksConverter.ToString(value), JsonToken.Date);
	}

	/// <summary>
	/// Comment tokens skip the comma in AutoComplete, so a comment between items adds no separator.
	/// </summary>
	public void WriteComment(string text) {
		AutoComplete(JsonToken.Comment);
		writer.Write(StringLookup.GetString(-1911986059));
		writer.Write(text);
		writer.Write(StringLookup.GetString(-1911986078));
	}

	/// <summary>
	/// Only blank text is accepted and null is ignored; the call bypasses AutoComplete, so the
	/// writer's state does not change.
	/// </summary>
	public void WriteRaw(string whitespace) {
		if (whitespace != null) {
			if (!TextHelpers.IsBlank(whitespace))
				throw new ProcessingException(StringLookup.GetString(-1911986069));
			writer.Write(whitespace);
		}
	}

	void IDisposable.Dispose() {
		Dispose(true);
	}

	/// <summary>
	/// Unless the state already reports Closed, disposing goes through CloseWriter, which ends open
	/// containers and closes the underlying writer.
	/// </summary>
	private void Dispose(bool disposing) {
		if (GetWriteState() != WriteState.Closed)
			CloseWriter();
	}

	/// <summary>
	/// The internal states of the writer.
	/// </summary>
	private enum WriterState {
		Start = 0,
		Property = 1,
		ObjectStart = 2,
		Object = 3,
		ArrayStart = 4,
		Array = 5,
		Closed = 6,
		Error = 7
	}
}
