/// <summary>
/// How a BorderPanel region is filled.
/// </summary>
enum FillMode
{
	None,
	SolidAndFlat,
	Picture,
	DisabledPicture
}
