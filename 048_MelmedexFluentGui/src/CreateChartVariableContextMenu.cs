/*
 * Adds entries to the context menu of the "Data" view when a chart-monitor node is selected in the
 * same workspace as the adapter's view. HookContextMenuEvents and DisconnectEvents attach and
 * detach one handler on the framework's ContextMenuShown event, so the menu is extended only while
 * hooked. The handler filters the event. A monitors folder gets two create-chart items, and a
 * single chart gets add-variable, remove-variable and add-all entries. The add entries are first
 * gathered into a nested dictionary of menu names, which is then walked recursively to register
 * menus and items with their locations and priorities.
 */
namespace Melmedex.Fluent.Gui
{
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.Events;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Events;
    using Melmedex.Core.Locale;
    using Melmedex.UI;
    using Melmedex.UI.Interfaces;
    using Melmedex.UI.Toolkit;
    using Melmedex.UI.Views;
    using Melmedex.Utilities.Collections;
    using Data = Melmedex.Fluent.Data;

    /// <summary>
    /// Defines the <see cref="CreateChartVariableContextMenu" />.
    /// </summary>
    internal class CreateChartVariableContextMenu
    {
        /// <summary>
        /// Defines the treeTableAdapter.
        /// </summary>
        private FluentTreeTableAdapter treeTableAdapter;

        /// <summary>
        /// Defines the eventHandlers.
        /// </summary>
        private List<System.EventHandler<FrameworkEventArgs>> eventHandlers =
            new List<System.EventHandler<FrameworkEventArgs>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateChartVariableContextMenu"/> class.
        /// </summary>
        /// <param name="treeTableAdapter">The <see cref="FluentTreeTableAdapter"/>.</param>
        public CreateChartVariableContextMenu(FluentTreeTableAdapter treeTableAdapter)
        {
            // The adapter is kept only so the handler can compare its view's workspace with the
            // workspace of the view whose menu is being shown.
            this.treeTableAdapter = treeTableAdapter;
        }

        /// <summary>
        /// HookContextMenuEvents method.
        /// </summary>
        public void HookContextMenuEvents()
        {
            UIEvents uiEvents = FrameworkEvents.Instance.UIEvents;
            // The list records whether the handler is attached, so calling this twice subscribes
            // only once and the handler never runs twice for one menu.
            if (!eventHandlers.Contains(UiEvents_ContextMenuShown))
            {
                uiEvents.ContextMenuShown += UiEvents_ContextMenuShown;
                eventHandlers.Add(UiEvents_ContextMenuShown);
            }
        }

        /// <summary>
        /// The DisconnectEvents.
        /// </summary>
        public void DisconnectEvents()
        {
            UIEvents uiEvents = FrameworkEvents.Instance.UIEvents;
            // Detaches only what HookContextMenuEvents attached; calling it while unhooked does
            // nothing, and hook and disconnect can be repeated in pairs.
            if (eventHandlers.Contains(UiEvents_ContextMenuShown))
            {
                uiEvents.ContextMenuShown -= UiEvents_ContextMenuShown;
                eventHandlers.Remove(UiEvents_ContextMenuShown);
            }
        }

        /// <summary>
        /// The UiEvents_ContextMenuShown.
        /// </summary>
        /// <param name="sender">The <see cref="object"/>.</param>
        /// <param name="eventInfo">The <see cref="FrameworkEventArgs"/>.</param>
        private void UiEvents_ContextMenuShown(object sender, FrameworkEventArgs eventInfo)
        {
            // Each check below returns early, so nothing is added to menus for other event kinds,
            // other views, other workspaces or other selections.
            UIContextMenuManagerEvent ev = eventInfo.EventInformation as UIContextMenuManagerEvent;
            if (ev == null)
            {
                return;
            }

            if (ev.View.Name != "Data")
            {
                return;
            }

            // Several workspaces can each show a Data view; this limits the entries to the one
            // this adapter belongs to.
            if (ev.View.Workspace != treeTableAdapter.View.Workspace)
            {
                return;
            }

            // A null tag, as for a selection that is not a single FluentTagInfo, ends here, as
            // does any node type other than the two chart-monitor kinds.
            FluentTagInfo tag = ev.View.GetSingleUISelection<FluentTagInfo>();
            if (tag == null ||
                (tag.NodeType != FluentTreeNodeType.ChartMonitor && tag.NodeType != FluentTreeNodeType.ChartMonitors))
            {
                return;
            }

            // A chart node without a data reference gets no entries, since there is no chart to
            // bind.
            if (tag.NodeType == FluentTreeNodeType.ChartMonitor && tag.DataReference != null)
            {
                UpdateContextMenuEntriesForConvergenceChart(tag.DataReference);
            }
            else if (tag.NodeType == FluentTreeNodeType.ChartMonitors)
            {
                UpdateContextMenuEntriesForChartMonitors(tag);
            }
        }

