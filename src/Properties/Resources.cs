namespace PrileDex.Transmute.Properties
{
	/// <summary>
	/// The program's resource strings. Their texts are not part of the source, so each entry is its
	/// own name; entries formatted with an argument end with "_{0}".
	/// </summary>
	internal static class Resources
	{
		internal static string S_Contains => "S_Contains";
		internal static string SString => "SString";
		internal static string S_DoesNotContain => "S_DoesNotContain";
		internal static string S_Is => "S_Is";
		internal static string S_IsNot => "S_IsNot";
		internal static string S_Matches => "S_Matches";
		internal static string SWildcardPattern => "SWildcardPattern";
		internal static string S_DoesNotMatch => "S_DoesNotMatch";
		internal static string SRegularExpression => "SRegularExpression";
		internal static string S_StartsWith => "S_StartsWith";
		internal static string SChar => "SChar";
		internal static string S_DoesNotStartWith => "S_DoesNotStartWith";
		internal static string S_EndsWith => "S_EndsWith";
		internal static string S_DoesNotEndWith => "S_DoesNotEndWith";
		internal static string S_Length => "S_Length";
		internal static string SLessThan => "SLessThan";
		internal static string SLessThanOrEqualTo => "SLessThanOrEqualTo";
		internal static string SEqualTo => "SEqualTo";
		internal static string SNotEqualTo => "SNotEqualTo";
		internal static string SGreaterThanOrEqualTo => "SGreaterThanOrEqualTo";
		internal static string SGreaterThan => "SGreaterThan";
		internal static string SBetweenInclusive => "SBetweenInclusive";
		internal static string SBetween => "SBetween";
		internal static string SCaseSensitive => "SCaseSensitive";
		internal static string TagsTextFormat => "TagsTextFormat_{0}";
		internal static string AutoTagCheckText => "AutoTagCheckText";
		internal static string LeftFileText => "LeftFileText";
		internal static string RightFileText => "RightFileText";
		internal static string CbcOkButtonText => "CbcOkButtonText";
		internal static string CbcCancelButtonText => "CbcCancelButtonText";
	}
}
