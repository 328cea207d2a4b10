using System.Windows.Forms;

/// <summary>
/// Paths of the application.
/// </summary>
internal static class AppPaths
{
	/// <summary>
	/// The application's registry key name, below which per-folder data is stored.
	/// </summary>
	public static string GetRegistryKeyName()
	{
		return Application.ProductName;
	}
}
