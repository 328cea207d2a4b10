/*
 * Decides whether a bookmark, folder or separator passes a list of filter expressions.
 * MatchesFilters keeps only the expressions whose scope covers the item, reads the named property
 * through the converter registry, and passes the typed value to IsMatch. IsMatch picks a
 * comparison helper by the kind of the right-hand value, and each helper turns both sides into one
 * comparable form: bool, date, date and time, time of day, double or string. A value that cannot
 * be parsed gives a non-match. Operators that a helper does not handle throw, except in the text
 * helper, which returns false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PrileDex.Transmute.Bookmarks.Filtering;

internal sealed class FilterEvaluator
{
    /// <summary>
    /// A null or empty expression list matches every item. Expressions whose scope does not cover
    /// the item are skipped. The first in-scope expression that fails makes the result false, and
    /// the remaining expressions are not evaluated.
    /// </summary>
    public static bool MatchesFilters(IBookmarkItem bookmarkItem, IList<Expression> expressions)
    {
        if (expressions == null || expressions.Count == 0)
        {
            return true;
        }

        bool match = true;
        Type itemValueDataType = null;
        object itemValue = null;

        foreach (Expression expression in expressions)
        {
            // Each scope except All is tested against the item's concrete type, so an item of any
            // other type is checked only by All-scoped expressions.
            if ((expression.Scope == Expression.ItemKind.All) ||
                (expression.Scope == Expression.ItemKind.Folder && bookmarkItem is PrileDex.Transmute.Bookmarks.Structure.Folder) ||
                (expression.Scope == Expression.ItemKind.Bookmark && bookmarkItem is PrileDex.Transmute.Bookmarks.Structure.Bookmark) ||
                (expression.Scope == Expression.ItemKind.Separator && bookmarkItem is PrileDex.Transmute.Bookmarks.Structure.Separator))
            {
                // The converter is found by the expression's LeftValue, which names the property
                // to read, and the registry instance is fetched again for each of the three calls.
                if (ConverterRegistry.GetInstance().GetConverters().ContainsKey(expression.LeftValue))
                {
                    // ValueType declares the CLR type of the value, and that type picks the branch
                    // below. ReadValue then pulls the actual value off the item.
                    itemValueDataType = ConverterRegistry.GetInstance().GetConverters()[expression.LeftValue].ValueType();
                    itemValue = ConverterRegistry.GetInstance().GetConverters()[expression.LeftValue].ReadValue(bookmarkItem);
                }
                else
                {
                    // A property name with no registered converter aborts the whole evaluation
                    // with an exception rather than counting as a non-match. The message puts the
                    // name between two looked-up strings.
                    throw new Exception(StringLookup.GetString(-1911948523) + expression.LeftValue + StringLookup.GetString(-1911949085));
                }

                // Only string, nullable DateTime, bool and int data types are evaluated. The cast must
                // agree with the converter's declared type, or it throws.
                if (itemValueDataType == typeof(string))
                {
                    match = IsMatch<string>((string)itemValue, expression);
                }
                else if (itemValueDataType == typeof(DateTime?))
                {
                    match = IsMatch<DateTime?>((DateTime?)itemValue, expression);
                }
                else if (itemValueDataType == typeof(bool))
                {
                    match = IsMatch<bool>((bool)itemValue, expression);
                }
                else if (itemValueDataType == typeof(int))
                {
                    match = IsMatch<int>((int)itemValue, expression);
                }

                if (match == false)
                {
                    return false;
                }
            }
        }
        // Reached when every in-scope expression matched, and also when no expression's scope
        // covers the item, so such an item passes.
        return true;
    }

    /// <summary>
    /// The comparison style is chosen by the kind of the right-hand value, not by the property's
    /// data type, so a text property can be compared as a number or a date. Any unlisted kind falls
    /// back to text comparison. Exists and NotExists only test for a value; otherwise an item
    /// without a value is a non-match.
    /// </summary>
    private static bool IsMatch<T>(T propertyValue, Expression expression)
    {
        // T may be a value type such as bool or int, and then propertyValue is never null. Exists
        // is always true and NotExists always false for those properties, and only a DateTime?
        // without a value reports as missing.
        if (expression.ComparisonOperator == ComparisonOperator.Exists || expression.ComparisonOperator == ComparisonOperator.NotExists)
        {
            return (propertyValue != null) == (expression.ComparisonOperator == ComparisonOperator.Exists);
        }
        if (propertyValue == null)
        {
            return false;
        }
        // The helpers take object, so the typed value is boxed here. Each helper then re-derives
        // its own form from the boxed value, either by type test or by parsing its ToString.
        if (expression.RightValueKind == Expression.ValueKind.Boolean)
        {
            return IsMatchBoolean(propertyValue, expression);
        }
        else if (expression.RightValueKind == Expression.ValueKind.Date)
        {
            return IsMatchDateOnly(propertyValue, expression);
        }
        else if (expression.RightValueKind == Expression.ValueKind.DateAndTime)
        {
            return IsMatchFullDate(propertyValue, expression);
        }
        else if (expression.RightValueKind == Expression.ValueKind.Time)
        {
            return IsMatchTimeOnly(propertyValue, expression);
        }
        else if (expression.RightValueKind == Expression.ValueKind.Number)
        {
            return IsMatchNumeric(propertyValue, expression);
        }
        else if (expression.RightValueKind == Expression.ValueKind.Text)
        {
            return IsMatchAlpha(propertyValue, expression);

        }
        else if (expression.RightValueKind == Expression.ValueKind.TextLength)
        {
            return IsMatchTextLength(propertyValue, expression);
        }
        else
        {
            return IsMatchAlpha(propertyValue, expression);

        }
    }

    /// <summary>
    /// Both sides are taken as bool directly or parsed from text, so a text property holding the
    /// word true can be compared with a Boolean right value.
    /// </summary>
    private static bool IsMatchBoolean(object propertyValue, Expression expression)
    {
        bool bPropValue;
        object item = propertyValue;
        if (item is bool)
        {
            bPropValue = (bool)item;
        }
        else
        {
            string str = null;
            if (item is string)
            {
                str = (string)item;
            }
            else
            {
                str = item.ToString();
            }
            // bool.TryParse accepts only true or false in any letter case, so values such as 1 or
            // yes end the test as a non-match rather than throwing.
            if (!bool.TryParse(str, out bPropValue))
            {
                return false;
            }
        }
        object item2 = expression.RightValue1;
        bool bRightValue;
        if (item2 is bool)
        {
            bRightValue = (bool)item2;
        }
        else
        {
            string str2 = null;
            if (item2 is string)
            {
                str2 = (string)item2;
            }
            else
            {
                str2 = item2.ToString();
            }
            if (!bool.TryParse(str2, out bRightValue))
            {
                return false;
            }
        }
        if (expression.ComparisonOperator == ComparisonOperator.Equal)
        {
            return bPropValue == bRightValue;
        }
        else if (expression.ComparisonOperator == ComparisonOperator.NotEqual)
        {
            return bPropValue != bRightValue;
        }
        // Only Equal and NotEqual have meaning for booleans, and any other operator reaching here
        // throws.
        throw new Exception();
    }

    /// <summary>
    /// Compares calendar days only. Each side is cut to midnight before comparing, so the time of
    /// day never affects the result.
    /// </summary>
    private static bool IsMatchDateOnly(object propertyValue, Expression expression)
    {
        IComparable comparable;
        IComparable comparable2;
        if (propertyValue is DateTime)
        {
            DateTime tmp = (DateTime)propertyValue;
			// The time parts are zeroed and Kind is kept. For example, 14:30 and 09:00 on the same
			// day both become midnight of that day and compare Equal.
			tmp = new DateTime(tmp.Year, tmp.Month, tmp.Day, 0, 0, 0, 0, tmp.Kind);
            comparable = tmp;
        }
        else
        {
            string str = null;
            if (propertyValue is string)
            {
                str = (string)propertyValue;
            }
            else
            {
                str = propertyValue.ToString();
            }
            DateTime date;
            // DateTime.TryParse uses the current culture, so how day and month order is read in
            // text depends on the machine running the filter.
            if (!DateTime.TryParse(str, out date))
            {
                return false;
            }
            comparable = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, 0, date.Kind);
        }
		object right = expression.RightValue1;
		if (right == null)
		{
			return false;
		}

		if (right is DateTime)
		{
			DateTime tmp = (DateTime)right;
			tmp = new DateTime(tmp.Year, tmp.Month, tmp.Day, 0, 0, 0, 0, tmp.Kind);
			comparable2 = tmp;
		}
		else
		{
			string str = null;
			if (right is string)
			{
				str = (string)right;
			}
			else
			{
				str = right.ToString();
			}
			DateTime date;
			if (!DateTime.TryParse(str, out date))
			{
				return false;
			}
			comparable2 = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, 0, date.Kind);
		}
		if (comparable2 == null)
		{
			return false;
		}
		// DateTime.CompareTo compares ticks and ignores Kind, so a local and a UTC value with the
		// same clock reading compare equal.
		switch (expression.ComparisonOperator)
		{
			case ComparisonOperator.Less:
				return (comparable.CompareTo(comparable2) < 0);

			case ComparisonOperator.LessOrEqual:
				return (comparable.CompareTo(comparable2) <= 0);

			case ComparisonOperator.Equal:
				return (comparable.CompareTo(comparable2) == 0);

			case ComparisonOperator.NotEqual:
				return (comparable.CompareTo(comparable2) != 0);

			case ComparisonOperator.GreaterOrEqual:
				return (comparable.CompareTo(comparable2) >= 0);

			case ComparisonOperator.Greater:
				return (comparable.CompareTo(comparable2) > 0);

			// The bounds may come in either order. With the value on day 5, a first bound on day
			// 10 and a second on day 1, the first pair of tests fails, but day 5 lies between day
			// 1 and day 10, so BetweenInc is true.
			case ComparisonOperator.BetweenInc:
			case ComparisonOperator.BetweenNonInc:
				{
					object right2 = expression.RightValue2;
					if (right2 == null)
					{
						return false;
					}
					IComparable comparable3;
					if (right2 is DateTime)
					{
						DateTime tmp = (DateTime)right2;
						tmp = new DateTime(tmp.Year, tmp.Month, tmp.Day, 0, 0, 0, 0, tmp.Kind);
						comparable3 = tmp;
					}
					else
					{
						string str2 = null;
						if (right2 is string)
						{
							str2 = (string)right2;
						}
						else
						{
							str2 = right2.ToString();
						}
						DateTime date2;
						if (!DateTime.TryParse(str2, out date2))
						{
							return false;
						}
						comparable3 = new DateTime(date2.Year, date2.Month, date2.Day, 0, 0, 0, 0, date2.Kind);
					}

					if (comparable3 == null)
					{
						return false;
					}
					if (expression.ComparisonOperator == ComparisonOperator.BetweenInc)
					{
						return ((comparable.CompareTo(comparable2) >= 0 &&
							comparable.CompareTo(comparable3) <= 0) ||
							(comparable.CompareTo(comparable3) >= 0 &&
							comparable.CompareTo(comparable2) <= 0));
					}
					// BetweenNonInc uses strict comparisons, so a value equal to either bound does
					// not match.
					return ((comparable.CompareTo(comparable2) > 0 &&
						comparable.CompareTo(comparable3) < 0) ||
						(comparable.CompareTo(comparable3) > 0 &&
						comparable.CompareTo(comparable2) < 0));
				}
		}
		// Text operators such as Contains or MatchesRegEx are not handled for dates, and they
		// throw here.
		throw new Exception();
	}

	/// <summary>
	/// Same parsing and operators as the date-only helper, but nothing is truncated. A 14:30 value
	/// is therefore Greater than 09:00 on the same day, not Equal.
	/// </summary>
	private static bool IsMatchFullDate(object propertyValue, Expression expression)
	{
		IComparable comparable;
		if (propertyValue is DateTime)
		{
			comparable = (DateTime)propertyValue;
		}
		else
		{
			string str = null;
			if (propertyValue is string)
			{
				str = (string)propertyValue;
			}
			else
			{
				str = propertyValue.ToString();
			}
			DateTime date;
			if (!DateTime.TryParse(str, out date))
			{
				return false;
			}
			comparable = date;
		}

		IComparable comparable2;
		object right = expression.RightValue1;
		if (right == null)
		{
			return false;
		}
		// The right value is taken directly when it is a DateTime, parsed when it is a string, and
		// parsed from its ToString otherwise. An unparsable value gives a non-match.
		if (right is DateTime)
		{
			DateTime tmp = (DateTime)right;
			comparable2 = tmp;
		}
		else if (right is string)
		{
			string str2 = null;
			if (right is string)
			{
				str2 = (string)right;
			}
			DateTime dateTime;
			if (!DateTime.TryParse(str2, out dateTime))
			{
				return false;
			}
			comparable2 = dateTime;
		}
		else
		{
			DateTime dateTime;
			if (!DateTime.TryParse(right.ToString(), out dateTime))
			{
				return false;
			}
			comparable2 = dateTime;
		}
		if (comparable2 == null)
		{
			return false;
		}
		switch (expression.ComparisonOperator)
		{
			case ComparisonOperator.Less:
				return (comparable.CompareTo(comparable2) < 0);

			case ComparisonOperator.LessOrEqual:
				return (comparable.CompareTo(comparable2) <= 0);

			case ComparisonOperator.Equal:
				return (comparable.CompareTo(comparable2) == 0);

			case ComparisonOperator.NotEqual:
				return (comparable.CompareTo(comparable2) != 0);

			case ComparisonOperator.GreaterOrEqual:
				return (comparable.CompareTo(comparable2) >= 0);

			case ComparisonOperator.Greater:
				return (comparable.CompareTo(comparable2) > 0);

			case ComparisonOperator.BetweenInc:
			case ComparisonOperator.BetweenNonInc:
				{
					object right2 = expression.RightValue2;
					if (right2 == null)
					{
						return false;
					}

					DateTime aDate;
					if (right2 is DateTime)
					{
						aDate = (DateTime)right2;
					}
					else
					{
						string str3 = null;
						if (right2 is string)
						{
							str3 = (string)right2;
						}
						else
						{
							str3 = right2.ToString();
						}
						if (!DateTime.TryParse(str3, out aDate))
						{
							return false;
						}
					}
					IComparable comparable3 = (IComparable)aDate;

					if (comparable3 == null)
					{
						return false;
					}
					if (expression.ComparisonOperator == ComparisonOperator.BetweenInc)
					{
						return ((comparable.CompareTo(comparable2) >= 0 &&
							comparable.CompareTo(comparable3) <= 0) ||
							(comparable.CompareTo(comparable3) >= 0 &&
							comparable.CompareTo(comparable2) <= 0));
					}
					return ((comparable.CompareTo(comparable2) > 0 &&
						comparable.CompareTo(comparable3) < 0) ||
						(comparable.CompareTo(comparable3) > 0 &&
						comparable.CompareTo(comparable2) < 0));
				}
		}
		throw new Exception();
	}

	/// <summary>
	/// Compares only the time of day. Dates are dropped, so the same clock time on different days
	/// counts as Equal.
	/// </summary>
	private static bool IsMatchTimeOnly(object propertyValue, Expression expression)
	{
		TimeSpan timeSpan;
		object right;
		TimeSpan time2;
		object item = propertyValue;
		if (item is DateTime)
		{
			DateTime dt = (DateTime)item;
			// TimeOfDay is the time elapsed since midnight, and it is always less than one day.
			timeSpan = dt.TimeOfDay;
		}
		else
		{
			string str = null;
			if (item is string)
			{
				str = (string)item;
			}
			else
			{
				str = item.ToString();
			}
			DateTime dt;
			if (!DateTime.TryParse(str, out dt))
			{
				return false;
			}
			timeSpan = dt.TimeOfDay;
		}
		right = expression.RightValue1;

		if (right == null)
		{
			return false;
		}
		if (right is DateTime)
		{
			DateTime dt = (DateTime)right;
			time2 = dt.TimeOfDay;
		}
		else
		{
			string str2 = null;
			if (right is string)
			{
				str2 = (string)right;
			}
			else
			{
				str2 = right.ToString();
			}
			DateTime dt;
			// The right side is tried as a date first and then as a TimeSpan, so a plain 14:30
			// works either way. The property side accepts only what DateTime.TryParse accepts.
			if (!DateTime.TryParse(str2, out dt))
			{
				if (!TimeSpan.TryParse(str2, out time2))
				{
					return false;
				}
			}
			else
			{
				time2 = dt.TimeOfDay;
			}
		}

		switch (expression.ComparisonOperator)
		{
			case ComparisonOperator.Less:
				return (timeSpan.CompareTo(time2) < 0);

			case ComparisonOperator.LessOrEqual:
				return (timeSpan.CompareTo(time2) <= 0);

			case ComparisonOperator.Equal:
				return (timeSpan.CompareTo(time2) == 0);

			case ComparisonOperator.NotEqual:
				return (timeSpan.CompareTo(time2) != 0);

			case ComparisonOperator.GreaterOrEqual:
				return (timeSpan.CompareTo(time2) >= 0);

			case ComparisonOperator.Greater:
				return (timeSpan.CompareTo(time2) > 0);

			case ComparisonOperator.BetweenInc:
			case ComparisonOperator.BetweenNonInc:
				{
					TimeSpan time3;
					object right2 = expression.RightValue2;
					if (right2 == null)
					{
						return false;
					}
					object item2 = right2;
					if (item2 is DateTime)
					{
						DateTime dt = (DateTime)item2;
						time3 = dt.TimeOfDay;
					}
					else
					{
						string str3 = null;
						if (item2 is string)
						{
							str3 = (string)item2;
						}
						else
						{
							str3 = item2.ToString();
						}
						DateTime dt;
						if (!DateTime.TryParse(str3, out dt))
						{
							if (!TimeSpan.TryParse(str3, out time3))
							{
								return false;
							}
						}
						else
						{
							time3 = dt.TimeOfDay;
						}
					}

					// As with dates, the bounds are accepted in either order, and BetweenNonInc
					// excludes both ends.
					if (expression.ComparisonOperator == ComparisonOperator.BetweenInc)
					{
						return ((timeSpan.CompareTo(time2) >= 0 &&
							timeSpan.CompareTo(time3) <= 0) ||
							(timeSpan.CompareTo(time3) >= 0 &&
							timeSpan.CompareTo(time2) <= 0));
					}
					return ((timeSpan.CompareTo(time2) > 0 &&
						timeSpan.CompareTo(time3) < 0) ||
						(timeSpan.CompareTo(time3) > 0 &&
						timeSpan.CompareTo(time2) < 0));
				}
		}
		throw new Exception();
	}

	/// <summary>
	/// Both sides are parsed to double. Properties of type int, or text holding digits, work as
	/// numbers. For example, the text 007 and a right value of 7 both give 7.0 and compare Equal.
	/// </summary>
	private static bool IsMatchNumeric(object propertyValue, Expression expression)
	{
		double double1;
		object right;
		double double2;
		object item = propertyValue;
		if (item == null)
		{
			return false;
		}
		double1 = 0;
		// Non-strings go through ToString before parsing. An int of 42 becomes 42.0, while a bool
		// (True) or a date does not parse and gives a non-match. Parsing uses the current
		// culture's number format.
		if (item is string)
		{
			if (!double.TryParse((string)item, out double1))
			{
				return false;
			}
		}
		else if (!double.TryParse(item.ToString(), out double1))
		{
			return false;
		}
		right = expression.RightValue1;
		if (right == null)
		{
			return false;
		}
		double2 = 0;
		if (right is string)
		{
			if (!double.TryParse((string)right, out double2))
			{
				return false;
			}
		}
		else if (!double.TryParse(right.ToString(), out double2))
		{
			return false;
		}
		// double.CompareTo orders NaN below every number and treats it as equal to itself, so
		// these operators stay consistent even for parsed NaN.
		switch (expression.ComparisonOperator)
		{
			case ComparisonOperator.Less:
				return (double1.CompareTo(double2) < 0);

			case ComparisonOperator.LessOrEqual:
				return (double1.CompareTo(double2) <= 0);

			case ComparisonOperator.Equal:
				return (double1.CompareTo(double2) == 0);

			case ComparisonOperator.NotEqual:
				return (double1.CompareTo(double2) != 0);

			case ComparisonOperator.GreaterOrEqual:
				return (double1.CompareTo(double2) >= 0);

			case ComparisonOperator.Greater:
				return (double1.CompareTo(double2) > 0);

			case ComparisonOperator.BetweenInc:
			case ComparisonOperator.BetweenNonInc:
				{
					double double3;
					object right2 = expression.RightValue2;
					if (right2 == null)
					{
						return false;
					}
					double3 = 0;
					if (right2 is string)
					{
						if (!double.TryParse((string)right2, out double3))
						{
							return false;
						}
					}
					else if (!double.TryParse(right2.ToString(), out double3))
					{
						return false;
					}
					// The bounds may be given in either order. A value of 5 with bounds 10 and 1
					// fails the first pair but passes the second, so BetweenInc is true. With
					// bounds 5 and 10, BetweenNonInc is false because 5 equals a bound.
					if (expression.ComparisonOperator == ComparisonOperator.BetweenInc)
					{
						return ((double1.CompareTo(double2) >= 0 &&
							double1.CompareTo(double3) <= 0) ||
							(double1.CompareTo(double3) >= 0 &&
							double1.CompareTo(double2) <= 0));
					}
					return ((double1.CompareTo(double2) > 0 &&
						double1.CompareTo(double3) < 0) ||
						(double1.CompareTo(double3) > 0 &&
						double1.CompareTo(double2) < 0));
				}
		}
		// Text operators such as Contains are not valid here and throw.
		throw new Exception();
	}

	/// <summary>
	/// Handles the text operators. Contains, BeginsWith and EndsWith are built as wildcard patterns
	/// from the right value, and each operator also has a negated form that inverts the match.
	/// </summary>
	private static bool IsMatchAlpha(object propertyValue, Expression expression)
	{
		string alpha1;
		object item;
		object right;
		string alpha2;
		System.Text.RegularExpressions.RegexOptions regexOptions;

		if (propertyValue == null)
		{
			return false;
		}
		// A non-string property becomes null here. Every branch except Equal and NotEqual then
		// returns false, whatever the operator.
		alpha1 = propertyValue as string;

		item = expression.RightValue1;
		if (item == null)
		{
			return false;
		}
		alpha2 = item as string;
		right = expression.RightValue1;
		if (right == null)
		{
			return false;
		}
		if (expression.ComparisonOperator == ComparisonOperator.Contains || expression.ComparisonOperator == ComparisonOperator.NotContains)
		{
			if (alpha1 == null || alpha2 == null)
			{
				return false;
			}
			// Singleline makes a dot also match line breaks. IgnoreCase is added only when the
			// expression is not case-sensitive, and the same rule is repeated in each branch
			// below.
			regexOptions = System.Text.RegularExpressions.RegexOptions.Singleline;

			if (!expression.CaseSensitive)
			{
				regexOptions |= System.Text.RegularExpressions.RegexOptions.IgnoreCase;
			}

			// The right value is placed between two copies of the same looked-up string, and the
			// result goes to WildcardMatching as the pattern. Characters in the right value that
			// mean something to the wildcard matcher keep that meaning.
			bool isMatch = WildcardMatching.MatchesPattern(alpha1, StringLookup.GetString(-1911949077) + right + StringLookup.GetString(-1911949077), regexOptions);

			if (expression.ComparisonOperator == ComparisonOperator.Contains)
			{
				return isMatch;
			}
			else
			{
				return !isMatch;
			}
		}
		else if (expression.ComparisonOperator == ComparisonOperator.Equal || expression.ComparisonOperator == ComparisonOperator.NotEqual)
		{
			bool bResult;

			// Unlike the other branches, Equal and NotEqual do not reject a null side.
			// string.Compare orders null before any string and treats two nulls as equal, so a
			// non-string property is NotEqual to any text.
			bResult = string.Compare(alpha1, alpha2, !expression.CaseSensitive) == 0;
			if (expression.ComparisonOperator == ComparisonOperator.Equal)
			{
				return bResult;
			}
			return !bResult;
		}
		else if (expression.ComparisonOperator == ComparisonOperator.MatchesWildcard || expression.ComparisonOperator == ComparisonOperator.NotMatchesWildcard)
		{
			if (alpha1 == null || alpha2 == null)
			{
				return false;
			}

			regexOptions = System.Text.RegularExpressions.RegexOptions.Singleline;
			if (!expression.CaseSensitive)
			{
				regexOptions |= System.Text.RegularExpressions.RegexOptions.IgnoreCase;
			}

			// The right value is used as the wildcard pattern unchanged.
			bool isMatch = WildcardMatching.MatchesPattern(alpha1, alpha2, regexOptions);

			if (expression.ComparisonOperator == ComparisonOperator.MatchesWildcard)
			{
				return isMatch;
			}
			else
			{
				return !isMatch;
			}
		}
		else if (expression.ComparisonOperator == ComparisonOperator.MatchesRegEx || expression.ComparisonOperator == ComparisonOperator.NotMatchesRegEx)
		{
			if (alpha1 == null || alpha2 == null)
			{
				return false;
			}

			regexOptions = System.Text.RegularExpressions.RegexOptions.Singleline;

			if (!expression.CaseSensitive)
			{
				regexOptions |= System.Text.RegularExpressions.RegexOptions.IgnoreCase;
			}

			// The right value is a .NET regular expression, and an invalid pattern makes
			// Regex.IsMatch throw ArgumentException instead of returning false.
			bool isMatch = System.Text.RegularExpressions.Regex.IsMatch(alpha1, alpha2, regexOptions);

			if (expression.ComparisonOperator == ComparisonOperator.MatchesRegEx)
			{
				return isMatch;
			}
			return !isMatch;
		}
		else if (expression.ComparisonOperator == ComparisonOperator.BeginsWith || expression.ComparisonOperator == ComparisonOperator.NotBeginsWith)
		{
			if (alpha1 == null || alpha2 == null)
			{
				return false;
			}
			regexOptions = System.Text.RegularExpressions.RegexOptions.Singleline;

			if (!expression.CaseSensitive)
			{
				regexOptions |= System.Text.RegularExpressions.RegexOptions.IgnoreCase;
			}

			// The looked-up string is added only after the right value, so the wildcard pattern is
			// anchored at the start of the text.
			bool isMatch = WildcardMatching.MatchesPattern(alpha1, alpha2 + StringLookup.GetString(-1911949077), regexOptions);

			if (expression.ComparisonOperator == ComparisonOperator.BeginsWith)
			{
				return isMatch;
			}
			return !isMatch;
		}
		else if (expression.ComparisonOperator == ComparisonOperator.EndsWith || expression.ComparisonOperator == ComparisonOperator.NotEndsWith)
		{
			if (alpha1 == null || alpha2 == null)
			{
				return false;
			}
			regexOptions = System.Text.RegularExpressions.RegexOptions.Singleline;
			if (!expression.CaseSensitive)
			{
				regexOptions |= System.Text.RegularExpressions.RegexOptions.IgnoreCase;
			}

			// The looked-up string is placed only before the right value, so the wildcard pattern
			// is anchored at the end of the text.
			bool isMatch = WildcardMatching.MatchesPattern(alpha1, StringLookup.GetString(-1911949077) + alpha2, regexOptions);

			if (expression.ComparisonOperator == ComparisonOperator.EndsWith)
			{
				return isMatch;
			}
			return !isMatch;
		}
		// Operators such as Less or BetweenInc have no text meaning, and here they give a
		// non-match instead of throwing.
		return false;
	}

	private static bool IsMatchTextLength(object propertyValue, Expression expression)
	{
		// convert the bookmark's title to its length (which is what we're
		// interested in).

		if (propertyValue == null)
		{
			return false;
		}

		string title = null;

		if (propertyValue is string)
		{
			title = (string)propertyValue;
		}
		else
		{
			// Any property can be measured, and a non-string is measured by its ToString form. For
			// example, an int of 1234 has length 4.
			title = propertyValue.ToString();
		}

		if (title == null)
		{
			return false;
		}

		object propRightValue1 = expression.RightValue1;

		if (propRightValue1 == null)
			return false;

		string rightValue1 = null;

		if (propRightValue1 is string)
		{
			rightValue1 = (string)propRightValue1;
		}
		else
		{
			rightValue1 = propRightValue1.ToString();
		}

		if (rightValue1 == null)
		{
			return false;
		}

		// Stays empty unless a Between operator is used. IsMatchNumeric reads RightValue2 only for
		// Between operators, so the empty value is never parsed.
		string rightValue2 = string.Empty;

		if (((expression.ComparisonOperator == ComparisonOperator.BetweenInc) ||
			(expression.ComparisonOperator == ComparisonOperator.BetweenNonInc)))
		{
			object right2 = expression.RightValue2;
			if (right2 == null)
			{
				return false;
			}

			if (right2 is string)
			{
				rightValue2 = (string)right2;
			}
			else
			{
				rightValue2 = right2.ToString();
			}

			if (rightValue2 == null)
			{
				return false;
			}
		}
		// A new Expression carries the length and the right values as text into IsMatchNumeric.
		// Its Scope is left at the default because IsMatchNumeric does not read it.
		Expression convertedRightValues = new Expression();

		convertedRightValues.CaseSensitive = expression.CaseSensitive;
		convertedRightValues.ComparisonOperator = expression.ComparisonOperator;
		convertedRightValues.LeftValue = title.Length.ToString();
		convertedRightValues.RightValue1 = rightValue1.ToString();
		convertedRightValues.RightValue2 = rightValue2.ToString();
		convertedRightValues.RightValueKind = expression.RightValueKind;

		// For example, a title of Hello gives 5, and BetweenInc with 3 and 8 gives true. Right
		// values that are not numbers fail parsing and give a non-match.
		return IsMatchNumeric(convertedRightValues.LeftValue, convertedRightValues);
	}
}
