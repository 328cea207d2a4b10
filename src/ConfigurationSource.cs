/*
 * Describes one bookmark source to the rest of the program: its display texts, icon, capabilities
 * and the file location where its data may be found. Title and StorageKey come from the same
 * lookup key, so they always return the same string. The caption-based texts are built by
 * formatting translated templates around Title. GetPaths probes a single platform-dependent
 * location and reports it only if a file is there.
 */
using System;
using System.Collections.Generic;

internal sealed class ConfigurationSource : ItemDescriptor {
    /// <summary>
    /// Both helpers are created once per instance, so Container and Category return the same
    /// objects on every call.
    /// </summary>
    private BookmarkFileTask containerTask = new ImportTask();
    private BackupWorker categoryWorker = new BookmarkXmlExporter();
    public ConfigurationSource() {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string StorageKey() {
        return StringLookup.GetString(-1911973989);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Title() {
        return StringLookup.GetString(-1911973989);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Caption() {
        // Tooltip, StatusText and MissingMessage all build on Caption, so changing Title or this
        // format changes all of them.
        return string.Format(Localizer.Translate(StringLookup.GetString(-1911949126)), Title());
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Tooltip() {
        return string.Format(Localizer.Translate(StringLookup.GetString(-1911949152)), Caption());
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string StatusText() {
        return string.Format(Localizer.Translate(StringLookup.GetString(-1911949138)), Caption());
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Description() {
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Drawing.Image Thumbnail() {
        return Images.GetBitmap18();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override BookmarkFileTask Container() {
        return containerTask;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override BackupWorker Category() {
        return categoryWorker;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string MissingMessage() {
        return string.Format(StringLookup.GetString(-1911974005), Caption(), Localizer.Translate(StringLookup.GetString(-1911949176)));
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override HandlerKind Kind() {
        return HandlerKind.File;
    }
    /// <summary>
    /// Import, export, edit, delete, move and check are enabled; copy and rename are refused.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override bool CanImport() {
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool CanExport() {
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool CanEdit() {
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool CanDelete() {
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool CanMove() {
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool CanCopy() {
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool CanRename() {
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool CanCheck() {
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsFileBased() {
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool HasChildren() {
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsLinked() {
        return false;
    }
    /// <summary>
    /// Returns a list with zero or one entry. On macOS and Unix the base directory comes from an
    /// environment variable; elsewhere it is the roaming application-data folder. Either one is
    /// combined with a fixed relative name, and the path is kept only if a file exists there.
    /// </summary>
    public override List<string> GetPaths() {
        List<string> paths = new List<string>();
        try {
            string path = null;
            if (Environment.OSVersion.Platform == PlatformID.MacOSX || Environment.OSVersion.Platform == PlatformID.Unix) {
                // If the variable is unset, Path.Combine throws ArgumentNullException, which the
                // empty catch turns into an empty list.
                path = System.IO.Path.Combine(Environment.GetEnvironmentVariable(StringLookup.GetString(-1911978924)), StringLookup.GetString(-1911974035));
            } else {
                path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringLookup.GetString(-1911974081));
            }
            // File.Exists returns false rather than throwing for missing or inaccessible paths,
            // and also returns false for a directory with that name.
            if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path)) {
                paths.Add(path);
            }
        } catch (Exception) {
        }
        // Any exception during probing leaves the list empty, so callers see "not found" rather
        // than an error.
        return paths;
    }
}
