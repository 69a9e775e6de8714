/*
 * Lists product kinds; Unknown is first, so it is the enum's default value.
 */
namespace Melmedex.ACT.AppBuilder.Utils
{
	public enum ProductEnum
	{
		Unknown,
		Workbench,
		AIM,
		SpaceClaim,
		Mechanical,
		DesignModeler,
		ElectronicsDesktop,
		Fluent
	};
}
