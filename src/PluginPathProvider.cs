using System;
using System.Collections.Generic;
using System.IO;

internal sealed class PluginPathProvider : ItemDescriptor 
{
	private BookmarkFileTask importTask = new BookmarkImporter();
	private BackupWorker exportWorker = new BookmarkExporter3();

	public PluginPathProvider() 
		: base()
	{
	
	}

	public override string StorageKey()
	{
		return "google_chrome";
	}

	public override string Title()
	{
		return "Google Chrome";
	}

	public override string Caption()
	{
        return string.Format(Localizer.Translate("516"), Title());
	}

	public override string Tooltip()
	{
        return string.Format(Localizer.Translate("530"), Caption());
	}

	public override string StatusText()
	{
        return string.Format(Localizer.Translate("522"), Caption());
	}

	public override string Subtitle()
	{
		return null;
	}

	public override System.Drawing.Image Thumbnail()
	{
		return Images.GetBitmap13();
	}

	public override BookmarkFileTask Container()
	{
		return importTask;
	}

	public override BackupWorker Category()
	{
		return exportWorker;
	}

	public override string MissingMessage()
	{
        return string.Format("{0} {1}", Caption(), Localizer.Translate("479"));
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

	public override bool IsHidden()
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
	/// Collects every bookmark file for every profile listed in the browser's "Local State" file,
	/// read as an IniFile whose section names are the profiles. Returns an empty list when that
	/// file is absent or any step outside a profile fails.
	/// </summary>
	public override List<string> GetPaths()
	{
		List<string> returnList = new List<string>();

		try
		{
			string chromeRoot = null;

            // OSX seems to be either MacOSX or Unix
			if (Environment.OSVersion.Platform == PlatformID.MacOSX || (Environment.OSVersion.Platform == PlatformID.Unix && PlatformChecks.IsMacOS()))
			{
				// The profile root depends on the platform; the macOS test must come first, since
				// macOS may also report itself as Unix.
				chromeRoot = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library/Application Support/Google/Chrome");
			}
            // Linux just Unix
			else if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				chromeRoot = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".config/chromium");
			}
            // Win 7+
			else
			{
				chromeRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Google\\Chrome\\User Data");
			}

			string chromeStateFile = Path.Combine(chromeRoot, "Local State");
			// Without a "Local State" file there is no profile list, so nothing is returned.
			if (File.Exists(chromeStateFile))
			{
				IniFile stateFile = new IniFile(chromeStateFile);
				foreach (string profileName in stateFile.GetSectionNames())
				{
					// The "All_Profiles" section (any case) is not a profile, so it is skipped.
					if (string.Compare(profileName, "All_Profiles", true) != 0)
					{
						// A failure in one profile only drops that profile; the others are still
						// scanned.
						try
						{
							// "IGNORED" means profile_dir is resolved on its own; "(Default
							// Folder)", any other value or no value means it is taken under the
							// browser root. Both matches are case-sensitive.
							bool absoluteProfileRoot = true;
							string relativeProfilesRoot = stateFile.GetValueAs<string>(profileName, "user_data_dir", null);
							if (!string.IsNullOrEmpty(relativeProfilesRoot))
							{
								if (string.Compare(relativeProfilesRoot, "IGNORED", false) == 0)
								{
									absoluteProfileRoot = false;
								}
								else if (string.Compare(relativeProfilesRoot, "(Default Folder)", false) == 0)
								{
									absoluteProfileRoot = true;
								}
							}

							string absoluteProfilesRoot = null;
							string profilesRootDirectory = stateFile.GetValueAs<string>(profileName, "profile_dir", null);
							if (!string.IsNullOrEmpty(profilesRootDirectory))
							{
								if (!absoluteProfileRoot)
								{
									absoluteProfilesRoot = Path.GetFullPath(profilesRootDirectory);
								}
								else
								{
									// A profile_dir of "Default" gives "<root>/Default"; a rooted
									// profile_dir is kept as it is by Path.Combine.
									absoluteProfilesRoot = Path.GetFullPath(Path.Combine(chromeRoot, profilesRootDirectory));
								}
							}

							if (!string.IsNullOrEmpty(absoluteProfilesRoot) && Directory.Exists(absoluteProfilesRoot))
							{
								// "Bookmarks" is opened as a folder, and every file at its top
								// level whose name starts with "Bookmarks" is returned.
								string profileDirectory = Path.Combine(absoluteProfilesRoot, "Bookmarks");
								if (!string.IsNullOrEmpty(profileDirectory) && Directory.Exists(profileDirectory))
								{
									foreach (string sourceFile in Directory.GetFiles(profileDirectory, "Bookmarks*", SearchOption.TopDirectoryOnly))
									{
										if (File.Exists(sourceFile))
										{
											returnList.Add(sourceFile);
										}
									}
								}
							}
						}
						catch (Exception)
						{
                            // Ignore unimportant failures in this method
						}
					}
				}
			}
		}
		catch (Exception)
		{
            // Ignore unimportant failures in this method
		}

		return returnList;
	}
}
