/*
 * Keeps one shared ImageList of eight icons for the bookmark trees, built once by the static
 * constructor before first use. Every GetImageList call returns that same instance, so a change
 * made through one caller is seen by all.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Holds the images used by the bookmark trees.
/// </summary>
internal static class TreeImages
{
	private static ImageList m_imageList;

	static TreeImages()
	{
		m_imageList = new ImageList();
		// 32-bit depth keeps the icons' alpha channel.
		m_imageList.ColorDepth = ColorDepth.Depth32Bit;
		m_imageList.TransparentColor = Color.Transparent;
		// Each icon is stored under a lookup key, so trees can pick images by key instead of by
		// index.
		m_imageList.Images.Add(StringLookup.GetString(-1911948143), Images.GetIcon01());
		m_imageList.Images.Add(StringLookup.GetString(-1911948099), Images.GetIcon02());
		m_imageList.Images.Add(StringLookup.GetString(-1911948162), Images.GetIcon03());
		m_imageList.Images.Add(StringLookup.GetString(-1911948156), Images.GetIcon04());
		m_imageList.Images.Add(StringLookup.GetString(-1911948060), Images.GetIcon05());
		m_imageList.Images.Add(StringLookup.GetString(-1911948042), Images.GetIcon06());
		m_imageList.Images.Add(StringLookup.GetString(-1911948087), Images.GetIcon07());
		m_imageList.Images.Add(StringLookup.GetString(-1911948075), Images.GetIcon08());
	}

	public static ImageList GetImageList()
	{
		return m_imageList;
	}
}
