/*
 * Reads or writes a whole byte buffer at a location given as a Uri. Relative paths and file URIs
 * use the local file system, ftp and http/https go through WebRequest, and any other scheme raises
 * an exception naming the scheme. Network requests share a two-minute timeout, no keep-alive and
 * one credential rule: user info embedded in the URI replaces missing or blank credentials.
 * UploadText only encodes its text and hands the bytes to UploadBytes. Responses and streams are
 * closed in finally blocks on success and on failure.
 */
using System;
using System.IO;
using System.Net;

internal sealed class UriTransfer {
	public UriTransfer() {}
	/// <summary>
	/// Returns the complete content, held entirely in memory.
	/// </summary>
	public static byte[] DownloadBytes(Uri p_Location, ICredentials p_Credentials) {
		if (p_Location == null) {
			throw new ArgumentNullException();
		}
		WebResponse lv_WebResponse = null;
		Stream lv_LocationStream = null;
		try {
			if (!p_Location.IsAbsoluteUri) {
				// A relative URI is treated as a file path resolved against the current working
				// directory.
				lv_LocationStream = File.OpenRead(Path.GetFullPath(p_Location.OriginalString));
			}
			else {
				if (p_Location.Scheme.Equals(Uri.UriSchemeFile)) {
					lv_LocationStream = File.OpenRead(p_Location.LocalPath);
				}
				else if (p_Location.Scheme.Equals(Uri.UriSchemeFtp)) {
					FtpWebRequest lv_FtpWebRequest = (FtpWebRequest) WebRequest.Create(p_Location);
					lv_FtpWebRequest.Method = StringLookup.GetString(-1911969960);
					// 120000 ms is two minutes. KeepAlive false drops the connection after this
					// one request, and passive mode has the client open the data connection.
					lv_FtpWebRequest.Timeout = 120000;
					lv_FtpWebRequest.KeepAlive = false;
					lv_FtpWebRequest.UsePassive = true;
					// URI user info is used when no credentials are given, or when the given
					// NetworkCredential has an empty name and password and the URI has user info;
					// otherwise the given credentials are used. With null credentials and no user
					// info, splitting the empty string yields one empty part, so the request gets
					// an empty user name and a null password.
					if (p_Credentials == null || (p_Credentials is NetworkCredential && string.IsNullOrEmpty(((NetworkCredential) p_Credentials).UserName) && string.IsNullOrEmpty(((NetworkCredential) p_Credentials).Password) && !string.IsNullOrEmpty(p_Location.UserInfo))) {
						string[] lv_UserInfo = p_Location.UserInfo.Split(new string[] {StringLookup.GetString(-1911951307)}, StringSplitOptions.None);
						// With two or more parts, the first two become user and password and any
						// further parts are ignored. One part gives a user with no password.
						if (lv_UserInfo.Length >= 2) {
							lv_FtpWebRequest.Credentials = new NetworkCredential(lv_UserInfo[0], lv_UserInfo[1]);
						}
						else if (lv_UserInfo.Length >= 1) {
							lv_FtpWebRequest.Credentials = new NetworkCredential(lv_UserInfo[0], (string) null);
						}
						else {
							lv_FtpWebRequest.Credentials = p_Credentials != null ? p_Credentials : new NetworkCredential();
						}
					}
					else {
						lv_FtpWebRequest.Credentials = p_Credentials != null ? p_Credentials : new NetworkCredential();
					}
					lv_WebResponse = lv_FtpWebRequest.GetResponse();
					lv_LocationStream = lv_WebResponse.GetResponseStream();
				}
				else if (p_Location.Scheme.Equals(Uri.UriSchemeHttp) || p_Location.Scheme.Equals(Uri.UriSchemeHttps)) {
					HttpWebRequest lv_HttpWebRequest = (HttpWebRequest) WebRequest.Create(p_Location);
					lv_HttpWebRequest.Method = StringLookup.GetString(-1911949938);
					lv_HttpWebRequest.Timeout = 120000;
					lv_HttpWebRequest.KeepAlive = false;
					// Same credential rule as the FTP branch.
					if (p_Credentials == null || (p_Credentials is NetworkCredential && string.IsNullOrEmpty(((NetworkCredential) p_Credentials).UserName) && string.IsNullOrEmpty(((NetworkCredential) p_Credentials).Password) && !string.IsNullOrEmpty(p_Location.UserInfo))) {
						string[] lv_UserInfo = p_Location.UserInfo.Split(new string[] {StringLookup.GetString(-1911951307)}, StringSplitOptions.None);
						if (lv_UserInfo.Length >= 2) {
							lv_HttpWebRequest.Credentials = new NetworkCredential(lv_UserInfo[0], lv_UserInfo[1]);
						}
						else if (lv_UserInfo.Length >= 1) {
							lv_HttpWebRequest.Credentials = new NetworkCredential(lv_UserInfo[0], (string) null);
						}
						else {
							lv_HttpWebRequest.Credentials = p_Credentials != null ? p_Credentials : new NetworkCredential();
						}
					}
					else {
						lv_HttpWebRequest.Credentials = p_Credentials != null ? p_Credentials : new NetworkCredential();
					}
					lv_WebResponse = lv_HttpWebRequest.GetResponse();
					lv_LocationStream = lv_WebResponse.GetResponseStream();
				}
				else {
					throw new Exception(string.Format(Localizer.Translate(StringLookup.GetString(-1911969977)), p_Location.Scheme));
				}
			}
			using (Stream lv_Stream = lv_LocationStream) {
				using (MemoryStream lv_MemoryStream = new MemoryStream()) {
					int lv_ByteCount = 0;
					byte[] lv_Buffer = new byte[4096];
					// Copies in 4096-byte chunks until Read returns 0, so a response of unknown
					// length is read completely.
					while ((lv_ByteCount = lv_LocationStream.Read(lv_Buffer, 0, lv_Buffer.Length)) > 0) {
						lv_MemoryStream.Write(lv_Buffer, 0, lv_ByteCount);
					}
					return lv_MemoryStream.ToArray();
				}
			}
		}
		finally {
			// Also runs when an exception occurs before the using block, closing whatever response
			// or stream was already opened.
			if (lv_WebResponse != null) {
				lv_WebResponse.Close();
			}
			if (lv_LocationStream != null) {
				lv_LocationStream.Close();
			}
		}
	}
	/// <summary>
	/// A null encoding falls back to UTF-8, and a null text throws from GetBytes.
	/// </summary>
	public static void UploadText(string p_Text, System.Text.Encoding p_Encoding, Uri p_Location, ICredentials p_Credentials) {
		if (p_Encoding == null) {
			p_Encoding = System.Text.Encoding.UTF8;
		}
		UploadBytes(p_Encoding.GetBytes(p_Text), p_Location, p_Credentials);
	}
	public static void UploadBytes(byte[] p_Buffer, Uri p_Location, ICredentials p_Credentials) {
		if (p_Location == null) {
			throw new ArgumentNullException();
		}
		WebResponse lv_WebResponse = null;
		Stream lv_FtpRequestStream = null;
		try {
			FtpWebRequest lv_FtpWebRequest = null;
			HttpWebRequest lv_HttpWebRequest = null;
			if (!p_Location.IsAbsoluteUri) {
				// FileMode.Create creates the file or truncates an existing one, so the buffer
				// replaces the old content.
				lv_FtpRequestStream = File.Open(Path.GetFullPath(p_Location.OriginalString), FileMode.Create, FileAccess.ReadWrite);
			}
			else {
				if (p_Location.Scheme.Equals(Uri.UriSchemeFile)) {
					lv_FtpRequestStream = File.Open(p_Location.LocalPath, FileMode.Create, FileAccess.ReadWrite);
				}
				else if (p_Location.Scheme.Equals(Uri.UriSchemeFtp)) {
					lv_FtpWebRequest = (FtpWebRequest) WebRequest.Create(p_Location);
					lv_FtpWebRequest.Method = StringLookup.GetString(-1911969971);
					lv_FtpWebRequest.Timeout = 120000;
					lv_FtpWebRequest.KeepAlive = false;
					lv_FtpWebRequest.UsePassive = true;
					// Binary mode sends the bytes unchanged.
					lv_FtpWebRequest.UseBinary = true;
					if (p_Credentials == null || (p_Credentials is NetworkCredential && string.IsNullOrEmpty(((NetworkCredential) p_Credentials).UserName) && string.IsNullOrEmpty(((NetworkCredential) p_Credentials).Password) && !string.IsNullOrEmpty(p_Location.UserInfo))) {
						string[] lv_UserInfo = p_Location.UserInfo.Split(new string[] {StringLookup.GetString(-1911951307)}, StringSplitOptions.None);
						if (lv_UserInfo.Length >= 2) {
							lv_FtpWebRequest.Credentials = new NetworkCredential(lv_UserInfo[0], lv_UserInfo[1]);
						}
						else if (lv_UserInfo.Length >= 1) {
							lv_FtpWebRequest.Credentials = new NetworkCredential(lv_UserInfo[0], (string) null);
						}
						else {
							lv_FtpWebRequest.Credentials = p_Credentials != null ? p_Credentials : new NetworkCredential();
						}
					}
					else {
						lv_FtpWebRequest.Credentials = p_Credentials != null ? p_Credentials : new NetworkCredential();
					}
					lv_FtpRequestStream = lv_FtpWebRequest.GetRequestStream();
				}
				else if (p_Location.Scheme.Equals(Uri.UriSchemeHttp) || p_Location.Scheme.Equals(Uri.UriSchemeHttps)) {
					lv_HttpWebRequest = (HttpWebRequest) WebRequest.Create(p_Location);
					lv_HttpWebRequest.Method = StringLookup.GetString(-1911969992);
					// Content length must be set before GetRequestStream is called, and it equals
					// the buffer length exactly.
					lv_HttpWebRequest.ContentLength = p_Buffer.Length;
					lv_HttpWebRequest.ContentType = StringLookup.GetString(-1911970010);
					lv_HttpWebRequest.Timeout = 120000;
					lv_HttpWebRequest.KeepAlive = false;
					if (p_Credentials == null || (p_Credentials is NetworkCredential && string.IsNullOrEmpty(((NetworkCredential) p_Credentials).UserName) && string.IsNullOrEmpty(((NetworkCredential) p_Credentials).Password) && !string.IsNullOrEmpty(p_Location.UserInfo))) {
						string[] lv_UserInfo = p_Location.UserInfo.Split(new string[] {StringLookup.GetString(-1911951307)}, StringSplitOptions.None);
						if (lv_UserInfo.Length >= 2) {
							lv_HttpWebRequest.Credentials = new NetworkCredential(lv_UserInfo[0], lv_UserInfo[1]);
						}
						else if (lv_UserInfo.Length >= 1) {
							lv_HttpWebRequest.Credentials = new NetworkCredential(lv_UserInfo[0], (string) null);
						}
						else {
							lv_HttpWebRequest.Credentials = p_Credentials != null ? p_Credentials : new NetworkCredential();
						}
					}
					else {
						lv_HttpWebRequest.Credentials = p_Credentials != null ? p_Credentials : new NetworkCredential();
					}
					lv_FtpRequestStream = lv_HttpWebRequest.GetRequestStream();
				}
				else {
					throw new Exception(string.Format(Localizer.Translate(StringLookup.GetString(-1911969977)), p_Location.Scheme));
				}
			}
			// The request stream is closed before the response is requested so the upload is
			// complete. Setting it to null keeps the finally block from closing it a second time.
			lv_FtpRequestStream.Write(p_Buffer, 0, p_Buffer.Length);
			lv_FtpRequestStream.Close();
			lv_FtpRequestStream = null;
			// Local files have no response; only network uploads check one.
			if (p_Location.IsAbsoluteUri) {
				if (p_Location.Scheme.Equals(Uri.UriSchemeFtp)) {
					lv_WebResponse = (FtpWebResponse) lv_FtpWebRequest.GetResponse();
				}
				else if (p_Location.Scheme.Equals(Uri.UriSchemeHttp) || p_Location.Scheme.Equals(Uri.UriSchemeHttps)) {
					lv_WebResponse = (HttpWebResponse) lv_HttpWebRequest.GetResponse();
					HttpWebResponse lv_HttpWebResponse = (HttpWebResponse) lv_WebResponse;
					// Only 200, 201 and 202 count as success. Any other status that GetResponse
					// returns without throwing, such as 204, raises an exception.
					if (lv_HttpWebResponse.StatusCode != HttpStatusCode.OK && lv_HttpWebResponse.StatusCode != HttpStatusCode.Created && lv_HttpWebResponse.StatusCode != HttpStatusCode.Accepted) {
						throw new Exception();
					}
				}
			}
		}
		finally {
			if (lv_WebResponse != null) {
				lv_WebResponse.Close();
			}
			if (lv_FtpRequestStream != null) {
				lv_FtpRequestStream.Close();
			}
		}
	}
}
