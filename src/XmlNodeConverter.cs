/*
 * Turns an XML node tree into a JSON object and turns such JSON back into an XmlDocument, with the
 * keys from GetJsonPropertyName linking both directions: elements keep their names, attributes get
 * an @ prefix, processing instructions a ?, and text-like nodes reserved # names. Serialize opens
 * the outer object and WriteNode recurses, with WriteNodeRange folding same-named siblings into
 * one array. Deserialize starts ReadNode, which walks property names and hands each value to
 * DeserializeNode; that builds the node and calls back into ReadNode for nested objects. An
 * XmlNamespaceManager is shared across the read so that prefixes resolve to the namespaces their
 * xmlns attributes declare.
 */
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Converts XML nodes to and from JSON.
/// </summary>
internal sealed class XmlNodeConverter : ObjectSerializer
{
    #region Write

    /// <summary>
    /// Serializes XML nodes to JSON.
    /// </summary>
    /// <param name="writer">The configured writer.</param>
    /// <param name="value">The value to write.</param>
    public override void Serialize(JsonTextWriter writer, object value)
    {
        // A value that is not an XmlNode is rejected; the node is then written inside one outer
        // JSON object, so a document's children become that object's properties.
        if (!(value is XmlNode node))
        {
            throw new ArgumentException(ExceptionResources.WriteXmlIncompatible, nameof(value));
        }

        writer.WriteStartObject();

        WriteNode(writer, node, true);

        writer.WriteEndObject();
    }

    /// <summary>
    /// Gives the JSON key used on both write and read; the # and ? strings here are the same ones
    /// DeserializeNode matches. Node types not listed, such as a document type or an entity
    /// reference, throw.
    /// </summary>
    private string GetJsonPropertyName(XmlNode node)
    {
        switch (node.NodeType)
        {
            case XmlNodeType.Attribute:
                return "@" + node.Name;
            case XmlNodeType.CDATA:
                return $"#cdata-section";
            case XmlNodeType.Comment:
                return $"comment";
            case XmlNodeType.Element:
                return node.Name;
            case XmlNodeType.ProcessingInstruction:
                return "?" + node.Name;
            case XmlNodeType.XmlDeclaration:
                return $"?xml";
            case XmlNodeType.SignificantWhitespace:
                return $"#significant-whitespace";
            case XmlNodeType.Text:
                return $"#text";
            case XmlNodeType.Whitespace:
                return $"#whitespace";
            default:
                throw new AppException($"{ExceptionResources.XmlJsonUnexpectedNodeType}{node.NodeType}");
        }
    }

    /// <summary>
    /// Writes a node's children as properties of the object already open on the writer. Children
    /// are first grouped by key, so
    /// &lt;a&gt;&lt;b&gt;1&lt;/b&gt;&lt;b&gt;2&lt;/b&gt;&lt;c/&gt;&lt;/a&gt; yields groups b (two
    /// nodes) and c (one), written as "b": ["1", "2"] and "c": null. A single node is written with
    /// its own key, array members without one.
    /// </summary>
    private void WriteNodeRange(JsonTextWriter writer, XmlNode node)
    {
        Dictionary<string, List<XmlNode>> handledNodes = new Dictionary<string, List<XmlNode>>();

        for (int i = 0; i < node.ChildNodes.Count; i++)
        {
            var current = node.ChildNodes[i];

            string propertyName = GetJsonPropertyName(current);

            if (!handledNodes.TryGetValue(propertyName, out var currentNodes))
            {
                currentNodes = new List<XmlNode>();
                handledNodes.Add(propertyName, currentNodes);
            }

            currentNodes.Add(current);
        }

        foreach (KeyValuePair<string, List<XmlNode>> keyValuePair in handledNodes)
        {
            List<XmlNode> nodes = keyValuePair.Value;

            if (nodes.Count == 1)
            {
                WriteNode(writer, nodes[0], true);
                continue;
            }

            writer.WritePropertyName(keyValuePair.Key);
            writer.WriteStartArray();

            for (int i = 0; i < nodes.Count; i++)
            {
                WriteNode(writer, nodes[i], false);
            }

            writer.WriteEndArray();
        }
    }

