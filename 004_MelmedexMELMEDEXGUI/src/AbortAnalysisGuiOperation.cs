/*
 * Adds an "Abort Update" context-menu operation for the schematic view. It can run nested inside
 * other operations. The abort behaviour comes from AbortSolverTaskGuiOperationBase, and this class
 * only supplies the container key and container type that tie it to setup cells.
 */
using Melmedex.Addins.Infrastructure.Solving.Gui;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.MELMEDEX.Core;

namespace Melmedex.MELMEDEX.GUI
{
    [GuiOperation("Abort Update", AllowNestedOperations = true, IsNestableOperation = true)]
    [ContextMenuEntry(Priority = 50.24f)]
    [Visibility(AttributeOptions.TargetRequired | AttributeOptions.InSchematicView)]
    public class AbortAnalysisGuiOperation : AbortSolverTaskGuiOperationBase
    {
        protected override ContainerKey ContainerKey
        {
            get { return Melmedex.MELMEDEX.Core.Addin.MelmedexMagicKey; }
        }

        protected override string ContainerType
        {
            // This is the same setup container type string that Addin keeps as SubLayout.
            get { return "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup"; }
        }
    }
}
