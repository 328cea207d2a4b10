/*
 * Computes a path from one location to another. Both full paths are split on either separator
 * character and their parts are compared from the left, ignoring case unless caseSensitive is set.
 * GetRelativePath falls back to an absolute path or a bare file name when no relative form
 * applies. TryGetRelativePath rejects null or empty input with exceptions and signals no result
 * with null.
 */
using System;
using System.IO;
using System.Text;

internal static class PathHelper {
    public static string GetRelativePath(string basePath, string targetPath, bool caseSensitive) {
        if (targetPath == null) {
            throw new Exception(StringLookup.GetString(-1911973646));
        }
        if (targetPath == string.Empty) {
            throw new Exception(StringLookup.GetString(-1911973646));
        }
        if (basePath == null) {
            return Path.GetFullPath(targetPath);
        }
        if (basePath == string.Empty) {
            return Path.GetFileName(Path.GetFullPath(targetPath));
        }
        string fullBase = Path.GetFullPath(basePath);
        string fullTarget = Path.GetFullPath(targetPath);
        if (string.Compare(fullBase, fullTarget, !caseSensitive) == 0) {
            return string.Empty;
        }
        if (string.Compare(Path.GetPathRoot(fullBase), Path.GetPathRoot(fullTarget), !caseSensitive) != 0) {
            return fullTarget;
        }
        int common = 0;
        string upPart = string.Empty;
        string downPart = string.Empty;
        // Trailing separators are trimmed from the base only, so a base like C:\a\b\ does not
        // leave an empty last part that would count as one more level to climb.
        string[] baseParts = fullBase.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Split(new char[]{Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar});
        if (baseParts.Length == 0) {
            return Path.GetFileName(fullTarget);
        }
        string[] targetParts = fullTarget.Split(new char[]{Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar});
        if (targetParts.Length == 0) {
            return Path.GetFileName(fullTarget);
        }
        // Counts leading parts that match, using the same case rule as the root check.
        while (common < baseParts.Length && common < targetParts.Length) {
            if (string.Compare(baseParts[common], targetParts[common], !caseSensitive) != 0) {
                break;
            }
            common++;
        }
        if (common == 0) {
            return Path.GetFileName(fullTarget);
        }
        // Adds one copy of the looked-up string plus a separator for each base part past the
        // common prefix. Example on Windows: base C:\a\b and target C:\a\c\d.txt split into [C:,
        // a, b] and [C:, a, c, d.txt], so common is 2. That adds one copy, and the down part
        // becomes c\d.txt.
        upPart = Repeat(StringLookup.GetString(-1911973652) + Path.DirectorySeparatorChar, baseParts.Length - common);
        if (targetParts.Length > common) {
            for (int index = common; index < targetParts.Length; index++) {
                if (downPart == string.Empty) {
                    downPart += targetParts[index];
                } else {
                    downPart = downPart + Path.DirectorySeparatorChar + targetParts[index];
                }
            }
        }
        return upPart + downPart;
    }
    private static string Repeat(string text, int count) {
        // Capacity is text length times count; a count of zero yields an empty string.
        System.Text.StringBuilder builder = new StringBuilder(text.Length * count);
        for (int index = 0; index < count; index++) {
            builder.Append(text);
        }
        return builder.ToString();
    }
    /// <summary>
    /// Follows the same steps as GetRelativePath, but returns null for different roots or when the
    /// target has no parts past the common prefix. The result is only the target's remaining parts
    /// joined by the separator, with no step-up segments for unmatched base parts, and the base is
    /// not trimmed. Example: base C:\a\b with target C:\a\b\c\d gives c\d.
    /// </summary>
    public static string TryGetRelativePath(string basePath, string targetPath, bool caseSensitive) {
        if (basePath == null || targetPath == null) {
            throw new ArgumentNullException();
        }
        if (basePath == string.Empty || targetPath == string.Empty) {
            throw new ArgumentException();
        }
        string fullBase = Path.GetFullPath(basePath);
        string fullTarget = Path.GetFullPath(targetPath);
        if (string.Compare(fullBase, fullTarget, !caseSensitive) == 0) {
            return string.Empty;
        }
        if (string.Compare(Path.GetPathRoot(fullBase), Path.GetPathRoot(fullTarget), !caseSensitive) != 0) {
            return null;
        }
        int common = 0;
        string result = string.Empty;
        string[] baseParts = fullBase.Split(new char[]{Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar});
        string[] targetParts = fullTarget.Split(new char[]{Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar});
        if (baseParts.Length == 0 || targetParts.Length == 0) {
            return null;
        }
        while (common < baseParts.Length && common < targetParts.Length) {
            if (string.Compare(baseParts[common], targetParts[common], !caseSensitive) != 0) {
                break;
            }
            common++;
        }
        if (targetParts.Length > common) {
            for (int index = common; index < targetParts.Length; index++) {
                if (result == string.Empty) {
                    result += targetParts[index];
                } else {
                    result = result + Path.DirectorySeparatorChar + targetParts[index];
                }
            }
            return result;
        }
        return null;
    }
}
