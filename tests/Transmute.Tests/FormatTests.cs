using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;
using Xunit;

/// <summary>
/// Each built handler's export task writes a small document (called directly: runs skip exports
/// under the restricted licence) and its import task reads a file of its format. Names and
/// markers that are hidden strings appear in their StringLookup stand-in form.
/// </summary>
public class FormatTests
{
    private static string TempDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }

    private static BookmarkContext Context(string handler, string path, Document document)
    {
        BookmarksPlace place = new BookmarksPlace();
        place.BookmarkHandler = handler;
        place.Path = path;
        place.Backup = false;
        return new BookmarkContext(place, document, null);
    }

    private static Document Import(BookmarkFileTask task, string handler, string path)
    {
        RunWorkerCompletedEventArgs result = task.RunSynchronously(Context(handler, path, new Document()));
        if (result.Error != null)
            throw result.Error;
        return (Document)result.Result;
    }

    private static Exception Export(BackupWorker task, string handler, string path, Document document)
    {
        return task.RunSynchronously(Context(handler, path, document)).Error;
    }

    /// <summary>
    /// Root with folder "F" (menu) holding bookmark "A", and folder "T" (toolbar) holding "B".
    /// </summary>
    private static Document Sample()
    {
        Document document = new Document();
        Folder root = new Folder();
        root.SetParent(document);
        document.GetChildren().Add(root);
        document.SetRootFolder(root);
        document.SetMenuFolder(root.FindFolder("F"));
        document.SetToolbarFolder(root.FindFolder("T"));
        AddBookmark(document.GetMenuFolder(), "A", "http://a.example/");
        AddBookmark(document.GetToolbarFolder(), "B", "http://b.example/");
        return document;
    }

    private static Bookmark AddBookmark(Folder folder, string title, string address)
    {
        Bookmark bookmark = (Bookmark)folder.AddChild(new Bookmark());
        bookmark.SetUrl(title);
        bookmark.SetAddress(new Uri(address));
        bookmark.SetCreated(new DateTime(2020, 1, 2, 3, 4, 5));
        return bookmark;
    }

    private static Bookmark Child(Folder folder, string title)
    {
        foreach (IBookmarkItem item in folder.GetChildren())
            if (item.GetUrl() == title)
                return item as Bookmark;
        return null;
    }

    // BrowserSource: line-based file (OperaImporter / DefaultImportOptions).
    [Fact]
    public void LineFileRoundTripsFoldersAndBookmarksButValuesKeepTheSeparatorRest()
    {
        string path = Path.Combine(TempDir(), "bookmarks.adr");
        Assert.Null(Export(new DefaultImportOptions(), "s1911974447", path, Sample()));

        Folder root = Import(new OperaImporter(), "s1911974447", path).GetRootFolder();

        // The key/value separator is a hidden string and the reader skips one character after it,
        // so each value keeps the rest of the stand-in.
        Assert.Equal(new[] { "1911947305F", "1911947305T" }, new[] { root.GetChildren()[0].GetUrl(), root.GetChildren()[1].GetUrl() });
        Bookmark a = Child((Folder)root.GetChildren()[0], "1911947305A");
        Assert.Equal("1911947305http://a.example/", a.GetRawAddress());
        Assert.NotNull(Child((Folder)root.GetChildren()[1], "1911947305B"));
    }

    // PluginPathProvider: JSON tree of four groups (BookmarkImporter / BookmarkExporter3).
    [Fact]
    public void JsonTreeReadsGroupsIntoSpecialFoldersAndIsWritten()
    {
        string path = Path.Combine(TempDir(), "bookmarks.json");
        File.WriteAllText(path, "{\"s1911948999\":["
            + "{\"s1911976240\":\"s1911976294\",\"s1911979744\":\"M\",\"s1911949043\":\"1\",\"s1911948999\":[{\"s1911978246\":\"s1911976205\",\"s1911979744\":\"F\",\"s1911949043\":\"2\",\"s1911948999\":["
            + "{\"s1911978246\":\"s1911976060\",\"s1911979744\":\"A\",\"s1911949043\":\"7\",\"s1911979732\":\"1000000\",\"s1911976065\":\"http://a.example/\"}]}]},"
            + "{\"s1911976240\":\"s1911976356\",\"s1911979744\":\"T\",\"s1911949043\":\"3\",\"s1911948999\":[]},"
            + "{\"s1911976240\":\"s1911976392\",\"s1911979744\":\"Tags\",\"s1911948999\":[]}]}");

        Document document = Import(new BookmarkImporter(), "google_chrome", path);

        Assert.Equal(new[] { "M", "T" }, new[] { document.GetRootFolder().GetChildren()[0].GetUrl(), document.GetRootFolder().GetChildren()[1].GetUrl() });
        Assert.Same(document.GetMenuFolder(), document.GetIncomingFolder());
        Assert.Equal("T", document.GetToolbarFolder().GetUrl());
        Bookmark a = (Bookmark)((Folder)document.GetMenuFolder().GetChildren()[0]).GetChildren()[0];
        Assert.Equal(new[] { "A", "7" }, new[] { a.GetUrl(), a.GetName() });
        Assert.Equal(new Uri("http://a.example/"), a.GetAddress());
        Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 1), a.GetCreated());

        Document tagged = Sample();
        Child(tagged.GetMenuFolder(), "A").GetTags().Add("t");
        Assert.Null(Export(new BookmarkExporter3(), "google_chrome", path, tagged));
        string json = File.ReadAllText(path);
        Assert.Contains("\"s1911979744\":\"A\"", json);
        // The bookmark, its new tag folder and the tag's entry each take an id of their own.
        string[] ids = System.Text.RegularExpressions.Regex.Matches(json, "\"s1911949043\":\"(\\d+)\"").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(ids.Length, ids.Distinct().Count());
    }

    // FavoritesBookmarkSource: folder tree of shortcut files (FolderScanTask / BookmarkExporter2).
    [Fact]
    public void ShortcutTreeWritesUrlFilesAndScansFolders()
    {
        string dir = TempDir();
        Assert.Null(Export(new BookmarkExporter2(), "InternetExplorer", dir, Sample()));
        Assert.StartsWith("[InternetShortcut]" + Environment.NewLine + "URL=http://a.example/" + Environment.NewLine, File.ReadAllText(Path.Combine(dir, "F", "A.url")));

        // The scan pattern is a hidden string, so only a file named by its stand-in counts.
        File.WriteAllText(Path.Combine(dir, "F", "s1911974317"), string.Empty);
        Document document = Import(new FolderScanTask(), "InternetExplorer", dir);

        Folder f = document.GetRootFolder().FindFolder("F");
        Assert.Equal("s1911974317", f.GetChildren()[0].GetUrl());
        Assert.Equal("s1911973909", document.GetToolbarFolder().GetUrl());
    }

    // BookmarkExportPlugin: JSON file (JsonBookmarkImporter / BookmarkExporter).
    [Fact]
    public void JsonFileReadsRootsAndExportWritesTheToolbar()
    {
        string path = Path.Combine(TempDir(), "Bookmarks.json");
        File.WriteAllText(path, "{\"s1911948917\":\"s1911948939\",\"s1911948966\":{"
            + "\"s1911978283\":{\"s1911960980\":\"T\",\"s1911948999\":[{\"s1911978246\":\"s1911949005\",\"s1911960980\":\"B\","
            + "\"s1911949005\":\"http://b.example/\",\"s1911949016\":\"13000000000000000\"}]},"
            + "\"s1911978334\":{\"s1911960980\":\"F\",\"s1911948999\":[]}}}");

        Document document = Import(new JsonBookmarkImporter(), "JsonBookmarks", path);

        Bookmark b = (Bookmark)document.GetToolbarFolder().GetChildren()[0];
        Assert.Equal("B", b.GetUrl());
        Assert.Equal(new Uri("http://b.example/"), b.GetAddress());
        Assert.Equal(new DateTime(2012, 12, 14, 23, 6, 40), b.GetCreated());
        Assert.Equal("F", document.GetMenuFolder().GetUrl());
        Assert.Equal("s1911978322", document.GetOtherFolder().GetUrl());

        string output = Path.Combine(TempDir(), "out.json");
        Assert.Null(Export(new BookmarkExporter(), "JsonBookmarks", output, Sample()));
        Assert.Contains("http://b.example/", File.ReadAllText(output));
    }

    // ConfigFileLocator: HTML bookmark file (BookmarkHtmlWriter).
    [Fact]
    public void HtmlExportWritesEveryItem()
    {
        Document document = Sample();
        AddBookmark(document.GetMenuFolder(), "C", "http://c.example/");
        string path = Path.Combine(TempDir(), "bookmarks.html");

        // Each item takes a new id, so a repeated id would never end the export.
        System.Threading.Tasks.Task<Exception> export = System.Threading.Tasks.Task.Run(() => Export(new BookmarkHtmlWriter(), "s1911978840", path, document));
        Assert.True(export.Wait(TimeSpan.FromSeconds(30)));
        Assert.Null(export.Result);
        string html = File.ReadAllText(path);
        foreach (string title in new[] { "F", "T", "A", "B", "C" })
            Assert.Contains("s1911978712" + title, html);
        Assert.Contains("http://c.example/", html);
    }

    // ConfigurationSource: XML bookmark file (ImportTask / BookmarkXmlExporter).
    [Fact]
    public void XmlFileReadsNestedItems()
    {
        string path = Path.Combine(TempDir(), "bookmarks.xml");
        File.WriteAllText(path, "<s1911974667><s1911948986><s1911979744>F</s1911979744>"
            + "<s1911974676 s1911972936=\"http://a.example/\"><s1911979744>A</s1911979744><s1911972953>d</s1911972953></s1911974676>"
            + "</s1911948986></s1911974667>");

        Document document = Import(new ImportTask(), "s1911973989", path);

        Folder f = (Folder)document.GetRootFolder().GetChildren()[0];
        Assert.Equal("F", f.GetUrl());
        Assert.Equal(new Uri("http://a.example/"), Child(f, "A").GetAddress());
        Assert.Equal("d", Child(f, "A").GetDescription());
        Assert.Same(document.GetRootFolder(), document.GetMenuFolder());

        // The document type's DTD comes from the assembly.
        Assert.NotNull(new EmbeddedResourceResolver("s1911973298", "s1911973369").GetEntity(new Uri("s1911973298", UriKind.Relative), null, typeof(Stream)));
    }

    // ProfileBookmarkSource: property list (XmlBookmarkImporter / ExportTask).
    [Fact]
    public void PropertyListReadsKeyedElements()
    {
        // Under the stand-in, a key lookup finds an element named after the formatted key text.
        string path = Path.Combine(TempDir(), "bookmarks.plist");
        File.WriteAllText(path, "<s1911973134><s1911972589_s1911948800/><array>"
            + "<dict><s1911972589_s1911972829/><string>s1911972843</string><s1911972589_s1911948434/><string>s1911972498</string>"
            + "<s1911972589_s1911948800/><array><dict><s1911972589_s1911972829/><string>s1911972729</string><s1911972589_s1911972763/>"
            + "<dict><s1911973149/><string>http://a.example/</string><s1911972589_s1911979744/><string>A</string></dict></dict></array></dict>"
            + "</array></s1911973134>");

        Document document = Import(new XmlBookmarkImporter(), "Firefox", path);

        Folder toolbar = document.GetToolbarFolder();
        Assert.Same(document.GetRootFolder().GetChildren()[0], toolbar);
        Assert.Equal(new Uri("http://a.example/"), Child(toolbar, "A").GetAddress());

        Assert.NotNull(new EmbeddedResourceResolver("s1911972036", "s1911972623").GetEntity(new Uri("s1911972036", UriKind.Relative), null, typeof(Stream)));
    }

    // A binary property list is read into XML.
    [Fact]
    public void BinaryPropertyListWith256ObjectsUsesTwoByteDictionaryReferences()
    {
        string path = Path.Combine(TempDir(), "bookmarks.plist");
        File.WriteAllBytes(path, BinaryPropertyList(127));

        XmlDocument xml = new XmlDocument();
        new BinaryXmlReader().LoadAsXml(path, xml);

        XmlNode dict = xml.DocumentElement.FirstChild;
        Assert.Equal(254, dict.ChildNodes.Count);
        Assert.Equal("k126", dict.ChildNodes[252].InnerText);
        Assert.Equal("v126", dict.ChildNodes[253].InnerText);
    }

    // Booleans keep their type, and a UID's bytes are read as its own object.
    [Fact]
    public void BinaryPropertyListReadsBooleansAndUids()
    {
        string path = Path.Combine(TempDir(), "bookmarks.plist");
        // Objects: 0 = array of 1..3, 1 = true, 2 = UID 5, 3 = "x"; the trailer says 4 objects and
        // where the objects end.
        byte[] objects = { 0xA3, 1, 2, 3, 0x09, 0x80, 5, 0x51, (byte)'x' };
        byte[] trailer = new byte[32];
        trailer[15] = 4;
        trailer[31] = (byte)(8 + objects.Length);
        File.WriteAllBytes(path, System.Text.Encoding.ASCII.GetBytes("bplist00").Concat(objects).Concat(trailer).ToArray());

        XmlDocument xml = new XmlDocument();
        new BinaryXmlReader().LoadAsXml(path, xml);

        XmlNode array = xml.DocumentElement.FirstChild;
        Assert.Equal(new[] { "s1911975902", "s1911975867", "s1911975848" }, array.ChildNodes.Cast<XmlNode>().Select(n => n.Name).ToArray());
        Assert.Equal("x", array.ChildNodes[2].InnerText);
    }

    /// <summary>
    /// Objects: 0 = a dictionary of pairs keys "k0".."k(n-1)" to values "v0"..., then one unused
    /// string, so 2n + 2 objects; references are two bytes wide from 256 objects on.
    /// </summary>
    private static byte[] BinaryPropertyList(int pairs)
    {
        int count = 2 * pairs + 2;
        int refSize = count > 255 ? 2 : 1;
        MemoryStream data = new MemoryStream();
        data.Write(System.Text.Encoding.ASCII.GetBytes("bplist00"), 0, 8);
        data.WriteByte(0xDF);
        data.WriteByte(0x10);
        data.WriteByte((byte)pairs);
        for (int i = 1; i < count - 1; i++)
        {
            if (refSize == 2)
                data.WriteByte((byte)(i >> 8));
            data.WriteByte((byte)i);
        }
        for (int i = 0; i < 2 * pairs + 1; i++)
        {
            string text = (i < pairs ? "k" + i : i < 2 * pairs ? "v" + (i - pairs) : "x");
            data.WriteByte((byte)(0x50 | text.Length));
            data.Write(System.Text.Encoding.ASCII.GetBytes(text), 0, text.Length);
        }
        long offsetTable = data.Length;
        byte[] trailer = new byte[32];
        trailer[6] = 2;
        trailer[7] = (byte)refSize;
        trailer[14] = (byte)(count >> 8);
        trailer[15] = (byte)count;
        trailer[30] = (byte)(offsetTable >> 8);
        trailer[31] = (byte)offsetTable;
        data.Write(trailer, 0, 32);
        return data.ToArray();
    }
}
