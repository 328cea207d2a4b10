/*
 * Exports bookmarks as small text files and records folder contents in the registry.
 * ExportBookmark writes one file per bookmark that has an address, picking a unique name when the
 * path is taken. It then advances export progress whether or not a file was written. ExportFolder
 * runs the base folder export. For folders under a fixed subfolder of local application data, it
 * also stores BuildPackage's serialized ItemPackage as a binary value under HKEY_CLASSES_ROOT.
 */
using System;
using System.IO;
using System.Linq;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;
using Microsoft.Win32;

internal sealed class ShortcutExporter : BookmarkExporter2
{
    public ShortcutExporter()
    {
    }

    protected override void ExportBookmark(string path,
        PrileDex.Transmute.Bookmarks.Structure.Bookmark bookmark)
    {
        if (bookmark.GetAddress() != null)
        {
            var targetPath = path;
            // A new name is chosen when a directory sits at the path, or when a file does and the
            // action is not Replace. With Replace, the existing file is overwritten.
            if (Directory.Exists(path) || (File.Exists(path) &&
                                           bookmark.GetAction() != ModificationAction.Replace))
            {
                targetPath = GetUniquePath(path, false, BookmarkExporter2.UniquenessTargets.UniqueFromDirectores | BookmarkExporter2.UniquenessTargets.UniqueFromFiles);
            }
            // The name becomes the full written path; BuildPackage later keeps only its file name
            // part.
            bookmark.SetName(targetPath);
            using (var writer = File.CreateText(targetPath))
            {
                writer.WriteLine(StringLookup.GetString(-1911978206));
                writer.Write(StringLookup.GetString(-1911978222));
                if (bookmark.GetAddress() == null)
                {
                    writer.WriteLine(string.Empty);
                }
                else if (bookmark.GetAddress().Scheme.Equals(StringLookup.GetString(-1911978211)))
                {
                    // For addresses whose scheme matches the lookup string, the normalized raw
                    // address is written when NormalizeUrlPath returns one; otherwise the address
                    // itself is converted.
                    writer.WriteLine(NormalizeUrlPath(bookmark.GetRawAddress()) ?? bookmark.GetAddress().ToString());
                }
                else
                {
                    writer.WriteLine(bookmark.GetAddress() != null
                        ? PrileDex.Transmute.Bookmarks.Structure.Bookmark.UriToString(bookmark.GetAddress())
                        : string.Empty);
                }
                // The address is written a second time, preceded by its own lookup strings.
                writer.WriteLine(StringLookup.GetString(-1911978766));
                writer.Write(StringLookup.GetString(-1911978773));
                if (bookmark.GetAddress() == null)
                {
                    writer.WriteLine(string.Empty);
                }
                else if (bookmark.GetAddress().Scheme.Equals(StringLookup.GetString(-1911978211)))
                {
                    writer.WriteLine(NormalizeUrlPath(bookmark.GetRawAddress()) ??
                                    PrileDex.Transmute.Bookmarks.Structure.Bookmark.UriToString(bookmark.GetAddress()));
                }
                else
                {
                    writer.WriteLine(bookmark.GetAddress() != null
                        ? PrileDex.Transmute.Bookmarks.Structure.Bookmark.UriToString(bookmark.GetAddress())
                        : string.Empty);
                }
                writer.WriteLine(StringLookup.GetString(-1911978794));
            }
        }
        int processed = GetProcessedCount();
        SetProcessedCount(processed + 1);
        if (GetTotalCount() > 0)
        {
            // Progress is a whole percentage: 3 of 8 processed gives 37.5, truncated to 37. The
            // total check avoids dividing by zero.
            GetProgressTracker()[BookmarkExporter2.ProgressKey.Export.ToString()].SetCurrentValue((int) ((GetProcessedCount() * 100f)/GetTotalCount()));
            UpdateProgress();
        }
    }

    protected override void ExportFolder(Folder folder, string path,
        bool flag)
    {
        base.ExportFolder(folder, path, flag);
        // Any failure in the registry step is swallowed, so the folder export done by the base
        // call stands.
        try
        {
            var rootPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                StringLookup.GetString(-1911978454));
            if (string.IsNullOrEmpty(rootPath))
            {
                return;
            }
            // Null when path is not under the root; nothing is stored then.
            var relativePath = PathHelper.TryGetRelativePath(rootPath, path, false);
            if (relativePath == null)
            {
                return;
            }
            // The key is the application's key name, a lookup-string separator and the relative
            // folder path.
            var keyPath = AppPaths.GetRegistryKeyName() + StringLookup.GetString(-1911978810) + relativePath;
            var data = BuildPackage(folder, path).Serialize().ToArray();
            if (data == null || data.Length == 0)
            {
                return;
            }
            using (var key = Registry.ClassesRoot.CreateSubKey(keyPath))
            {
                if (key == null)
                {
                    return;
                }
                key.SetValue(StringLookup.GetString(-1911978802), data);
            }
        }
        catch (Exception)
        {
            // ignored
        }
    }

    protected ItemPackage BuildPackage(Folder folder, string path)
    {
        ItemPackage package;
        int i;
        BookmarkNode node;
        package = new ItemPackage();
        var relativePath = PathHelper.TryGetRelativePath(
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                StringLookup.GetString(-1911978454)), path, false);
        // Relies on the caller having checked that relativePath is not null. Every node's time is
        // the folder's depth below the root: a relative path of two segments gives 2.
        var segmentCount = (uint) relativePath.Split(System.IO.Path.DirectorySeparatorChar).Length;
        for (i = 0; i < folder.GetChildren().Count; i++)
        {
            node = new BookmarkNode();
            node.SetTime(segmentCount);
            node.SetIsFolder(folder.GetChildren()[i] is Folder);
            // Description holds the child's URL; target joins the child's file name onto the
            // folder's relative path.
            node.SetDescription(folder.GetChildren()[i].GetUrl());
            node.SetTarget(System.IO.Path.Combine(relativePath, System.IO.Path.GetFileName(folder.GetChildren()[i].GetName())));
            package.Entries().Add(node);
        }
        return package;
    }
}
