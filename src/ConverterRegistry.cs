/*
 * Keeps one shared dictionary that maps each bookmark column's Label() to its IPropertyDescriptor,
 * filled with ten column types when the class is first used. The static constructor creates the
 * lock object, builds the single instance through GetInstance and fills it. Callers then read or
 * replace the dictionary through GetConverters and SetConverters.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// A collection of the bookmark column <see cref="IPropertyDescriptor"/>s, keyed by label.
/// </summary>
internal sealed class ConverterRegistry
{
    private static ConverterRegistry _instance;
    private static readonly object _singleInstance;

    static ConverterRegistry()
    {
        _instance = null;
        // Must be assigned before GetInstance runs on the next line, because lock on a null object
        // throws ArgumentNullException.
        _singleInstance = new object();

        GetInstance().Initialize();
    }

    private Dictionary<string, IPropertyDescriptor> mappings = new Dictionary<string, IPropertyDescriptor>();

    private ConverterRegistry() { }

    public static ConverterRegistry GetInstance()
    {
        lock (_singleInstance)
        {
            if (_instance == null)
            {
                _instance = new ConverterRegistry();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Returns the field itself rather than a copy, so entries a caller adds or removes are seen by
    /// every other caller.
    /// </summary>
    public Dictionary<string, IPropertyDescriptor> GetConverters()
    {
        return mappings;
    }

    public void SetConverters(Dictionary<string, IPropertyDescriptor> value)
    {
        mappings = value;
    }

    /// <summary>
    /// Adds one entry per column keyed by its Label(); Dictionary.Add throws ArgumentException if
    /// two columns report the same label, and since this runs from the static constructor that
    /// failure surfaces as a TypeInitializationException.
    /// </summary>
    [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
    private void Initialize()
    {
        IPropertyDescriptor converter = null;
        converter = new BookmarkColumns.ParentNameColumn();
        mappings.Add(converter.Label(), converter);

        converter = new BookmarkColumns.LastVisitedColumn();
        mappings.Add(converter.Label(), converter);

        converter = new BookmarkColumns.DateAddedColumn();
        mappings.Add(converter.Label(), converter);

        converter = new BookmarkColumns.LastModifiedColumn();
        mappings.Add(converter.Label(), converter);

        converter = new BookmarkColumns.UrlColumn();
        mappings.Add(converter.Label(), converter);

        converter = new BookmarkColumns.LocationColumn();
        mappings.Add(converter.Label(), converter);

        converter = new BookmarkColumns.IdColumn();
        mappings.Add(converter.Label(), converter);

        converter = new BookmarkColumns.TagsColumn();
        mappings.Add(converter.Label(), converter);

        converter = new BookmarkColumns.KeywordsColumn();
        mappings.Add(converter.Label(), converter);

        converter = new BookmarkColumns.ChildCountColumn();
        mappings.Add(converter.Label(), converter);
    }
}
