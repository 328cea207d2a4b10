/// <summary>
/// Messages of the XML/JSON conversion errors; the ones ending in ": " are followed by the value.
/// </summary>
internal static class ExceptionResources
{
	public static string WriteXmlIncompatible
	{
		get { return "The value cannot be written as XML."; }
	}

	public static string XmlJsonUnexpectedNodeType
	{
		get { return "Unexpected node type: "; }
	}

	public static string XmlDecodingTreeError
	{
		get { return "The XML tree cannot be decoded."; }
	}

	public static string XmlDecodingUnexpectedDeclaration
	{
		get { return "Unexpected XML declaration: "; }
	}
}
