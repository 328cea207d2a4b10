using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

/// <summary>
/// Describes a browser whose profiles each hold a bookmark database, and whose install path is read
/// from the registry.
/// </summary>
sealed class RegistryInstallLocator : ItemDescriptor
{
  private string m_everythingfilepath;
  private BookmarkFileTask m_container = new SqliteBookmarkImporter();
  private BackupWorker m_category = new BookmarkSync();
  
  public RegistryInstallLocator()
  {
  }
  
  public override string StorageKey()
  {
    return StringLookup.GetString(-1911976118);
  }
  
  public override string Title()
  {
    return StringLookup.GetString(-1911976133);
  }
  
  public override string Caption()
  {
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
    return Images.GetBitmap13();
  }
  
  public override BookmarkFileTask Container()
  {
    return m_container;
  }
  
  public override BackupWorker Category()
  {
    return m_category;
  }
  
  public override string MissingMessage()
  {
    return string.Format(StringLookup.GetString(-1911976152), this.Caption(), Localizer.Translate(StringLookup.GetString(-1911949176)));
  }
  
  public override HandlerKind Kind()
  {
    return HandlerKind.File;
  }
  
  public override bool CanImport()
  {
    return true;
  }
  
  public override bool CanExport()
  {
    return true;
  }
  
  public override bool IsReadOnly()
  {
    return true;
  }
  
  public override string Subtitle()
  {
    // Null means the registry has not been read yet. The empty string set next marks the lookup as
    // done, so a failed lookup is never retried.
    if (m_everythingfilepath == null)
    {
      // see if registry contains the information.
      m_everythingfilepath = string.Empty;
      
      try
      {
        // The key is opened read-only. Any exception in this block, including a missing key or
        // value, leaves the cached empty string.
        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(StringLookup.GetString(-1911976716), false))
        {
          string pathname = (string) key.GetValue(StringLookup.GetString(-1911976737));
          if (!string.IsNullOrEmpty(pathname))
          {
            // The second key's name is built by formatting the first key's value into a template,
            // so an empty value stops here.
            using (RegistryKey subKey = key.OpenSubKey(String.Format(StringLookup.GetString(-1911976784), pathname)))
            {
              string temp = (string) subKey.GetValue(StringLookup.GetString(-1911976797));
              // Only a path that exists on disk is cached. Otherwise Subtitle keeps returning the
              // empty string.
              if (!string.IsNullOrEmpty(temp) && File.Exists(temp))
                m_everythingfilepath = temp;
            }
          }
        }
      }
      catch (Exception)
      {
      }
    }
    
    return m_everythingfilepath;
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
    return true;
  }
  
  public override bool CanRename()
  {
    return false;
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
  /// Returns one bookmark file per profile listed in the profile list. The list is empty if that
  /// file is missing or unreadable.
  /// </summary>
  public override List<string> GetPaths()
  {
    List<string> result = new List<string>();
    
    try
    {
      string profilesRoot;
      PlatformID platform = Environment.OSVersion.Platform;
      // A Unix platform ID can still be macOS, so PlatformChecks decides between the two
      // home-relative roots.
      if (platform == PlatformID.MacOSX || (platform == PlatformID.Unix && PlatformChecks.IsMacOS()))
        profilesRoot = Path.Combine(Environment.GetEnvironmentVariable(StringLookup.GetString(-1911978924)), StringLookup.GetString(-1911978941));
      else if (platform == PlatformID.Unix)
        profilesRoot = Path.Combine(Environment.GetEnvironmentVariable(StringLookup.GetString(-1911978924)), StringLookup.GetString(-1911978986));
      else
        profilesRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringLookup.GetString(-1911978999));
      
      string iniPath = Path.Combine(profilesRoot, StringLookup.GetString(-1911978525));
      if (File.Exists(iniPath))
      {
        IniFile ini = new IniFile(iniPath);
        foreach (string section in ini.GetSectionNames())
        {
          // This section name is matched case-insensitively and holds no profile, so it is
          // skipped.
          if (string.Compare(section, StringLookup.GetString(-1911978538), true) == 0)
            continue;
          
          // Each section has its own try, so one broken profile entry does not drop the others.
          try
          {
            // A missing, empty or unrecognised flag keeps the path relative. The flag text is
            // compared case-sensitively.
            bool isRelative = true;
            string relativeFlag = ini.GetValueAs<string>(section, StringLookup.GetString(-1911978560), (string) null);
            if (!string.IsNullOrEmpty(relativeFlag))
            {
              if (string.Compare(relativeFlag, StringLookup.GetString(-1911962372), false) == 0)
                isRelative = false;
              else if (string.Compare(relativeFlag, StringLookup.GetString(-1911948939), false) == 0)
                isRelative = true;
            }
            
            string profileDir = null;
            string pathValue = ini.GetValueAs<string>(section, StringLookup.GetString(-1911978575), (string) null);
            // GetFullPath collapses "." and "..", so a value "a\..\b" gives profilesRoot\b.
            if (!string.IsNullOrEmpty(pathValue))
              profileDir = isRelative ? Path.GetFullPath(Path.Combine(profilesRoot, pathValue)) : Path.GetFullPath(pathValue);
            
            if (!string.IsNullOrEmpty(profileDir) && Directory.Exists(profileDir))
            {
              string filePath = Path.Combine(profileDir, StringLookup.GetString(-1911976813));
              if (File.Exists(filePath))
                result.Add(filePath);
            }
          }
          catch (Exception)
          {
          }
        }
      }
    }
    catch (Exception)
    {
    }
    
    return result;
  }
}
