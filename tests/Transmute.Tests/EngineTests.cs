using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;
using Xunit;

public class EngineTests
{
    // ConfigurationSource: an XML file read by ImportTask (element names are the stand-in's texts).
    private const string XmlHandler = "s1911973989";

    private static string XmlFile(string title, string address)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "<s1911974667><s1911974676 s1911972936=\"" + address + "\"><s1911979744>" + title + "</s1911979744></s1911974676></s1911974667>");
        return path;
    }

    private static Activity XmlActivity()
    {
        Activity activity = new Activity();
        activity.Source.BookmarkHandler = XmlHandler;
        activity.Source.Path = XmlFile("A", "http://a.example/");
        activity.Target.BookmarkHandler = XmlHandler;
        activity.Target.Path = XmlFile("B", "http://b.example/");
        activity.Actions.TargetActions.BookmarkMissing = ModificationAction.Create;
        return activity;
    }

    private static RunWorkerCompletedEventArgs Run(Activity activity, ProgressChangedEventHandler progress)
    {
        // The restricted licence the program runs under: both export steps are skipped.
        LicenseStore.SetLicense(new TypeLicense(typeof(TransmuteWorker), LicenseUsageMode.Runtime));
        TransmuteWorker worker = new TransmuteWorker();
        worker.ResetState();
        if (progress != null)
            worker.AddProgressChangedHandler(progress);
        return worker.RunSynchronously(new ActivityLog(new List<Activity> { activity }, ActivityContext.ExecutedFromCommandLine));
    }

    [Fact]
    public void RunImportsBothFilesAndMergesByActions()
    {
        List<Document> imported = new List<Document>();
        RunWorkerCompletedEventHandler onImport = delegate(object s, RunWorkerCompletedEventArgs e) { imported.Add((Document)e.Result); };
        BookmarkFileTask importer = BookmarkHandlerRegistry.GetInstance().GetHandlers()[XmlHandler].Container();
        importer.AddCompletedHandler(onImport);
        RunWorkerCompletedEventArgs result;
        try
        {
            result = Run(XmlActivity(), null);
        }
        finally
        {
            importer.RemoveCompletedHandler(onImport);
        }

        Assert.Null(result.Error);
        Assert.False(result.Cancelled);
        Assert.Equal(2, imported.Count);
        NodeCollection source = imported[0].GetRootFolder().GetChildren();
        NodeCollection target = imported[1].GetRootFolder().GetChildren();
        Assert.Single(source);
        Assert.Equal(new[] { "B", "A" }, new[] { target[0].GetUrl(), target[1].GetUrl() });
        Assert.Equal(ModificationAction.Create, target[1].GetAction());
    }

    [Fact]
    public void CancelledRunReportsCancelled()
    {
        TransmuteWorker worker = null;
        RunWorkerCompletedEventArgs result = Run(XmlActivity(), delegate(object s, ProgressChangedEventArgs e)
        {
            worker = (TransmuteWorker)s;
            worker.CancelAsync();
        });

        Assert.True(result.Cancelled);
        Assert.Null(result.Error);
    }

    private static Folder Root(Document document)
    {
        Folder root = new Folder();
        root.SetParent(document);
        document.GetChildren().Add(root);
        document.SetRootFolder(root);
        return root;
    }

    private static Bookmark Add(Folder folder, string title, string address)
    {
        Bookmark bookmark = (Bookmark)folder.AddChild(new Bookmark());
        bookmark.SetUrl(title);
        bookmark.SetAddress(new Uri(address));
        return bookmark;
    }

    [Fact]
    public void DuplicatesPerFolderKeepOnePerFolder()
    {
        Document document = new Document();
        Folder root = Root(document);
        Add(root, "a", "http://a.example/");
        Bookmark twin = Add(root, "a2", "http://a.example/");
        Bookmark other = Add(root.FindFolder("f"), "a3", "http://a.example/");
        document.ApplyModificationActions(true, true);
        BookmarksPlace place = new BookmarksPlace();
        place.DuplicateRemoveKind = DuplicateSearchKind.RemovePerFolder;

        Assert.Null(new DuplicateRemovalWorker().RunSynchronously(new BookmarksContext(place, document, null)).Error);

        Assert.Equal(ModificationAction.Delete, twin.GetAction());
        Assert.Null(other.GetAction());
        Assert.Null(root.GetChildren()[0].GetAction());
    }

    [Fact]
    public void SortByNameOrdersBookmarks()
    {
        Document document = new Document();
        Folder root = Root(document);
        Add(root, "b", "http://b.example/");
        Add(root, "A", "http://a.example/");
        BookmarksPlace place = new BookmarksPlace();
        place.BookmarkSortOrder = SortItemKind.Name;

        Assert.Null(new BookmarkSortWorker().RunSynchronously(new BookmarksContext(place, document, null)).Error);

        Assert.Equal("A", root.GetChildren()[0].GetUrl());

        // The all-items order sorts on its own, and under folders-first the folders stay ahead.
        Folder folder = root.FindFolder("0");
        place = new BookmarksPlace();
        place.AllSortOrder = SortItemKind.Name;
        new BookmarkSortWorker().RunSynchronously(new BookmarksContext(place, document, null));
        Assert.Same(folder, root.GetChildren()[0]);
        folder = root.FindFolder("z");
        place.TypeSortOrder = SortTypeKind.FoldersFirst;
        new BookmarkSortWorker().RunSynchronously(new BookmarksContext(place, document, null));
        Assert.Same(folder, root.GetChildren()[1]);
    }

    [Fact]
    public void ValidationRemovesUnreachableLinks()
    {
        HttpListener listener = new HttpListener();
        int port = 38000 + new Random().Next(1000);
        string prefix = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(prefix);
        listener.Start();
        Thread server = new Thread(delegate()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/ok" ? 200 : 404;
                    context.Response.Close();
                }
            }
            catch (Exception) { }
        });
        server.IsBackground = true;
        server.Start();
        try
        {
            Document document = new Document();
            Folder root = Root(document);
            Bookmark good = Add(root, "ok", prefix + "ok");
            Bookmark bad = Add(root, "gone", prefix + "gone");
            document.ApplyModificationActions(true, true);
            BookmarksPlace place = new BookmarksPlace();
            place.ValidateBookmarks = true;

            Assert.Null(new ValidateWorker().RunSynchronously(new BookmarksContext(place, document, null)).Error);

            Assert.Null(good.GetAction());
            Assert.Equal(ModificationAction.Delete, bad.GetAction());
        }
        finally
        {
            listener.Stop();
        }
    }
}
