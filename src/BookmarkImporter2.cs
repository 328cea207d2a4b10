#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing;
using System.IO;
using System.Xml;
using PrileDex.Transmute.Bookmarks.Structure;
using PrileDex.Transmute.Bookmarks.Processing;


/// <summary>
/// Rebuilds the bookmark tree from an export file with a line-based state machine. Each line is
/// matched against start markers, not parsed as a whole document.
/// </summary>
internal sealed class BookmarkImporter2 : BookmarkFileTask
{
	protected enum ParseState {
		Start,
		RootFolder,
		MetaInfoNode,
		FolderNode,
		BookmarkNode
	}

	protected enum ProgressKind {
		Import=0
	}

	private ParseState m_parseState;
	private int m_parseDepth;

	#region Constructors

	/// <summary>
	/// Initializes the class.
	/// </summary>
	public BookmarkImporter2()
	{
	}

	#endregion Constructors

	#region Base Class Overrides

	/// <summary>
	/// Called to reset the process.  Fields must be initialized to their default value.
	/// </summary>
	protected override void ResetProgress()
	{
		base.ResetProgress();

		// Parsing must begin in Start, so OnOverwrite's first line enters RootFolder.
		m_parseState=ParseState.Start;
	}


	/// <summary>
	/// Called initiate progress updates.
	/// </summary>
	protected override void OnPrepare()
	{
		// A single Import stage with maximum 100, so progress values are percentages.
		GetProgressTracker().GetEntries().Clear();
		GetProgressTracker().GetEntries().Add(ProgressKind.Import.ToString(),new ProgressTracker(100f));
	}


	protected ParseState GetCurrentState()
	{
		return(m_parseState);
	}


	protected void SetCurrentState(ParseState state)
	{
		m_parseState=state;
	}


	protected int GetParseDepth()
	{
		return(m_parseDepth);
	}


	protected void SetParseDepth(int depth)
	{
		m_parseDepth=depth;
	}


