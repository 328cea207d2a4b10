/*
 * Stores user-scoped settings in one XML file as a SettingsProvider. GetPropertyValues loads the
 * file, derives a section element name from the context, and reads each requested property from
 * that section. SetPropertyValues loads the same file, writes each dirty value that is not
 * application-scoped into the matching elements, and saves the whole document back. The file path
 * comes from the static custom folder when set, otherwise from the application data folder,
 * company name and product name. A lazily created XmlTextCodec escapes string values on write and
 * unescapes them on read.
 */
using System;

internal sealed class XmlSettingsProvider : System.Configuration.SettingsProvider {
	private XmlSettingsProvider.XmlTextCodec codec;

	/// <summary>
	/// Static, so one SetCustomFolder call affects every instance; GetSettingsFilePath returns its
	/// full path as the file path itself, with no file name appended.
	/// </summary>
	private static string customFolder;

	public XmlSettingsProvider() {
	}

	static XmlSettingsProvider() {
	}

	/// <summary>
	/// Creates the codec on first use and reuses it for every later read and write.
	/// </summary>
	private XmlSettingsProvider.XmlTextCodec GetCodec() {
		if (codec == null) {
			codec = new XmlSettingsProvider.XmlTextCodec();
		}
		return codec;
	}

	private bool IsApplicationScoped(System.Configuration.SettingsProperty property) {
		return HasScope(property, typeof(System.Configuration.ApplicationScopedSettingAttribute));
	}

	private bool IsUserScoped(System.Configuration.SettingsProperty property) {
		return HasScope(property, typeof(System.Configuration.UserScopedSettingAttribute));
	}

	/// <summary>
	/// Both scope checks go through here and throw when a property carries both scope attributes or
	/// neither, so every property read or written must declare exactly one scope. scopeType then
	/// only selects which flag to return; any other type gives false.
	/// </summary>
	private bool HasScope(System.Configuration.SettingsProperty property, System.Type scopeType) {
		bool isApplication = property.Attributes[typeof(System.Configuration.ApplicationScopedSettingAttribute)] != null;
		bool isUser = property.Attributes[typeof(System.Configuration.UserScopedSettingAttribute)] != null;
		if (isUser & isApplication) {
			throw new System.Exception(StringLookup.GetString(-1911960156) + property.Name);
		}
		if (!isUser & !isApplication) {
			throw new System.Exception(StringLookup.GetString(-1911960224) + property.Name);
		}
		if (scopeType == typeof(System.Configuration.ApplicationScopedSettingAttribute)) {
			return isApplication;
		}
		if (scopeType == typeof(System.Configuration.UserScopedSettingAttribute)) {
			return isUser;
		}
		return false;
	}

	public static string GetCustomFolder() {
		return customFolder;
	}

	public static void SetCustomFolder(string value) {
		customFolder = value;
	}

	/// <summary>
	/// The getter always reports the Windows Forms product name and the setter discards its value.
	/// </summary>
	public override string ApplicationName {
		get {
			return System.Windows.Forms.Application.ProductName;
		}
		set {
		}
	}

	public override void Initialize(string name, System.Collections.Specialized.NameValueCollection config) {
		// The name argument is replaced by the product name before base initialization.
		base.Initialize(ApplicationName, config);
	}

	public override System.Configuration.SettingsPropertyValueCollection GetPropertyValues(System.Configuration.SettingsContext context, System.Configuration.SettingsPropertyCollection properties) {
		System.Xml.XmlDocument document = LoadSettingsDocument();
		System.Configuration.SettingsPropertyValueCollection values = new System.Configuration.SettingsPropertyValueCollection();
		string sectionName = GetSectionName(context);
		// Every requested property gets an entry, including ones absent from the file or
		// application-scoped; those carry no serialized value read from the file.
		foreach (System.Configuration.SettingsProperty property in properties) {
			System.Configuration.SettingsPropertyValue value = ReadSettingsValue(document, sectionName, property);
			values.Add(value);
		}
		return values;
	}

