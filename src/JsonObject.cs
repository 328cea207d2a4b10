using System.Collections.Generic;

/// <summary>
/// A JSON object: property names mapped to values.
/// </summary>
sealed class JsonObject : Dictionary<string, object> {
}
