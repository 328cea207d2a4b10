using System;
using System.Text;
using System.ComponentModel;
using System.IO;
using PrileDex.Transmute.Bookmarks.Structure;

/// <summary>
/// Base task class that opens or creates a bookmark location and processes it.
/// </summary>
internal class BookmarkFileTask : BackgroundTaskBase
{
	#region Fields

	/// <summary>
	/// Comes from the constructor or is replaced by a DoWork argument in ReadArguments.
	/// </summary>
	BookmarkContext argument;

	#endregion

	#region Constructors

	public BookmarkFileTask()
	{
	}

	public BookmarkFileTask(BookmarkContext argument)
	{
		this.argument = argument;
	}

	protected BookmarkContext GetArguments()
	{
		return this.argument;
	}

	protected void SetArguments(BookmarkContext value)
	{
		this.argument = value;
	}

	#endregion

	#region Base Methods

	protected virtual void ResetProgress()
	{
		GetProgressTracker().ResetWeights();
	}

	public override void ResetState()
	{
		base.ResetState();
		ResetProgress();
	}

	protected virtual void ReadArguments(DoWorkEventArgs e)
	{
		// No argument keeps the constructor's context. The as-cast turns an argument of any other
		// type into null, which ValidateArguments rejects.
		if (e.Argument != null)
			this.SetArguments(e.Argument as BookmarkContext);
	}

	/// <summary>
	/// Checks the task argument.
	/// </summary>
	protected virtual void ValidateArguments()
	{
		if (GetArguments() == null ||
			GetArguments().GetDocument() == null ||
			GetArguments().GetPlace() == null)
				throw new ArgumentNullException();

		// The handler is looked up by name; an unregistered name throws KeyNotFoundException from
		// the dictionary indexer.
		if (BookmarkHandlerRegistry.GetInstance().GetHandlers()[GetArguments().GetPlace().BookmarkHandler].Kind() == 
			HandlerKind.File ||
			BookmarkHandlerRegistry.GetInstance().GetHandlers()[GetArguments().GetPlace().BookmarkHandler].Kind() == 
			HandlerKind.Folder)
		{
			// File and folder handlers need a path, unless creation is both requested and
			// supported by the handler.
			if (GetArguments().GetPlace().Path == null)
			{
				if (GetArguments().GetPlace().Create == false ||
					BookmarkHandlerRegistry.GetInstance().GetHandlers()[GetArguments().GetPlace().BookmarkHandler].CanExport()==false)
				throw new ArgumentNullException();
			}
		}
	}

	protected virtual void OnPrepare()
	{
	}

	/// <summary>
	/// Creates the root folder in which the operations are performed.
	/// </summary>
	protected virtual void CreateRootFolder()
	{
		Folder home = new Folder();
		home.SetIsSelected(false);
		home.SetIsExpanded(false);
		home.SetIsChecked(false);
		home.SetUrl(StringLookup.GetString(-1911973733));
		home.SetParent(GetArguments().GetDocument());
		GetArguments().GetDocument().GetChildren().Add(home);
		GetArguments().GetDocument().SetRootFolder(home);
	}

	#endregion

	#region Virtual Methods

	protected virtual void OnOverwrite()
	{
	}

	protected virtual void OnCreate()
	{
	}

	protected virtual bool TargetExists()
	{
		// Overwrite makes the target count as missing, so OnDoWork goes to the Create branch, and
		// throws if Create is off.
		if (GetArguments().GetPlace().Overwrite)
			return false;

		BookmarkHandler hdl = BookmarkHandlerRegistry.GetInstance().GetHandlers()[GetArguments().GetPlace().BookmarkHandler];
		if (hdl.Kind() == HandlerKind.File)
		{
			if (File.Exists(GetArguments().GetPlace().Path))
				return true;
			else
				return false;
		}
		else if (hdl.Kind() == HandlerKind.Folder)
		{
			if (Directory.Exists(GetArguments().GetPlace().Path))
				return true;
			else
				return false;
		}

		// Handlers that are neither file nor folder kinds always count as existing.
		return true;
	}

	/// <summary>
	/// Overrides the main method and calls the virtual ones.
	/// </summary>
	protected override void OnDoWork(object _sender, DoWorkEventArgs e)
	{
		this.ResetProgress();
		this.OnPrepare();
		this.UpdateProgressTo(0);

		// Arguments are read and validated only after progress is reset, so a failure leaves
		// progress at 0.
		this.ReadArguments(e);

		this.ValidateArguments();

		// Both branches first add a fresh root folder to the session document, then call their
		// hook.
		if (TargetExists())
		{
			CreateRootFolder();
			OnOverwrite();
		}
		else if (GetArguments().GetPlace().Create)
		{
			CreateRootFolder();
			OnCreate();
		}
		else
			throw new Exception(Localizer.Translate(StringLookup.GetString(-1911973754)));

		this.UpdateProgressTo(100);
		// The result is the session document, now holding the new root folder.
		e.Result = GetArguments().GetDocument();
	}

	#endregion
}
