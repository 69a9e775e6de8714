/*
 * Builds the rows and value cells of a two-column properties table for one selection, and writes
 * edits made in that table back to the project. When the model is in design point mode it shows a
 * single design point chooser. Otherwise a single live convergence chart reference gives its X and
 * Y axis settings, and a single chart variable reference gives its line style. Each row carries a
 * FluentTagInfo whose Selection decides how CreateAppendixCells fills its cell and how SetCellData
 * stores an edit through SetEntityPropertyCommand. Choosing another design point reloads monitor
 * data for each solution container, reattaches and retitles the chart, and refreshes the view.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;

using Melmedex.UI.Views;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Workspaces;
using Melmedex.ParameterManager.Queries;
using Melmedex.Fluent.Data;
using Melmedex.Fluent.Gui.Charts;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

using Melviren.SceneGraph.Nodes;

using Melmedex.Utilities;
using Melmedex.Utilities.Table;
using Message = Melmedex.Core.Locale.Message;
using ProjectSchematic = Melmedex.ProjectSchematic;

namespace Melmedex.Fluent.Gui
{
    /// <summary>
    /// The container type string here is the same one SetDesignPointID passes to
    /// GetContainersByType when it walks the solution containers.
    /// </summary>
    [TreeModelEntityAttribute("Melmedex.Fluent.Addin:SolutionContainer", true)]
    public class FluentPropertiesModel : TreeTableModel
    {
        /// <summary>
        /// Rebuilt as a new one-entry list each time ColumnLabels is read, and stays null until
        /// then. AdjustSavedUIState reads its Count, so ColumnLabels must be read before the saved
        /// UI state is adjusted.
        /// </summary>
        protected List<String> columns;

        /// <summary>
        /// Created empty on first read of ColumnImages and never filled here, so no column has an
        /// image.
        /// </summary>
        protected List<Image> colImages;
        /// <summary>
        /// Set through the View property. SetDesignPointID reads view.Workspace, so a view must be
        /// assigned before a design point is chosen.
        /// </summary>
        protected PropertyView view;
        /// <summary>
        /// Data references currently shown in the table, filled in place by callers through
        /// EntityReferences. The chart and variable row builders only produce rows when this list
        /// holds exactly one reference.
        /// </summary>
        private List<DataReference> entityRefs = new List<DataReference>();
        /// <summary>
        /// When set to DesignPoints, both Label and GetChildren switch to design point mode and
        /// ignore the kind of entries in entityRefs when choosing rows.
        /// </summary>
        private FluentTreeNodeType entityType = FluentTreeNodeType.None;
        /// <summary>
        /// Name of the design point whose results are displayed. It starts as the base design
        /// point, fills the design point cells, and SetDesignPointID compares against it so that
        /// choosing the current design point again does nothing.
        /// </summary>
        private String designPoint;
        #region Constructors

        public FluentPropertiesModel() : base()
        {
            // Runs the query synchronously, so the starting design point name is known before any
            // row is built.
            designPoint = GetBaseDesignPointQuery.InvokeAndWait().BaseName;
        }

        #endregion // Constructors

        #region Abstract Attribute from TreeTableModel
        public override List<string> ColumnLabels
        {
            get {
                // A new list replaces the old one on every read, so columns always ends up with
                // exactly one label and does not grow on repeated reads.
                columns = new List<string>();
                columns.Add(Message.Format("Value"));
                return columns; }
        }

        public override List<Image> ColumnImages
        {
            get { if (colImages == null) colImages = new List<Image>(); return colImages; }
        }

        public override TableCellInfo TreeColumnTitle
        {
            get { return new TableCellInfo(Message.Format("Property"), true); }
        }

        public override String Label
        {
            get
            {
                // Builds a comma-separated caption. For example, in design point mode with one
                // ConvergenceChart reference bound to a chart shown as "Residuals", the result is
                // "Design Point, Convergence Chart : Residuals".
                String label = "";
                if (entityType == FluentTreeNodeType.DesignPoints)
                {
                    label = Message.Format("Design Point");
                }

                // The field starts as an empty list and is only replaced when null, so this branch
                // runs. An empty list returns whatever was built so far, which is the design point
                // text or an empty string.
                if (entityRefs != null)
                {
                    foreach (var entityRef in entityRefs)
                    {
                        // A separator is needed only after some text already exists, so the first
                        // entry in a plain selection gets no leading comma.
                        if (label.Length > 0)
                        {
                            label += ", ";
                        }

                        switch (entityRef.Type)
                        {
                            case "ConvergenceChart":
                                {
                                    // TryBind may give back null for a reference that can no
                                    // longer be bound, and then no display text is added.
                                    var chart = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(entityRef);
                                    label += Message.Format("Convergence Chart") + " : " + (chart != null ? chart.DisplayText : "");
                                    break;
                                }
                            case "ChartVariable":
                                {
                                    var variable = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ChartVariableEntity>(entityRef);
                                    label += Message.Format("Chart Variable") + " : " + (variable != null ? variable.DisplayText : "");
                                    break;

                                }
                            // Any other reference type adds the base caption once per such
                            // reference, so two unknown references give the base caption twice
                            // with a comma between them.
                            default:
                                label += base.Label;
                                break;
                        }
                    }
                    return label;
                }
                
                return base.Label;
            }
            set
            {
                base.Label = value;
            }
        }
        public List<DataReference> EntityReferences
        {
            get {
                if (entityRefs == null)
                    entityRefs = new List<DataReference>();
                return entityRefs; }
        }

        public FluentTreeNodeType EntityType
        {
            get { return entityType; }
            set { entityType = value; }
        }

        public String DesignPoint
        {
            get { return designPoint;}
            set { designPoint = value; }
        }
      
        internal PropertyView View
        {
            get { return view; }
            set { view = value; }
        }

        /// <summary>
        /// This is an iterator method, so none of the body runs until the view enumerates it. It
        /// reads entityType and entityRefs at that time, not at call time.
        /// </summary>
        public override IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            List<TreeNodeInfo> nodes = new List<TreeNodeInfo>();

            // Design point mode takes priority, and any chart or variable references are ignored.
            if (entityType == FluentTreeNodeType.DesignPoints)
            {
                nodes = GetChildrenForDesignPoint(parent);
            }
            else if ((entityRefs != null) && (entityRefs.Count > 0))
            {
                // Counts references whose IsAlive is false. When every reference is dead, for
                // example two of two, nothing is yielded, so deleted entities are never bound.
                int nDelitedCount = 0;
                foreach (var entityRef in entityRefs)
                {
                    if (!entityRef.IsAlive)
                        nDelitedCount++;
                }
                if (nDelitedCount == entityRefs.Count)
                    yield break;
                // Only the first reference of a known type decides the rows. Both builders return
                // an empty list unless exactly one reference is selected, so a mixed or multiple
                // selection shows no rows.
                foreach (var entityRef in entityRefs)
                {
                    if (entityRef.Type == "ConvergenceChart")
                    {
                        nodes = GetChildrenForConvergenceCharts(parent, entityRef);
                        break;
                    }
                    else if (entityRef.Type == "ChartVariable")
                    {
                        nodes = GetChildrenForChartVariables(parent, entityRef);
                        break;
                    }
                }
            }

            // Rows are collected into a list first and yielded afterwards, so all the binding work
            // happens in the helper before the first row reaches the view.
            foreach (var node in nodes)
            {
                yield return node;
            }
        }

        /// <summary>
        /// Adds no behaviour and passes every edit to the base model.
        /// </summary>
        public override bool SetCellValue(Row row, Column column, string value)
        {

            return base.SetCellValue(row, column, value);
        }

        /// <summary>Sets the value of the specified node.</summary>
        /// <param name="node">The TreeNodeInfo to set the value for. Will never be null.</param>
        /// <param name="index">The 0 based column index to set the value for.</param>
        /// <param name="value">The new value.</param>
        public override bool SetCellData(TreeNodeInfo node, int index, string value)
        {
            // The index argument is not used, because each node carries a single value cell and
            // the tag alone says which property it edits.
            Boolean bRetValue = false;
            FluentTagInfo tag = ((TableCellInfo)node).Tag as FluentTagInfo;
            // Design point edits go to SetDesignPointID, the listed chart and style selections go
            // to the two-argument SetCellData, and any other selection reports false.
            switch(tag.Selection)
            {
                case ESelectionType.eDesignPonts:
                    {
                        bRetValue = SetDesignPointID(node, value);
                        break;
                    }
                case ESelectionType.eChartXAxis:
                case ESelectionType.eChartVariable:
                case ESelectionType.eLineColor:
                case ESelectionType.eLineWidth:
                case ESelectionType.eSymbolSize:
                case ESelectionType.eYAxisScale:
                case ESelectionType.eYAxisTitle:
                case ESelectionType.eXAxisScale:
                case ESelectionType.eXAxisAutomaticRange:
                case ESelectionType.eXAxisRangeMinimum:
                case ESelectionType.eXAxisRangeMaximum:
                case ESelectionType.eYAxisAutomaticRange:
                case ESelectionType.eYAxisRangeMinimum:
                case ESelectionType.eYAxisRangeMaximum:
                case ESelectionType.eXAxisQuantityName:
                    {
                        // Calls the two-argument overload, not itself, because the argument list
                        // differs. That overload always returns true.
                        bRetValue = SetCellData(node, value);
                        break;
                    }
                default:
                    {
                        bRetValue = false;
                        break;
                    }
            }
            return bRetValue;
        }

        #endregion

        #region protected method

        /// <summary>
        /// Creates a property row with the given tag and icon and applies its caption, read-only
        /// flag and background in one step.
        /// </summary>
        internal static TreeNodeInfo AddNode(FluentTagInfo tag, string displayText, string icon, bool readOnly, Melmedex.Utilities.Color backColor)
        {
            TreeNodeInfo propertyGroup = new TreeNodeInfo(tag, icon);
            propertyGroup.DisplayText = displayText; propertyGroup.ReadOnly = readOnly; propertyGroup.BackColor = backColor;
            return propertyGroup;
        }
        /// <summary>
        /// Variant of the design point cell builder. Unlike CreateAppendixCells, it fills the
        /// options with the running index as text rather than design point names. For example,
        /// three design points give the options "0", "1" and "2".
        /// </summary>
        internal void CreateAppendixCellsForDesignPoint(TreeNodeInfo node, FluentTagInfo tag)
        {
            var cells = new List<TableCellInfo>();
            TableCellInfo cell;
            switch (tag.Selection)
            {
                // Shows the current design point as a read-only cell, tagged so edits can still be
                // routed by Selection.
                case ESelectionType.eConvergenceCharts:
                    cell = new TableCellInfo(designPoint, true);
                    cell.BackColor = TableView.ReadOnlyCellColor;
                    cell.Tag = tag;
                    cells.Add(cell);
                    break;
                case ESelectionType.eDesignPonts:
                    {
                        DataReferenceSet allDesPoints = GetAllDesignPointsQuery.InvokeAndWait(CommandContext.CurrentContext.AsQueryContext);
                        string[] options = new string[allDesPoints.Count];
                        int nIndex = 0;
                        foreach(var it in allDesPoints)
                        {
                            options[nIndex] = nIndex.ToString();
                            nIndex ++;
                        }
                        // The displayed value is the stored designPoint name, while the option
                        // list holds index strings.
                        var entity = designPoint;
                        var spec = CreateBasicOptionSpec(options, options);
                        cell = new TableCellInfo(spec, entity);
                        cell.BackColor = TableView.ReadWriteCellColor;
                        cell.Tag = tag;
                        cells.Add(cell);
                        break;
                    }
                default:
                    break;
            }

            // Replaces the node's cells. For selections without a case, the node gets an empty
            // list.
            node.Cells = cells;
        }

        /// <summary>
        /// Design point mode shows exactly one top-level row, and that row has no children, because
        /// any non-null parent returns an empty list.
        /// </summary>
        internal List<TreeNodeInfo> GetChildrenForDesignPoint(TreeNodeInfo parent)
        {
            List<TreeNodeInfo> nodes = new List<TreeNodeInfo>();
            if ((parent == null) &&(entityType == FluentTreeNodeType.DesignPoints))
            {
                FluentTagInfo tagInfo = new FluentTagInfo(null, ESelectionType.eDesignPonts, null);
                TreeNodeInfo propertyGroup1 = AddNode(tagInfo, "Design Point", null, true, TableView.ReadOnlyCellColor);

                // The row itself is read-only, but its value cell from CreateAppendixCells is a
                // read-write option list, so only the cell can be edited.
                propertyGroup1.ReadOnly = true;
                CreateAppendixCells(propertyGroup1, CommandContext.CurrentContext.AsCommandContext, tagInfo);
                nodes.Add(propertyGroup1);
            }

            return nodes;
        }

        
        /// <summary>
        /// Builds the axis rows for one convergence chart, only at the top level. The X and Y
        /// groups each always get three rows, and Range Minimum and Range Maximum are added only
        /// when that axis's AutomaticRange is false. For example, automatic X and manual Y give 3 +
        /// 5 = 8 rows.
        /// </summary>
        private List<TreeNodeInfo> GetChildrenForConvergenceCharts(TreeNodeInfo parent, DataReference chart)
        {
            List<TreeNodeInfo> nodes = new List<TreeNodeInfo>();
            if (entityRefs.Count != 1)
            {
                return nodes;
            }
            if (parent == null)
            {
                // Bound once here and reused below to find the X and Y axis entities.
                var chartEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(chart); 

                FluentTagInfo tagInfo = new FluentTagInfo(chart, ESelectionType.eXAxisQuantityName, chart.Container);
                // This one spec object is shared by every X-axis row, giving them a common Group
                // value of "Axis X". The row itself is marked read-only, and editing happens in
                // the value cell.
                var propertyGroupX = new DataReferenceSpec { Group = Message.Format("Axis X"), Access = SpecAccess.ReadOnly };
                TreeNodeInfo propertyGroup1 = AddNode(tagInfo, Message.Format("Quantity"), null, true, TableView.ReadWriteCellColor);
                propertyGroup1.Spec = propertyGroupX;
                CreateAppendixCells(propertyGroup1, CommandContext.CurrentContext.AsQueryContext, tagInfo);
                nodes.Add(propertyGroup1);

                tagInfo = new FluentTagInfo(chart, ESelectionType.eXAxisScale, chart.Container);
                TreeNodeInfo propertyGroup2 = AddNode(tagInfo, Message.Format("Scale"), null, true, TableView.ReadWriteCellColor);
                propertyGroup2.Spec = propertyGroupX;
                CreateAppendixCells(propertyGroup2, CommandContext.CurrentContext.AsQueryContext, tagInfo);
                nodes.Add(propertyGroup2);

                tagInfo = new FluentTagInfo(chart, ESelectionType.eXAxisAutomaticRange, chart.Container);
                TreeNodeInfo propertyGroup3 = AddNode(tagInfo, Message.Format("Automatic Range"), null, true, TableView.ReadWriteCellColor);
                propertyGroup3.Spec = propertyGroupX;
                CreateAppendixCells(propertyGroup3, CommandContext.CurrentContext.AsQueryContext, tagInfo);
                nodes.Add(propertyGroup3);

                // The axis entity is read at build time. A change of AutomaticRange through
                // SetCellData raises an UPDATE notification, so the rows are rebuilt and the range
                // rows appear or vanish.
                AxisContinuousEntity eAxisXContinousEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(chartEntity.AxisX); 
               
                if (eAxisXContinousEntity.AutomaticRange == false)
                {
                    tagInfo = new FluentTagInfo(chart, ESelectionType.eXAxisRangeMinimum, chart.Container);
                    TreeNodeInfo propertyGroup4 = AddNode(tagInfo, Message.Format("Range Minimum"), null, true, TableView.ReadWriteCellColor);
                    propertyGroup4.Spec = propertyGroupX;
                    CreateAppendixCells(propertyGroup4, CommandContext.CurrentContext.AsQueryContext, tagInfo);
                    nodes.Add(propertyGroup4);

                    tagInfo = new FluentTagInfo(chart, ESelectionType.eXAxisRangeMaximum, chart.Container);
                    TreeNodeInfo propertyGroup5 = AddNode(tagInfo, Message.Format("Range Maximum"), null, true, TableView.ReadWriteCellColor);
                    propertyGroup5.Spec = propertyGroupX;
                    CreateAppendixCells(propertyGroup5, CommandContext.CurrentContext.AsQueryContext, tagInfo);
                    nodes.Add(propertyGroup5);
                }

                // Separate shared spec so the Y-axis rows are grouped apart from the X-axis rows.
                var propertyGroupY = new DataReferenceSpec { Group = Message.Format("Axis Y"), Access = SpecAccess.ReadOnly };
                tagInfo = new FluentTagInfo(chart, ESelectionType.eYAxisTitle, chart.Container);
                TreeNodeInfo propertyGroup6 = AddNode(tagInfo, Message.Format("Title"), null, true, TableView.ReadWriteCellColor);
                propertyGroup6.Spec = propertyGroupY;
                CreateAppendixCells(propertyGroup6, CommandContext.CurrentContext.AsQueryContext, tagInfo);
                nodes.Add(propertyGroup6);

                tagInfo = new FluentTagInfo(chart, ESelectionType.eYAxisScale, chart.Container);
                TreeNodeInfo propertyGroup7 = AddNode(tagInfo, Message.Format("Scale"), null, true, TableView.ReadWriteCellColor);
                propertyGroup7.Spec = propertyGroupY;
                CreateAppendixCells(propertyGroup7, CommandContext.CurrentContext.AsQueryContext, tagInfo);
                nodes.Add(propertyGroup7);

                tagInfo = new FluentTagInfo(chart, ESelectionType.eYAxisAutomaticRange, chart.Container);
                TreeNodeInfo propertyGroup8 = AddNode(tagInfo, Message.Format("Automatic Range"), null, true, TableView.ReadWriteCellColor);
                propertyGroup8.Spec = propertyGroupY;
                CreateAppendixCells(propertyGroup8, CommandContext.CurrentContext.AsQueryContext, tagInfo);
                nodes.Add(propertyGroup8);

                var eAxisYContinousEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(chartEntity.AxisY);
                
               
                // Same rule as for X: manual range only adds the two range rows for Y.
                if (eAxisYContinousEntity.AutomaticRange == false)
                {
                    tagInfo = new FluentTagInfo(chart, ESelectionType.eYAxisRangeMinimum, chart.Container);
                    TreeNodeInfo propertyGroup9 = AddNode(tagInfo, Message.Format("Range Minimum"), null, true, TableView.ReadWriteCellColor);
                    propertyGroup9.Spec = propertyGroupY;
                    CreateAppendixCells(propertyGroup9, CommandContext.CurrentContext.AsQueryContext, tagInfo);
                    nodes.Add(propertyGroup9);

                    tagInfo = new FluentTagInfo(chart, ESelectionType.eYAxisRangeMaximum, chart.Container);
                    TreeNodeInfo propertyGroup10 = AddNode(tagInfo, Message.Format("Range Maximum"), null, true, TableView.ReadWriteCellColor);
                    propertyGroup10.Spec = propertyGroupY;
                    CreateAppendixCells(propertyGroup10, CommandContext.CurrentContext.AsQueryContext, tagInfo);
                    nodes.Add(propertyGroup10);
                }

                
            }
            return nodes;
        }

        /// <summary>
        /// Builds three style rows for one chart variable: Color, Line Width and Symbol Size, all
        /// sharing a "Style" group spec. As with charts, it needs exactly one selected reference
        /// and a null parent.
        /// </summary>
        private List<TreeNodeInfo> GetChildrenForChartVariables(TreeNodeInfo parent, DataReference entityRef)
        {
            List<TreeNodeInfo> nodes = new List<TreeNodeInfo>();
            if (entityRefs.Count != 1)
            {
                return nodes;
            }
            if (parent == null)
            {

                FluentTagInfo tagInfo = new FluentTagInfo(entityRef, ESelectionType.eChartVariable, entityRef.Container);

                tagInfo = new FluentTagInfo(entityRef, ESelectionType.eLineColor, entityRef.Container);
                TreeNodeInfo propertyGroup1 = AddNode(tagInfo, Message.Format("Color"), null, true, TableView.ReadWriteCellColor);
                // A single spec instance is shared by all three style rows.
                var propertyGroupStyle= new DataReferenceSpec { Group = Message.Format("Style"), Access = SpecAccess.ReadOnly };
                propertyGroup1.Spec = propertyGroupStyle;
                CreateAppendixCells(propertyGroup1, CommandContext.CurrentContext.AsQueryContext, tagInfo);
                nodes.Add(propertyGroup1);

                tagInfo = new FluentTagInfo(entityRef, ESelectionType.eLineWidth, entityRef.Container);
                TreeNodeInfo propertyGroup2 = AddNode(tagInfo, Message.Format("Line Width"), null, true, TableView.ReadWriteCellColor);
                propertyGroup2.Spec = propertyGroupStyle;
                CreateAppendixCells(propertyGroup2, CommandContext.CurrentContext.AsQueryContext, tagInfo);
                nodes.Add(propertyGroup2);

                tagInfo = new FluentTagInfo(entityRef, ESelectionType.eSymbolSize, entityRef.Container);
                TreeNodeInfo propertyGroup3 = AddNode(tagInfo, Message.Format("Symbol Size"), null, true, TableView.ReadWriteCellColor);
                propertyGroup3.Spec = propertyGroupStyle;
                CreateAppendixCells(propertyGroup3, CommandContext.CurrentContext.AsQueryContext, tagInfo);
                nodes.Add(propertyGroup3);
            }
            return nodes;
        }



        /// <summary>
        /// Switches the displayed results to another design point. It acts only for a design point
        /// tag whose value differs from designPoint, and it returns true in every case, including
        /// when nothing changed.
        /// </summary>
        internal bool SetDesignPointID(TreeNodeInfo node, string value)
        {
            FluentTagInfo tag = ((TableCellInfo)node).Tag as FluentTagInfo;
            if (tag != null && tag.Selection == ESelectionType.eDesignPonts)
            {
                String strValue = value;
                if(designPoint != strValue)
                {
                    Workspace workspace = view.Workspace;
                    // The chart model is looked up from the view's workspace, which is why View
                    // must have been set beforehand.
                    SceneGraphChartModel sceneGraphChartModel = Addin.GetSceneGraphChartModel(workspace);
                    // Stored before anything reloads, so cells rebuilt during or after the refresh
                    // show the new design point.
                    designPoint = strValue;

                    // Each container of the solution type is reloaded, not just the one behind the
                    // displayed chart, so every solution's chart data matches the chosen design
                    // point.
                    foreach (DataContainerReference it in CommandContext.CurrentContext.AsQueryContext.Project.GetContainersByType("Melmedex.Fluent.Addin:SolutionContainer"))
                    {
                        SolutionData solutionObject = Utilities.GetFluentSolutionObject(it, CommandContext.CurrentContext.AsQueryContext);

                        var workingDirectory = solutionObject.GetSetupObject(CommandContext.CurrentContext.AsQueryContext).GetWorkingDirectory(CommandContext.CurrentContext.AsQueryContext);

                        var monitorFile = String.Empty;
                        String strSubDirName = ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(CommandContext.CurrentContext.AsQueryContext, it);
                        // Builds the first candidate monitor path from the project's system
                        // directory for "dp" plus the value and the container's unique directory
                        // name, with "Fluent" and then "SolutionMonitor.gz" appended. For value
                        // "2" the folder key is "dp2".
                        workingDirectory = Path.Combine(CommandContext.CurrentContext.AsQueryContext.Project.FileManager.GetSystemDirectoryPath("dp" + strValue, strSubDirName, false), "Fluent");
                        monitorFile = Path.Combine(workingDirectory, "SolutionMonitor.gz");
                        // Existing variable data is cleared and the chart redrawn before loading,
                        // so data from the previous design point does not stay on screen if
                        // loading fails.
                        solutionObject.ClearDataFromChartVariableDataEntities(CommandContext.CurrentContext.AsCommandContext);
                        solutionObject.UpdateChart(CommandContext.CurrentContext.AsCommandContext, null);
                        // If the file is not in the system directory, the same relative path (dp
                        // folder, container directory, Fluent, SolutionMonitor.gz) is tried under
                        // the directory returned by GetProgreeFilesDir.
                        if (!File.Exists(monitorFile))
                        {
                            String strProgreeFilesDir = solutionObject.GetProgreeFilesDir(CommandContext.CurrentContext.AsQueryContext);
                            monitorFile = System.IO.Path.Combine(new String[] { strProgreeFilesDir, "dp" + strValue, strSubDirName, "Fluent", "SolutionMonitor.gz" });
                        }
                        // With a monitor file, the chart variable data is read from it. Without
                        // one, the data is cleared again and the chart redrawn empty.
                        if (File.Exists(monitorFile))
                        {
                            solutionObject.UpdateChartVariableDataEntitiesFromFile(CommandContext.CurrentContext.AsCommandContext, monitorFile);
                        }
                        else
                        {
                            solutionObject.ClearDataFromChartVariableDataEntities(CommandContext.CurrentContext.AsCommandContext);
                            solutionObject.UpdateChart(CommandContext.CurrentContext.AsCommandContext, null);
                        }
                    }
                    // Finds the convergence chart entity that belongs to the scene chart shown in
                    // this workspace, looked up by its container and chart name.
                    ConvergenceChartEntity convergenceChartEntity = Utilities.GetChartEntityOfAttachedSceneChart(CommandContext.CurrentContext.AsQueryContext, sceneGraphChartModel.Container, sceneGraphChartModel.Chart.Name);
                    if (convergenceChartEntity != null)
                    {
                        // For value "3" the title reads "DP3 : " followed by the system name with
                        // coordinate, " : ", and the chart's display text.
                        String strChartTitle = "DP" + strValue + " : " + Addin.SystemNameWithCoordinate(sceneGraphChartModel.Container) + " : " + convergenceChartEntity.DisplayText;
                        SolutionData solutionObject = Utilities.GetFluentSolutionObject(convergenceChartEntity.Container.ContainerReference, CommandContext.CurrentContext.AsQueryContext);


                        sceneGraphChartModel.AttachSceneChart(convergenceChartEntity);
                        //because the chart of one solution can not be referenced by more than one scene chart model, 
                        //so it can only be confirmed in this way which scene chart model is attached to the expected scene chart.
                        solutionObject.AttachedSceneChart = convergenceChartEntity.SceneGraphChart; 
                        SceneGraphChartGenerator.Instance.UpdateChartTitle(sceneGraphChartModel.Chart, strChartTitle);
                    }

                    // Refreshes the properties model registered for the workspace, so the design
                    // point cell and chart rows are rebuilt with the new state.
                    FluentPropertiesModel propertyViewModel = Addin.GetTableModelForPropertiesView(workspace);
                    propertyViewModel.NotifyObservers(ViewModelEvent.UPDATE);


                    // The text log file is always unhooked, and a new one is hooked to the chart's
                    // container only when a chart entity was found. When no chart is attached, no
                    // log stays hooked.
                    Addin.ChartModelEventHandler(sceneGraphChartModel.View);
                    Addin.UnHookTextLogFile(workspace);
                    if (convergenceChartEntity != null)
                    {
                        Addin.HookTextLogFile(workspace, convergenceChartEntity.Container.ContainerReference);
                    }
                }

            }

            return true;
        }


       

        /// <summary>
        /// Only passes non-null tags to the design point cell builder. The context argument is not
        /// used.
        /// </summary>
        protected void CreateAppendixCells11(TreeNodeInfo node, IExecutionContext context, FluentTagInfo tag)
        {

            if (tag != null)
            {
                CreateAppendixCellsForDesignPoint(node, tag);
            }

        }

        /// <summary>
        /// Fills the value cell of one row. Each case binds the entities named by
        /// tag.DataReference, reads the current value and creates one cell. Every cell gets Tag =
        /// tag, which is how SetCellData later recovers the Selection and the reference. Most cells
        /// use CanEditDuringBusy so edits are accepted while the application is busy.
        /// </summary>
        private void CreateAppendixCells(TreeNodeInfo node, IExecutionContext context, FluentTagInfo tag)
        {
            // A null tag leaves the node's existing cells untouched, because the method returns
            // before node.Cells is assigned.
            if (tag == null)
                return;
            var cells = new List<TableCellInfo>();
            TableCellInfo cell;
            switch (tag.Selection)
            {
                case ESelectionType.eConvergenceCharts:
                    cell = new TableCellInfo(designPoint, true);
                    cell.BackColor = TableView.ReadOnlyCellColor;
                    cell.Tag = tag;
                    cells.Add(cell);
                    break;
                // Options and labels are the same design point names, so the chosen text is
                // exactly what SetDesignPointID receives and compares against designPoint.
                case ESelectionType.eDesignPonts:
                    {
                        var allDesPoints = GetAllDesignPointsQuery.InvokeAndWait(CommandContext.CurrentContext.AsQueryContext);
                        String[] options = new string[allDesPoints.Count];
                        int nIndex = 0;
                        foreach(var it in allDesPoints)
                        {
                            options[nIndex] = it.Name;
                            nIndex ++;
                        }
                        var entity = designPoint;
                        var spec = CreateBasicOptionSpec(options, options);
                        cell = new TableCellInfo(spec, entity);

                        cell.BackColor = TableView.ReadWriteCellColor;
                        cell.Tag = tag;
                        cells.Add(cell);

                        break;
                    }
                // Builds a one-entry list holding only the chart's current XAxis. With one entry,
                // the read-only flag is true and the read-only colour is chosen, so this cell
                // can't be changed here.
                case ESelectionType.eChartXAxis:
                    var convergenceChartEntity = context.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                    var xAxisQuantities = new string[] { convergenceChartEntity.XAxis };
                    if (xAxisQuantities != null)
                    {
                        int i = 0;
                        var xAxisQuantitiesLabels = new string[xAxisQuantities.Length];
                        foreach (var xAxisQuantity in xAxisQuantities)
                        {
                            xAxisQuantitiesLabels[i++] = xAxisQuantity;
                        }
                        var entity = convergenceChartEntity.XAxis;
                        var spec = CreateBasicOptionSpec(xAxisQuantitiesLabels, xAxisQuantities);

                        cell = new TableCellInfo(spec, entity, xAxisQuantitiesLabels.Length == 1) { BackColor = xAxisQuantitiesLabels.Length > 1 ? TableView.ReadWriteCellColor : TableView.ReadOnlyCellColor, Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);
                    }
                    break;
                // Charts whose reference name contains "Residual" offer only Iteration, and all
                // others offer Iteration, Flow Time and Time Step. The axis QuantityName must be a
                // key of the chosen dictionary, or the lookup of the displayed value throws
                // KeyNotFoundException.
                case ESelectionType.eXAxisQuantityName:
                    {
                        var convergenceChartEntity1 = context.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                        var eAxisXContinousEntity = context.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity1.AxisX);
                        Dictionary<XAxisQuantity, String> xAxisQuantityOptions;
                        // SetCellData applies the same name rule, so the labels shown here are the
                        // ones it can map back to quantities.
                        if (tag.DataReference.Name.Contains("Residual"))
                            xAxisQuantityOptions = _xAxisQuantityOptionsOnlyIteration;
                        else
                            xAxisQuantityOptions = _xAxisQuantityOptions;                       
                        var xAxisQuantitiesLabels = xAxisQuantityOptions.Select(quantityoptions => quantityoptions.Value).ToList<String>();

                       var spec = CreateBasicOptionSpec(xAxisQuantitiesLabels.ToArray(), xAxisQuantitiesLabels.ToArray());
                       cell = new TableCellInfo(spec, xAxisQuantityOptions[eAxisXContinousEntity.QuantityName], false) { BackColor = TableView.ReadWriteCellColor, Tag = tag, CanEditDuringBusy = true };
                       cells.Add(cell);
                       break;
                   }
                // The cell shows the localized label for the axis's current Scale. SetCellData
                // turns the chosen label back into a Scale by its position in the dictionary.
                case ESelectionType.eYAxisScale:
                    {
                        var convergenceChartEntity1 = context.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                        var eAxisYContinousEntity = context.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity1.AxisY);
                        var scaleLabels = scaleOptions.Select(logOption => logOption.Value).ToList<String>();
                        var spec = CreateBasicOptionSpec(scaleLabels.ToArray(), scaleLabels.ToArray());
                        cell = new TableCellInfo(spec, scaleOptions[eAxisYContinousEntity.Scale], false) { BackColor = TableView.ReadWriteCellColor, Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);

                        break;
                    }
                // Free-text cell with the Y axis title. The edited string is stored as the title
                // unchanged.
                case ESelectionType.eYAxisTitle:
                    {
                        var convergenceChartEntity1 = context.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                        var eAxisYContinousEntity = context.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity1.AxisY);
                        cell = new TableCellInfo(eAxisYContinousEntity.Title, false) { BackColor = TableView.ReadWriteCellColor, Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);
                        break;
                    }
                // Boolean cell for the Y axis AutomaticRange flag. Editing it raises an UPDATE
                // notification that adds or removes the range rows.
                case ESelectionType.eYAxisAutomaticRange:
                    {
                        var convergenceChartEntity1 = context.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                        var eAxisYContinousEntity = context.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity1.AxisY);
                        cell = new TableCellInfo(eAxisYContinousEntity.AutomaticRange, false) { BackColor = TableView.ReadWriteCellColor, Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);

                        break;
                    }
                // Range values are read through GetRangePropertyValue by property name and shown
                // as numbers. These rows exist only while the axis range is manual.
                case ESelectionType.eYAxisRangeMaximum:
                    {
                        var convergenceChartEntity1 = context.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                        var eAxisYContinousEntity = context.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity1.AxisY);
                        double fRangeMaximum = (double)eAxisYContinousEntity.GetRangePropertyValue("RangeMaximum");
                        cell = new TableCellInfo(fRangeMaximum, false) { BackColor = TableView.ReadWriteCellColor, Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);
                        break;
                    }
                case ESelectionType.eYAxisRangeMinimum:
                    {
                        var convergenceChartEntity1 = context.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                        var eAxisYContinousEntity = context.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity1.AxisY);
                        double fRangeMinimum = (double)eAxisYContinousEntity.GetRangePropertyValue("RangeMinimum");

                        cell = new TableCellInfo(fRangeMinimum, false) { BackColor = TableView.ReadWriteCellColor, Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);
                        break;
                    }
                // Same as the Y scale case, but reads the X axis Scale.
                case ESelectionType.eXAxisScale:
                    {
                        var convergenceChartEntity1 = context.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                        var eAxisXContinousEntity = context.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity1.AxisX);
                        var scaleLabels = scaleOptions.Select(logOption => logOption.Value).ToList<String>();
                        var spec = CreateBasicOptionSpec(scaleLabels.ToArray(), scaleLabels.ToArray());
                        cell = new TableCellInfo(spec, scaleOptions[eAxisXContinousEntity.Scale], false) { BackColor = TableView.ReadWriteCellColor, Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);

                        break;
                    }
                // Boolean cell for the X axis AutomaticRange, which controls whether the X range
                // rows are built.
                case ESelectionType.eXAxisAutomaticRange:
                    {
                        var convergenceChartEntity1 = context.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                        var eAxisXContinousEntity = context.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity1.AxisX);
                        cell = new TableCellInfo(eAxisXContinousEntity.AutomaticRange, false) { BackColor = TableView.ReadWriteCellColor, Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);

                        break;
                    }
                // Numeric cell for the manual X axis maximum, read by property name like the Y
                // range cells.
                case ESelectionType.eXAxisRangeMaximum:
                    {
                        var convergenceChartEntity1 = context.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                        var eAxisXContinousEntity = context.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity1.AxisX);
                        double fRangeMaximum = (double)eAxisXContinousEntity.GetRangePropertyValue("RangeMaximum");
                        cell = new TableCellInfo(fRangeMaximum, false) { BackColor = TableView.ReadWriteCellColor, Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);

                        break;
                    }
                case ESelectionType.eXAxisRangeMinimum:
                    {
                        var convergenceChartEntity1 = context.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                        var eAxisXContinousEntity = context.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity1.AxisX);
                        double fRangeMinimum = (double)eAxisXContinousEntity.GetRangePropertyValue("RangeMinimum");
                        cell = new TableCellInfo(fRangeMinimum, false) { BackColor = TableView.ReadWriteCellColor, Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);
                        break;
                    }
                // Lists the display text of every variable in the chart that contains this
                // variable, with the current variable selected. Each variable is bound under a
                // read lock on the chart's container. For example, a chart with three variables
                // gives a read-write list of three names, and a chart with one gives a read-only
                // cell.
                case ESelectionType.eChartVariable:
                    {
                        var chartVariableEntity = context.Project.TryBind<ChartVariableEntity>(tag.DataReference);
                        var convergenceChartEntity1 = chartVariableEntity.ContainingChartEntity;
                        var chartVariables = new List<String>();
                        foreach (DataReference variable in convergenceChartEntity1.Variables)
                        {
                            ChartVariableEntity eChartVariable = null;
                            using (CommandContext.CurrentContext.AsQueryContext.ContainerReadLock(convergenceChartEntity1.GetDataReference().Container))
                                eChartVariable = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ChartVariableEntity>(variable);
                            chartVariables.Add(eChartVariable.DisplayText);
                        }
                        var chartVariablesLabels = chartVariables.ToArray();
                        String chartVariableStr = chartVariableEntity.DisplayText;
                        var spec = CreateBasicOptionSpec(chartVariablesLabels, chartVariablesLabels);
                        cell = new TableCellInfo(spec, chartVariableStr, chartVariablesLabels.Length == 1) { BackColor = chartVariablesLabels.Length > 1 ? TableView.ReadWriteCellColor : TableView.ReadOnlyCellColor, Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);

                        break;
                    }
                // Red is the starting colour. It is replaced by the first colour of the scene
                // graph variable's colour map when the style chain is all present, and by the
                // entity's own Color otherwise. The reads are done under a read lock on the tag's
                // container.
                case ESelectionType.eLineColor:
                    {
                        var defaultColor = new Melmedex.Utilities.Color(255, 0, 0);
                        using (CommandContext.CurrentContext.AsQueryContext.ContainerReadLock(tag.container))
                        {
                            var chartVariableEntity = context.Project.TryBind<ChartVariableEntity>(tag.DataReference);
                            var varObject = chartVariableEntity.SceneGraphVariable as VariableXY;

                            if (varObject != null &&
                                varObject.Style != null &&
                                varObject.Style.ColorMap != null &&
                                varObject.Style.ColorMap.Colors != null)
                            {
                                List<Melmedex.Utilities.Color> styleColors = new List<Melmedex.Utilities.Color>(varObject.Style.ColorMap.Colors);
                                defaultColor = styleColors[0];
                            }
                            else
                            {
                                defaultColor = chartVariableEntity.Color;
                            }
                        }
                        // An RGB colour spec is used instead of an option list, and no background
                        // colour is set on this cell.
                        var rgbColorSpec = new RgbColorSpec();
                        cell = new TableCellInfo(rgbColorSpec, defaultColor, false) { Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);
                        break;
                    }
                // The 1.0 start value is always replaced by the entity's LineWidth inside the
                // lock. The cell holds a float.
                case ESelectionType.eLineWidth:
                    {
                        var symbolSizeDefault = 1.0f;
                        using (CommandContext.CurrentContext.AsQueryContext.ContainerReadLock(tag.container))
                        {
                            var chartVariableEntity = context.Project.TryBind<ChartVariableEntity>(tag.DataReference);
                            symbolSizeDefault = chartVariableEntity.LineWidth;
                        }
                        cell = new TableCellInfo(symbolSizeDefault, false) { Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);
                        break;
                    }
                // Same pattern as line width, but the value is an unsigned SymbolSize.
                case ESelectionType.eSymbolSize:
                    {
                        uint symbolSizeDefault = 1;
                        using (CommandContext.CurrentContext.AsQueryContext.ContainerReadLock(tag.container))
                        {
                            var chartVariableEntity = context.Project.TryBind<ChartVariableEntity>(tag.DataReference);
                            symbolSizeDefault = chartVariableEntity.SymbolSize;
                        }
                        cell = new TableCellInfo(symbolSizeDefault, false) { Tag = tag, CanEditDuringBusy = true };
                        cells.Add(cell);
                        break;
                    }
                default:
                    break;
            }

            // Replaces the node's cells. An unhandled selection leaves the node with no cells.
            node.Cells = cells;
        }

        

        /// <summary>
        /// Maps each axis scale to its localized label. Keys and Values of one Dictionary enumerate
        /// in matching order, which SetCellData relies on to turn a label's position into a Scale.
        /// For example, "Common Log" is at index 1 and gives Scale.CommonLog.
        /// </summary>
        private static readonly Dictionary<Scale, String> scaleOptions = new Dictionary<Scale, String>
        {
            {Scale.Linear, Message.Format("Linear")},
            {Scale.CommonLog, Message.Format("Common Log")},
            {Scale.NaturalLog, Message.Format("Natural Log")}
        };
        /// <summary>
        /// Full list of X axis quantities offered for charts whose reference name does not contain
        /// "Residual".
        /// </summary>
        private static readonly Dictionary<XAxisQuantity, String> _xAxisQuantityOptions = new Dictionary<XAxisQuantity, String>
        {
            {XAxisQuantity.Iteration, Message.Format("Iteration")},
            {XAxisQuantity.FlowTime, Message.Format("Flow Time")},
            {XAxisQuantity.TimeStep, Message.Format("Time Step")}
        };
        /// <summary>
        /// Reduced list for charts whose reference name contains "Residual", so only Iteration can
        /// be chosen.
        /// </summary>
        private static readonly Dictionary<XAxisQuantity, String> _xAxisQuantityOptionsOnlyIteration = new Dictionary<XAxisQuantity, String>
        {
            {XAxisQuantity.Iteration, Message.Format("Iteration")}
        };

        /// <summary>
        /// Writes an edited cell value back to the project through SetEntityPropertyCommand.
        /// Chart-level settings are written to the chart's AxisX or AxisY reference, and style
        /// settings to the variable reference itself. It returns true for every input, including a
        /// null tag, where nothing is written.
        /// </summary>
        public bool SetCellData(TreeNodeInfo node, String value)
        {
            FluentTagInfo tag = ((TableCellInfo)node).Tag as FluentTagInfo;

            if (tag != null)
            {
                switch (tag.Selection)
                {
                    case ESelectionType.eChartXAxis:
                        {
                            var convergenceChartEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                            // The command runs only when the text really differs, which avoids a
                            // no-op property change.
                            if (convergenceChartEntity.XAxis != value)
                            {
                                SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, tag.DataReference, "XAxis", value);
                            }
                            break;
                        }
                    case ESelectionType.eXAxisQuantityName:
                        {
                            var convergenceChartEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                            Dictionary<XAxisQuantity, String> xAxisQuantityOptions;
                            if (tag.DataReference.Name.Contains("Residual"))
                                xAxisQuantityOptions = _xAxisQuantityOptionsOnlyIteration;
                            else
                                xAxisQuantityOptions = _xAxisQuantityOptions;   
                            // Labels and quantities are copied into parallel lists so the label's
                            // index selects the quantity. For example, "Flow Time" is at index 1
                            // and gives XAxisQuantity.FlowTime. The value must be one of the
                            // labels, because IndexOf returns -1 otherwise and the list indexer
                            // then throws ArgumentOutOfRangeException.
                            var booleanTypes = new List<string>(xAxisQuantityOptions.Values);
                            var booleanValue = new List<XAxisQuantity>(xAxisQuantityOptions.Keys);
                            // The quantity is stored on the X axis entity, not on the chart, which
                            // is also where CreateAppendixCells reads it.
                            SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisX, "QuantityName", 
                                                                   booleanValue[booleanTypes.IndexOf(value)]);
                            break;
                        }
                    case ESelectionType.eChartVariable:
                        {
                            var chartVariableEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ChartVariableEntity>(tag.DataReference);
                            // The display text is written only when it differs from the current
                            // one.
                            if (chartVariableEntity.DisplayText != value)
                            {
                                SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, tag.DataReference, "DisplayText", value);
                            }
                            break;
                        }
                    case ESelectionType.eLineColor:
                        {
                            // The edited text is passed unchanged as the Color value. The same
                            // applies to LineWidth and SymbolSize below.
                            SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, tag.DataReference, "Color", value);
                            
                            break;
                        }
                    case ESelectionType.eLineWidth:
                        {
                            SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, tag.DataReference, "LineWidth", value);
                           
                            break;
                        }
                    case ESelectionType.eSymbolSize:
                        {
                            SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, tag.DataReference, "SymbolSize", value);
                            break;
                        }
                    case ESelectionType.eYAxisScale:
                        {
                            var convergenceChartEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                            var scaleTypes = new List<string>(scaleOptions.Values);
                            var scaleValues = new List<Scale>(scaleOptions.Keys);
                            // Maps the chosen label back to a Scale by position, in the same way
                            // as the X quantity case.
                            SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisY, "Scale",
                                                                   scaleValues[scaleTypes.IndexOf(value)]);

                            var entity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity.AxisY);
                            // After a scale change, a manual Y range is switched back to
                            // automatic, and observers are told so the range rows are rebuilt
                            // away. An axis that was already automatic causes no notification.
                            if (entity.AutomaticRange == false)
                            {
                                SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisY, "AutomaticRange", true);
                                NotifyObservers(Melmedex.UI.Views.ViewModelEvent.UPDATE);
                            }

                            break;
                        }
                    case ESelectionType.eYAxisTitle:
                        {
                            var convergenceChartEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                            SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisY, "Title",
                                                                   value);
                            break;
                        }
                    case ESelectionType.eYAxisAutomaticRange:
                        {
                            var convergenceChartEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                            // The text value is stored as AutomaticRange.
                            SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisY, "AutomaticRange",
                                                                   value);
                            var entity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity.AxisY);
                            // When the range has just become manual, the minimum and maximum
                            // currently reported by the axis are written back as explicit
                            // RangeMinimum and RangeMaximum properties.
                            if (entity.AutomaticRange == false)
                            {
                                var fRangeMinimum = (double)entity.GetRangePropertyValue("RangeMinimum");
                                var fRangeMaximum = (double)entity.GetRangePropertyValue("RangeMaximum");
                                SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisY, "RangeMinimum",
                                                                   fRangeMinimum);
                                SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisY, "RangeMaximum",
                                                                                  fRangeMaximum);
                            }
                            // Observers are notified in both directions, so the range rows appear
                            // or disappear to match the new flag.
                            NotifyObservers(Melmedex.UI.Views.ViewModelEvent.UPDATE);
                            break;
                        }
                    case ESelectionType.eYAxisRangeMinimum:
                        {
                            var convergenceChartEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                            // The edited text is stored as the Y axis minimum without any check
                            // against the maximum.
                            SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisY, "RangeMinimum",
                                                                   value);
                            break;
                        }
                    case ESelectionType.eYAxisRangeMaximum:
                        {
                            var convergenceChartEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                            SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisY, "RangeMaximum",
                                                                   value);
                            break;
                        }
                    case ESelectionType.eXAxisScale:
                        {
                            var convergenceChartEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                            var scaleTypes = new List<string>(scaleOptions.Values);
                            var scaleValues = new List<Scale>(scaleOptions.Keys);
                            // X axis version of the scale mapping. A manual X range is reset to
                            // automatic after the change, as for Y.
                            SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisX, "Scale",
                                                                   scaleValues[scaleTypes.IndexOf(value)]);

                            var entity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity.AxisX);
                            if (entity.AutomaticRange == false)
                            {
                                SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisX, "AutomaticRange",
                                                                   true);
                                NotifyObservers(Melmedex.UI.Views.ViewModelEvent.UPDATE);
                            }

                            break;
                        }
                    case ESelectionType.eXAxisAutomaticRange:
                        {
                            var convergenceChartEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                            // X axis version of the automatic range edit. A manual range gets its
                            // current limits written back, and observers are always notified.
                            SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisX, "AutomaticRange",
                                                                   value);
                            var entity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity.AxisX);
                            if (entity.AutomaticRange == false)
                            {
                                var fRangeMinimum = (double)entity.GetRangePropertyValue("RangeMinimum");
                                var fRangeMaximum = (double)entity.GetRangePropertyValue("RangeMaximum");
                                SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisX, "RangeMinimum",
                                                                   fRangeMinimum);
                                SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisX, "RangeMaximum",
                                                                                  fRangeMaximum);
                            }
                            NotifyObservers(Melmedex.UI.Views.ViewModelEvent.UPDATE);
                            break;
                        }
                    case ESelectionType.eXAxisRangeMinimum:
                        {
                            var convergenceChartEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                            // The edited text is stored as the X axis minimum. The maximum case
                            // below is the same.
                            SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisX, "RangeMinimum",
                                                                   value);
                            break;
                        }
                    case ESelectionType.eXAxisRangeMaximum:
                        {
                            ConvergenceChartEntity convergenceChartEntity = CommandContext.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
                            SetEntityPropertyCommand.InvokeAndWait(CommandContext.CurrentContext.AsCommandContext, convergenceChartEntity.AxisX, "RangeMaximum",
                                                                   value);
                            break;
                        }
                    default:
                        break;
                }
            }
            return true;
        }
        /// <summary>
        /// Builds a single-select, read-write option list. Labels and values are parallel arrays,
        /// so the label at index i stands for the option at index i. Every caller in this class
        /// passes arrays of equal length with equal entries.
        /// </summary>
        protected static OptionSpec CreateBasicOptionSpec(string[] optionsLables, string[] options)
        {
            var optionSpec = new OptionSpec();
            optionSpec.IsMultiSelect = false;
            optionSpec.Access = SpecAccess.ReadWrite;
            optionSpec.OptionLabels = optionsLables;
            optionSpec.Options = options;

            return optionSpec;
        }

        /// <summary>
        /// Resets the column auto-size modes whenever saved UI state is applied. The count is the
        /// tree column plus the value columns, which is columns.Count + 1. With one value column
        /// this gives two modes: None for the property column and Fill for the value column at
        /// index 1. UIState must be a TableViewUIState, and columns must already be set.
        /// </summary>
        protected override void AdjustSavedUIState(Melmedex.UI.Views.View view, bool forModelHook)
        {
            base.AdjustSavedUIState(view, forModelHook);
            TableViewUIState uiState = this.UIState as TableViewUIState;
            List<GridViewAutoSizeMode> autoSizeModes = uiState.ColumnAutoSizeMode;
            autoSizeModes.Clear();
            int columnCount = columns.Count + 1;
            for (int i = 0; i < columnCount; i++)
            {
                if (i == 1)
                    autoSizeModes.Add(GridViewAutoSizeMode.Fill);
                else
                    autoSizeModes.Add(GridViewAutoSizeMode.None);
            }
        }
        #endregion
    }
}