	/// <summary>
	/// Called to perform the task.
	/// </summary>
	protected override void OnOverwrite()
	{
		// The root of all folders.  Sub-folders are added as children to this root.
		Folder rootFolder=GetArguments().GetDocument().GetRootFolder();

		// Root and menu start out as the bookmarks root; the toolbar folder may be set while
		// parsing.
		GetArguments().GetDocument().SetIncomingFolder(GetArguments().GetDocument().GetRootFolder());
		GetArguments().GetDocument().SetMenuFolder(GetArguments().GetDocument().GetIncomingFolder());

		// Open bookmarks file.
		StreamReader reader=File.OpenText(GetArguments().GetPlace().Path);

		try
		{
			string html=reader.ReadToEnd();
			bool retry=false;
			bool processed=false;
			bool syntaxRepaired=false;
			string line=null;

			// Runs at most two passes. Any root, folder or bookmark line sets processed, so a
			// second pass over repaired text only happens when the first pass added nothing to the
			// tree.
			do
			{
				// The current folder.
				Folder folder=rootFolder;

				// Last created bookmark.
				Bookmark lastCreatedBookmark=null;

				// Stores the list of attributes of the node.
				Dictionary<string, string> attributes = new Dictionary<string, string>();

				// Each pass restarts at the root with fresh state, current folder and attributes.
				m_parseState=ParseState.Start;

				// Create a string reader.
				StringReader textReader=new StringReader(html);
				try
				{
					// Read a line.
					while((line=textReader.ReadLine())!=null)
					{
						// Cancelled?
						if(GetArguments().GetPorter()!=null && GetArguments().GetPorter().IsCancellationPending())
						{
							throw new TaskCancelException();
						}

						// Start moves to RootFolder at once, so the first line is also tested
						// against the root-folder markers.
						if(m_parseState==ParseState.Start)
						{
							// Inside the root folder.
							m_parseState=ParseState.RootFolder;
						}

						if(m_parseState==ParseState.RootFolder)
						{
							// Folder and bookmark lines are only recognised after this marker
							// moves the state out of RootFolder.
							if(line.TrimStart().ToUpperInvariant().StartsWith(StringLookup.GetString(-1911979784),StringComparison.Ordinal))
							{
								attributes.Clear();

								// Next, inside the meta information.
								m_parseState=ParseState.MetaInfoNode;
							} 
							else if(line.TrimStart().ToUpperInvariant().StartsWith(StringLookup.GetString(-1911979798),StringComparison.Ordinal))
							{
								processed=true;

								ParseXMLNode(line.TrimStart(),attributes);

								// Get last time bookmarks updated.
								string sUpdatedb=GetValueOfKey(attributes,StringLookup.GetString(-1911978641));
								// A missing or unparsable timestamp leaves the modified date unset
								// rather than failing the import.
								if(!string.IsNullOrEmpty(sUpdatedb))
								{
									try
									{
										GetArguments().GetDocument().SetModified(IntToDateTime(sUpdatedb));
									}
									catch(Exception)
									{
									}
								}

								attributes.Clear();

								m_parseState=ParseState.RootFolder;
							}
						}
						else if(
							m_parseState==ParseState.MetaInfoNode ||
							m_parseState==ParseState.FolderNode ||
							m_parseState==ParseState.BookmarkNode)
						{
							if(line.TrimStart().ToUpperInvariant().StartsWith(StringLookup.GetString(-1911978638),StringComparison.Ordinal))
							{
								// A folder.
								processed=true;

								ParseXMLNode(line.TrimStart().Substring(4),attributes);

								// The new folder becomes current, so following folders and
								// bookmarks nest inside it until its closing marker.
								folder=UpdateFolderAttribute(folder,attributes);
								attributes.Clear();

								// Up next, parsing the contents of the folder.
								m_parseState=ParseState.FolderNode;
							}
							else if(line.TrimStart().ToUpperInvariant().StartsWith(StringLookup.GetString(-1911978741),StringComparison.Ordinal))
							{
								// A bookmark.
								processed=true;

								ParseXMLNode(line.TrimStart().Substring(4),attributes);

								// Kept so that a description line after a bookmark attaches to
								// that bookmark.
								lastCreatedBookmark=CreateBookmark(folder,attributes);
								attributes.Clear();

								m_parseState=ParseState.BookmarkNode;
							}
							else if(line.TrimStart().ToUpperInvariant().StartsWith(StringLookup.GetString(-1911979251),StringComparison.Ordinal))
							{
								// The descriptive text of the last folder or bookmark.
								string description=ParseDescription(line);

								// In MetaInfoNode state the description is read but discarded.
								if(m_parseState==ParseState.FolderNode)
								{
									ApplyDescription(folder,description);
								}
								else if(m_parseState==ParseState.BookmarkNode)
								{
									ApplyDescription(lastCreatedBookmark,description);
								}

								attributes.Clear();
							}
							else if(line.TrimStart().ToUpperInvariant().StartsWith(StringLookup.GetString(-1911979824),StringComparison.Ordinal))
							{
								// End of a folder.
								attributes.Clear();

								// The root folder is closed, so the parsing is done.
								if(ReferenceEquals(folder,rootFolder))
								{
									break;
								}

								// The cast assumes every parent is a Folder. A folder with no
								// parent aborts the whole import.
								folder=(Folder)folder.GetParent();
								if(folder==null)
								{
									throw new Exception();
								}
							}
						}

						// Guards against division by zero on an empty file. For example, position
						// 512 of 2048 bytes gives 25.
						if(reader.BaseStream.Length>0)
						{
							GetProgressTracker()[ProgressKind.Import.ToString()].SetCurrentValue((int)((reader.BaseStream.Position*100.0f)/reader.BaseStream.Length));
							UpdateProgress();
						}
					}
				}
				finally
				{
					textReader.Dispose();
				}

				// If nothing was found in this file, then the file may have bad
				// formatting.  Repair it once and try again.
				if(!processed)
				{
					if(!syntaxRepaired)
					{
						html=RemoveBadHTMLSyntax(html);
						syntaxRepaired=true;
						retry=true;
					}
					else
					{
						retry=false;
					}
				}
			}
			while(!processed && retry);
		}
		finally
		{
			reader.Dispose();
			reader=null;
		}
	}


	/// <summary>
	/// Called after the task has finished to update any connections between different data structures.
	/// </summary>
	protected override void OnCreate()
	{
		GetArguments().GetDocument().SetIncomingFolder(GetArguments().GetDocument().GetRootFolder());
		GetArguments().GetDocument().SetToolbarFolder(GetArguments().GetDocument().GetRootFolder().FindFolder(StringLookup.GetString(-1911979837)));
		GetArguments().GetDocument().SetMenuFolder(GetArguments().GetDocument().GetIncomingFolder());
	}

	#endregion Base Class Overrides