	public override void SetPropertyValues(System.Configuration.SettingsContext context, System.Configuration.SettingsPropertyValueCollection values) {
		System.Xml.XmlDocument document = LoadSettingsDocument();
		string path;
		string sectionName = GetSectionName(context);
		foreach (System.Configuration.SettingsPropertyValue value in values) {
			// Clean and application-scoped values are skipped, yet the document is saved even when
			// nothing was written.
			if (value.IsDirty && !IsApplicationScoped(value.Property)) {
				WriteSettingsValue(document, sectionName, value);
			}
		}
		{
			// The folder is created first because Save cannot write into a missing directory.
			path = GetSettingsFilePath();
			EnsureDirectory(path);
			document.Save(path);
		}
	}

	protected void EnsureDirectory(string filePath) {
		// Resolves the containing folder to an absolute path and creates it, with any missing
		// parents, only when absent.
		string directory = System.IO.Path.GetFullPath(System.IO.Path.GetDirectoryName(filePath));
		if (directory != null && !System.IO.Directory.Exists(directory)) {
			System.IO.Directory.CreateDirectory(directory);
		}
	}

	protected string GetSectionName(System.Configuration.SettingsContext context) {
		string groupName = (string)context[StringLookup.GetString(-1911960258)];
		string settingsKey = (string)context[StringLookup.GetString(-1911960274)];
		string name = groupName;
		// Without a settingsKey the section is named by groupName alone; with one, both go through
		// a looked-up format. EncodeLocalName then makes the result a valid element name, e.g. "My
		// Settings" becomes "My_x0020_Settings".
		if (!string.IsNullOrEmpty(settingsKey)) {
			name = string.Format(System.Globalization.CultureInfo.InvariantCulture, StringLookup.GetString(-1911960292), new object[] {
				name,
				settingsKey
			});
		}
		return System.Xml.XmlConvert.EncodeLocalName(name);
	}

