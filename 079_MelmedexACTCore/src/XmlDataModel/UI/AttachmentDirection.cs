/*
 * Lists the four sides something can be attached to.
 */
namespace Melmedex.ACT.Core.XmlDataModel.UI
{
	public enum AttachmentDirection
	{
		Left,
		Right,
		Top,
		Bottom
	}
}
