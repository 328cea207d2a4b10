/// <summary>
/// Kind of a BasicLicense: Development and Pilot are read from a key, Standard and Professional
/// are shown by the About dialog.
/// </summary>
internal enum LicenseLevel
{
	Development,
	Pilot,
	Standard,
	Professional
}
