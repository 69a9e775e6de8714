/*
 * Lists the CSS length units, absolute and relative, that a style value can use.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer.Style
{
	public enum CSSLengthUnit
	{
		Pixels,
		Percentage,
		Centimeters,
		Millimeters,
		Inches,
		Points,
		Picas
	}
}
