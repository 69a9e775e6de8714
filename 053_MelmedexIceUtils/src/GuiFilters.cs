/*
 * Helps the UI decide what a command acts on by reading the single selection in the workspace's
 * project-schematic or data view and filtering it by container type. GetAddinDataContainer is the
 * core check: it returns the selected schematic container only when its type matches.
 * IsCellSelected builds on that check. IsProjectEmpty resolves the selected container's system
 * working directory, joins a project folder name, and reports whether any file there matches a
 * search pattern.
 */
using System;

namespace Melmedex.IceUtils
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.UI.Toolkit;
    using Melmedex.UI.Views;
    using Melmedex.UI.Workspaces;

    public static class GUIFilters
    {
        #region Member variables

        /// <summary>
        /// Workspace view names. Views are compared with these by identity, not by name.
        /// </summary>
        static readonly string _projectSchematicName = "ProjectSchematic";
        static readonly string _dataName = "Data";

        #endregion

        #region Methods

        /// <summary>
        /// Unlike the other methods, this dereferences view.Workspace with no check, so a null view
        /// throws NullReferenceException instead of ArgumentException.
        /// </summary>
        public static bool IsCellSelected(View view, string containerType)
        {
            // Active view is not Project Schematic
            if (view != view.Workspace.GetView(_projectSchematicName)) return false;

            // Active view is Project Schematic
            // Returns true if the container type of active cell selection is same as containerType
            return IceUtils.GUIFilters.GetAddinDataContainer(view, containerType) != null;
        }

        public static DataReference GetSelectedReference(View view)
        {
            if (view == null)
            {
                throw new ArgumentException("Parameter cannot be null", "guiInformation");
            }

            var ws = view.Workspace;
            var project = view.Project;

            if (ws == null)
            {
                return null;
            }

            var data = ws.GetView(_dataName);
            // A selection is returned only when the passed view is itself the workspace's data
            // view. Any other view gives null.
            if ((data == null) || (data != view))
            {
                return null;
            }

            //Two lines to preserve legacy behaviour (GetSingleUISelection may return null).
            DataReference state =
            view.GetSingleUISelection<DataReference>();
            return state ?? null;
        }

        /// <summary>
        /// The selection is always read from the schematic view, whichever view is passed. The
        /// passed view supplies only the workspace and the project.
        /// </summary>
        public static DataContainerReference GetAddinDataContainer(View view, string containerType)
        {
            if (view == null)
            {
                throw new ArgumentException("Parameter cannot be null", "guiInformation");
            }

            var ws = view.Workspace;
            var project = view.Project;

            if (ws == null)
            {
                return null;
            }

            var projSchem = ws.GetView(_projectSchematicName);

            if (projSchem == null)
            {
                return null;
            }

            // Find if there is an active selection
            DataContainerReference selObj = projSchem.GetSingleUISelection<DataContainerReference>();
            if (selObj == null)
            {
                return null;
            }

            // If yes, then is it a cell?  If not, return null
            string conType = project.GetContainerType(selObj);
            // The container type must equal containerType exactly, as a case-sensitive string
            // comparison.
            if (conType != containerType)
            {
                return null;
            }

            return selObj;
        }

        /// <summary>
        /// Returns true when the directory is missing or holds no file matching searchPattern. For
        /// example, "*.xml" in a folder holding only "a.txt" gives true. Only the top directory is
        /// searched.
        /// </summary>
        public static bool IsProjectEmpty(View view, string containerType, string systemName, string projName, string searchPattern)
        {
            string location = GetSystemProjDir(view, containerType, systemName, projName);
            if (System.IO.Directory.Exists(location))
            {
                string[] fileList = System.IO.Directory.GetFiles(location, searchPattern);
                if (fileList.Length > 0)
                {
                    return false;
                }
            }
            return true;
        }

        private static string GetSystemProjDir(View view, string containerType, string systemName, string projName)
        {
            // If no matching container is selected, container is null and is still passed on to
            // the working-directory lookup.
            DataContainerReference container = GetAddinDataContainer(view, containerType);

            // The command context comes from CurrentContext, not from a parameter.
            return System.IO.Path.Combine(IceUtils.Utilities.GetSystemWorkingDirectory(CurrentContext.AsCommandContext,
                                                                                       container,
                                                                                       systemName),
                                          projName); ;
        }

        #endregion
    }
}
