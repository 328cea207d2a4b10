/*
 * Describes one bookmark source to the host: fixed names, captions built from localized format
 * strings, capability flags, an icon, the task and worker objects it hands out, and where its data
 * lives on disk. Captions chain: Title feeds Caption, and Caption in turn feeds Tooltip,
 * StatusText and MissingMessage. Subtitle searches one registry key once and caches what it finds.
 * GetPaths walks a short list of fallback locations under the user's application-data folder and
 * returns at most one existing file. Both lookups swallow every exception and fall back to an
 * empty result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

internal sealed class BrowserSource : ItemDescriptor
{
    /// <summary>
    /// Null means Subtitle has not run yet; after its first call this holds either a found file
    /// path or an empty string, and is never null again.
    /// </summary>
    private string cachedSubtitle;
    /// <summary>
    /// Created once per instance and returned by Container on every call, so all callers share this
    /// one task object.
    /// </summary>
    private BookmarkFileTask container = new OperaImporter();
    /// <summary>
    /// Created once per instance and returned by Category on every call.
    /// </summary>
    private BackupWorker category = new DefaultImportOptions();

    public BrowserSource()
    {
    }

    /// <summary>
    /// Returns the same lookup entry as Title.
    /// </summary>
    public override string StorageKey()
    {
        return StringLookup.GetString(-1911974447);
    }

    public override string Title()
    {
        return StringLookup.GetString(-1911974447);
    }

    public override string Caption()
    {
        // The translated format string takes Title as its argument; Tooltip and StatusText below
        // wrap this result again.
        return string.Format(Localizer.Translate(StringLookup.GetString(-1911949126)), this.Title());
    }

    public override string Tooltip()
    {
        return string.Format(Localizer.Translate(StringLookup.GetString(-1911949152)), this.Caption());
    }

    public override string StatusText()
    {
        return string.Format(Localizer.Translate(StringLookup.GetString(-1911949138)), this.Caption());
    }

    public override string Description()
    {
        return null;
    }

    public override Image Thumbnail()
    {
        return Images.GetBitmap20();
    }

    public override BookmarkFileTask Container()
    {
        return container;
    }

    public override BackupWorker Category()
    {
        return category;
    }

    public override string MissingMessage()
    {
        // Unlike the other captions, the outer format string is not translated; only the second
        // argument goes through Localizer.
        string path = string.Format(StringLookup.GetString(-1911974435), this.Caption(), Localizer.Translate(StringLookup.GetString(-1911949176)));
        return path;
    }

    public override HandlerKind Kind()
    {
        return HandlerKind.File;
    }

    public override bool CanExport()
    {
        return true;
    }

    public override bool CanImport()
    {
        return true;
    }

    public override bool IsReadOnly()
    {
        return true;
    }

    public override string Subtitle()
    {
        if (this.cachedSubtitle == null)
        {
            // Set before the lookup so that a failed or fruitless search is cached too, and the
            // registry is read at most once per instance.
            this.cachedSubtitle = string.Empty;

            try
            {
                // OpenSubKey returns null for a missing key; the call on the next line then
                // throws, and the catch below leaves the empty string in place.
                using (RegistryKey mainKey = Registry.LocalMachine.OpenSubKey(StringLookup.GetString(-1911974489)))
                {
                    // Despite its name, subKeyName iterates the key's value names; the first value
                    // that passes every check wins and ends the loop.
                    foreach (string subKeyName in mainKey.GetValueNames())
                    {
                        if (subKeyName.StartsWith(StringLookup.GetString(-1911974527)))
                        {
                            string binDir = mainKey.GetValue(subKeyName) as string;
                            // A value counts only if it is a non-empty string naming an existing
                            // directory that holds the expected file; values of other types become
                            // null through the as cast and are skipped.
                            if (!string.IsNullOrEmpty(binDir) && Directory.Exists(binDir) && File.Exists(Path.Combine(binDir, StringLookup.GetString(-1911974534))))
                            {
                                this.cachedSubtitle = Path.Combine(binDir, StringLookup.GetString(-1911974534));
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        return this.cachedSubtitle;
    }

    public override bool CanEdit()
    {
        return true;
    }

    public override bool CanDelete()
    {
        return true;
    }

    public override bool CanMove()
    {
        return false;
    }

    public override bool CanCopy()
    {
        return false;
    }

    public override bool CanRename()
    {
        return true;
    }

    public override bool CanCheck()
    {
        return true;
    }

    public override bool IsFileBased()
    {
        return false;
    }

    public override bool HasChildren()
    {
        return false;
    }

    public override bool IsLinked()
    {
        return false;
    }

    /// <summary>
    /// Collects at most one path: the first success below stops the later fallbacks, and any
    /// exception ends the search with whatever was found so far.
    /// </summary>
    public override List<string> GetPaths()
    {
        List<string> lst = new List<string>();

        try
        {
            string sBookmarkPath = null;

            // Every candidate except the final fallback is checked only when this folder exists.
            string Moz = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringLookup.GetString(-1911974550));

            if (Directory.Exists(Moz))
            {

                string ini = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringLookup.GetString(-1911974580));
                if (File.Exists(ini))
                {
                    IniFile firefoxIni = new IniFile(ini);
                    // First choice is a path read from this ini file's section and key; the null
                    // default means a missing entry leaves sBookmarkPath null.
                    sBookmarkPath = firefoxIni.GetValueAs<string>(StringLookup.GetString(-1911974639), StringLookup.GetString(-1911974650), null);
                }

                // Check for the default profile
                if (string.IsNullOrEmpty(sBookmarkPath))
                {
                    string filePath1 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringLookup.GetString(-1911975169));
                    if (File.Exists(filePath1))
                    {
                        sBookmarkPath = filePath1;
                    }
                }

                // Check for any profile
                if (string.IsNullOrEmpty(sBookmarkPath))
                {
                    // Scans only the top level of Moz for files matching the pattern, and takes
                    // the first one whose ini entry yields a non-empty path.
                    string[] fileList = Directory.GetFiles(Moz, StringLookup.GetString(-1911974592), SearchOption.TopDirectoryOnly);
                    foreach (string file in fileList)
                    {
                        IniFile profileIni = new IniFile(file);
                        sBookmarkPath = profileIni.GetValueAs<string>(StringLookup.GetString(-1911974639), StringLookup.GetString(-1911974650), null);
                        if (!string.IsNullOrEmpty(sBookmarkPath))
                        {
                            break;
                        }
                    }
                }

                // A path found above but missing on disk is not added; because sBookmarkPath is
                // then non-empty, the final fallback is skipped as well.
                if (!string.IsNullOrEmpty(sBookmarkPath) && File.Exists(sBookmarkPath))
                {
                    lst.Add(sBookmarkPath);
                }
            }

            // Reached with an empty path when Moz is absent or no candidate was found; the single
            // fixed file is then the last option.
            if (string.IsNullOrEmpty(sBookmarkPath))
            {
                string filePath2 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringLookup.GetString(-1911975232));
                if (File.Exists(filePath2))
                {
                    lst.Add(filePath2);
                }
            }
        }

        catch (Exception) { }


        return lst;
    }
}