	#region File Processing

	/// <summary>
	/// The IML file may have bad formatting in the header and footer.  This function 
	/// removes the bad tags.
	/// </summary>
	/// <param name="html">Read HTML.</param>
	private string RemoveBadHTMLSyntax(string html)
	{
		// Three passes in a fixed order, each working on the previous output. The last runs with
		// Singleline, so its pattern can span line breaks.
		return Regex.Replace(Regex.Replace(Regex.Replace(html,StringLookup.GetString(-1911979870),string.Empty,RegexOptions.IgnoreCase),StringLookup.GetString(-1911979858),StringLookup.GetString(-1911979875),RegexOptions.IgnoreCase),StringLookup.GetString(-1911979894),new MatchEvaluator(ChangeMatch),RegexOptions.IgnoreCase|RegexOptions.Singleline);
	}


	/// <summary>
	/// Keeps group 1 followed by group 2 with line breaks removed and trimmed, plus one newline.
	/// For example, groups "X" and " a" + NewLine + "b " give "Xab" + NewLine. If group 2 is empty
	/// after trimming, the whole match is dropped.
	/// </summary>
	private string ChangeMatch(Match match)
	{
		if(match.Groups.Count>=3)
		{
			string part1=match.Groups[1].ToString();
			string part2=match.Groups[2].ToString().Replace(Environment.NewLine,string.Empty).Trim();

			if(part2.Length>0)
			{
				return part1+part2+Environment.NewLine;
			}

			return string.Empty;
		}

		return string.Empty;
	}


	/// <summary>
	/// Parse data from an IML node.
	/// Node attributes are not case-sensitive.
	/// </summary>
	/// <param name="node">IML node.</param>
	private void ParseXMLNode(string node,Dictionary<string,string> attributes)
	{
		// Clear any attributes.
		attributes.Clear();
		
		// Trim any spaces in front of the node string.
		string nodeText=node.TrimStart();

		XmlParserContext context=new XmlParserContext(null,null,null,XmlSpace.None);

		// Match the start of the node.
		Regex regEx=new Regex(StringLookup.GetString(-1911979907),RegexOptions.IgnoreCase|RegexOptions.Singleline);

		// Match the XML node near the beginning of the node string.
		Match match=regEx.Match(nodeText);

		// If the match was success and there were two matched groups then
		// an element was found.
		if(match.Success && match.Groups.Count>=2)
		{
			// The leading match is removed before XML parsing. Its group 1 is stored under the key
			// CreateBookmark reads as the URL.
			nodeText=regEx.Replace(nodeText,string.Empty).Replace(StringLookup.GetString(-1911947297),StringLookup.GetString(-1911979941)).Replace(StringLookup.GetString(-1911949085),StringLookup.GetString(-1911979336));

			string groupClosedValue=match.Groups[1].Value;
			if(!groupClosedValue.StartsWith(StringLookup.GetString(-1911978211),StringComparison.InvariantCultureIgnoreCase))
			{
				groupClosedValue=groupClosedValue.Replace(StringLookup.GetString(-1911947297),StringLookup.GetString(-1911979941)).Replace(StringLookup.GetString(-1911949085),StringLookup.GetString(-1911979336));
			}

			attributes[StringLookup.GetString(-1911979276)]=Decode(groupClosedValue);
		}

		try
		{
			// Create an XML text node.
			XmlTextReader xmlTextReader=new XmlTextReader(nodeText,XmlNodeType.Element,context);

			// Ensure disposal.
			try
			{
				// Find the first XML node.
				xmlTextReader.MoveToContent();

				// Process each XML attribute.
				while(xmlTextReader.MoveToNextAttribute())
				{
					// Names are upper-cased, so lookups must use upper-case keys. A repeated
					// attribute keeps its last value.
					attributes[xmlTextReader.Name.ToUpperInvariant()]=Decode(xmlTextReader.ReadContentAsString());
				}

				// The description may store odd characters in the element section.
				int elementPos=xmlTextReader.LinePosition;
				try
				{
					while(xmlTextReader.Read())
					{
						// This is the description of the node.
						if(xmlTextReader.NodeType==XmlNodeType.Text)
						{
							// Stored under the key that becomes the folder or bookmark URL. If
							// there are several text nodes, the last one wins.
							attributes[StringLookup.GetString(-1911979961)]=Decode(xmlTextReader.ReadString());
						}
					}
				}
				catch(System.Xml.XmlException xmlException)
				{
					// This may happen with floating symbols inside a element.  So do a
					// quick search for them to process the text properly.
					try
					{
						// If the start marker is missing, IndexOf gives -1 and the search starts
						// at 0. If the end marker is missing, Substring throws and the original
						// XML error is raised instead.
						int descStart=nodeText.IndexOf(StringLookup.GetString(-1911978712),elementPos)+1;
						int descEnd=nodeText.IndexOf(StringLookup.GetString(-1911979982),descStart);
						attributes[StringLookup.GetString(-1911979961)]=Decode(nodeText.Substring(descStart,descEnd-descStart));
					}
					catch(Exception)
					{
						// Rethrow the XML exception.
						throw xmlException;
					}
				}
			}
			finally
			{
				xmlTextReader.Dispose();
			}
		}
		catch(System.Xml.XmlException e)
		{
			// Not caught in OnOverwrite, so one malformed node ends the import. The message
			// includes the node text.
			throw new Exception(e.Message+Environment.NewLine+Environment.NewLine+StringLookup.GetString(-1911979974)+nodeText);
		}
	}


