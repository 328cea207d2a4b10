/*
 * Argument and state checks that throw standard exceptions. Null gives ArgumentNullException;
 * empty, blank or false conditions give ArgumentException; numeric range failures give
 * ArgumentOutOfRangeException; disposed state gives ObjectDisposedException. Built-in messages are
 * formatted with the current culture and name the argument. Each method returns normally when its
 * check passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal static class Guard
{
	#region "Static Methods - String"

	/// <summary>
	/// Null and empty are kept apart: null throws ArgumentNullException and an empty string throws
	/// ArgumentException.
	/// </summary>
	public static void ThrowIfNullOrEmpty(string argumentValue, string argumentName)
	{
		if (argumentValue == null)
		{
			throw new ArgumentNullException(argumentName);
		}
		if (argumentValue.Length == 0)
		{
			throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} may not be empty.", new object[] { argumentName }), argumentName);
		}
	}

	public static void ThrowIfNullOrWhiteSpace(string argumentValue, string argumentName)
	{
		// The null and empty check runs first, so those inputs never reach TextHelpers.IsBlank and
		// keep their more specific exceptions.
		Guard.ThrowIfNullOrEmpty(argumentValue, argumentName);
		if (TextHelpers.IsBlank(argumentValue))
		{
			throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} may not consist of all whitespace.", new object[] { argumentName }), argumentName);
		}
	}

	#endregion

	#region "Static Methods - Enum"

	public static void ThrowIfNotEnum(Type argumentValue, string argumentName)
	{
		// In the null case the exception names "argumentValue" rather than the caller's
		// argumentName.
		Guard.ThrowIfNull(argumentValue, "argumentValue");
		if (!argumentValue.IsEnum)
		{
			throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Expected an enum but got {0} instead.", new object[] { argumentValue }), argumentName);
		}
	}

	#endregion

	#region "Static Methods - Collection<T>"

	/// <summary>
	/// Null throws ArgumentNullException and a Count of 0 throws ArgumentException. This overload
	/// supplies the default "may not be empty" message.
	/// </summary>
	public static void ThrowIfEmpty<T>(ICollection<T> argumentValue, string argumentName)
	{
		Guard.ThrowIfEmpty<T>(argumentValue, argumentName, string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} may not be empty.", new object[] { argumentName }));
	}

	public static void ThrowIfEmpty<T>(ICollection<T> argumentValue, string argumentName, string argumentMessage)
	{
		if (argumentValue == null)
		{
			throw new ArgumentNullException(argumentName);
		}
		if (argumentValue.Count == 0)
		{
			throw new ArgumentException(argumentMessage, argumentName);
		}
	}

	#endregion

	#region "Static Methods - Collection (non-Generic)"

	/// <summary>
	/// Same rules as the generic overloads, for collections that implement only the non-generic
	/// ICollection.
	/// </summary>
	public static void ThrowIfEmpty(ICollection argumentValue, string argumentName)
	{
		Guard.ThrowIfEmpty(argumentValue, argumentName, string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} may not be empty.", new object[] { argumentName }));
	}

	public static void ThrowIfEmpty(ICollection argumentValue, string argumentName, string argumentMessage)
	{
		if (argumentValue == null)
		{
			throw new ArgumentNullException(argumentName);
		}
		if (argumentValue.Count == 0)
		{
			throw new ArgumentException(argumentMessage, argumentName);
		}
	}

	#endregion

	#region "Static Methods - Object"

	public static void ThrowIfNull(Object argumentValue, string argumentName)
	{
		if (argumentValue == null)
		{
			throw new ArgumentNullException(argumentName);
		}
	}

	#endregion

	#region "Static Methods - Integer"

	/// <summary>
	/// Zero and negative values both fail: -1 and 0 throw, and 1 passes.
	/// </summary>
	public static void ThrowIfNotPositive(int argumentValue, string argumentName)
	{
		if (argumentValue <= 0)
		{
			throw new ArgumentOutOfRangeException(argumentName, argumentValue, "Value must be greater than zero.");
		}
	}

	public static void ThrowIfNotPositive(int argumentValue, string argumentName, string argumentMessage)
	{
		if (argumentValue <= 0)
		{
			throw new ArgumentOutOfRangeException(argumentName, argumentValue, argumentMessage);
		}
	}

	/// <summary>
	/// Only exactly zero fails. Negative values pass, unlike with ThrowIfNotPositive.
	/// </summary>
	public static void ThrowIfZero(int argumentValue, string argumentName)
	{
		if (argumentValue == 0)
		{
			throw new ArgumentOutOfRangeException(argumentName, argumentValue, "Value must not be zero.");
		}
	}

	public static void ThrowIfZero(int argumentValue, string argumentName, string argumentMessage)
	{
		if (argumentValue == 0)
		{
			throw new ArgumentOutOfRangeException(argumentName, argumentValue, argumentMessage);
		}
	}

	#endregion

	#region "Static Methods - Number"

	/// <summary>
	/// Compares against default(T), which is zero for the numeric types. For double, 0.0 and -2.5
	/// throw and 0.1 passes. The value is passed to the exception boxed.
	/// </summary>
	public static void ThrowIfNotPositive<T>(T argumentValue, string argumentName) where T : struct, IComparable<T>
	{
		if (argumentValue.CompareTo(default(T)) <= 0)
		{
			throw new ArgumentOutOfRangeException(argumentName, argumentValue, "Value must be larger than zero.");
		}
	}

	/// <summary>
	/// Mirror of ThrowIfNotPositive: zero and negatives pass, and any value above zero throws.
	/// </summary>
	public static void ThrowIfPositive(int argumentValue, string argumentName, string argumentMessage)
	{
		if (argumentValue > 0)
		{
			throw new ArgumentOutOfRangeException(argumentName, argumentValue, argumentMessage);
		}
	}

	#endregion

	#region "Static Methods - State"
	/// <summary>
	/// The exception's object name is the type's Name, without the namespace.
	/// </summary>
	public static void ThrowIfDisposed(bool disposed, Type disposableType)
	{
		if (disposed)
		{
			throw new ObjectDisposedException(disposableType.Name);
		}
	}

	#endregion

	#region "Static Methods - Misc"
	/// <summary>
	/// Throws ArgumentException with the caller's message when the condition is false.
	/// </summary>
	public static void ThrowIfFalse(bool condition, string argumentName, string argumentMessage)
	{
		if (!condition)
		{
			throw new ArgumentException(argumentMessage, argumentName);
		}
	}
	#endregion	
}
