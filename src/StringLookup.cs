using System.Collections.Generic;
using System.Text;

/// <summary>
/// Stand-in for the program's hidden string table, which is not part of the source.
/// GetString(id) returns "s" followed by the id's digits, distinct for each id. Ids whose text the
/// code formats with arguments end with that many placeholders joined by underscores; an id used as
/// a custom number format gets one (its 0 is a digit placeholder), and an id handed to a file
/// dialog's Filter ends with "|*".
/// </summary>
internal static class StringLookup
{
	// id -> number of arguments the code formats its text with
	private static readonly Dictionary<int, int> formatArguments = new Dictionary<int, int>
	{
		{ -1911995168, 1 },
		{ -1911989488, 1 },
		{ -1911989381, 3 },
		{ -1911989356, 2 },
		{ -1911988461, 1 },
		{ -1911988397, 1 },
		{ -1911988379, 1 },
		{ -1911988353, 1 },
		{ -1911988311, 1 },
		{ -1911987772, 1 },
		{ -1911986198, 1 },
		{ -1911985970, 2 },
		{ -1911983496, 1 },
		{ -1911983045, 1 },
		{ -1911983017, 1 },
		{ -1911982987, 1 },
		{ -1911982904, 1 },
		{ -1911982822, 1 },
		{ -1911982737, 1 },
		{ -1911982700, 1 },
		{ -1911982315, 1 },
		{ -1911982249, 1 },
		{ -1911979237, 1 },
		{ -1911979222, 2 },
		{ -1911979155, 1 },
		{ -1911978868, 2 },
		{ -1911977566, 1 },
		{ -1911976784, 1 },
		{ -1911976152, 2 },
		{ -1911974435, 2 },
		{ -1911974005, 2 },
		{ -1911973689, 3 },
		{ -1911973264, 2 },
		{ -1911972589, 1 },
		{ -1911971224, 2 },
		{ -1911970870, 1 },
		{ -1911969977, 1 },
		{ -1911969889, 2 },
		{ -1911969854, 1 },
		{ -1911965918, 2 },
		{ -1911963434, 2 },
		{ -1911963266, 1 }, // a custom number format
		{ -1911963090, 1 },
		{ -1911963025, 1 },
		{ -1911962935, 1 },
		{ -1911962428, 2 },
		{ -1911960953, 1 },
		{ -1911960850, 2 },
		{ -1911960292, 2 },
		{ -1911949164, 1 },
		{ -1911949152, 1 },
		{ -1911949138, 1 },
		{ -1911949126, 1 },
	};

	// ids handed to a file dialog's Filter
	private static readonly HashSet<int> dialogFilters = new HashSet<int> { -1911951320 };

	public static string GetString(int id)
	{
		StringBuilder text = new StringBuilder("s").Append(id.ToString().TrimStart('-'));
		int count;
		if (formatArguments.TryGetValue(id, out count))
			for (int i = 0; i < count; i++)
				text.Append("_{").Append(i).Append('}');
		if (dialogFilters.Contains(id))
			text.Append("|*");
		return text.ToString();
	}
}