	/// <summary>
	/// Extracts and decodes the descriptive text from a line.
	/// </summary>
	/// <param name="line">Line that holds the description.</param>
	/// <returns>Decoded text.</returns>
	private string ParseDescription(string line)
	{
		// Skips the first four characters of the trimmed line before decoding.
		return(Decode(line.TrimStart().Substring(4)));
	}


	private Folder UpdateFolderAttribute(Folder folder,Dictionary<string,string> attributes)
	{
		// Create new folder.
		Folder newFolder=new Folder();

		newFolder.SetName(GetValueOfKey(attributes,StringLookup.GetString(-1911979991)));
		newFolder.SetParent(folder);
		newFolder.SetUrl(GetValueOfKey(attributes,StringLookup.GetString(-1911979961)));

		string dateAdded=GetValueOfKey(attributes,StringLookup.GetString(-1911978628));
		if(!string.IsNullOrEmpty(dateAdded))
		{
			try
			{
				newFolder.SetCreated(IntToDateTime(dateAdded));
			}
			catch(Exception)
			{
			}
		}

		// This is a modified time for the folder.
		string lastUpdated=GetValueOfKey(attributes,StringLookup.GetString(-1911978641));
		if(!string.IsNullOrEmpty(lastUpdated))
		{
			try
			{
				newFolder.SetModified(IntToDateTime(lastUpdated));
			}
			catch(Exception)
			{
			}
		}

		// Is this the special toolbar category?
		string category=GetValueOfKey(attributes,StringLookup.GetString(-1911978685));
		// The category is compared case-insensitively. OnCreate later replaces this toolbar
		// choice.
		if(!string.IsNullOrEmpty(category) && string.Equals(category,StringLookup.GetString(-1911978691),StringComparison.InvariantCultureIgnoreCase))
		{
			try
			{
				GetArguments().GetDocument().SetToolbarFolder(newFolder);
			}
			catch(Exception)
			{
			}
		}

		// Add the folder to the parent folder.
		folder.GetChildren().Add(newFolder);

		return(newFolder);
	}


