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
    /// Opens the AQWA editor to allow modification of AQWA Setup data or viewing of the AQWA Results.
    /// </summary>
	[DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSetup", "Edit")]
	[DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaResults", "Edit")]
    [Command("EditSetup", Namespace = "AQWA", Exposure = ExposureLevel.Public)]
	public class EditSetup : ICommand
	{
		/// <summary>
		/// Edit command for the AQWA setup data container
		/// </summary>
		/// <param name="Container">Setup container</param>
		[Parameter]
		public DataContainerReference Container;
		/// <summary>
		/// Serves both setup and results containers, as the two journaling attributes declare.
		/// </summary>
		public void Execute(IFullContext context)
		{
			DataContainerReference newReference = Container;
			// Starts the editor on the given container and waits for it, whether setup or results.
			SmartEditorStartInvoker.InvokeAndWait(context, newReference);
		}
	}
}
