using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrileDex.Transmute.Bookmarks.Filtering;
using PrileDex.Transmute.Bookmarks.Porting;
using Xunit;

// Runs share the handlers' task objects (BookmarkHandlerRegistry) and the forms' message loops, so
// the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EditorTests
{
    // ConfigurationSource: an XML file read by ImportTask (element names are the stand-in's texts).
    private const string XmlHandler = "s1911973989";

    private static string XmlFile(string title, string address)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "<s1911974667><s1911974676 s1911972936=\"" + address + "\"><s1911979744>" + title + "</s1911979744></s1911974676></s1911974667>");
        return path;
    }

    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    private static T Find<T>(Control root) where T : Control
    {
        foreach (Control control in root.Controls)
        {
            T found = control as T ?? Find<T>(control);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Runs the action on the UI thread once a form of type T is shown (modal dialogs included).
    /// </summary>
    private static void WhenShown<T>(Action<T> action) where T : Form
    {
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form == null)
                return;
            timer.Dispose();
            try
            {
                action(form);
            }
            catch (Exception)
            {
                // closed, so the test goes on and fails on its asserts instead of waiting
                form.Close();
            }
        };
        timer.Start();
    }

    private static void PumpUntil(Func<bool> done)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.Elapsed.TotalSeconds < 30)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        Assert.True(done());
    }

    private static ProfileEditor ShowEditor(Form main)
    {
        ProfileEditor editor = new ProfileEditor();
        editor.Dock = DockStyle.Fill;
        main.Controls.Add(editor);
        main.Show();
        return editor;
    }

    /// <summary>
    /// Adds an activity through the editor's Add button and the ActivityDialog; edit runs inside
    /// the dialog before OK.
    /// </summary>
    private static void AddActivity(ProfileEditor editor, string source, string target, Action<ActivityDialog> edit)
    {
        WhenShown<ActivityDialog>(dialog =>
        {
            Activity activity = new Activity();
            activity.Source.BookmarkHandler = XmlHandler;
            activity.Source.Path = source;
            activity.Target.BookmarkHandler = XmlHandler;
            activity.Target.Path = target;
            dialog.GetEditor().SetActivity(activity);
            edit?.Invoke(dialog);
            Field<Button>(dialog, "okButton").PerformClick();
        });
        Field<ToolStripButton>(editor, "btnAdd").PerformClick();
    }

    private static void SaveAndReopen(ProfileEditor editor, string file)
    {
        Assert.True(editor.SaveProfile(file));
        editor.OpenProfile(file);
    }

    [Fact]
    public void AddedActivityIsSavedAndReopenedEqual()
    {
        using (Form main = new Form())
        {
            ProfileEditor editor = ShowEditor(main);
            string source = XmlFile("A", "http://a.example/");
            string target = XmlFile("B", "http://b.example/");
            AddActivity(editor, source, target, dialog =>
            {
                // The login box typed into is the one beside the username label.
                BookmarksPlaceEditor place = Field<BookmarksPlaceEditor>(dialog.GetEditor(), "sourcePlaceEditor");
                TableLayoutPanel login = Field<TableLayoutPanel>(place, "loginLayoutPanel");
                login.GetControlFromPosition(1, login.GetRow(Field<Label>(place, "usernameLabel"))).Text = "user";
            });
            string file = Path.GetTempFileName();

            SaveAndReopen(editor, file);

            Activity activity = editor.GetActivities().Single();
            Assert.Equal(new[] { XmlHandler, source, XmlHandler, target },
                new[] { activity.Source.BookmarkHandler, activity.Source.Path, activity.Target.BookmarkHandler, activity.Target.Path });
            Assert.Equal(new[] { "user", "" }, new[] { activity.Source.Username, activity.Source.Password });
            string again = Path.GetTempFileName();
            Assert.True(editor.SaveProfile(again));
            Assert.Equal(File.ReadAllText(file), File.ReadAllText(again));
        }
    }

    [Fact]
    public void FilterRowSetInTheDialogComesBackFromTheSavedProfile()
    {
        using (Form main = new Form())
        {
            ProfileEditor editor = ShowEditor(main);
            string label = null;
            int valueWidth = 0;
            AddActivity(editor, XmlFile("A", "http://a.example/"), XmlFile("B", "http://b.example/"), dialog =>
            {
                BookmarksPlaceEditor place = Field<BookmarksPlaceEditor>(dialog.GetEditor(), "sourcePlaceEditor");
                Field<TabControl>(place, "mainTabControl").SelectedTab = Field<TabPage>(place, "filteringTabPage");
                Find<Button>(Find<RowEditorPanel>(place)).PerformClick();
                FilterRowControl row = Find<FilterRowControl>(place);
                ComboBox property = Find<ComboBox>(row);
                IPropertyDescriptor text = property.Items.Cast<IPropertyDescriptor>().First(d => d.ValueType() == typeof(string));
                property.SelectedItem = text;
                label = text.Label();
                Find<TextBox>(Find<FilterExpressionEditor>(row)).Text = "example";
                valueWidth = Find<TextBox>(Find<FilterExpressionEditor>(row)).Width;
            });

            SaveAndReopen(editor, Path.GetTempFileName());

            Expression filter = editor.GetActivities().Single().Source.FilterExpressions.Single();
            Assert.Equal(new object[] { label, ComparisonOperator.Contains, "example" },
                new object[] { filter.LeftValue, filter.ComparisonOperator, filter.RightValue1 });
            Assert.True(valueWidth >= 100, "value box " + valueWidth + " px wide");
        }
    }

    [Fact]
    public void ActionBoxesLieInsideTheirGroupAndTheChosenActionIsKept()
    {
        using (Form main = new Form())
        {
            ProfileEditor editor = ShowEditor(main);
            System.Drawing.Rectangle group = System.Drawing.Rectangle.Empty, box = System.Drawing.Rectangle.Empty;
            AddActivity(editor, "a.xml", "b.xml", dialog =>
            {
                ModificationActionEditor actions = Field<ModificationActionEditor>(dialog.GetEditor(), "actionSetEditor");
                Control groupBox = Field<Control>(actions, "groupBox_ModificationActionSet");
                ComboBox only = Field<ComboBox>(actions, "comboBox_ModificationActionSet_SourceBookmarkOnlyActions");
                group = groupBox.RectangleToScreen(groupBox.ClientRectangle);
                box = only.RectangleToScreen(only.ClientRectangle);
                Field<ComboBox>(actions, "comboBox_ModificationActionSet_SourceBookmarkSameActions").SelectedIndex = 2;
            });

            Assert.True(group.Bottom >= box.Bottom, "group ends at " + group.Bottom + ", the last action box at " + box.Bottom);
            Assert.Equal(ModificationAction.Delete, editor.GetActivities().Single().Actions.SourceActions.BookmarkSame);
            // A new editor shows the add preset and gives its actions.
            Assert.Equal(ModificationActionSet.AddActionSet, new ModificationActionEditor().GetActionSet());
        }
    }

    // A date-and-time filter takes the day from the date picker and the time from the time picker,
    // and loading it sets both again.
    [Fact]
    public void DateAndTimeFilterKeepsTheChosenTime()
    {
        DateFilterEditor chosen = new DateFilterEditor();
        Field<CheckBox>(chosen, "dateCheckBox").Checked = Field<CheckBox>(chosen, "timeCheckBox").Checked = true;
        Field<DateTimePicker>(chosen, "fromDatePicker").Value = new DateTime(2020, 5, 1);
        Field<DateTimePicker>(chosen, "fromTimePicker").Value = new DateTime(2001, 1, 1, 9, 30, 15);

        Expression expression = chosen.BuildExpression();

        Assert.Equal(new DateTime(2020, 5, 1, 9, 30, 15).ToUniversalTime().ToString(StringLookup.GetString(-1911972944)), expression.RightValue1);
        expression.RightValue1 = "2020-05-01 09:30:15";
        DateFilterEditor loaded = new DateFilterEditor();
        loaded.LoadExpression(expression);
        Assert.Equal(new TimeSpan(9, 30, 15), Field<DateTimePicker>(loaded, "fromTimePicker").Value.TimeOfDay);
    }

    [Fact]
    public void RunReachesTheReviewDialogAndEnds()
    {
        LicenseStore.SetLicense(new TypeLicense(typeof(TransmuteWorker), LicenseUsageMode.Runtime));
        using (Form main = new Form())
        {
            ProfileEditor editor = ShowEditor(main);
            AddActivity(editor, XmlFile("A", "http://a.example/"), XmlFile("B", "http://b.example/"), null);
            Form owner = null;
            WhenShown<PlaceComparisonDialog>(dialog =>
            {
                owner = dialog.Owner;
                Field<Button>(dialog, "okButton").PerformClick();
            });

            Field<ToolStripButton>(editor, "btnStart").PerformClick();

            PumpUntil(() => Field<ToolStripStatusLabel>(editor, "lblStatus").Text == "frmMain_StatusSuccess");
            Assert.Same(main, owner);
            // the outcome can be read: the status strip paints a light background behind its dark text
            StatusStrip strip = Field<StatusStrip>(editor, "statusStrip");
            using (Bitmap shot = new Bitmap(strip.Width, strip.Height))
            {
                strip.DrawToBitmap(shot, new Rectangle(Point.Empty, strip.Size));
                Color back = shot.GetPixel(strip.Width - 2, strip.Height / 2);
                Assert.True(back.A == 255 && back.GetBrightness() > 0.5f, "status strip background " + back);
            }
        }
    }

    [Fact]
    public void CancelEndsTheRunAndTheEditorLeavesItsRunningState()
    {
        LicenseStore.SetLicense(new TypeLicense(typeof(TransmuteWorker), LicenseUsageMode.Runtime));
        using (Form main = new Form())
        {
            ProfileEditor editor = ShowEditor(main);
            AddActivity(editor, XmlFile("A", "http://a.example/"), XmlFile("B", "http://b.example/"), null);
            ToolStripButton start = Field<ToolStripButton>(editor, "btnStart");
            ToolStripButton cancel = Field<ToolStripButton>(editor, "btnCancel");
            // Cancel is clicked once the source is read, before the target is.
            BookmarkFileTask importer = BookmarkHandlerRegistry.GetInstance().GetHandlers()[XmlHandler].Container();
            RunWorkerCompletedEventHandler onImport = delegate { main.Invoke(new MethodInvoker(cancel.PerformClick)); };
            importer.AddCompletedHandler(onImport);
            try
            {
                start.PerformClick();
                PumpUntil(() => Field<ToolStripStatusLabel>(editor, "lblStatus").Text == "frmMain_StatusCanceled");
            }
            finally
            {
                importer.RemoveCompletedHandler(onImport);
            }

            Assert.Equal(new object[] { true, false, "frmMain_btnStart" }, new object[] { start.Enabled, cancel.Enabled, start.Text });
        }
    }

    [Fact]
    public void PlaceNamingAnUnregisteredHandlerShowsUnset()
    {
        using (Form main = new Form())
        {
            ProfileEditor editor = ShowEditor(main);
            ToolStripItem selected = new ToolStripButton();
            AddActivity(editor, "a.xml", "b.xml", dialog =>
            {
                Activity activity = new Activity();
                activity.Source.BookmarkHandler = "unregistered";
                dialog.GetEditor().SetActivity(activity);
                selected = Field<DropDownButton>(Field<BookmarksPlaceEditor>(dialog.GetEditor(), "sourcePlaceEditor"), "providerButton").GetSelectedItem();
            });

            Assert.Null(selected);
            Assert.Null(editor.GetActivities().Single().Source.BookmarkHandler);
        }
    }

    [Fact]
    public void EditingAnActivityMarksTheProfileUnsaved()
    {
        using (Form main = new Form())
        {
            ProfileEditor editor = ShowEditor(main);
            AddActivity(editor, "a.xml", "b.xml", null);
            Assert.True(editor.SaveProfile(Path.GetTempFileName()));
            WhenShown<ActivityDialog>(dialog => Field<Button>(dialog, "okButton").PerformClick());

            Field<ToolStripButton>(editor, "btnClear").PerformClick();

            Assert.True((bool)typeof(ProfileEditor).GetMethod("HasUnsavedChanges", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, null));
        }
    }
}
