/// <summary>
/// The dialog FilePickerControl shows: a file to open, a file to save or a folder.
/// </summary>
enum PickerMode
{
	File,
	SaveFile,
	Directory
}
