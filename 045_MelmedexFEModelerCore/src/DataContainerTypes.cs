/*
 * Holds the container type string that identifies the FE setup container.
 */
namespace Melmedex.FEModeler.Core
{
	public class DataContainerTypes
	{
		public const string FEMSetupContainerType = "Melmedex.FEModeler.Core.Addin:FEMSetup";
	}
}
