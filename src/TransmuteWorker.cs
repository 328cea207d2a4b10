/*
 * Runs each activity of an ActivityLog through a fixed sequence of stages: import source and
 * target, merge, remove duplicates, validate and sort each document, optionally let the user
 * review them, then export both. Each stage starts another background task and blocks this
 * worker's thread on ProcessWaitHandle. The completed handler stores the result in
 * PreviousTaskResult and sets the handle, and the stage then turns that result into a cancel or
 * error exception. Progress goes to a tracker entry keyed by activity index and stage; currentStep
 * picks the entry that the progress handler writes to. A cancel sets e.Cancel and ends the run,
 * and other failures are wrapped with the activity and step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Processing;
using PrileDex.Transmute.Bookmarks.Structure;

internal sealed class TransmuteWorker : BackgroundTaskBase
{
	/// <summary>
	/// Replaced by the work argument in OnDoWork and set to null by ResetState.
	/// </summary>
	private ActivityLog settings = new ActivityLog();

	/// <summary>
	/// Holds the Clone of each activity in the settings; path filling and the stage loop work on
	/// these.
	/// </summary>
	private List<Activity> activities = new List<Activity>();

	private string currentStep = string.Empty;

	public TransmuteWorker()
		: base()
	{

	}

	protected ActivityLog GetSettings()
	{
		return settings;
	}

	protected void SetSettings(ActivityLog value)
	{
		settings = value;
	}

	protected List<Activity> GetActivities()
	{
		return activities;
	}

	protected void SetActivities(List<Activity> value)
	{
		activities = value;
	}

	/// <summary>
	/// Created signalled; each stage resets it before starting its task, so a completion that
	/// arrives early is not lost, and waits on it afterwards.
	/// </summary>
	private ManualResetEvent ProcessWaitHandle { get; set; } = new ManualResetEvent(true);

	/// <summary>
	/// Written by navigator_RunWorkerCompleted and read by a stage only after WaitOne returns.
	/// </summary>
	private RunWorkerCompletedEventArgs PreviousTaskResult { get; set; }

	/// <summary>
	/// Reads a place into a new Document through the Container of the handler registered for that
	/// place's BookmarkHandler, and returns the Document once that task has completed without
	/// error.
	/// </summary>
	private Document GetDocument(BookmarksPlace place)
	{
		Document doc = new Document();

		var handler = BookmarkHandlerRegistry.GetInstance().GetHandlers()[place.BookmarkHandler].Container();
		if (handler == null)
		{
			throw new ArgumentNullException();
		}

		handler.ResetState();
		ProcessWaitHandle.Reset();
		handler.AddProgressChangedHandler(navigator_ProgressChanged);
		handler.AddCompletedHandler(navigator_RunWorkerCompleted);

		BookmarkContext taskArgs = new BookmarkContext(place, doc, this);
		// A nonzero result of masking the context with ExecutedFromCommandLine converts to true,
		// so the handler runs busy only for command-line runs.
		taskArgs.SetBusy(Convert.ToBoolean(GetSettings().GetContext() & ActivityContext.ExecutedFromCommandLine));
		handler.RunAsync(taskArgs);

		ProcessWaitHandle.WaitOne();
		// Handlers are detached after each wait, so a handler instance reused for a later place
		// does not call back twice.
		handler.RemoveCompletedHandler(navigator_RunWorkerCompleted);
		handler.RemoveProgressChangedHandler(navigator_ProgressChanged);

		// An explicit cancel and a TaskCancelException error both count as cancellation; any other
		// error is wrapped in TaskErrorException with a localized message.
		if (PreviousTaskResult.Cancelled ||
			(PreviousTaskResult.Error is TaskCancelException))
		{
			throw new TaskCancelException();
		}
		else if (PreviousTaskResult.Error != null)
		{
			throw new TaskErrorException(StringLookup.GetString(-1911969864), PreviousTaskResult.Error);
		}

		return doc;
	}

	/// <summary>
	/// Merges the two imported documents with a new BookmarkSyncWorker, using the same start, wait
	/// and result checks as the import.
	/// </summary>
	private void MergeDocuments(Activity task, Document source, Document target)
	{
		BookmarkSyncWorker merger = new BookmarkSyncWorker();
		if (merger == null)
		{
			throw new ArgumentNullException();
		}

		ProcessWaitHandle.Reset();
		merger.AddProgressChangedHandler(navigator_ProgressChanged);
		merger.AddCompletedHandler(navigator_RunWorkerCompleted);

		PortingContext taskArgs = new PortingContext(task, source, target, this);
		merger.RunAsync(taskArgs);

		ProcessWaitHandle.WaitOne();
		merger.RemoveCompletedHandler(navigator_RunWorkerCompleted);
		merger.RemoveProgressChangedHandler(navigator_ProgressChanged);

		if (PreviousTaskResult.Cancelled ||
			(PreviousTaskResult.Error is TaskCancelException))
		{
			throw new TaskCancelException();
		}
		else if (PreviousTaskResult.Error != null)
		{
			throw new TaskErrorException(StringLookup.GetString(-1911969864), PreviousTaskResult.Error);
		}
	}

	/// <summary>
	/// Writes a document back through the Category of the handler registered for the place, which
	/// is a different entry point from the one used by GetDocument.
	/// </summary>
	private void ExportDocument(BookmarksPlace place, Document document)
	{
		var handler = BookmarkHandlerRegistry.GetInstance().GetHandlers()[place.BookmarkHandler].Category();
		if (handler == null)
		{
			throw new ArgumentNullException();
		}

		handler.ResetState();
		ProcessWaitHandle.Reset();
		handler.AddProgressChangedHandler(navigator_ProgressChanged);
		handler.AddCompletedHandler(navigator_RunWorkerCompleted);

		BookmarkContext taskArgs = new BookmarkContext(place, document, this);
		taskArgs.SetBusy(Convert.ToBoolean(GetSettings().GetContext() & ActivityContext.ExecutedFromCommandLine));
		handler.RunAsync(taskArgs);

		ProcessWaitHandle.WaitOne();
		handler.RemoveCompletedHandler(navigator_RunWorkerCompleted);
		handler.RemoveProgressChangedHandler(navigator_ProgressChanged);

		if (PreviousTaskResult.Cancelled ||
			(PreviousTaskResult.Error is TaskCancelException))
		{
			throw new TaskCancelException();
		}
		else if (PreviousTaskResult.Error != null)
		{
			throw new TaskErrorException(StringLookup.GetString(-1911969864), PreviousTaskResult.Error);
		}
	}

	/// <summary>
	/// Sorts one document with a new BookmarkSortWorker, using the same start, wait and result
	/// checks.
	/// </summary>
	private void SortDocument(BookmarksPlace place, Document document)
	{
		BookmarkSortWorker sorter = new BookmarkSortWorker();
		if (sorter == null)
		{
			throw new ArgumentNullException();
		}

		ProcessWaitHandle.Reset();
		sorter.AddProgressChangedHandler(navigator_ProgressChanged);
		sorter.AddCompletedHandler(navigator_RunWorkerCompleted);
		sorter.RunAsync(new BookmarksContext(place, document, this));
		ProcessWaitHandle.WaitOne();

		sorter.RemoveCompletedHandler(navigator_RunWorkerCompleted);
		sorter.RemoveProgressChangedHandler(navigator_ProgressChanged);
		if (PreviousTaskResult.Cancelled ||
			(PreviousTaskResult.Error is TaskCancelException))
		{
			throw new TaskCancelException();
		}
		else if (PreviousTaskResult.Error != null)
		{
			throw new TaskErrorException(StringLookup.GetString(-1911969864), PreviousTaskResult.Error);
		}
	}

	/// <summary>
	/// Runs a new ValidateWorker over one document, using the same pattern.
	/// </summary>
	private void ValidateDocument(BookmarksPlace place, Document document)
	{
		ValidateWorker validator = new ValidateWorker();
		if (validator == null)
		{
			throw new ArgumentNullException();
		}

		ProcessWaitHandle.Reset();
		validator.AddProgressChangedHandler(navigator_ProgressChanged);
		validator.AddCompletedHandler(navigator_RunWorkerCompleted);
		validator.RunAsync(new BookmarksContext(place, document, this));
		ProcessWaitHandle.WaitOne();

		validator.RemoveCompletedHandler(navigator_RunWorkerCompleted);
		validator.RemoveProgressChangedHandler(navigator_ProgressChanged);
		if (PreviousTaskResult.Cancelled ||
			(PreviousTaskResult.Error is TaskCancelException))
		{
			throw new TaskCancelException();
		}
		else if (PreviousTaskResult.Error != null)
		{
			throw new TaskErrorException(StringLookup.GetString(-1911969864), PreviousTaskResult.Error);
		}
	}

	/// <summary>
	/// Runs a DuplicateRemovalWorker on one document, so the place's own duplicate and empty-folder
	/// settings apply to that side.
	/// </summary>
	private void OptimizeDocument(BookmarksPlace place, Document document)
	{
		DuplicateRemovalWorker optimizer = new DuplicateRemovalWorker();
		if (optimizer == null)
		{
			throw new ArgumentNullException();
		}

		ProcessWaitHandle.Reset();
		optimizer.AddProgressChangedHandler(navigator_ProgressChanged);
		optimizer.AddCompletedHandler(navigator_RunWorkerCompleted);
		optimizer.RunAsync(new BookmarksContext(place, document, this));
		ProcessWaitHandle.WaitOne();

		optimizer.RemoveCompletedHandler(navigator_RunWorkerCompleted);
		optimizer.RemoveProgressChangedHandler(navigator_ProgressChanged);
		if (PreviousTaskResult.Cancelled ||
			(PreviousTaskResult.Error is TaskCancelException))
		{
			throw new TaskCancelException();
		}
		else if (PreviousTaskResult.Error != null)
		{
			throw new TaskErrorException(StringLookup.GetString(-1911969864), PreviousTaskResult.Error);
		}
	}

	/// <summary>
	/// Rebuilds the activity list each run, so clones from an earlier run are not kept.
	/// </summary>
	private void AssignTransactions()
	{
		SetActivities(new List<Activity>());
		foreach (Activity task in GetSettings().GetActivities())
		{
			GetActivities().Add((Activity)task.Clone());
		}
	}

	protected override void OnDoWork(object sender, DoWorkEventArgs e)
	{
		SetSettings(e.Argument as ActivityLog);
		if (GetSettings() == null)
		{
			throw new Exception();
		}

		LogBuffer.ResetBuffer();
		// The tracker entries must exist before any step key is looked up.
		SubscribeAllImporters();
		AssignTransactions();

		// Stops before any stage runs when a blank path cannot be filled.
		if (!IsFilesSelectedIfDefault())
		{
			throw new Exception(Localizer.Translate(StringLookup.GetString(-1911969903)));
		}

		// Starts at -1 and is raised at the top of each pass, so the first activity is 0, the same
		// index SubscribeAllImporters uses in its keys.
		int index = -1;
		SetCurrentStep(null);

		UpdateProgressTo(0);
		// Example: a context with ExecutedFromCommandLine masks to nonzero, giving true, so
		// isUserConfirm is false and the review dialog never shows.
		bool isUserConfirm = !Convert.ToBoolean(GetSettings().GetContext() & ActivityContext.ExecutedFromCommandLine);

		// A BasicLicense that is not valid is replaced by a runtime TypeLicense, and so is any
		// license when a loaded module's file name matches the pattern from BuildInfo, ignoring
		// case; a TypeLicense later skips the export stages.
		if (LicenseStore.GetLicense() is BasicLicense && !((BasicLicense)LicenseStore.GetLicense()).IsValid())
		{
			LicenseStore.SetLicense(new TypeLicense(GetType(), LicenseUsageMode.Runtime));
		}
		AssemblyTokenReader.GetAssemblyToken();
		foreach (ProcessModule module in Process.GetCurrentProcess().Modules)
		{
			if (WildcardMatching.MatchesPattern(module.FileName, BuildInfo.GetPlatformName(), RegexOptions.IgnoreCase))
			{
				LicenseStore.SetLicense(new TypeLicense(GetType(), LicenseUsageMode.Runtime));
				break;
			}
		}

		foreach (Activity task in GetActivities())
		{
			index++;

			try
			{
				// The key is built with the same format string and enum value as in
				// SubscribeAllImporters, so the tracker lookup finds the entry.
				SetCurrentStep(String.Format(StringLookup.GetString(-1911969889), index, ProgressStep.ImportSource));
				Document sourceDoc = GetDocument(task.Source);
				// Once a stage returns, its entry is set to 100 even if the task reported less.
				GetProgressTracker()[GetCurrentStep()].SetCurrentValue(100f);
				UpdateProgress();

				SetCurrentStep(String.Format(StringLookup.GetString(-1911969889), index, ProgressStep.ImportTarget));
				Document targetDoc = GetDocument(task.Target);
				GetProgressTracker()[GetCurrentStep()].SetCurrentValue(100f);
				UpdateProgress();

				SetCurrentStep(String.Format(StringLookup.GetString(-1911969889), index, ProgressStep.ResolveChanges));
				MergeDocuments(task, sourceDoc, targetDoc);
				GetProgressTracker()[GetCurrentStep()].SetCurrentValue(100f);
				UpdateProgress();

				SetCurrentStep(String.Format(StringLookup.GetString(-1911969889), index, ProgressStep.OptimizeSource));
				OptimizeDocument(task.Source, sourceDoc);
				GetProgressTracker()[GetCurrentStep()].SetCurrentValue(100f);
				UpdateProgress();

				SetCurrentStep(String.Format(StringLookup.GetString(-1911969889), index, ProgressStep.OptimizeTarget));
				OptimizeDocument(task.Target, targetDoc);
				GetProgressTracker()[GetCurrentStep()].SetCurrentValue(100f);
				UpdateProgress();

				SetCurrentStep(String.Format(StringLookup.GetString(-1911969889), index, ProgressStep.ValidateSource));
				ValidateDocument(task.Source, sourceDoc);
				GetProgressTracker()[GetCurrentStep()].SetCurrentValue(100f);
				UpdateProgress();

				SetCurrentStep(String.Format(StringLookup.GetString(-1911969889), index, ProgressStep.ValidateTarget));
				ValidateDocument(task.Target, targetDoc);
				GetProgressTracker()[GetCurrentStep()].SetCurrentValue(100f);
				UpdateProgress();

				SetCurrentStep(String.Format(StringLookup.GetString(-1911969889), index, ProgressStep.SortSource));
				SortDocument(task.Source, sourceDoc);
				GetProgressTracker()[GetCurrentStep()].SetCurrentValue(100f);
				UpdateProgress();

				SetCurrentStep(String.Format(StringLookup.GetString(-1911969889), index, ProgressStep.SortTarget));
				SortDocument(task.Target, targetDoc);
				GetProgressTracker()[GetCurrentStep()].SetCurrentValue(100f);
				UpdateProgress();

				if (isUserConfirm)
				{
					// The review runs on the UI thread, owned by the main window the run was started
					// from.
					Form owner = Application.OpenForms[0];
					DialogResult answer = DialogResult.None;
					// Invoke runs the delegate on the UI thread and returns only when it has
					// finished, so answer is set before it is checked.
					owner.Invoke(new MethodInvoker(delegate
					{
						PlaceComparisonDialog confirmForm = new PlaceComparisonDialog(task.Source, sourceDoc, task.Target, targetDoc);
						try
						{
							answer = confirmForm.ShowDialog(owner);
							if (answer == DialogResult.OK && confirmForm.GetOptionChecked())
							{
								// OK with the option checked clears isUserConfirm, so later
								// activities skip the dialog.
								isUserConfirm = false;
							}
						}
						finally
						{
							confirmForm.Dispose();
						}
					}));
					// Any answer other than OK cancels the whole run, not only this activity.
					if (answer != DialogResult.OK)
					{
						throw new TaskCancelException();
					}
				}

				// Under a TypeLicense, both export entries are marked complete but neither
				// document is written.
				if (LicenseStore.GetLicense() is TypeLicense)
				{
					SetCurrentStep(String.Format(StringLookup.GetString(-1911969889), index, ProgressStep.ExportSource));
					GetProgressTracker()[GetCurrentStep()].SetCurrentValue(100f);
					SetCurrentStep(String.Format(StringLookup.GetString(-1911969889), index, ProgressStep.ExportTarget));
					GetProgressTracker()[GetCurrentStep()].SetCurrentValue(100f);
					UpdateProgress();
				}
				else
				{
					SetCurrentStep(String.Format(StringLookup.GetString(-1911969889), index, ProgressStep.ExportSource));
					ExportDocument(task.Source, sourceDoc);
					GetProgressTracker()[GetCurrentStep()].SetCurrentValue(100f);
					UpdateProgress();

					SetCurrentStep(String.Format(StringLookup.GetString(-1911969889), index, ProgressStep.ExportTarget));
					ExportDocument(task.Target, targetDoc);
					GetProgressTracker()[GetCurrentStep()].SetCurrentValue(100f);
					UpdateProgress();
				}
			}
			catch (TaskCancelException)
			{
				e.Cancel = true;
				return;
			}
			catch (TaskErrorException tee)
			{
				// The step key recorded is the stage that was running when the failure happened.
				throw new TransmuterException(tee, task, GetCurrentStep());
			}
			catch (Exception err)
			{
				throw new TransmuterException(err, task, GetCurrentStep());
			}

		}
		// Reached only when every activity finished without cancellation or error.
		UpdateProgressTo(100);
	}

	/// <summary>
	/// Registers eleven tracker entries for each activity, one for each stage. For one activity the
	/// values passed are 100, 100, 20, 10, 10, 50, 50, 10, 10, 80 and 80, a total of 520. Entries
	/// are cleared first, so a new run starts fresh.
	/// </summary>
	private void SubscribeAllImporters()
	{
		GetProgressTracker().ClearEntries();
		for (int x = 0; x < GetSettings().GetActivities().Count; x++)
		{
			GetProgressTracker().GetEntries().Add(String.Format(StringLookup.GetString(-1911969889), x, ProgressStep.ImportSource), new ProgressTracker(100f));
			GetProgressTracker().GetEntries().Add(String.Format(StringLookup.GetString(-1911969889), x, ProgressStep.ImportTarget), new ProgressTracker(100f));
			GetProgressTracker().GetEntries().Add(String.Format(StringLookup.GetString(-1911969889), x, ProgressStep.ResolveChanges), new ProgressTracker(20f));
			GetProgressTracker().GetEntries().Add(String.Format(StringLookup.GetString(-1911969889), x, ProgressStep.OptimizeSource), new ProgressTracker(10f));
			GetProgressTracker().GetEntries().Add(String.Format(StringLookup.GetString(-1911969889), x, ProgressStep.OptimizeTarget), new ProgressTracker(10f));
			GetProgressTracker().GetEntries().Add(String.Format(StringLookup.GetString(-1911969889), x, ProgressStep.ValidateSource), new ProgressTracker(50f));
			GetProgressTracker().GetEntries().Add(String.Format(StringLookup.GetString(-1911969889), x, ProgressStep.ValidateTarget), new ProgressTracker(50f));
			GetProgressTracker().GetEntries().Add(String.Format(StringLookup.GetString(-1911969889), x, ProgressStep.SortSource), new ProgressTracker(10f));
			GetProgressTracker().GetEntries().Add(String.Format(StringLookup.GetString(-1911969889), x, ProgressStep.SortTarget), new ProgressTracker(10f));
			GetProgressTracker().GetEntries().Add(String.Format(StringLookup.GetString(-1911969889), x, ProgressStep.ExportSource), new ProgressTracker(80f));
			GetProgressTracker().GetEntries().Add(String.Format(StringLookup.GetString(-1911969889), x, ProgressStep.ExportTarget), new ProgressTracker(80f));
		}
	}

	public string GetCurrentStep()
	{
		return currentStep;
	}

	public void SetCurrentStep(string value)
	{
		currentStep = value;
	}

	public override void ResetState()
	{
		base.ResetState();
		SetSettings(null);
		ProcessWaitHandle = new ManualResetEvent(true);
	}

	/// <summary>
	/// Fills empty source and target paths with the first bookmark file of their handler.
	/// </summary>
	private bool IsFilesSelectedIfDefault()
	{
		// Returns false at the first blank path whose handler is not HardCode and has no files;
		// earlier activities may already have been filled. HardCode handlers keep a blank path.
		foreach (Activity task in GetActivities())
		{
			if (String.IsNullOrEmpty(task.Source.Path))
			{
				var fileMan = BookmarkHandlerRegistry.GetInstance().GetHandlers()[task.Source.BookmarkHandler];
				if (fileMan.Kind() != HandlerKind.HardCode)
				{
					var fileNames = fileMan.GetPaths();
					if (fileNames.Count == 0)
					{
						return false;
					}
					else
					{
						task.Source.Path = fileNames[0];
					}
				}
			}

			if (String.IsNullOrEmpty(task.Target.Path))
			{
				var fileMan = BookmarkHandlerRegistry.GetInstance().GetHandlers()[task.Target.BookmarkHandler];

				if (fileMan.Kind() != HandlerKind.HardCode)
				{
					var fileNames = fileMan.GetPaths();
					if (fileNames.Count == 0)
					{
						return false;
					}
					else
					{
						task.Target.Path = fileNames[0];
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Each value is formatted into the tracker key, so the name is part of the key for every
	/// activity.
	/// </summary>
	private enum ProgressStep
	{
		ImportSource,
		ImportTarget,
		ResolveChanges,
		OptimizeSource,
		OptimizeTarget,
		ValidateSource,
		ValidateTarget,
		SortSource,
		SortTarget,
		ExportSource,
		ExportTarget
	}

	/// <summary>
	/// Writes to the entry named by currentStep, so the step must be set before the task is
	/// started.
	/// </summary>
	private void navigator_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		GetProgressTracker()[GetCurrentStep()].SetCurrentValue(e.ProgressPercentage);
	}

	/// <summary>
	/// Completion is the only thing that sets ProcessWaitHandle, and a waiting stage is released
	/// only after PreviousTaskResult has been stored.
	/// </summary>
	private void navigator_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		PreviousTaskResult = e;
		ProcessWaitHandle.Set();
	}
}
