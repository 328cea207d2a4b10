/// <summary>
/// What started an update check: manual checks report every result in a message box.
/// </summary>
public enum UpdateCheckTrigger
{
	Manual,
	Automatic
}
