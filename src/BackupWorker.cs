using System;
using System.Net;
using System.ComponentModel;
using System.IO;

/// <summary>
/// A useful base class for saving to bookmarks. Saves to file bookmarks by default.
/// </summary>
internal class BackupWorker : BackgroundTaskBase {
	/// <summary>
	/// Stays null until it is given to the constructor or set from the worker argument in
	/// ReadArgument.
	/// </summary>
	private BookmarkContext job;

	public BackupWorker() { }

	/// <summary>
	/// Constructs a bookmark saver with the specified parameters.
	/// </summary>
	/// <param name="job">Parameter list to pass to the saver.</param>
	public BackupWorker( BookmarkContext job ) {
		this.job = job;
	}

	/// <summary>
	/// Gets the parameter list being used to save the track.
	/// </summary>
	/// <returns>The parameter list.</returns>
	protected BookmarkContext GetJob() {
		return job;
	}

	/// <summary>
	/// Sets the parameter list being used to save the track.
	/// </summary>
	protected void SetJob( BookmarkContext job ) {
		this.job = job;
	}

	/// <summary>
	/// Called when first starting the saving process. Informs the user that the save process is beginning.
	/// </summary>
	protected virtual void ReportStarting() {
		// Called both from ResetState and at the start of OnDoWork, before the job is read. It
		// must not depend on the job.
		GetProgressTracker().ClearEntries();
	}

	/// <summary>
	/// Called before starting the loader's background worker. Informs the user that the save process is beginning.
	/// </summary>
	public override void ResetState() {
		base.ResetState();
		ReportStarting();
	}

	/// <summary>
	/// Called when saving from a background worker thread. Takes the parameter list from the worker's argument.
	/// </summary>
	/// <param name="e">Worker arguments holding the parameter list.</param>
	protected virtual void ReadArgument( System.ComponentModel.DoWorkEventArgs e ) {
		// No argument keeps the constructor's job. If the argument is not a BookmarkContext, "as"
		// gives null, and ValidateJob then throws.
		if ( e.Argument != null )
			SetJob( e.Argument as BookmarkContext );
		ResolveLicense();
	}

	/// <summary>
	/// Called when beginning to save the parameter list's track.
	/// </summary>
	protected virtual void ValidateJob() {
		// These null checks come first so the later checks can call through the job without a
		// NullReferenceException.
		if ( GetJob() == null || GetJob().GetDocument() == null || GetJob().GetPlace() == null ) {
			throw new ArgumentNullException();
		}
		// A place may have a null Path only when its handler reports HandlerKind.HardCode.
		if ( GetJob().GetPlace().Path == null && BookmarkHandlerRegistry.GetInstance().GetHandlers()[ GetJob().GetPlace().BookmarkHandler ].Kind() != HandlerKind.HardCode ) {
			throw new ArgumentNullException();
		}
	}

	/// <summary>
	/// Called before the save runs. By default, no implementation is given.
	/// </summary>
	protected virtual void OnBeforeRun() {
	}