        /// <summary>
        /// InitializeMonitorContextMenuEntries method.
        /// </summary>
        /// <param name="tag">The <see cref="FluentTagInfo"/>.</param>
        private static void UpdateContextMenuEntriesForChartMonitors(FluentTagInfo tag)
        {
            List<string> location = new List<string>();
            ImageLibrary library = new ImageLibrary();

            // Both items sit at the menu root (empty location) with the same priority and icon,
            // and each carries the operation it runs when clicked.
            IGuiOperation guiOperation = new CreateResidualMonitorChart();
            UIManager.Instance.ContextMenuManager.AddDynamicEntity(
                MenuEntityType.Item,
                Message.Format("Create Residual Monitor Chart"),
                false,
                "ConvergenceChart",
                Addin.Images,
                1.1f,
                location,
                guiOperation,
                false,
                false);
            guiOperation = new CreateUserDefinedMonitorChart();
            UIManager.Instance.ContextMenuManager.AddDynamicEntity(
                MenuEntityType.Item,
                Message.Format("Create User Defined Monitor Chart"),
                false,
                "ConvergenceChart",
                Addin.Images,
                1.1f,
                location,
                guiOperation,
                false,
                false);
        }

        /// <summary>
        /// InitializeConvergenceContextMenuEntries method.
        /// </summary>
        /// <param name="convergenceChart">The <see cref="DataReference"/>.</param>
        private static void UpdateContextMenuEntriesForConvergenceChart(DataReference convergenceChart)
        {
            _ = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(
                convergenceChart.Container,
                Melmedex.Fluent.Addin.containerKey);

            // The solution object's container supplies the pool of chart variables that may be
            // offered for this chart.
            var sd = Utilities.GetFluentSolutionObject(
                convergenceChart.Container,
                CurrentContext.AsQueryContext);

            Data.ConvergenceChartEntity data = null;
            List<string> chartVariables = null;
            var all = sd.Container.GetDataObjectsByType<Data.ChartVariableDataEntity>();
            // The chart is bound under a read lock on its container; TryBind yields null when the
            // reference cannot be bound.
            using (CurrentContext.AsQueryContext.ContainerReadLock(convergenceChart.Container))
            {
                data = CurrentContext.AsQueryContext.Project.TryBind<Data.ConvergenceChartEntity>(convergenceChart);
            }

            // With no chart variables in the container, chartVariables stays null and neither the
            // add menu nor the Add All item is built, though the remove menu still is.
            if (all.Count > 0)
            {
                // Here location collects the display texts of variables already on the chart, used
                // only to exclude them below.
                var location = new List<string>();
                chartVariables = new List<string>();

                if (data.Variables != null)
                foreach (DataReference variable in data.Variables)
                {
                    Data.ChartVariableEntity item = null;
                    using (
                        CurrentContext.AsQueryContext.ContainerReadLock(
                            data.GetDataReference().Container))
                    {
                        item =
                            CurrentContext.AsQueryContext.Project.TryBind<Data.ChartVariableEntity>(variable);
                    }
                    // References that no longer bind are skipped rather than ending the scan.
                    if (item == null)
                        continue;

                    location.Add(item.DisplayText);
                }

                foreach (var item in all)
                {
                    // A candidate is offered when its variable type matches the chart type and its
                    // name is not among the chart's current display texts. For example, if the
                    // chart shows A and the container holds A and B of the chart's type and C of
                    // another type, only B is offered.
                    if (data.ChartType == item.VariableType && !location.Contains(item.Name))
                    {
                        chartVariables.Add(item.Name);
                    }
                }
            }

            // Maps menu names either to a nested dictionary for a submenu or to a leaf variable
            // pair, mirroring the menu tree to be created.
            Dictionary<string, object> contextMenuEntries = new Dictionary<string, object>();

            // Add Variable context menu entries.
            if (chartVariables != null)
            {
                foreach (var item in chartVariables)
                {
                    string labelString1 = item;
                    // Each path has one element, so every candidate becomes a leaf under the "Add
                    // Variable" submenu; a name listed twice makes the inner Dictionary.Add throw.
                    string[] location = { item };
                    UpdateAddVariableContextMenuEntriesDictionary(
                        contextMenuEntries,
                        Message.Format("Add Variable"),
                        location,
                        0,
                        new KeyValuePair<string, string>(item, labelString1));
                }

                // The walk starts at the root location, so "Add Variable" becomes a top-level menu
                // with the candidates as its items.
                UpdateAddVariableContextMenuEntries(contextMenuEntries, new List<string>());
            }

            // Remove Variable context menu entries.
            if (data.Variables != null)
            {
                var location = new List<string>();
                ImageLibrary library = new ImageLibrary();

                // The parent menu is registered first, with no operation, and only then is its
                // name appended to location so the items below land inside it.
                UIManager.Instance.ContextMenuManager.AddDynamicEntity(
                    MenuEntityType.Menu,
                    Message.Format("Remove Variable"),
                    false,
                    null,
                    Addin.Images,
                    1.2f,
                    location,
                    null,
                    false,
                    false);

                location.Add(Message.Format("Remove Variable"));

                // Items start at 1.1 and step by 0.0001, so each has a distinct priority in the
                // order of data.Variables; the third item gets 1.1002.
                float priority = 1.1f;
                foreach (DataReference variable in data.Variables)
                {
                    Data.ChartVariableEntity item = null;
                    using (
                        CurrentContext.AsQueryContext.ContainerReadLock(
                            data.GetDataReference().Container))
                    {
                        item =
                            CurrentContext.AsQueryContext.Project.TryBind<Data.ChartVariableEntity>(variable);
                    }
                    if (item == null)
                        continue;

                    // Each item deletes the exact reference it was built from and is labelled with
                    // that variable's display text.
                    IGuiOperation op = new DeleteChartVariable(variable, item.DisplayText);
                    UIManager.Instance.ContextMenuManager.AddDynamicEntity(
                        MenuEntityType.Item,
                        item.DisplayText,
                        false,
                        null,
                        Addin.Images,
                        priority,
                        location,
                        op,
                        false,
                        false);
                    priority += 0.0001f;
                }
            }

            // Add All Variables context menu entries.
            if (chartVariables != null)
            {
                var location = new List<string>();
                ImageLibrary library = new ImageLibrary();

                // This item is added whenever the container held any chart variables, even if all
                // of them are already on the chart and the list passed here is empty.
                IGuiOperation op = new CreateAllChartVariable(chartVariables);
                UIManager.Instance.ContextMenuManager.AddDynamicEntity(
                    MenuEntityType.Item,
                    Message.Format("Add All Variables"),
                    false,
                    null,
                    Addin.Images,
                    1.3f,
                    location,
                    op,
                    false,
                    false);
            }
        }

