using System.Diagnostics.CodeAnalysis;
using Melmedex.MELMEDEX.Core;
using Melmedex.MELMEDEX.Core.Commands;
using Melmedex.Addins.Infrastructure.Solving.Gui;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Attributes;

namespace Melmedex.MELMEDEX.GUI
{
    /// <summary>
    /// Gui operation that allows to switch the active solution to background mode.
    /// </summary>
    [GuiOperation("Switch Active Solution to Background", ImageName = "MELMEDEX", AllowNestedOperations = true,
        IsNestableOperation = true)]
    [ContextMenuEntry(Priority = 50.21f)]
    [Visibility(AttributeOptions.View3d)]
    public sealed class SwitchSolutionToBackgroundModeGui : SwitchSolutionToBackgroundModeGuiBase
    {
        /// <summary>
        /// Uses the same container key as the applicability evaluator, so both act on the same
        /// add-in containers.
        /// </summary>
        protected override ContainerKey ContainerKey
        {
            get { return Core.Addin.MelmedexMagicKey; }
        }

        /// <summary>
        /// Only containers whose selected entity has the MELMEDEXSetup container type are eligible,
        /// so the command targets this add-in's setup and not other solutions.
        /// </summary>
        protected override DataContainerReference GetDataContainerReference(Melmedex.UI.Views.View view, IReadDataModel project)
        {
            return UIHelpers.GetSelectedContainerByEntityType(view, project, "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup");
        }

        /// <summary>
        /// Blocks until the switch command has finished, rather than returning while it is still
        /// running.
        /// </summary>
        protected override void InvokeCommand(IProtectedContext context, DataContainerReference dataContainerRef)
        {
            SwitchSolutionToBackgroundModeCommand.InvokeAndWait(context, dataContainerRef);
        }
    }
}