    /// <summary>
    /// writePropertyName is false when the node is an array member whose key WriteNodeRange has
    /// already written.
    /// </summary>
    private void WriteNode(JsonTextWriter writer, XmlNode node, bool writePropertyName)
    {
        XmlNodeType nodeType = node.NodeType;

        switch (nodeType)
        {
            // A document or fragment has no key of its own, so its children go straight into the
            // enclosing object.
            case XmlNodeType.Document:
            case XmlNodeType.DocumentFragment:
                WriteNodeRange(writer, node);
                return;

            case XmlNodeType.Element:
                if (writePropertyName)
                {
                    writer.WritePropertyName(node.Name);
                }

                // When CollectionHelpers.IsNullOrEmpty reports no attributes and the only child is
                // text, the element collapses to a plain value, e.g. <b>1</b> to "b": "1"; with no
                // attributes and no children it becomes null; otherwise it becomes an object
                // holding its @ attributes followed by its grouped children.
                if (CollectionHelpers.IsNullOrEmpty(node.Attributes)
                    && node.ChildNodes.Count == 1
                    && node.ChildNodes[0].NodeType == XmlNodeType.Text)
                {
                    writer.WriteValue(node.ChildNodes[0].Value);
                }
                else if (node.ChildNodes.Count == 0
                         && CollectionHelpers.IsNullOrEmpty(node.Attributes))
                {
                    writer.WriteNull();
                }
                else
                {
                    writer.WriteStartObject();

                    for (int i = 0; i < node.Attributes.Count; i++)
                    {
                        WriteNode(writer, node.Attributes[i], true);
                    }

                    WriteNodeRange(writer, node);

                    writer.WriteEndObject();
                }
                break;

            case XmlNodeType.Comment:
                // A comment is written through WriteComment only when it carries its own key; as
                // an array member it writes nothing.
                if (writePropertyName)
                {
                    writer.WriteComment(node.Value);
                }
                break;

            case XmlNodeType.Attribute:
            case XmlNodeType.Text:
            case XmlNodeType.CDATA:
            case XmlNodeType.ProcessingInstruction:
            case XmlNodeType.Whitespace:
            case XmlNodeType.SignificantWhitespace:
                if (writePropertyName)
                {
                    writer.WritePropertyName(GetJsonPropertyName(node));
                }

                writer.WriteValue(node.Value);
                break;

            case XmlNodeType.XmlDeclaration:
            {
                // The ?xml key is written whatever writePropertyName says, and only non-empty
                // version, encoding and standalone values become properties.
                XmlDeclaration declaration = (XmlDeclaration)node;

                writer.WritePropertyName(GetJsonPropertyName(node));
                writer.WriteStartObject();

                if (!string.IsNullOrEmpty(declaration.Version))
                {
                    writer.WritePropertyName("version");
                    writer.WriteValue(declaration.Version);
                }
                if (!string.IsNullOrEmpty(declaration.Encoding))
                {
                    writer.WritePropertyName("encoding");
                    writer.WriteValue(declaration.Encoding);
                }
                if (!string.IsNullOrEmpty(declaration.Standalone))
                {
                    writer.WritePropertyName("standalone");
                    writer.WriteValue(declaration.Standalone);
                }

                writer.WriteEndObject();
                break;
            }

            default:
                throw new AppException($"{ExceptionResources.XmlJsonUnexpectedNodeType}{node.NodeType}");
        }
    }

    #endregion

    #region Read

    /// <summary>
    /// Deserializes JSON into XML nodes.
    /// </summary>
    /// <param name="reader">The configured reader.</param>
    /// <param name="documentType">The type of XML node. Only <see cref="XmlDocument"/> is supported.</param>
    /// <returns>The deserialized value.</returns>
    public override object Deserialize(JsonReader reader, Type documentType)
    {
        // Only the exact XmlDocument type is accepted; any other type throws.
        if (documentType != typeof(XmlDocument))
        {
            throw new AppException(ExceptionResources.XmlDecodingTreeError);
        }

        XmlDocument document = new XmlDocument();
        // The manager uses the document's name table and is passed through the whole read, so
        // prefixes declared by xmlns attributes can be looked up when later elements and
        // attributes are created.
        XmlNamespaceManager manager = new XmlNamespaceManager(document.NameTable);

        // Advances the reader once before ReadNode takes over at the current token.
        reader.MoveNext();

        ReadNode(reader, document, manager, document);

        return document;
    }

