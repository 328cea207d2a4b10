using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Maintains a list of handlers
/// </summary>
internal sealed class BookmarkHandlerRegistry
{
	static BookmarkHandlerRegistry instance = null;
	static readonly object __threadLock = new object();
	/// <summary>
	/// Runs once, on first use of the class, so handlers are already loaded before any caller gets
	/// the instance.
	/// </summary>
	static BookmarkHandlerRegistry()
	{
		instance = null;
		__threadLock = new object();
		BookmarkHandlerRegistry.GetInstance().RegisterHandlers();
	}

	/// <summary>
	/// Keys are handler names, kept in invariant-culture order.
	/// </summary>
	SortedDictionary<string, BookmarkHandler> handlers = new SortedDictionary<string, BookmarkHandler>(
		StringComparer.InvariantCulture);

	private BookmarkHandlerRegistry()
	{
	}

	/// <summary>
	/// Gets the singleton instance of this manager
	/// </summary>
	public static BookmarkHandlerRegistry GetInstance()
	{
		// The lock ensures a single instance even when threads call this at the same time.
		lock (__threadLock)
		{
			if (instance == null)
			{
				instance = new BookmarkHandlerRegistry();
			}
			return instance;
		}
	}

	/// <summary>
	/// Gets the handler list
	/// </summary>
	/// <returns>Array of handlers</returns>
	public SortedDictionary<string, BookmarkHandler> GetHandlers()
	{
		return handlers;
	}

	/// <summary>
	/// Sets the handlers list
	/// </summary>
	/// <param name="value">Array of handlers</param>
	public void SetHandlers(SortedDictionary<string, BookmarkHandler> value)
	{
		handlers = value;
	}

	private void RegisterHandlers()
	{
		LoadHandlers(System.Reflection.Assembly.GetExecutingAssembly());
	}

	/// <summary>
	/// Searches handlers in the assembly and adds them into list
	/// </summary>
	/// <param name="assembly">Assembly</param>
	private void LoadHandlers(System.Reflection.Assembly assembly)
	{
		BookmarkHandler handler;
		string iname = typeof(BookmarkHandler).FullName;

		// classes that implement BookmarkHandler can only be in same assembly as the registry
		foreach (Type type in assembly.GetTypes())
		{
			try
			{
				// The interface is matched by full name; only concrete classes qualify.
				if (type.IsClass && !type.IsAbstract && type.GetInterface(iname) != null)
				{
					// Each handler needs a public parameterless constructor. A type that fails to
					// construct is skipped by the empty catch. So is a second handler with a name
					// already registered, because Add throws on duplicate keys and the first one
					// registered stays.
					handler = Activator.CreateInstance(type) as BookmarkHandler;
					if (handler != null)
						GetHandlers().Add(handler.StorageKey(), handler);
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
