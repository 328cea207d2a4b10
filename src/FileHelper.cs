/*
 * File-system helpers that create missing parent directories before writing, and copy or move
 * whole directory trees. The tree walkers call themselves for each subdirectory and hand each file
 * to CopyFile or MoveFile, passing both flags down unchanged. After moving its contents,
 * MoveDirectory removes a source folder if it has become empty.
 */
using System.IO;

internal sealed class FileHelper
{
    // Methods
    public static void EnsureDirectory(string filePath)
    {
        string directory = Path.GetDirectoryName(filePath);
        // A bare file name has no directory part, so nothing is created; for example "a.txt" gives
        // an empty directory string and path stays null.
        string path = string.IsNullOrEmpty(directory) ? null : Path.GetFullPath(directory);
        if ((path != null) && !Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    public static FileStream CreateFile(string path)
    {
        return CreateFile(path, false);
    }

    public static FileStream CreateFile(string path, bool deleteDirectory)
    {
        // If path is an existing directory, it is removed only when deleteDirectory is set, and
        // Directory.Delete without recursion throws if that folder is not empty.
        if (Directory.Exists(path))
        {
            if (deleteDirectory)
            {
                Directory.Delete(path);
            }
        }
        else
        {
            EnsureDirectory(path);
        }
        return File.Create(path);
    }

    public static StreamWriter CreateText(string path)
    {
        return CreateText(path, false);
    }

    public static StreamWriter CreateText(string path, bool deleteDirectory)
    {
        if (Directory.Exists(path))
        {
            if (deleteDirectory)
            {
                Directory.Delete(path);
            }
        }
        else
        {
            EnsureDirectory(path);
        }
        return File.CreateText(path);
    }

    public static void MoveDirectory(string src, string dst)
    {
        // These defaults overwrite existing target files and leave any directory that sits at a
        // target file path alone.
        MoveDirectory(src, dst, true, false);
    }

    public static void MoveDirectory(string src, string dst, bool overwrite, bool overwriteAllDirectories)
    {
        if (!Directory.Exists(dst))
        {
            Directory.CreateDirectory(dst);
        }
        foreach (string str in Directory.GetFileSystemEntries(src))
        {
            if (Directory.Exists(str))
            {
                MoveDirectory(str, Path.Combine(dst, Path.GetFileName(str)), overwrite, overwriteAllDirectories);
            }
            else if (File.Exists(str))
            {
                MoveFile(str, Path.Combine(dst, Path.GetFileName(str)), overwrite, overwriteAllDirectories);
            }
        }
        // The source is listed again after the moves and deleted only if nothing is left, so any
        // remaining entry keeps the folder in place.
        if (Directory.GetFileSystemEntries(src).Length == 0)
        {
            Directory.Delete(src);
        }
    }

    public static void CopyFile(string src, string dst, bool overwrite, bool overwriteAllDirectories)
    {
        // When the flag is set, an existing directory at dst is removed, but only if it is empty;
        // otherwise the parent of dst is created.
        if (Directory.Exists(dst) && overwriteAllDirectories)
        {
            Directory.Delete(dst);
        }
        else
        {
            EnsureDirectory(dst);
        }
        File.Copy(src, dst, overwrite);
    }

    public static void MoveFile(string src, string dst, bool overwrite, bool overwriteAllDirectories)
    {
        if (Directory.Exists(dst))
        {
            if (overwriteAllDirectories)
            {
                Directory.Delete(dst);
            }
        }
        else
        {
            EnsureDirectory(dst);
        }
        // File.Move does not replace an existing target, so the target is deleted first when
        // overwrite is true; with overwrite false an existing target makes File.Move throw.
        if (File.Exists(dst) && overwrite)
        {
            File.Delete(dst);
        }
        File.Move(src, dst);
    }

    public static void CopyDirectory(string src, string dst)
    {
        // These are the same defaults as MoveDirectory, but the source tree is left in place.
        CopyDirectory(src, dst, true, false);
    }

    public static void CopyDirectory(string src, string dst, bool overwrite, bool overwriteAllDirectories)
    {
        if (!Directory.Exists(dst))
        {
            Directory.CreateDirectory(dst);
        }
        foreach (string str in Directory.GetFileSystemEntries(src))
        {
            if (Directory.Exists(str))
            {
                CopyDirectory(str, Path.Combine(dst, Path.GetFileName(str)), overwrite, overwriteAllDirectories);
            }
            else if (File.Exists(str))
            {
                CopyFile(str, Path.Combine(dst, Path.GetFileName(str)), overwrite, overwriteAllDirectories);
            }
        }
    }
}