        /// <summary>
        /// UpdateAddVariableContextMenuEntriesDictionary.
        /// </summary>
        /// <param name="contextMenuEntries">The <see cref="Dictionary{string, object}"/>.</param>
        /// <param name="menu">The <see cref="string"/>.</param>
        /// <param name="path">The <see cref="string[]"/>.</param>
        /// <param name="startIndex">The <see cref="int"/>.</param>
        /// <param name="variable">The <see cref="KeyValuePair{string, string}"/>.</param>
        private static void UpdateAddVariableContextMenuEntriesDictionary(
            Dictionary<string, object> contextMenuEntries,
            string menu,
            string[] path,
            int startIndex,
            KeyValuePair<string, string> variable)
        {
            object val;
            Dictionary<string, object> subMenuEntries = null;

            // Finds the submenu dictionary for this level, creating and storing an empty one when
            // the key is missing.
            if (contextMenuEntries.TryGetValue(menu, out val))
            {
                subMenuEntries = val as Dictionary<string, object>;
            }

            if (subMenuEntries == null)
            {
                subMenuEntries = new Dictionary<string, object>();
                contextMenuEntries.Add(menu, subMenuEntries);
            }

            // Recursion consumes one path element per level. For path {"X","Y"} at index 0 under
            // menu M, M's dictionary is created; index 0 is not last, so the call recurses into it
            // with menu "X" at index 1. That index is last, so "Y" is added to X's dictionary with
            // the variable as its value.
            if (startIndex >= (path.Length - 1))
            {
                // This is the last index => so this is an item, so add it to subMenuEntries
                if (contextMenuEntries.TryGetValue(menu, out val))
                {
                    Dictionary<string, object> inner = val as Dictionary<string, object>;
                    if (inner != null)
                    {
                        // Dictionary.Add throws if this label is already present at this level.
                        inner.Add(path[startIndex], variable);
                        return;
                    }

                    Set<KeyValuePair<string, KeyValuePair<string, string>>> variableSet =
                        val as Set<KeyValuePair<string, KeyValuePair<string, string>>>;
                    if (variableSet != null)
                    {
                        variableSet.Add(new KeyValuePair<string, KeyValuePair<string, string>>(path[startIndex], variable));
                        return;
                    }
                }

                {
                    var variableSet = new Set<KeyValuePair<string, KeyValuePair<string, string>>>();
                    contextMenuEntries.Add(menu, variableSet);
                    variableSet.Add(new KeyValuePair<string, KeyValuePair<string, string>>(path[startIndex], variable));
                }

                return;
            }

            // This isn't the last item, so the entry is a sub - menu so keep recursing.
            UpdateAddVariableContextMenuEntriesDictionary(
                subMenuEntries,
                path[startIndex],
                path,
                startIndex + 1,
                variable);
        }

