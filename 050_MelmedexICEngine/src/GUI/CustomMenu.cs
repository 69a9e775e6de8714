/*
 * Adds a context menu to the Property view that opens, in Notepad, a file named in a selected
 * property cell. The container menu and its Open File entry are shown only when the
 * ProjectSchematic view has a single component selected whose container type equals
 * Addin.ContainerName. The entry's callback resolves the selected cell's text against the active
 * design point directory. If that file exists, the callback stores the path in a static field, and
 * Invoke later reads that field to launch Notepad. So a callback must run before Invoke for there
 * to be a path to open.
 */
using System;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Melmedex.UI;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using System.IO;
using System.Diagnostics;
using Melmedex.UI.Views;

namespace Melmedex.ICEngine.GUI
{
    /// <summary>
    /// Menu container that entries attach to by naming "Custom Property View Menu" as their
    /// MenuLocationString.
    /// </summary>
    [Menu(Priority = 100f)]
    [GuiOperation("Custom Property View Menu")]
    [Visibility((AttributeOptions)21)]
    [ApplicableView("Property")]
    public class TestPropertyMenu : IGuiOperationContainer
    {
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Starts hidden and disabled, so every early exit below leaves the menu hidden.
            context.Enabled = context.Visible = false;

            if (context.View.Name == "Property")
            {
                // The component selection is read from the ProjectSchematic view of the active
                // workspace, not from the Property view itself.
                ProjectSchematicView view = (ProjectSchematicView)(object)UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic");
                if (view != null)
                {
                    IComponentSelection cs = view.GetSingleUISelection<IComponentSelection>();
                    // Only components whose container type matches the add-in's container make the
                    // menu appear.
                    if (cs != null && cs.Container.Type.Equals(Addin.ContainerName))
                    {
                        context.Visible = true;
                        context.Enabled = true;
                    }
                }
            }
        }
    }

    /// <summary>
    ///     implements the my GUI operation
    /// </summary>
    [Visibility((AttributeOptions)25)]
    [ApplicableView("Property")]
    [GuiOperation("Open File...")]
    [ContextMenuEntry(MenuLocationString = "Custom Property View Menu", Priority = 1f)]
    public class OpenMyFileGuiOperation : IGuiOperation, IGuiOperationContainer
    {
        #region Implementation of IGuiOperation

        /// <summary>
        /// Shared between GuiItemCallBack and Invoke. Because it is static, Invoke opens whatever
        /// path the most recent callback stored.
        /// </summary>
        private static string _filePath = "";

        /// <summary>
        ///     The actions triggered by menu select
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // Empty when no callback has run yet or when the last callback found no existing file.
            if (!string.IsNullOrEmpty(_filePath))
            {
                // Expands %SystemRoot%, for example to C:\Windows\system32\notepad.exe. If that
                // file does not exist, nothing is launched.
                string path = System.Environment.ExpandEnvironmentVariables(@"%SystemRoot%\system32\notepad.exe");
                if (File.Exists(path))
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo(path, _filePath);
                    Process.Start(startInfo);
                }
            }
        }
        public void GuiItemCallBack(GuiInformationContext context)
        {
            context.Enabled = context.Visible = false;
            context.Enabled = context.Visible = false;
            if (context.View.Name == "Property")
            {
                ProjectSchematicView view = (ProjectSchematicView)(object)UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic");
                if (view != null)
                {
                    IComponentSelection cs = view.GetSingleUISelection<IComponentSelection>();
                    if (cs != null && cs.Container.Type.Equals(Addin.ContainerName))
                    {
                        context.Visible = true;
                    }
                }
            }
            // Once visible, the entry is enabled only when the selected cell names an existing
            // file. Otherwise it stays visible but disabled.
            if (context.Visible)
            {
                var selected = context.View.GetSelection<Coordinate>();
                // With zero or several cells selected, _filePath keeps its previous value.
                if (selected.Count == 1)
                {
                    var coord = selected[0];
                    var filePath = coord.View.GridView.Cells[coord.ViewRowIndex, coord.ViewColumnIndex].Text;
                    var c = context.QueryContext;
                    // Cell text is taken relative to the design point directory, so "out\log.txt"
                    // under D:\proj\dp0 becomes D:\proj\dp0\out\log.txt. If the cell text is an
                    // absolute path, Path.Combine returns it unchanged.
                    filePath = Path.Combine(c.Project.FileManager.GetActiveDesignPointDirectoryPath(), filePath);

                    if (File.Exists(filePath))
                    {
                        context.Enabled = true;
                        _filePath = filePath;
                    }
                    else
                    {
                        _filePath = "";
                    }
                }
            }
        }
        #endregion
    }
}