	protected System.Xml.XmlDocument LoadSettingsDocument() {
		System.Xml.XmlDocument document = null;
		string path = GetSettingsFilePath();
		// A missing file, or one that fails to load, falls back to a new document holding only an
		// XML declaration, so the next save replaces the unreadable contents instead of raising an
		// error.
		if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path)) {
			try {
				document = new System.Xml.XmlDocument();
				// With no resolver, loading does not fetch external resources such as DTDs.
				document.XmlResolver = null;
				document.Load(path);
			}
			catch (System.Exception) {
				document = null;
			}
		}
		if (document == null) {
			document = new System.Xml.XmlDocument();
			document.XmlResolver = null;
			System.Xml.XmlDeclaration declaration = document.CreateXmlDeclaration(StringLookup.GetString(-1911960306), StringLookup.GetString(-1911960844), StringLookup.GetString(-1911960864));
			document.AppendChild(declaration);
		}
		return document;
	}

	protected System.Configuration.SettingsPropertyValue ReadSettingsValue(System.Xml.XmlDocument document, string sectionName, System.Configuration.SettingsProperty property) {
		System.Configuration.SettingsPropertyValue value = new System.Configuration.SettingsPropertyValue(property);
		// Only user-scoped lookups reach the file; IsUserScoped throws first for a property with
		// neither or both scope attributes.
		if (IsUserScoped(property) && document != null) {
			System.Xml.XmlElement root = document.DocumentElement;
			if (root != null) {
				System.Xml.XmlNode valueNode = root.SelectSingleNode(GetValuePath(sectionName, value.Name));
				if (valueNode != null) {
					// Xml values are taken as raw inner XML; other values were escaped on write,
					// so e.g. stored inner XML "a&lt;b" unescapes back to "a<b".
					if (property.SerializeAs == System.Configuration.SettingsSerializeAs.Xml) {
						value.SerializedValue = valueNode.InnerXml;
					} else {
						value.SerializedValue = GetCodec().UnescapeXml(valueNode.InnerXml);
					}
				}
			}
		}
		// Marked clean so a value only read is not rewritten unless it changes.
		value.IsDirty = false;
		return value;
	}

	private string GetValuePath(string sectionName, string settingName) {
		// The looked-up format takes the section name as argument 0 and the setting name as
		// argument 1; it must match the layout WriteSettingsValue builds for stored values to be
		// found.
		return string.Format(StringLookup.GetString(-1911960850), (object)sectionName, (object)settingName);
	}

	protected void WriteSettingsValue(System.Xml.XmlDocument document, string sectionName, System.Configuration.SettingsPropertyValue value) {
		System.Xml.XmlNode settingNode;
		System.Xml.XmlAttribute serializeAsAttribute;
		// Reuses or creates, in turn, the root, a fixed child element, the section element and the
		// setting element, so repeated saves update nodes in place instead of duplicating them.
		System.Xml.XmlElement root = document.DocumentElement;
		if (root == null) {
			root = document.CreateElement(StringLookup.GetString(-1911960900));
			document.AppendChild(root);
		}
		System.Xml.XmlNode settingsNode = root.SelectSingleNode(StringLookup.GetString(-1911960944));
		if (settingsNode == null) {
			settingsNode = document.CreateElement(StringLookup.GetString(-1911960944));
			root.AppendChild(settingsNode);
		}
		System.Xml.XmlNode sectionNode = settingsNode.SelectSingleNode(sectionName);
		if (sectionNode == null) {
			sectionNode = document.CreateElement(sectionName);
			settingsNode.AppendChild(sectionNode);
		}
		settingNode = sectionNode.SelectSingleNode(string.Format(StringLookup.GetString(-1911960953), value.Name));
		string text;
		System.Xml.XmlElement valueElement;
		System.Xml.XmlNode declaration;
		if (settingNode == null) {
			// A new setting element gets a name attribute holding the setting's name and an empty
			// serialize-as attribute, filled in below.
			settingNode = document.CreateElement(StringLookup.GetString(-1911960990));
			System.Xml.XmlAttribute nameAttribute = document.CreateAttribute(StringLookup.GetString(-1911960980));
			nameAttribute.Value = value.Name;
			settingNode.Attributes.Append(nameAttribute);
			System.Xml.XmlAttribute newSerializeAsAttribute = document.CreateAttribute(StringLookup.GetString(-1911960997));
			settingNode.Attributes.Append(newSerializeAsAttribute);
			sectionNode.AppendChild(settingNode);
		}
		serializeAsAttribute = settingNode.Attributes.GetNamedItem(StringLookup.GetString(-1911960997)) as System.Xml.XmlAttribute;
		// An existing setting element may lack the serialize-as attribute, so it is created here.
		if (serializeAsAttribute == null) {
			serializeAsAttribute = document.CreateAttribute(StringLookup.GetString(-1911960997));
			settingNode.Attributes.Append(serializeAsAttribute);
		}
		// String and Xml are recorded as themselves; any other mode is recorded as String because
		// its value is stored as text below.
		if (value.Property.SerializeAs == System.Configuration.SettingsSerializeAs.String) {
			serializeAsAttribute.Value = value.Property.SerializeAs.ToString();
		} else {
			if (value.Property.SerializeAs == System.Configuration.SettingsSerializeAs.Xml) {
				serializeAsAttribute.Value = value.Property.SerializeAs.ToString();
			} else {
				serializeAsAttribute.Value = System.Configuration.SettingsSerializeAs.String.ToString();
			}
		}
		// Clearing the content drops the previous value element, so the setting ends with exactly
		// one.
		settingNode.InnerText = string.Empty;
		valueElement = document.CreateElement(StringLookup.GetString(-1911961015));
		text = value.SerializedValue as string;
		// A byte-array value is stored as Base64; any other non-string value, including null,
		// becomes an empty string.
		if (text == null && value.SerializedValue is byte[]) {
			text = Convert.ToBase64String((byte[])value.SerializedValue);
		}
		if (text == null) {
			text = string.Empty;
		}
		// Escaping makes the InnerXml assignment store non-Xml text literally, so "a<b" ends up as
		// that text instead of failing to parse; Xml values are parsed as markup.
		if (value.Property.SerializeAs != System.Configuration.SettingsSerializeAs.Xml) {
			text = GetCodec().EscapeXml(text);
		}
		valueElement.InnerXml = text;
		declaration = null;
		// Any XML declaration parsed from the value is removed so the element holds only the
		// value's content.
		foreach (System.Xml.XmlNode child in valueElement.ChildNodes) {
			if (child.NodeType == System.Xml.XmlNodeType.XmlDeclaration) {
				declaration = child;
				break;
			}
		}
		if (declaration != null) {
			valueElement.RemoveChild(declaration);
		}
		settingNode.AppendChild(valueElement);
	}

	public string GetSettingsFilePath() {
		// A custom folder wins outright. Otherwise the path is roaming application data (local
		// when that is empty), then the company name if present, then the product name, which must
		// be non-empty, then a fixed file name.
		if (!string.IsNullOrEmpty(GetCustomFolder())) {
			return System.IO.Path.GetFullPath(GetCustomFolder());
		}
		string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
		if (string.IsNullOrEmpty(folder)) {
			folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
		}
		if (!string.IsNullOrEmpty(System.Windows.Forms.Application.CompanyName)) {
			folder = System.IO.Path.Combine(folder, System.Windows.Forms.Application.CompanyName);
		}
		if (string.IsNullOrEmpty(System.Windows.Forms.Application.ProductName)) {
			throw new System.Exception(StringLookup.GetString(-1911961035));
		}
		folder = System.IO.Path.Combine(folder, System.Windows.Forms.Application.ProductName);
		return System.IO.Path.Combine(folder, StringLookup.GetString(-1911961081));
	}

	private System.Xml.XmlNode CreateValueNode(System.Configuration.SettingsPropertyValue value) {
		// The element belongs to a throwaway document, so it must be imported before insertion
		// elsewhere; unlike WriteSettingsValue, it always escapes and has no Base64 branch.
		System.Xml.XmlElement valueElement = new System.Xml.XmlDocument().CreateElement(StringLookup.GetString(-1911961015));
		string text = value.SerializedValue as string;
		if (text == null) {
			text = string.Empty;
		}
		text = GetCodec().EscapeXml(text);
		valueElement.InnerXml = text;
		System.Xml.XmlNode declaration = null;
		foreach (System.Xml.XmlNode child in valueElement.ChildNodes) {
			if (child.NodeType == System.Xml.XmlNodeType.XmlDeclaration) {
				declaration = child;
				break;
			}
		}
		if (declaration != null) {
			valueElement.RemoveChild(declaration);
		}
		return valueElement;
	}

	/// <summary>
	/// Escapes and unescapes by round-tripping through one scratch element: setting InnerText and
	/// reading InnerXml escapes, the reverse unescapes. Null or empty input comes back unchanged.
	/// </summary>
	private sealed class XmlTextCodec {
		private System.Xml.XmlElement element;

		private System.Xml.XmlDocument document = new System.Xml.XmlDocument();

		internal XmlTextCodec() {
			document.XmlResolver = null;
			element = document.CreateElement(StringLookup.GetString(-1911960135));
		}

		internal string EscapeXml(string text) {
			if (string.IsNullOrEmpty(text)) {
				return text;
			}
			// For example, "a<b & c" comes back as "a&lt;b &amp; c".
			element.InnerText = text;
			return element.InnerXml;
		}

		internal string UnescapeXml(string xml) {
			if (string.IsNullOrEmpty(xml)) {
				return xml;
			}
			// Input that is not well-formed XML makes this assignment throw; for example "a&lt;b"
			// yields InnerText "a<b".
			element.InnerXml = xml;
			return element.InnerText;
		}

	}

}