    /// <summary>
    /// Builds one node named propertyName from the reader's current token and appends it to
    /// currentNode. Reserved # names become text, CDATA or whitespace nodes, ? names become the
    /// declaration or a processing instruction, and every other name becomes an element.
    /// </summary>
    private void DeserializeNode(JsonReader reader, XmlDocument document, XmlNamespaceManager manager, string propertyName, XmlNode currentNode)
    {
        if (propertyName == "#text")
        {
            currentNode.AppendChild(document.CreateTextNode(reader.GetValue().ToString()));
            return;
        }

        if (propertyName == "#cdata-section")
        {
            currentNode.AppendChild(document.CreateCDataSection(reader.GetValue().ToString()));
            return;
        }

        if (propertyName == "#whitespace")
        {
            currentNode.AppendChild(document.CreateWhitespace(reader.GetValue().ToString()));
            return;
        }

        if (propertyName == "#significant-whitespace")
        {
            currentNode.AppendChild(document.CreateSignificantWhitespace(reader.GetValue().ToString()));
            return;
        }

        if (propertyName[0] == '?')
        {
            if (propertyName == "?xml")
            {
                string version = null;
                string encoding = null;
                string standalone = null;

                // Reads the pairs of the ?xml object until its EndObject; each recognised name is
                // followed by a MoveNext onto its value, and any other name throws.
                while (reader.MoveNext() && reader.GetTokenType() != JsonToken.EndObject)
                {
                    string jsonProperty = reader.GetValue().ToString();

                    switch (jsonProperty)
                    {
                        case "version":
                            reader.MoveNext();
                            version = reader.GetValue().ToString();
                            break;

                        case "encoding":
                            reader.MoveNext();
                            encoding = reader.GetValue().ToString();
                            break;

                        case "standalone":
                            reader.MoveNext();
                            standalone = reader.GetValue().ToString();
                            break;

                        default:
                            throw new AppException($"{ExceptionResources.XmlDecodingUnexpectedDeclaration}{reader.GetValue()}");
                    }
                }

                XmlDeclaration declaration = document.CreateXmlDeclaration(version, encoding, standalone);

                currentNode.AppendChild(declaration);
            }
            else
            {
                // The target is the key without its leading ?, and the data is the current value
                // as a string, so "?pi": "x" gives <?pi x?>.
                XmlProcessingInstruction instruction = document.CreateProcessingInstruction(propertyName.Substring(1), reader.GetValue().ToString());

                currentNode.AppendChild(instruction);
            }

            return;
        }

        bool finished = false;
        bool hasProperties = false;

        string name = GetPropertyName(propertyName);

        Dictionary<string, string> attributeNames = new Dictionary<string, string>();

        // Scalar values carry no attributes, so the attribute scan runs only for other tokens,
        // such as the start of an object.
        if (reader.GetTokenType() != JsonToken.String
            && reader.GetTokenType() != JsonToken.Null
            && reader.GetTokenType() != JsonToken.Boolean
            && reader.GetTokenType() != JsonToken.Integer
            && reader.GetTokenType() != JsonToken.Float
            && reader.GetTokenType() != JsonToken.Date)
        {
            // The scan stops at the object's end (finished) or at the first key without @
            // (hasProperties), leaving the reader on that key so it can be read as the first
            // child.
            while (!finished
                   && !hasProperties
                   && reader.MoveNext())
            {
                switch (reader.GetTokenType())
                {
                    case JsonToken.PropertyName:
                        string attributePropertyName = reader.GetValue().ToString();

                        if (attributePropertyName[0] == '@')
                        {
                            attributePropertyName = attributePropertyName.Substring(1);

                            reader.MoveNext();

                            string attributeValue = reader.GetValue().ToString();

                            // A repeated attribute name makes Dictionary.Add throw
                            // ArgumentException.
                            attributeNames.Add(attributePropertyName, attributeValue);

                            // Declarations are registered before the element is created, so an
                            // element can use a prefix it declares itself, e.g. {"p:a":
                            // {"@xmlns:p": "u"}}.
                            if (IsNamespaceAttribute(attributePropertyName, out string prefix))
                            {
                                manager.AddNamespace(prefix, attributeValue);
                            }
                        }
                        else
                        {
                            hasProperties = true;
                        }
                        break;

                    case JsonToken.EndObject:
                        finished = true;
                        break;

                    default:
                        throw new AppException($"{ExceptionResources.XmlJsonUnexpectedNodeType}{reader.GetTokenType()}");
                }
            }
        }

        // A prefixed name is created in the namespace the manager resolves for its prefix; an
        // unprefixed name uses the overload without a namespace argument.
        XmlElement element = !string.IsNullOrEmpty(name) ? document.CreateElement(propertyName, manager.LookupNamespace(name)) : document.CreateElement(propertyName);

        currentNode.AppendChild(element);

        foreach (KeyValuePair<string, string> namePair in attributeNames)
        {
            string attributeName = GetPropertyName(namePair.Key);

            // Attributes follow the same rule; for an xmlns:p key the prefix is xmlns, which
            // XmlNamespaceManager predefines, so the declaration is placed in the reserved xmlns
            // namespace.
            XmlAttribute attribute = !string.IsNullOrEmpty(attributeName) ? document.CreateAttribute(namePair.Key, manager.LookupNamespace(attributeName)) : document.CreateAttribute(namePair.Key);

            attribute.Value = namePair.Value;

            element.SetAttributeNode(attribute);
        }

        // Scalar values become a single text child, with numbers, booleans and dates formatted by
        // XmlConvert, e.g. 5 gives "5" and true gives "true". The casts below unbox, so integers
        // must be boxed as long and floats as double or they throw InvalidCastException.
        if (reader.GetTokenType() == JsonToken.String)
        {
            element.AppendChild(document.CreateTextNode(reader.GetValue().ToString()));
            return;
        }

        if (reader.GetTokenType() == JsonToken.Integer)
        {
            element.AppendChild(document.CreateTextNode(XmlConvert.ToString((long)reader.GetValue())));
            return;
        }

        if (reader.GetTokenType() == JsonToken.Float)
        {
            element.AppendChild(document.CreateTextNode(XmlConvert.ToString((double)reader.GetValue())));
            return;
        }

        if (reader.GetTokenType() == JsonToken.Boolean)
        {
            element.AppendChild(document.CreateTextNode(XmlConvert.ToString((bool)reader.GetValue())));
            return;
        }

        if (reader.GetTokenType() == JsonToken.Date)
        {
            // RoundtripKind mode keeps the date's time zone information.
            element.AppendChild(document.CreateTextNode(XmlConvert.ToString((DateTime)reader.GetValue(), XmlDateTimeSerializationMode.RoundtripKind)));
            return;
        }

        // A null value, or an object that ended during the attribute scan, leaves the element
        // empty. Otherwise the scan stopped on a child key, and PushScope and PopScope bracket the
        // nested read so namespaces declared while reading descendants are dropped when this
        // element's content ends.
        if (reader.GetTokenType() != JsonToken.Null && !finished)
        {
            manager.PushScope();

            ReadNode(reader, document, manager, element);

            manager.PopScope();
        }
    }

