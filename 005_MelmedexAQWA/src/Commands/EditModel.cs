using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.Windows;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.Units;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Opens the AQWA editor to allow modification of AQWA Model data.
    /// </summary>
	[DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "Edit")]
    [Command("EditModel", Namespace = "AQWA", Exposure = ExposureLevel.Public)]
	public class EditModel : ICommand
	{
		/// <summary>
		/// Edit command for the AQWA model data container
		/// </summary>
		/// <param name="Container">Model container</param>
		[Parameter]
		public DataContainerReference Container;
		/// <summary>
		/// Redirects a model edit to the setup container of the same AQWA system, so both commands
		/// open one editor on setup data.
		/// </summary>
		public void Execute(IFullContext context)
		{
            // The model's own system is resolved first, so the setup found is the one beside this
            // model rather than one in another system.
            DataContainerReference SetUpDataContainer = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, Container));

			// Blocks until the setup edit command returns.
			EditSetupInvoker.InvokeAndWait(context, SetUpDataContainer);
		}
	}
}
