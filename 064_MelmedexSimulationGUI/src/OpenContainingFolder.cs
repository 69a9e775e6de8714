using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Locale = Melmedex.Core.Locale;

namespace Melmedex.Simulation.GUI
{

/// <summary>
/// Context-menu entry that opens the selected system's folder for the active design point. It is
/// shown only when a system is selected and beta options are on.
/// </summary>
[GuiOperation("Open System Directory (Beta)", ImageName = "open_folder", AllowNestedOperations = true)]
[Visibility(AttributeOptions.DisableAddinMechanical | AttributeOptions.DisableAddinTurbo)]
[ContextMenuEntry(Priority = 1090.9f)]
public class OpenContainingFolder : IGuiOperation, IGuiOperationContainer
{
    #region IGuiOperation Members

    /// <summary>
    /// When a GUI operation is invoked, this callback is made to inform implementors
    /// of what the operation should do.
    /// </summary>
    /// <param name="context">
    /// This <see cref="GuiOperationContext"/> object allows retrieval of the current
    /// GUI operation context.
    /// </param>
    public void Invoke(GuiOperationContext context)
    {
        using (StatusBarMessageHelper message = new StatusBarMessageHelper(context, 
            this, 
            Locale.Message.Format("Opening system directory...")))
        {
            // Get active dp
            DataReference currentDesignPoint =
                GetActiveDesignPointQuery.InvokeAndWait(context.CommandContext);
            string suffix = DataModelHelper.GetProperty<string>(
                context.CommandContext, currentDesignPoint, "Name");
            // The folder name is "dp" followed by the design point's Name property, so a Name of
            // "3" gives "dp3".
            string currentDpFolderName = "dp" + suffix;

            // Get current system ref
            DataReference systemRef = GetFirstSystemRef(context.View);
            // With no system in the selection nothing is opened, and the using block still
            // disposes the status bar message.
            if (systemRef == null)
            {
                return;
            }

            // Get the unique system directory name
            string uniqueSystemDirectoryName = DataModelHelper.GetProperty<string>(
                context.CommandContext, systemRef, "UniqueSystemDirectoryName");

            // Get the file path of the current system directory
            string systemPath = context.Project.FileManager.GetSystemDirectoryPath(
                currentDpFolderName, uniqueSystemDirectoryName, true);

            // A null or empty path leaves the folder unopened, without an error.
            if (!string.IsNullOrEmpty(systemPath))
            {
                FileSystem.OpenContainingFolder(systemPath);
            }
        }
    }

    /// <summary>
    /// This method is called by IGUIOperationContainer interface. It checks if the GUIOperation object
    /// for which the method is called is eligible to be enabled.
    /// </summary>
    /// <param name="context">
    /// A <see cref="GuiInformationContext"/> object is provided that describes the current context of the
    /// operation.
    /// </param>
    /// <remarks>
    /// It is safe to construct a command, but do not invoke it within callbacks.
    /// </remarks>
    public void GuiItemCallBack(GuiInformationContext context)
    {
        DataReference systemRef = GetFirstSystemRef(context.View);
        // Both conditions must hold. Otherwise the entry is hidden rather than disabled.
        if (systemRef != null && OptionsHelper.ShowBetaOptions)
        {
            context.Visible = true;
            return;
        }

        context.Visible = false;
    }

    #endregion

    #region Private Members

    /// <summary>
    /// Returns the first selected reference of type "System" in selection order, or null when there
    /// is none; references of other types are skipped.
    /// </summary>
    private static DataReference GetFirstSystemRef(View v)
    {
        UISelection<DataReference> dataRefs = v.GetSelection<DataReference>();
        foreach (DataReference dataRef in dataRefs)
        {
            if (dataRef.Type == "System")
            {
                return dataRef;
            }
        }

        return null;
    }

    #endregion
}

}