	/// <summary>
	/// Called to check if the current file should be backed up before saving. This will return true, by default, if the handler allows backups and the save path exists as a file or folder.
	/// </summary>
	/// <returns>True if backup should occure, false otherwise.</returns>
	protected virtual bool ShouldBackup() {
		BookmarkHandler handlerData = BookmarkHandlerRegistry.GetInstance().GetHandlers()[ GetJob().GetPlace().BookmarkHandler ];
		// No backup when the place turns it off, the handler disallows it, or
		// BackupOnlyWhenChanged is set and the document check returns false.
		if ( !GetJob().GetPlace().Backup || !handlerData.CanImport() || GetJob().GetPlace().BackupOnlyWhenChanged && !GetJob().GetDocument().IsPinned() ) {
			return false;
		}
		// Only File and Directory handlers can back up, and only when the path exists. Every other
		// kind returns false.
		if ( handlerData.Kind() == HandlerKind.File ) {
			if ( File.Exists( GetJob().GetPlace().Path ) ) {
				return true;
			}
			return false;
		}
		else if ( handlerData.Kind() == HandlerKind.Folder ) {
			if ( Directory.Exists( GetJob().GetPlace().Path ) ) {
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Gets the path of the file to backup to before the current save.
	/// </summary>
	/// <returns>The path for a backup file.</returns>
	protected virtual Uri GetBackupUri() {
		string s1path = null;
		// BackupPath takes precedence over Path for both the folder and the file name. If both are
		// empty, both parts stay null.
		if ( !string.IsNullOrEmpty( GetJob().GetPlace().BackupPath ) ) {
			s1path = Path.GetDirectoryName( GetJob().GetPlace().BackupPath );
		}
		else if ( !string.IsNullOrEmpty( GetJob().GetPlace().Path ) ) {
			s1path = Path.GetDirectoryName( GetJob().GetPlace().Path );
		}
		string filename = null;
		if ( !string.IsNullOrEmpty( GetJob().GetPlace().BackupPath ) ) {
			filename = Path.GetFileName( GetJob().GetPlace().BackupPath );
		}
		else if ( !string.IsNullOrEmpty( GetJob().GetPlace().Path ) ) {
			filename = Path.GetFileName( GetJob().GetPlace().Path );
		}
		// The format gets the name without extension, the local time and the extension, in that
		// order.
		if ( GetJob().GetPlace().BackupAppendTimestamp ) {
			DateTime now = DateTime.Now;
			filename = String.Format( StringLookup.GetString( -1911973689 ), Path.GetFileNameWithoutExtension( filename ), now.ToString( StringLookup.GetString( -1911973699 ) ), Path.GetExtension( filename ) );
		}
		// new Uri requires an absolute URI. A result that isn't absolute throws
		// UriFormatException.
		return new Uri( s1path + StringLookup.GetString( -1911979614 ) + filename );
	}

	/// <summary>
	/// Called to backup the track.
	/// </summary>
	protected virtual void RunBackup() {
		UploadBackup();
	}

	/// <summary>
	/// Backs up the file to the backup path.
	/// </summary>
	protected virtual void UploadBackup() {
		UploadBackup( GetBackupUri() );
	}

	/// <summary>
	/// Backs up the file to the specified path.
	/// </summary>
	/// <param name="backupServerUrl">The path to backup the track to.</param>
	protected virtual void UploadBackup( Uri backupServerUrl ) {
		// The source is read with the place's credentials. The copy is written with the
		// credentials from the backup URI.
		byte[] array = UriTransfer.DownloadBytes( new Uri( GetJob().GetPlace().Path ), new NetworkCredential( GetJob().GetPlace().Username, GetJob().GetPlace().Password ) );
		string backupServerUsername = string.Empty;
		string backupServerPassword = string.Empty;
		// Splits into at most two parts, so everything after the first separator becomes the
		// password. Empty user info leaves both values empty.
		string[] backupServerUrlUserInfoSplit = backupServerUrl.UserInfo.Split( new string[] { StringLookup.GetString( -1911951307 ) }, 2, StringSplitOptions.RemoveEmptyEntries );
		if ( backupServerUrlUserInfoSplit.Length >= 1 ) {
			backupServerUsername = backupServerUrlUserInfoSplit[ 0 ];
		}
		if ( backupServerUrlUserInfoSplit.Length >= 2 ) {
			backupServerPassword = backupServerUrlUserInfoSplit[ 1 ];
		}
		UriTransfer.UploadBytes( array, backupServerUrl, new NetworkCredential( backupServerUsername, backupServerPassword ) );
	}

	/// <summary>
	/// Called when a file is to be created. For server-type savers, this will typically be an HTTP request. By default, no implementation is given.
	/// </summary>
	protected virtual void AfterConnectionCheck() {
	}

	/// <summary>
	/// Called when the save process is finishing up. By default, no implementation is given.
	/// </summary>
	protected virtual void AfterBackupCheck() {
	}

	/// <summary>
	/// Gets the current license.
	/// </summary>
	/// <returns>The license in use.</returns>
	private License ResolveLicense() {
		if ( LicenseStore.GetLicense() is TypeLicense ) {
			return ( TypeLicense ) LicenseStore.GetLicense();
		}
		return ( BasicLicense ) LicenseStore.GetLicense();
	}

	/// <summary>
	/// Called when a background worker is saving the track.
	/// </summary>
	protected override void OnDoWork( object sender, DoWorkEventArgs e ) {
		ReportStarting();
		OnBeforeRun();
		// An exception from any later step skips the report of 100.
		UpdateProgressTo( 0 );
		ReadArgument( e );
		ValidateJob();
		// ShouldBackup is checked on both paths. The connection and after-backup hooks run only
		// when the document check returns true.
		if ( GetJob().GetDocument().IsPinned() ) {
			AfterConnectionCheck();
			if ( ShouldBackup() ) {
				RunBackup();
			}
			AfterBackupCheck();
		}
		else if ( ShouldBackup() ) {
			RunBackup();
		}
		UpdateProgressTo( 100 );
	}
}
