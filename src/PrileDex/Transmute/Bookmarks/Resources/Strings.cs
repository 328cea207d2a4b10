namespace PrileDex.Transmute.Bookmarks.Resources {
	/// <summary>
	/// Strongly typed strings of the bookmark library. Their texts are not part of the source, so
	/// each entry gives its own name.
	/// </summary>
	internal static class Strings {
		internal static class Convert {
			public static string Convert5CCA0C63B5E245129DF41B9776B55B57 { get { return nameof(Convert5CCA0C63B5E245129DF41B9776B55B57); } }
			public static string Convert1AB672582DF1418B94B7A36C51197E2C { get { return nameof(Convert1AB672582DF1418B94B7A36C51197E2C); } }
			public static string Convert64301030CE6D4214941FAC32F07F9117 { get { return nameof(Convert64301030CE6D4214941FAC32F07F9117); } }
			public static string Convert7158EC28DE06439FB4BAA29F381755A9 { get { return nameof(Convert7158EC28DE06439FB4BAA29F381755A9); } }
			public static string ConvertA067E28F610B420A94B9C2C68360F664 { get { return nameof(ConvertA067E28F610B420A94B9C2C68360F664); } }
			public static string Convert572EF43759A54388AC4BE8A38BE1B289 { get { return nameof(Convert572EF43759A54388AC4BE8A38BE1B289); } }
			public static string Convert6137A2586A8644FB831EE4CDD37283AB { get { return nameof(Convert6137A2586A8644FB831EE4CDD37283AB); } }
			public static string Convert6FF3B25E8C29432B9A5F9855F002175B { get { return nameof(Convert6FF3B25E8C29432B9A5F9855F002175B); } }
			public static string ConvertF39A4104ABB7422BB5A816CF17A224E0 { get { return nameof(ConvertF39A4104ABB7422BB5A816CF17A224E0); } }
			public static string ConvertA4D9E4EE586440D0948F9321C03202AF { get { return nameof(ConvertA4D9E4EE586440D0948F9321C03202AF); } }
			public static string ConvertAE6B257859DC419482006F0A0387F50F { get { return nameof(ConvertAE6B257859DC419482006F0A0387F50F); } }
			public static string Convert0BD18A5761C04CB6A1A044979C806FD8 { get { return nameof(Convert0BD18A5761C04CB6A1A044979C806FD8); } }
			public static string ConvertC10A28C99F384634977B8AE1155D4D2D { get { return nameof(ConvertC10A28C99F384634977B8AE1155D4D2D); } }
		}
	}
}