	private Bookmark CreateBookmark(Folder folder,Dictionary<string,string> attributes)
	{
		Bookmark bookmark=new Bookmark();
		bookmark.SetParent(folder);

		if(folder!=null)
		{
			// The originating folder is the parent folder's URL value.
			bookmark.SetOriginatingFolder(folder.GetUrl());
		}

		bookmark.SetName(GetValueOfKey(attributes,StringLookup.GetString(-1911979991)));
		bookmark.SetUrl(GetValueOfKey(attributes,StringLookup.GetString(-1911979961)));

		string dateAdded=GetValueOfKey(attributes,StringLookup.GetString(-1911978628));
		if(!string.IsNullOrEmpty(dateAdded))
		{
			try
			{
				bookmark.SetCreated(IntToDateTime(dateAdded));
			}
			catch(Exception)
			{
			}
		}

		string lastAccess=GetValueOfKey(attributes,StringLookup.GetString(-1911979293));
		if(!string.IsNullOrEmpty(lastAccess))
		{
			try
			{
				bookmark.SetVisited(IntToDateTime(lastAccess));
			}
			catch(Exception)
			{
			}
		}

		string dateModified=GetValueOfKey(attributes,StringLookup.GetString(-1911978641));
		if(!string.IsNullOrEmpty(dateModified))
		{
			try
			{
				bookmark.SetModified(IntToDateTime(dateModified));
			}
			catch(Exception)
			{
			}
		}

		string keyword=GetValueOfKey(attributes,StringLookup.GetString(-1911979312));
		if(!string.IsNullOrEmpty(keyword))
		{
			bookmark.GetKeywords().Add(keyword);
		}

		// The URL of the bookmark.
		string url=GetValueOfKey(attributes,StringLookup.GetString(-1911979276));
		if(!string.IsNullOrEmpty(url))
		{
			// Convert from an IML-encoded URL to a normalized URL.
			bookmark.SetRawAddress(ConvertFromIMLUrl(url));

			// Try to convert string url to a Uri object.
			Uri uri;
			// The raw address keeps the converted form. Address uses the unconverted value and
			// stays unset when it is not an absolute URI.
			if(Uri.TryCreate(url,UriKind.Absolute,out uri))
			{
				bookmark.SetAddress(uri);
			}
		}

		bookmark.SetDescription(GetValueOfKey(attributes,StringLookup.GetString(-1911980010)));

		// The encoded data that stores the image for the bookmark's favicon.
		string imageData=GetValueOfKey(attributes,StringLookup.GetString(-1911979322));
		if(!string.IsNullOrEmpty(imageData))
		{
			// The raw icon is kept even when decoding fails and the icon is null.
			bookmark.SetRawIcon(imageData);
			bookmark.SetIcon(DecodeImageFromIML(imageData));
		}

		// Append child.
		folder.GetChildren().Add(bookmark);

		return(bookmark);
	}


	private Separator AddSeparatorToFolder(Folder folder)
	{
		Separator separator=new Separator();
		separator.SetParent(folder);
		folder.GetChildren().Add(separator);
		return(separator);
	}


	/// <summary>
	/// Convert a URL from IML to Transmute format.
	/// </summary>
	/// <param name="url">An IML url</param>
	/// <returns>Converted string</returns>
	private string ConvertFromIMLUrl(string url)
	{
		if(string.IsNullOrEmpty(url))
		{
			return(url);
		}

		// The replacements run in sequence, so their order matters. Null or empty input is
		// returned unchanged.
		return(url.Replace(StringLookup.GetString(-1911979336),StringLookup.GetString(-1911949085)).Replace(StringLookup.GetString(-1911979348),StringLookup.GetString(-1911979356)));
	}


	private void ApplyDescription(Folder folder,string description)
	{
		folder.SetDescription(description);
	}


	private void ApplyDescription(Bookmark bookmark,string description)
	{
		bookmark.SetDescription(description);
	}


	/// <summary>
	/// Decodes a string from IML.  IML has a different encoding
	/// scheme than XML.
	/// </summary>
	/// <param name="tag">Text that needs to be decoded.</param>
	/// <returns>Decoded text.</returns>
	private string Decode(string tag)
	{
		if(string.IsNullOrEmpty(tag))
		{
			return(tag);
		}

		// Each Replace works on the previous result, so text produced by an earlier step can be
		// replaced again by a later one. Reordering changes the output.
		return(tag.Replace(StringLookup.GetString(-1911980028),StringLookup.GetString(-1911979982)).Replace(StringLookup.GetString(-1911979533),StringLookup.GetString(-1911978712)).Replace(StringLookup.GetString(-1911979522),StringLookup.GetString(-1911979356)).Replace(StringLookup.GetString(-1911979541),StringLookup.GetString(-1911949085)).Replace(StringLookup.GetString(-1911979941),StringLookup.GetString(-1911947297)).Replace(StringLookup.GetString(-1911979336),StringLookup.GetString(-1911949085)).Replace(StringLookup.GetString(-1911979202),StringLookup.GetString(-1911979356)));
	}


	private string GetValueOfKey(Dictionary<string,string> attributes,string key)
	{
		// A missing key gives null. Callers treat null and empty alike.
		if(!attributes.ContainsKey(key))
		{
			return(null);
		}

		return(attributes[key]);
	}

	#endregion File Processing

	#region Dates

