using System;
using System.Collections.Generic;
using System.Drawing;
using PrileDex.Transmute.Bookmarks.Resources;
using PrileDex.Transmute.Bookmarks.Processing;

namespace PrileDex.Transmute.Bookmarks.Structure
{
	/// <summary>
	/// A single link and its metadata; the tree position and shared fields come from Node.
	/// </summary>
	[Serializable()]
	class Bookmark : Node
	{
		#region Constructors
		public Bookmark() : base() { }
		/// <summary>
		/// Copies only the Node part, so every bookmark field stays at its default.
		/// </summary>
		public Bookmark(Node copy) : base(copy) { }
		/// <summary>
		/// The icon is cloned and the keyword and tag lists are rebuilt, so editing them on the
		/// copy leaves the original alone. A null keyword or tag list on the copied bookmark throws
		/// ArgumentNullException here.
		/// </summary>
		public Bookmark(Bookmark copy) : base(copy) {
			SetAddress(copy.GetAddress());
			SetDescription(copy.GetDescription());
			SetIcon(copy.GetIcon() != null ? (Image)copy.GetIcon().Clone() : null);
			SetKeywords(new List<string>(copy.GetKeywords()));
			SetNickname(copy.GetNickname());
			SetNotes(copy.GetNotes());
			SetOriginatingFolder(copy.GetOriginatingFolder());
			SetRating(copy.GetRating());
			SetRawAddress(copy.GetRawAddress());
			SetRawIcon(copy.GetRawIcon());
			SetTags(new List<string>(copy.GetTags()));
			SetVisited(copy.GetVisited());
			SetVisits(copy.GetVisits());
			SetValidated(copy.GetValidated());
			SetValidationAttempted(copy.GetValidationAttempted());
		}
		#endregion

		#region Properties
		private Uri _address = null;
		public Uri GetAddress()
		{
			return _address;
		}
		public void SetAddress(Uri value)
		{
			_address = value;
		}

		private string _description = null;
		public string GetDescription()
		{
			return _description;
		}
		public void SetDescription(string value)
		{
			_description = value;
		}

		private Image _icon = null;
		public Image GetIcon()
		{
			return _icon;
		}
		public void SetIcon(Image value)
		{
			_icon = value;
		}

		/// <summary>
		/// Keywords and tags start as empty lists, but the setters accept null, which JoinTags and
		/// JoinKeywords handle.
		/// </summary>
		private List<string> _keywords = new List<string>();
		public List<string> GetKeywords()
		{
			return _keywords;
		}
		public void SetKeywords(List<string> value)
		{
			_keywords = value;
		}

		private string _nickname = null;
		public string GetNickname()
		{
			return _nickname;
		}
		public void SetNickname(string value)
		{
			_nickname = value;
		}

		private string _notes = null;
		public string GetNotes()
		{
			return _notes;
		}
		public void SetNotes(string value)
		{
			_notes = value;
		}

		private string _originatingFolder = null;
		/// <summary>
		/// Stores the originating folder for items imported from a flat document.
		/// May not be up-to-date with actual location folder after modification.
		/// </summary>
		public string GetOriginatingFolder()
		{
			return _originatingFolder;
		}
		public void SetOriginatingFolder(string value)
		{
			_originatingFolder = value;
		}

		/// <summary>
		/// Rating, visit time and visit count are nullable so that an absent value stays distinct
		/// from zero.
		/// </summary>
		private float? _rating = null;
		public float? GetRating()
		{
			return _rating;
		}
		public void SetRating(float? value)
		{
			_rating = value;
		}

		private string _rawAddress = null;
		// Empty if raw address is exactly same as address (URL), Raw address (URL) may be void of protocol (incomplete).
		public string GetRawAddress()
		{
			return _rawAddress;
		}
		public void SetRawAddress(string value)
		{
			_rawAddress = value;
		}

		private string _rawIcon = null;
		// Empty if raw icon is exactly same as icon, icon is a cached version of raw icon.
		public string GetRawIcon()
		{
			return _rawIcon;
		}
		public void SetRawIcon(string value)
		{
			_rawIcon = value;
		}

		private List<string> _tags = new List<string>();
		public List<string> GetTags()
		{
			return _tags;
		}
		public void SetTags(List<string> value)
		{
			_tags = value;
		}

		private DateTime? _visited = null;
		public DateTime? GetVisited()
		{
			return _visited;
		}
		public void SetVisited(DateTime? value)
		{
			_visited = value;
		}

		private int? _visits = null;
		public int? GetVisits()
		{
			return _visits;
		}
		public void SetVisits(int? value)
		{
			_visits = value;
		}
            
            private DateTime? _validated = null;
            /// <summary>
            /// Indicates current status of link, usually from an http request.
            /// Null if unknown and no attempt to validate currently exists.
            /// </summary>
            public DateTime? GetValidated()
            {
                return _validated;
            }
            public void SetValidated(DateTime? value)
            {
                _validated = value;
            }

            private DateTime? _validationAttempted = null;
            /// <summary>
            /// The last time Transmute attempted to validate the link
            /// (which may or may not have succeeded).
            /// </summary>
            public DateTime? GetValidationAttempted()
            {
                return _validationAttempted;
            }
            public void SetValidationAttempted(DateTime? value)
            {
                _validationAttempted = value;
            }
            #endregion

		#region ICloneable
		public override object Clone(){
			return new Bookmark(this);
		}
		#endregion

		#region Helper Methods
            /// <summary>
            /// Converts a URI to a string; absolute URIs are returned in their absolute form.
            /// </summary>
            public static string UriToString(Uri uri)
            {
                if (uri == null) return null;
                return uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.ToString();
            }

            /// <summary>
            /// Gets all tags concatenated, separated by the default separator.
            /// </summary>
            public string JoinTags()
            {
                return JoinTags(null);
            }

            /// <summary>
            /// Gets all tags concatenated seperated by the specified text.
            /// </summary>
            /// <param name="separator">Specifies the text to seperate concatenated tags with.</param>
            /// <returns>A string containing all tags concatenated by the specified text.</returns>
            public string JoinTags(string separator)
            {
                // Returns null, not an empty string, for a null or empty list. If every tag is
                // blank, the result is an empty string.
                if (GetTags() == null || GetTags().Count == 0) return null;
                // A null separator selects the default separator text.
                if (separator == null)
                    separator = Strings.Convert.ConvertC10A28C99F384634977B8AE1155D4D2D;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                bool isFirstTag = true;
                foreach (string tag in GetTags())
                {
                    //Ignore a blank tag since it can cause bizarre results
                    if (string.IsNullOrEmpty(tag)) continue;

                    // The separator goes only between kept tags, so a skipped blank leaves no
                    // doubled separator. For example, "a", "", "b" joined with ", " gives "a, b".
                    if (isFirstTag)
                        isFirstTag = false;
                    else
                        sb.Append(separator);
                    sb.Append(tag);
                }

                return sb.ToString();
            }

            /// <summary>
            /// Follows the same rules as JoinTags but always uses the default separator.
            /// </summary>
            public string JoinKeywords()
            {
                if (GetKeywords() == null || GetKeywords().Count == 0)
                    return null;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                bool isFirst = true;
                foreach (string keyword in GetKeywords())
                {
                    //Ignore a blank keyword since it can cause bizarre results
                    if (string.IsNullOrEmpty(keyword)) continue;

                    if (isFirst)
                        isFirst = false;
                    else
                        sb.Append(Strings.Convert.ConvertC10A28C99F384634977B8AE1155D4D2D);
                    sb.Append(keyword);
                }

                return sb.ToString();
            }
		#endregion
	}
}
