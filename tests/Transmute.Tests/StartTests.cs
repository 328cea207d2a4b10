using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Sync;
using PrileDex.TransmutePlus.Properties;
using Xunit;

public class StartTests
{
	[Fact]
	public void WindowOpensInRestrictedModeWithWarningBar()
	{
		TransmuteLauncher launcher = new TransmuteLauncher();
		string message = null;
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
		timer.Tick += delegate
		{
			timer.Stop();
			MainForm form = Application.OpenForms.OfType<MainForm>().Single();
			MessageBar bar = form.Controls.OfType<MessageBar>().Single();
			message = bar.Visible ? bar.GetMessage() : null;
			form.Close();
		};
		timer.Start();

		Assert.Equal(0, launcher.RunForm(null));
		Assert.IsType<TypeLicense>(LicenseStore.GetLicense());
		Assert.Equal("s1911989356_s1911969848_s1911992252", message);
	}

	[Fact]
	public void MainWindowReopensAtItsSavedBoundsAndF1FromTheProfileEditorShowsHelp()
	{
		new TransmuteLauncher();
		Settings.Default.UpdateCheckAutomatically = false;
		Settings.Default.MainWindowState = FormWindowState.Normal;
		Settings.Default.MainWindowLocation = new System.Drawing.Point(100, 80);
		Settings.Default.MainWindowSize = new System.Drawing.Size(900, 600);
		using (MainForm form = new MainForm())
		{
			form.Show();
			Assert.Equal(new System.Drawing.Rectangle(100, 80, 900, 600), form.Bounds);

			// F1 pressed while the profile editor's activity list has the focus.
			ActivityListBox list = Field<ActivityListBox>(Field<ProfileEditor>(form, "m_Body"), "bookmarksList");
			Message keyDown = Message.Create(list.Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero);
			MethodInfo processKey = typeof(Control).GetMethod("ProcessKeyMessage", BindingFlags.Instance | BindingFlags.NonPublic);
			Assert.Equal(new[] { "s1911971008" }, CloseMessageBoxes(() => processKey.Invoke(list, new object[] { keyDown }), 1));
			form.Close();
		}
	}

	[Fact]
	public void AboutShowsTheReleaseNotes()
	{
		using (AboutDialog dialog = new AboutDialog())
		{
			Assert.Contains(Application.ProductVersion, Field<TextBox>(dialog, "_txtReleaseNotes").Text);
		}
	}

	[Fact]
	public void CommandLineRunExitsWithZeroOrTwoOnMissingFile()
	{
		TransmuteLauncher launcher = new TransmuteLauncher();
		// one activity between two bookmark files of the XML handler (element names are the stand-in's texts)
		string places = Path.GetTempFileName();
		File.WriteAllText(places, "<s1911974667><s1911974676 s1911972936=\"http://a.example/\"><s1911979744>A</s1911979744></s1911974676></s1911974667>");
		Activity activity = new Activity();
		activity.Source.BookmarkHandler = activity.Target.BookmarkHandler = "s1911973989";
		activity.Source.Path = activity.Target.Path = places;
		string profile = Path.GetTempFileName();
		using (StreamWriter writer = new StreamWriter(profile))
		{
			new XmlSerializer(typeof(TransmuteProfile)).Serialize(writer, new TransmuteProfile(new List<Activity> { activity }));
		}

		Assert.Equal(0, launcher.ImportProfile(profile));
		Assert.Equal(2, launcher.ImportProfile(profile + ".missing"));
	}

	[Fact]
	public void LicenseDialogRefusesMadeUpCodeAndKey()
	{
		string licenseFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "s1911988397_s1911969848");
		using (LicenseDialog dialog = new LicenseDialog())
		{
			dialog.Show();
			Field<TextBox>(dialog, "licenseCodeTextBox").Text = "ABCD-1234-EFGH";
			Field<TextBox>(dialog, "licenseTextTextBox").Text = "0123-4567-89AB-CDEF-0123-4567-89AB-CDEF";
			List<string> boxes = CloseMessageBoxes(() => Field<Button>(dialog, "okButton").PerformClick(), 1);

			Assert.Equal(new[] { "s1911969848" }, boxes);
			Assert.True(dialog.Visible);
		}
		Assert.False(File.Exists(licenseFile));
	}

	[Fact]
	public void UpdateCheckReportsNewerSameAndUnreachableVersion()
	{
		int port = FreePort();
		string version = null;
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(delegate()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); } catch (Exception) { return; }
				byte[] body = Encoding.UTF8.GetBytes(version);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();

		new TransmuteLauncher();
		Settings.Default.UpdateCheckAutomatically = false;
		using (MainForm form = new MainForm())
		{
			form.Show();
			ToolStripItem checkNow = Field<ToolStripItem>(form, "m_cmiManualUpdates");
			Settings.Default["UpdateCheckAddress"] = "http://127.0.0.1:" + port + "/version.txt";
			Settings.Default.UpdateCheckLastCompleted = DateTime.MinValue;

			version = "99.0";
			Assert.Single(CloseMessageBoxes(checkNow.PerformClick, 1));
			Assert.True(Settings.Default.UpdateCheckFoundUpdate);

			version = Application.ProductVersion;
			Assert.Single(CloseMessageBoxes(checkNow.PerformClick, 1));
			Assert.False(Settings.Default.UpdateCheckFoundUpdate);
			DateTime lastCompleted = Settings.Default.UpdateCheckLastCompleted;
			Assert.NotEqual(DateTime.MinValue, lastCompleted);

			listener.Stop();
			Assert.Single(CloseMessageBoxes(checkNow.PerformClick, 1));
			Assert.Equal(lastCompleted, Settings.Default.UpdateCheckLastCompleted);
			form.Close();
		}
		// A second start reads the address from its default, not from the saved user settings.
		Settings.Default.Reload();
		Assert.Equal(Settings.Default.Properties["UpdateCheckAddress"].DefaultValue, Settings.Default.UpdateCheckAddress);
	}

	private static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
	}

	private static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>
	/// Runs action, then pumps messages until count message boxes have shown; each is closed at
	/// once. Returns their captions.
	/// </summary>
	private static List<string> CloseMessageBoxes(Action action, int count)
	{
		List<string> captions = new List<string>();
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
		timer.Tick += delegate
		{
			foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
			{
				captions.Add(box.Text);
				box.Close();
			}
		};
		timer.Start();
		action();
		DateTime end = DateTime.Now.AddSeconds(20);
		while (captions.Count < count && DateTime.Now < end)
		{
			Application.DoEvents();
			Thread.Sleep(10);
		}
		timer.Stop();
		return captions;
	}
}