    /// <summary>
    /// Reads the properties of the current object, appending a node to currentNode for each, and
    /// returns at the closing EndObject or EndArray. An array value produces one node per member,
    /// all with the same name, so "b": ["1", "2"] gives two &lt;b&gt; elements, matching the
    /// grouping done by WriteNodeRange.
    /// </summary>
    private void ReadNode(JsonReader reader, XmlDocument document, XmlNamespaceManager manager, XmlNode currentNode)
    {
        // The body runs before any advance, so when DeserializeNode calls in with the reader on
        // the child key its attribute scan stopped at, that key is read at once; after each pass
        // the reader moves on only if it is not already on a PropertyName.
        do
        {
            switch (reader.GetTokenType())
            {
                case JsonToken.PropertyName:
                    {
                        string propertyName = reader.GetValue().ToString();

                        reader.MoveNext();

                        if (reader.GetTokenType() == JsonToken.StartArray)
                        {
                            while (reader.MoveNext()
                                   && reader.GetTokenType() != JsonToken.EndArray)
                            {
                                DeserializeNode(reader, document, manager, propertyName, currentNode);
                            }
                        }
                        else
                        {
                            DeserializeNode(reader, document, manager, propertyName, currentNode);
                        }
                    }
                    break;

                // An end token closes this level and returns control to the caller.
                case JsonToken.EndObject:
                case JsonToken.EndArray:
                    return;

                default:
                    throw new AppException($"{ExceptionResources.XmlJsonUnexpectedNodeType}{reader.GetTokenType()}");
            }
        }
        while (reader.GetTokenType() == JsonToken.PropertyName || reader.MoveNext());
    }

    /// <summary>
    /// Treats "xmlns" as the default declaration with an empty prefix and "xmlns:p" as declaring p;
    /// other names, including ones like "xmlnsx", are not declarations.
    /// </summary>
    private bool IsNamespaceAttribute(string attributeName, out string prefix)
    {
        if (attributeName.StartsWith("xmlns", StringComparison.Ordinal))
        {
            if (attributeName.Length == 5)
            {
                prefix = string.Empty;
                return true;
            }

            if (attributeName[5] == ':')
            {
                prefix = attributeName.Substring(6, attributeName.Length - 6);
                return true;
            }
        }

        prefix = null;
        return false;
    }

    /// <summary>
    /// Returns the text before the first colon, or empty when there is no colon or it is the first
    /// or last character: "p:item" gives "p", while "item", ":item" and "p:" give empty.
    /// </summary>
    private string GetPropertyName(string propertyName)
    {
        int index = propertyName.IndexOf(':');

        if (index == -1
             || index == 0
             || propertyName.Length - 1 == index)
        {
            return string.Empty;
        }

        return propertyName.Substring(0, index);
    }

    #endregion

    /// <summary>
    /// Determines whether the specified type can be converted.
    /// </summary>
    /// <param name="type">The type to evaluate.</param>
    /// <returns>Whether the type can be converted.</returns>
    public override bool SupportsType(Type type)
    {
        // Reports every XmlNode type, including subclasses, as supported; Deserialize itself
        // accepts only XmlDocument.
        return typeof(XmlNode).IsAssignableFrom(type);
    }
}
