/*
 * Defines enums for UI entry placement, parameter direction and parameter data type.
 */
namespace Melmedex.ACT.Core.XmlDataModel
{
	#region Enums

	public enum UIEntryType
	{
		ContextMenuEntry,
		ToolbarEntry,
		MenuEntry
	}

	public enum ParameterUsage
	{
		Input,
		Output
	}

	public enum ParameterDataType
	{
		Double,
		Float,
		Long,
		Quantity
	}

	#endregion
}
