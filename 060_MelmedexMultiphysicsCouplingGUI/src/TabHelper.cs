/*
 * Finds and titles the workspace tabs that show System Coupling Setup or Solution containers.
 * FindSCTab scans the TabContext view for SystemCouplingWorkpage tabs and asks NeedsNewTab whether
 * a tab's source container can stand for the requested one, treating a Setup and its paired
 * Solution as interchangeable. UpdateTabTitle walks the project's coupling containers, finds each
 * one's tab and sets its title and icon. GetTabTitle and BuildNameWithCoordinate derive that title
 * from the owning system on the project schematic.
 */
namespace Melmedex.MultiphysicsCoupling.GUI
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.ProjectSchematic.View;
    using Melmedex.UI;
    using Melmedex.UI.Views;
    using Melmedex.UI.Workspaces;
    using Melmedex.MultiphysicsCoupling.Core.Commands;

    internal static class TabHelper
    {
        /// <summary>
        /// Returns the first System Coupling tab whose source matches, or null if none does. A null
        /// containerReference matches the first such tab. With a non-null containerReference, a tab
        /// whose source is not a DataContainerReference never matches.
        /// </summary>
        internal static TabContext FindSCTab(Melmedex.UI.Workspaces.Workspace workspace, DataContainerReference containerReference)
        {
            TabContextView tabContextView = (TabContextView)workspace.GetView("TabContext");
            TabContext scTab = null;

            // Any none schematic tabs?
            if (tabContextView != null)
            {
                foreach (Melmedex.UI.Workspaces.TabContext tabContext in tabContextView.Tabs)
                {
                    // Restrict to System Coupling workspace tabs
                    if ("SystemCouplingWorkpage" == tabContext.AssociatedLayout)
                    {
                        DataContainerReference dataContainerReferenceSource = tabContext.Source as DataContainerReference;
                        if (!NeedsNewTab(dataContainerReferenceSource, containerReference))
                        {
                            scTab = tabContext;
                            break;
                        }
                    }
                }
            }

            return scTab;
        }

        internal static void UpdateTabTitle(Workspace workspace)
        {
            if (workspace == null)
            {
                return;
            }

            TabContextView tabContextView = (TabContextView)workspace.GetView("TabContext");
            if (tabContextView == null)
            {
                return;
            }

            // Both Setup and Solution containers are passed through GetOtherCouplingContainer with
            // "Setup", and that result is used to find the tab and build its title.
            foreach (DataContainerReference containerReference in CurrentContext.AsQueryContext.Project.GetContainers())
            {
                if (containerReference.Type == "Melmedex.MultiphysicsCoupling.Core.Addin:Setup"
                  || containerReference.Type == "Melmedex.MultiphysicsCoupling.Core.Addin:Solution")
                {
                    var setupContainer = CommandUtilities.GetOtherCouplingContainer(containerReference, "Setup");

                    TabContext scTab = FindSCTab(workspace, setupContainer);
                    if (scTab != null)
                    {
                        UpdateTabTitle(workspace, setupContainer, tabContextView, scTab);
                    }
                }
            }
        }

        /// <summary>
        /// Returns without change when there is no query context or no project schematic view,
        /// because the title is built from the schematic's system names and coordinates.
        /// </summary>
        internal static void UpdateTabTitle(Melmedex.UI.Workspaces.Workspace workspace, DataContainerReference container, TabContextView tabContextView, Melmedex.UI.Workspaces.TabContext scTab)
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            if (context == null)
            {
                return;
            }

            ProjectSchematicView psView = (ProjectSchematicView)workspace.GetView("ProjectSchematic");
            if (psView == null)
            {
                return;
            }

            string title = GetTabTitle(container, psView, context);
            Melmedex.UI.Toolkit.Image image = Addin.Images["system_coupling"];

            tabContextView.UpdateTab(scTab, title, null, image);
        }

        /// <summary>
        /// Returns false when a tab whose source is the given container can show the destination,
        /// with a Setup and its paired Solution interchangeable. For example, source Setup S1 with
        /// a destination Solution whose Setup is S1 gives false, while two different Setups give
        /// true. A null destination gives false, a null source gives true, and any other type
        /// pairing falls through to false.
        /// </summary>
        private static bool NeedsNewTab(DataContainerReference dataContainerReferenceSource, DataContainerReference containerReferenceDest)
        {
            if (containerReferenceDest == null)
            {
                return false;
            }

            if (dataContainerReferenceSource == null)
            {
                return true;
            }

            string sourceType = dataContainerReferenceSource.Type;
            if (sourceType == "Melmedex.MultiphysicsCoupling.Core.Addin:Setup")
            {
                if (containerReferenceDest.Type == "Melmedex.MultiphysicsCoupling.Core.Addin:Setup")
                {
                    if (dataContainerReferenceSource == containerReferenceDest)
                    {
                        return false;
                    }

                    return true;
                }

                if (containerReferenceDest.Type == "Melmedex.MultiphysicsCoupling.Core.Addin:Solution")
                {
                    // Ok, got the solution.  Find the host
                    DataContainerReference hostContainerRef = CommandUtilities.GetOtherCouplingContainer(containerReferenceDest, "Setup");

                    if (dataContainerReferenceSource == hostContainerRef)
                    {
                        return false;
                    }

                    return true;
                }
            }
            else if (sourceType == "Melmedex.MultiphysicsCoupling.Core.Addin:Solution")
            {
                if (containerReferenceDest.Type == "Melmedex.MultiphysicsCoupling.Core.Addin:Solution")
                {
                    if (dataContainerReferenceSource == containerReferenceDest)
                    {
                        return false;
                    }

                    return true;
                }

                if (containerReferenceDest.Type == "Melmedex.MultiphysicsCoupling.Core.Addin:Setup")
                {
                    // Ok, got the setup.  Find the solution
                    DataContainerReference solutionContainerRef = CommandUtilities.GetOtherCouplingContainer(containerReferenceDest, "Solution");

                    if (dataContainerReferenceSource == solutionContainerRef)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Names the tab after the system owning the container's component when exactly one
        /// component is found. Zero or several components, or no owning system, give the fixed text
        /// "System Coupling".
        /// </summary>
        private static string GetTabTitle(DataContainerReference containerRef, UI.Views.View psView, IQueryContext context)
        {
            ReadOnlyCollection<DataReference> drs = GetComponentsForContainerQuery.InvokeAndWait(context, containerRef, false);

            if (drs.Count == 1)
            {
                DataReference dataReference = drs[0];
                if (dataReference != null)
                {
                    // Schematic will name the tab the rename of the system, but
                    // it handles opening the correct existing tab if you double click
                    // our component, not the system.
                    DataReference systemDR = GetSystemForComponentQuery.InvokeAndWait(dataReference);
                    if (systemDR != null)
                    {
                        return BuildNameWithCoordinate(psView, systemDR);
                    }
                }
            }

            return "System Coupling";
        }

        /// <summary>
        /// Prefixes the system's DisplayText with the alphabetic label of its first schematic
        /// coordinate's Column. For example, DisplayText "Coupling" with label "B" gives
        /// "B:Coupling". Without a coordinate the bare DisplayText is returned, and a null view
        /// gives an empty string.
        /// </summary>
        private static string BuildNameWithCoordinate(UI.Views.View psView, DataReference systemReference)
        {
            if (psView == null)
            {
                return string.Empty;
            }

            string result = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, systemReference, "DisplayText");

            List<Coordinate> coordinates;
            if (psView.CoordinateMap.TryGetValue(systemReference, out coordinates))
            {
                // coordinate starts at zero
                if (coordinates.Count > 0)
                {
                    string rowLetter = IDManager.GetAlphabeticLabelFromIndex(coordinates[0].Column);
                    result = String.Format(CultureInfo.InvariantCulture, "{0}:{1}", rowLetter, result);
                }
            }

            return result;
        }
    }
}
