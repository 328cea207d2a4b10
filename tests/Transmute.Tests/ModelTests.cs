using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using PrileDex.Transmute.Bookmarks.Filtering;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;
using PrileDex.Transmute.Sync;
using Xunit;

public class ModelTests
{
    private static string Write(TransmuteProfile profile)
    {
        StringWriter text = new StringWriter();
        new XmlSerializer(typeof(TransmuteProfile)).Serialize(text, profile);
        return text.ToString();
    }

    [Fact]
    public void ProfileOfTwoActivitiesReadsBackEqual()
    {
        Activity first = new Activity();
        first.Source.Path = "/tmp/a.html";
        first.Source.PlacementKind = BookmarkPlacementKind.SpecifiedFolder;
        first.Source.FilterExpressions = new List<Expression> { new Expression { LeftValue = "s1911948295", ComparisonOperator = ComparisonOperator.Contains, RightValue1 = "x" } };
        first.Actions.SourceActions.FolderMatched = ModificationAction.Replace;
        Activity second = new Activity();
        second.Target.DuplicateRemoveKind = DuplicateSearchKind.RemoveAll;
        second.Actions.MatchMenuFolders = false;
        // The activity dialog edits a clone, which has a filter list of its own.
        ((Activity)first.Clone()).Source.FilterExpressions.Clear();
        Assert.Single(first.Source.FilterExpressions);
        string xml = Write(new TransmuteProfile(new List<Activity> { first, second }));

        TransmuteProfile read = (TransmuteProfile)new XmlSerializer(typeof(TransmuteProfile)).Deserialize(new StringReader(xml));

        Assert.Equal(2, read.Activities.Count);
        Assert.Equal(ModificationAction.Replace, read.Activities[0].Actions.SourceActions.FolderMatched);
        Assert.Equal(xml, Write(read));
    }

    private static Folder Tree(Document document)
    {
        Folder root = new Folder();
        root.SetParent(document);
        document.GetChildren().Add(root);
        document.SetRootFolder(root);
        return root;
    }

    [Fact]
    public void RemoveMarksSubtreeAndAncestorsWithoutUnlinking()
    {
        Document document = new Document();
        Folder root = Tree(document);
        Folder folder = root.FindFolder("f");
        Bookmark inner = (Bookmark)folder.AddChild(new Bookmark());
        document.ApplyModificationActions(true, false);
        Assert.False(document.IsPinned());

        foreach (IBookmarkItem child in root.GetChildren())
            root.RemoveChild(child);

        Assert.Same(folder, root.GetChildren()[0]);
        Assert.Equal(ModificationAction.Delete, inner.GetAction());
        Assert.True(document.IsPinned());
        document.ApplyModificationActions(true, false);
        Assert.Empty(root.GetChildren());
    }

    [Fact]
    public void MergeAddsAsCreateAndReplaceKeepsTheTargetId()
    {
        Document document = new Document();
        Folder root = Tree(document);
        Bookmark target = new Bookmark();
        target.SetName("17");
        root.GetChildren().Add(target);
        Bookmark source = new Bookmark();
        source.SetName("3");
        source.SetUrl("new title");

        IBookmarkItem added = root.FindChildNode((IBookmarkItem)source.Clone());
        IBookmarkItem replaced = root.InsertChild(target, (IBookmarkItem)source.Clone());

        Assert.Equal(ModificationAction.Create, added.GetAction());
        Assert.Same(root, added.GetParent());
        Assert.Equal("17", replaced.GetName());
        Assert.Equal("new title", replaced.GetUrl());
        Assert.Equal(ModificationAction.Replace, replaced.GetAction());
        Assert.Equal(new[] { replaced, added }, root.GetChildren());
    }

    [Fact]
    public void JsonReaderReadsNestedObjectsArraysStringsAndNumbers()
    {
        JsonObject json = (JsonObject)new JsonDeserializer().Deserialize(new JsonReader(new StringReader(
            "{ \"roots\": { \"bar\": { \"children\": [ { \"name\": \"a \\\"b\\\"\\u0041\", \"id\": 12 }, 2.5, [] ] } } }")));

        ObjectList children = (ObjectList)((JsonObject)((JsonObject)json["roots"])["bar"])["children"];
        JsonObject first = (JsonObject)children[0];
        Assert.Equal("a \"b\"A", first["name"]);
        Assert.Equal(12L, first["id"]);
        Assert.Equal(2.5, children[1]);
        Assert.Empty((ObjectList)children[2]);
    }

    private static Expression Filter(string label, ComparisonOperator op, Expression.ValueKind kind, string value)
    {
        return new Expression { Scope = Expression.ItemKind.Bookmark, LeftValue = label, ComparisonOperator = op, RightValueKind = kind, RightValue1 = value };
    }

    [Fact]
    public void FiltersOnDateNumberAndText()
    {
        Bookmark bookmark = new Bookmark();
        bookmark.SetUrl("News of the day");
        bookmark.SetCreated(new DateTime(2020, 5, 1, 9, 0, 0));
        Folder folder = new Folder();
        folder.GetChildren().Add(new Bookmark());
        string created = new BookmarkColumns.LastVisitedColumn().Label();
        string title = new BookmarkColumns.ParentNameColumn().Label();
        string childCount = new BookmarkColumns.ChildCountColumn().Label();

        Assert.True(FilterEvaluator.MatchesFilters(bookmark, new[] { Filter(created, ComparisonOperator.Equal, Expression.ValueKind.Date, "2020-05-01T23:00") }));
        Assert.False(FilterEvaluator.MatchesFilters(new Bookmark(), new[] { Filter(created, ComparisonOperator.Equal, Expression.ValueKind.Date, "2020-05-01") }));
        Assert.True(FilterEvaluator.MatchesFilters(bookmark, new[] { Filter(title, ComparisonOperator.Equal, Expression.ValueKind.Text, "news of the day") }));
        // An expression for folders does not end the check for a bookmark.
        Assert.False(FilterEvaluator.MatchesFilters(bookmark, new[] { new Expression { Scope = Expression.ItemKind.Folder, LeftValue = title }, Filter(title, ComparisonOperator.Equal, Expression.ValueKind.Text, "other") }));
        Expression moreThanOne = Filter(childCount, ComparisonOperator.Greater, Expression.ValueKind.Number, "1");
        moreThanOne.Scope = Expression.ItemKind.Folder;
        Assert.False(FilterEvaluator.MatchesFilters(folder, new[] { moreThanOne }));
    }
}
