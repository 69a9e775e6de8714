namespace Melmedex.EngineeringData.Gui.Operations
{
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.UI.Attributes;

    /// <summary>
    /// Export Engineering Data ... Gui operation.
    /// </summary>
    [VisibilityAttribute(AttributeOptions.ConsiderSelectedView | AttributeOptions.VisibilityRefresh)]
    [GuiOperationAttribute("Export Engineering Data ...", ImageName = "export")]
    [MenuEntry("File", Priority = 10.5f)]
    public class ExportEngData : SaveMaterials
    {
        /// <summary>
        /// Determines if we need to prompt a ISelectFileDialog to select a file for materials export.
        /// </summary>
        /// <param name="context">The invocation context that provides information of the invocation.</param>
        /// <param name="container">Reference to Engineering Data Container.</param>
        /// <returns>True, if a file selection prompt is needed.</returns>
        protected override bool NeedSelectFile(UI.GuiOperationContext context, DataContainerReference container)
        {
            // Export always prompts for a destination, even for editable containers that already
            // have a source.
            return true;
        }
    }
}