        /// <summary>
        /// UpdateAddVariableContextMenuEntries.
        /// </summary>
        /// <param name="contextMenuEntries">The <see cref="Dictionary{string, object}"/>.</param>
        /// <param name="location">The <see cref="IEnumerable{string}"/>.</param>
        private static void UpdateAddVariableContextMenuEntries(
            Dictionary<string, object> contextMenuEntries,
            IEnumerable<string> location)
        {
            // Each level restarts priorities at 1.1 and adds 0.0001 per entry, so menus and items
            // within one level follow the dictionary's enumeration order.
            float langPriority = 1.1f;
            ImageLibrary library = new ImageLibrary();

            foreach (KeyValuePair<string, object> item in contextMenuEntries)
            {
                // A leaf becomes a clickable item whose operation receives the variable pair and
                // the label shown.
                if (item.Value is KeyValuePair<string, string>)
                {
                    KeyValuePair<string, string> variable = (KeyValuePair<string, string>)item.Value;
                    IGuiOperation op = new CreateChartVariable(variable.Key, variable.Value, item.Key);
                    UIManager.Instance.ContextMenuManager.AddDynamicEntity(
                        MenuEntityType.Item,
                        item.Key,
                        false,
                        null,
                        Addin.Images,
                        langPriority,
                        location,
                        op,
                        false,
                        false);
                    langPriority += 0.0001f;
                }
                else
                {
                    // A non-leaf becomes a menu with no operation.
                    UIManager.Instance.ContextMenuManager.AddDynamicEntity(
                        MenuEntityType.Menu,
                        item.Key,
                        false,
                        null,
                        Addin.Images,
                        langPriority,
                        location,
                        null,
                        false,
                        false);
                    langPriority += 0.0001f;

                    // Children go under a copy of the location extended by this menu's name, so
                    // sibling entries do not share one list.
                    List<string> subMenuLocation = new List<string>(location);
                    subMenuLocation.Add(item.Key);

                    Dictionary<string, object> inner = item.Value as Dictionary<string, object>;
                    // A value that is not a nested dictionary is cast to the set of (label,
                    // variable) pairs, and each pair becomes an item directly under this menu with
                    // its own priority sequence.
                    if (inner == null)
                    {
                        float subLangPriority = 1.1f;
                        Set<KeyValuePair<string, KeyValuePair<string, string>>> entries =
                            (Set<KeyValuePair<string, KeyValuePair<string, string>>>)item.Value;
                        foreach (KeyValuePair<string, KeyValuePair<string, string>> subItem in entries)
                        {
                            KeyValuePair<string, string> variable = subItem.Value;
                            IGuiOperation op = new CreateChartVariable(variable.Key, subItem.Value.Value, subItem.Key);
                            UIManager.Instance.ContextMenuManager.AddDynamicEntity(
                                MenuEntityType.Item,
                                subItem.Key,
                                false,
                                null,
                                Addin.Images,
                                subLangPriority,
                                subMenuLocation,
                                op,
                                false,
                                false);
                            subLangPriority += 0.0001f;
                        }
                    }
                    else
                    {
                        // A nested dictionary recurses with the extended location, one level per
                        // path element.
                        UpdateAddVariableContextMenuEntries(inner, subMenuLocation);
                    }
                }
            }
        }
    }
}