	/// <summary>
	/// Converts a string UNIX timestamp to a .NET DateTime object.
	/// </summary>
	/// <param name="timestamp">UNIX timestamp.</param>
	/// <returns>Converted .NET DateTime object.</returns>
	private DateTime IntToDateTime(string timestamp)
	{
		// Throws on non-numeric text or values outside the int range; every caller swallows this.
		// The result is in UTC: "0" gives 1970-01-01 00:00:00, and "86400" gives 1970-01-02.
		int timestampInt=int.Parse(timestamp);
		return(IntToDateTime(timestampInt));
	}


	/// <summary>
	/// Converts a integer UNIX timestamp to a .NET DateTime object.
	/// </summary>
	/// <param name="timestamp">UNIX timestamp.</param>
	/// <returns>Converted .NET DateTime object.</returns>
	private DateTime IntToDateTime(int timestamp)
	{
		DateTime startDate=new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);
		return(startDate.AddSeconds(timestamp));
	}

	#endregion Dates

	#region Images

	private Image DecodeImageFromIML(string imlString)
	{
		if(string.IsNullOrEmpty(imlString))
		{
			return(null);
		}

		try
		{
			// An image string is made up of two parts: the image type
			// and the encoded string of the image.
			string[] imageParts=imlString.Split(new string[] {StringLookup.GetString(-1911979564)},2,StringSplitOptions.RemoveEmptyEntries);

			if(imageParts.Length!=2 || string.IsNullOrEmpty(imageParts[1]))
			{
				return(null);
			}

			// Converted IML image string.
			string base64String=ConvertIMLToBase64String(imageParts[1]);

			Image result=null;
			// GDI+ needs the source stream open for the image's lifetime. The image is copied into
			// a new bitmap before the stream is disposed.
			using(MemoryStream ms=new MemoryStream(Convert.FromBase64String(base64String)))
			{
				Image img=Image.FromStream(ms);
				result=CreateImageWithHighQuality(img);
			}

			return(result);
		}
		catch(Exception)
		{
			return(null);
		}
	}


	/// <summary>
	/// Three ordered replacements; each sees the output of the one before.
	/// </summary>
	private string ConvertIMLToBase64String(string imlString)
	{
		string base64String=imlString;

		// IML uses non-standard base64 encoding.
		base64String=base64String.Replace(StringLookup.GetString(-1911979578),StringLookup.GetString(-1911979572));
		base64String=base64String.Replace(StringLookup.GetString(-1911979596),StringLookup.GetString(-1911979614));
		base64String=base64String.Replace(StringLookup.GetString(-1911979606),StringLookup.GetString(-1911947305));

		return(base64String);
	}


	/// <summary>
	/// Same-size redraw into a 32bpp ARGB bitmap that does not depend on the source stream.
	/// </summary>
	private Image CreateImageWithHighQuality(Image image)
	{
		return(CreateImageWithHighQuality(image,image.Width,image.Height));
	}


	/// <summary>
	/// Converts an image to a new width and height.
	/// </summary>
	/// <param name="image">Image to convert.</param>
	/// <param name="width">New width.</param>
	/// <param name="height">New height.</param>
	/// <returns>Converted image.</returns>
	private Image CreateImageWithHighQuality(Image image,int width,int height)
	{
		// Store the resized image in a new bitmap.
		Bitmap bitmap=new Bitmap(width,height,System.Drawing.Imaging.PixelFormat.Format32bppArgb);

		// Draw the image with scaling using very high quality bicubic resampling.
		using(Graphics graphics=Graphics.FromImage(bitmap))
		{
			graphics.InterpolationMode=System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			graphics.DrawImage(image,0,0,width,height);
		}

		// Done.
		return(bitmap);
	}


	private Image CreateImageWithHighQuality(Icon icon)
	{
		return(CreateImageWithHighQuality(icon,icon.Width,icon.Height));
	}


	/// <summary>
	/// Converts an icon to a new width and height.
	/// </summary>
	/// <param name="icon">Icon to convert.</param>
	/// <param name="width">New width.</param>
	/// <param name="height">New height.</param>
	/// <returns>Converted image.</returns>
	private Image CreateImageWithHighQuality(Icon icon,int width,int height)
	{
		Bitmap bitmap=new Bitmap(width,height,System.Drawing.Imaging.PixelFormat.Format32bppArgb);

		// Draw the icon using high quality bicubic resampling.
		using(Graphics graphics=Graphics.FromImage(bitmap))
		{
			graphics.InterpolationMode=System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			graphics.DrawIcon(icon,new Rectangle(0,0,width,height));
		}

		// Done.
		return(bitmap);
	}
	#endregion Images
}
