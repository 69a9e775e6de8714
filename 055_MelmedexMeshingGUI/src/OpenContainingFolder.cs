/*
 * Opens the file-system folder of the first selected System for the active design point. The menu
 * item appears only when a System is selected and the "ShowBetaOptions" preference is true. Invoke
 * builds the design point folder name from the design point's Name and combines it with the
 * system's UniqueSystemDirectoryName through the project file manager. It then opens the result if
 * the path is non-empty, all while a status bar message is shown.
 */
namespace Melmedex.Meshing.GUI
{

	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.UI.Interfaces;
	using Melmedex.UI;
	using Melmedex.ParameterManager.Queries;
    using Melmedex.Utilities;
    using Melmedex.ProjectSchematic;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Locale;

    public class OpenContainingFolder : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            using (new StatusBarMessageHelper(context, this, Message.Format("Opening system directory...")))
            {
                var _activeDp = GetActiveDesignPointQuery.InvokeAndWait(context.CommandContext);
                string dpName = (string)DataModelHelper.GetProperty<string>(context.CommandContext, _activeDp, "Name");
                // The folder name is "dp" followed by the design point's Name, so a design point
                // named "0" gives "dp0".
                string dpDirectory = "dp" + dpName;

                // When no System is selected, Invoke returns inside the using block, so the status
                // message is still cleared and nothing is opened.
                DataReference sys = GetFirstSystemRef(context.View);
                if (sys == null)
                    return;
                string subDirPath = (string)DataModelHelper.GetProperty<string>(context.CommandContext, sys, "UniqueSystemDirectoryName");

                string systemDirectory = context.Project.FileManager.GetSystemDirectoryPath(dpDirectory, subDirPath, true);

                // A null or empty directory path from the file manager skips the open silently.
                if (!string.IsNullOrEmpty(systemDirectory))
                    FileSystem.OpenContainingFolder(systemDirectory);
            }
        }

        /// <summary>
        /// The same first-System lookup used by Invoke gates visibility, so the item never appears
        /// with a selection that Invoke would ignore.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (GetFirstSystemRef(context.View) != null && IsBetaKeySelected(context.QueryContext))
            {
                context.Visible = true;
            }
            else
            {
                context.Visible = false;
            }
        }

        /// <summary>
        /// Scans the view's selection in its own order and returns the first entry whose Type is
        /// "System". Returns null when none matches, including on an empty selection.
        /// </summary>
        private DataReference GetFirstSystemRef(Melmedex.UI.Views.View v)
        {
            UISelection<DataReference> selection = v.GetSelection<DataReference>();
            foreach (DataReference data in selection)
            {
                if (data.Type == "System")
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the "ShowBetaOptions" preference as a bool and returns it unchanged.
        /// </summary>
        private bool IsBetaKeySelected(IQueryContext context)
        {
            bool isKey = (bool)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");
            if (isKey)
                return true;
            else
                return false;
        }
    }
}
