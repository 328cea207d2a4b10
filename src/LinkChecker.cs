/*
 * Checks whether one URI can be reached and signals a shared event when done. OnCheckCompleted
 * runs CheckTarget, stores the result and then sets the event, so a thread waiting on the event
 * can read IsReachable afterwards.
 */
using System;
using System.Net;
using System.IO;
using System.Threading;

sealed class LinkChecker
{
	private Uri uri;
	private ManualResetEvent  doneEvent;
	/// <summary>
	/// Starts true, so IsReachable reports reachable until a check stores its result.
	/// </summary>
	private bool reachable = true;

	public LinkChecker(
		Uri uri,
		ManualResetEvent  doneEvent)
	{
		this.uri = uri;
		this.doneEvent = doneEvent;
	}

	public Uri TargetUri()
	{
		return uri;
	}

	public bool IsReachable()
	{
		return reachable;
	}
	
	public void  SetReachable(bool b) 
	{
		reachable = b;
	}

	public void OnCheckCompleted(Object state)
	{
		SetReachable(CheckTarget());
		doneEvent.Set();
	}

	protected bool CheckTarget()
	{
		WebResponse webResponse = null;
		try
		{
			if (TargetUri() != null)
			{
				if (TargetUri().Scheme.Equals(Uri.UriSchemeHttp))
				{
					HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(TargetUri());
					webRequest.Method = StringLookup.GetString(-1911971209);

					webRequest.Timeout = 120000; //2mn
					webRequest.AllowAutoRedirect = true;
					webRequest.KeepAlive = false;

					webResponse = (HttpWebResponse)webRequest.GetResponse();

					// Only codes below 300 pass; GetResponse throws a WebException for most error
					// statuses, and the catch turns that into false.
					return (int)((HttpWebResponse)webResponse).StatusCode < 300;
				}
				else if (TargetUri().Scheme.Equals(Uri.UriSchemeFtp))
				{
					FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(TargetUri());
					ftpRequest.Method = StringLookup.GetString(-1911971230);

					ftpRequest.Timeout = 120000; //2mn
					ftpRequest.KeepAlive = false;

					webResponse = (FtpWebResponse)ftpRequest.GetResponse();
					return (int)((FtpWebResponse)webResponse).StatusCode < 300;
				}
				else if (TargetUri().Scheme.Equals(Uri.UriSchemeFile))
				{
					// A file URI counts as reachable when its local path names an existing file or
					// directory.
					if (File.Exists(TargetUri().LocalPath) || Directory.Exists(TargetUri().LocalPath))
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}

			// A null URI or any other scheme counts as reachable.
			return true;
		}
		catch (WebException)
		{
			return false;
		}
		catch (System.Exception)
		{
			// Exceptions other than WebException also count as reachable.
			return true;
		}
		finally
		{
			if (webResponse != null)
			{
				webResponse.Close();
			}
		}
	}

	public override string ToString() {
		return string.Format(StringLookup.GetString(-1911971224), new object[] { TargetUri(), IsReachable().ToString() });
	}
}
