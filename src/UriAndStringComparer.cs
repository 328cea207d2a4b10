using System;
using System.Collections.Generic;

internal sealed class UriAndStringComparer : IEqualityComparer<Uri>, IEqualityComparer<string>
{
	public UriAndStringComparer()
	{
	}

	public static bool AreUrisEqual(Uri first, Uri second)
	{
		if (first == null && second == null)
		{
			return true;
		}

		if (first == null || second == null)
		{
			return false;
		}

		// A relative URI matches only another relative URI with exactly the same original text.
		if (!first.IsAbsoluteUri || !second.IsAbsoluteUri)
		{
			return first.IsAbsoluteUri == second.IsAbsoluteUri
				&& string.Equals(first.OriginalString, second.OriginalString, StringComparison.InvariantCulture);
		}

		// Scheme and host ignore case; user info, path, query and fragment must match exactly.
		return string.Equals(first.Scheme, second.Scheme, StringComparison.InvariantCultureIgnoreCase)
			&& string.Equals(first.UserInfo, second.UserInfo, StringComparison.InvariantCulture)
			&& string.Equals(first.Host, second.Host, StringComparison.InvariantCultureIgnoreCase)
			&& first.Port == second.Port
			&& string.Equals(first.LocalPath, second.LocalPath, StringComparison.InvariantCulture)
			&& string.Equals(first.Query, second.Query, StringComparison.InvariantCulture)
			&& string.Equals(first.Fragment, second.Fragment, StringComparison.InvariantCulture);
	}

	public bool Equals(Uri first, Uri second)
	{
		return AreUrisEqual(first, second);
	}

	public int GetHashCode(Uri uri)
	{
		if (uri == null)
		{
			return 0;
		}
		return uri.GetHashCode();
	}

	public bool Equals(string first, string second)
	{
		// Two null or empty strings are equal. Otherwise both must parse as URIs, so text that
		// fails to parse never equals anything, not even itself.
		if (string.IsNullOrEmpty(first) && string.IsNullOrEmpty(second))
		{
			return true;
		}

		Uri firstUri;
		Uri secondUri;
		return Uri.TryCreate(first, UriKind.RelativeOrAbsolute, out firstUri)
			&& Uri.TryCreate(second, UriKind.RelativeOrAbsolute, out secondUri)
			&& Equals(firstUri, secondUri);
	}

	public int GetHashCode(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return 0;
		}
		Uri uri;
		if (!Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out uri))
		{
			return value.GetHashCode();
		}
		if (!uri.IsAbsoluteUri)
		{
			return StringComparer.InvariantCulture.GetHashCode(uri.OriginalString);
		}
		return StringComparer.InvariantCultureIgnoreCase.GetHashCode(uri.Scheme)
			^ StringComparer.InvariantCultureIgnoreCase.GetHashCode(uri.Host)
			^ uri.Port;
	}
}
