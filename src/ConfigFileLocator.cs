using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

/// <summary>
/// Describes a browser whose profiles each hold an HTML bookmark file. No install path is looked
/// up, and browsing is turned off.
/// </summary>
sealed class ConfigFileLocator : ItemDescriptor
{
  private BookmarkFileTask m_container = new BookmarkImporter2();
  private BackupWorker m_category = new BookmarkHtmlWriter();
  
  public ConfigFileLocator()
  {
  }
  
  public override string StorageKey()
  {
    return StringLookup.GetString(-1911978840);
  }
  
  public override string Title()
  {
    return StringLookup.GetString(-1911978850);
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
    return Images.GetBitmap12();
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
    return string.Format(StringLookup.GetString(-1911978868), this.Caption(), Localizer.Translate(StringLookup.GetString(-1911949176)));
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
  /// Same profile-list walk as the database variant, but it collects a different file name. It
  /// returns an empty list when the profile list is missing or fails to read.
  /// </summary>
  public override List<string> GetPaths()
  {
    List<string> result = new List<string>();
    
    try
    {
      string profilesRoot;
      PlatformID platform = Environment.OSVersion.Platform;
      // A Unix platform ID can still be macOS, so PlatformChecks picks the root.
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
          // The non-profile section is skipped by a case-insensitive name match.
          if (string.Compare(section, StringLookup.GetString(-1911978538), true) == 0)
            continue;
          
          // A failure in one section only loses that profile.
          try
          {
            // The path is treated as relative unless the flag exactly matches the absolute value.
            // Case matters.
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
            // With a relative value, "x\..\y" becomes profilesRoot\y.
            if (!string.IsNullOrEmpty(pathValue))
              profileDir = isRelative ? Path.GetFullPath(Path.Combine(profilesRoot, pathValue)) : Path.GetFullPath(pathValue);
            
            if (!string.IsNullOrEmpty(profileDir) && Directory.Exists(profileDir))
            {
              string filePath = Path.Combine(profileDir, StringLookup.GetString(-1911978564));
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
