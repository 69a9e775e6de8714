/*
 * Builds the optimization part of a report. PopulateComponentSection fills one report section for
 * an OptimizationModelDataObject, in a fixed order: intro text, warnings, parameters, properties,
 * objectives, description, status, candidate table and method charts. The objectives table and the
 * candidate table both walk the model's parameter set and keep each parameter that matches an
 * "OptimizationCriterion" object by ID. For each match they call GetGoalValues, which supplies
 * column headers, cell texts and criterion summaries. Instance fields carry state between these
 * steps: _hasParent is set first, while _startingvalue and the three display-text maps are set by
 * BuildObjectivesReportItem and read by GetGoalValues, so objectives must be built before
 * candidates.
 */
namespace Melmedex.DesignXplorer.Commands.Reporting
{
    using Locale = Melmedex.Core.Locale;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Units;
    using Melmedex.DesignXplorer.API.Optimization;
    using Melmedex.DesignXplorer.DataModel;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.DesignXplorer.Queries;
    using Melmedex.DesignXplorer.Utils;
    using Melmedex.ReportUtility.Interop;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Command to generate the Optimization Report section.
    /// </summary>
    [Command("GenerateOptimizationReport")]
    public class GenerateOptimizationReportCommand : GenerateReportBaseClass, ICommand
    {
        /// <summary>
        /// Whether the method reports a starting point. BuildObjectivesReportItem sets it from the
        /// method feature and forces it to false once any parameter is discrete or continuous using
        /// levels. GetGoalValues reads it to decide whether each column gets a "Starting Value"
        /// cell.
        /// </summary>
        private bool _startingvalue;
        /// <summary>
        /// Copy of the model's HasParent. True selects Response Surface wording, simulation values
        /// in the candidate table and no raw data appendix. False selects Direct Solves wording,
        /// design values and the raw data table.
        /// </summary>
        private bool _hasParent;

        #region EXECUTE

        /// <inheritdoc />
        protected override void PopulateComponentSection(
            IFullContext context,
            DataReference component,
            ModelDataObject modelObject,
            ReportSection section)
        {
            // Any other kind of model object leaves the section untouched, because the cast yields
            // null.
            OptimizationModelDataObject modelDataObject = modelObject as OptimizationModelDataObject;
            if (modelDataObject == null)
            {
                return;
            }

            // Must be stored here, before BuildCandidatesReportItem runs, because that method
            // reads the field rather than the model.
            _hasParent = modelDataObject.HasParent;

            string message = string.Empty;
            // The first intro sentence depends on whether the model has a parent; the second
            // sentence is the same in both cases.
            if (_hasParent)
            {
                message += Locale.Message.Format("The Optimization is based on Response Surface evaluations.");
            }
            else
            {
                message += Locale.Message.Format("The Optimization is based on Direct Solves.");
            }

            message += Locale.Message.Format("This section describes the chosen Optimization type and the generated candidates and charts.");
            ReportText textItem = new ReportText(string.Empty, message);
            // Every item added to this section gets the component name as its id.
            textItem.SetId(component.Name);
            section.AddChild(textItem);

            // Warnings are placed right after the intro text, ahead of every table.
            AddWarningReasons(component, modelObject, section);

            // input parameters
            ReportItem parametersItem = BuildParametersReportItem(context, modelDataObject);
            // The parameters item is skipped when its builder returns null.
            if (parametersItem != null)
            {
                parametersItem.SetName(Locale.Message.Format("Parameters"));
                parametersItem.SetId(component.Name);
                section.AddChild(parametersItem);
            }

            // optimization method properties item
            DataReference method = modelDataObject.Method;
            // The properties and status items take their name from the argument passed here, while
            // the other items are named with SetName after they are built.
            ReportItem optimizationMethodPropertyItem = BuildModelPropertiesReportItem(context, modelDataObject, method, Locale.Message.Format("Properties"));
            optimizationMethodPropertyItem.SetId(component.Name);
            section.AddChild(optimizationMethodPropertyItem);

            // objectives item
            ReportItem objectivesItem = BuildObjectivesReportItem(context, modelDataObject);
            // Building the objectives fills _startingvalue and the goal, constraint and importance
            // display texts that GetGoalValues reads. This call therefore has to stay ahead of
            // BuildCandidatesReportItem.
            objectivesItem.SetName(Locale.Message.Format("Definition"));
            objectivesItem.SetId(component.Name);
            section.AddChild(objectivesItem);

            // description
            ReportItem descriptionItem = BuildOptimizationDescriptionReportItem(context, modelDataObject);
            descriptionItem.SetName(Locale.Message.Format("Description"));
            descriptionItem.SetId(component.Name);
            section.AddChild(descriptionItem);

            // status
            ReportItem statusItem = BuildModelStatusReportItem(context, modelDataObject, method, Locale.Message.Format("Status"));
            statusItem.SetId(component.Name);
            section.AddChild(statusItem);

            // The method's log file goes to the appendix, keyed by the model reference and its
            // method, before the candidates are added.
            AddLogFileToAppendix(context, section, modelDataObject.GetDataReference(), method);

            // candidates
            ReportItem candidatesItem = BuildCandidatesReportItem(context, modelDataObject);
            candidatesItem.SetName(Locale.Message.Format("Candidates"));
            candidatesItem.SetId(component.Name);
            section.AddChild(candidatesItem);

            // method charts
            List<DataReference> charts = GetModelChartsQuery.InvokeAndWait(context, modelObject.GetDataReference());
            // Charts are added in the order the query returns them; a chart whose builder returns
            // null is left out.
            foreach (DataReference chart in charts)
            {
                ReportItem chartItem = BuildChartReportItem(context, chart);
                if (chartItem != null)
                {
                    chartItem.SetId(component.Name);
                    section.AddChild(chartItem);
                }
            }
        }

        /// <summary>
        /// Map goal types, constraint types and importance levels to the text shown in the tables.
        /// BuildObjectivesReportItem clears and refills all three on each call, and GetGoalValues
        /// indexes them directly, so only the enum values added there have entries.
        /// </summary>
        private readonly Dictionary<enumGoalType, string> _goalId2DisplayText       = new Dictionary<enumGoalType, string>();
        private readonly Dictionary<enumConstraintType, string> _constrId2DisplayText    = new Dictionary<enumConstraintType, string>();
        private readonly Dictionary<OptimizationCriterionDataObject.enumImportanceLevel, string> _importanceId2DisplayText = new Dictionary<OptimizationCriterionDataObject.enumImportanceLevel, string>();

        /// <summary>
        /// Builds a two-column table that pairs labels with the method feature's texts, one row
        /// each: its Caption with its Description, "Configuration" with Configuration(), and
        /// "Status" with Status().
        /// </summary>
        private ReportItem BuildOptimizationDescriptionReportItem(
            IFullContext context,
            OptimizationModelDataObject model)
        {
            ReportSection section = new ReportSection();

            ReportTable reportTable = new ReportTable(string.Empty);

            IOptimizationMethodFeature methodFeature = context.Project.TryBind<IOptimizationMethodFeature>(model.Method);

            List<ReportTableValue> rowText1 = new List<ReportTableValue>();
            List<ReportTableValue> rowText2 = new List<ReportTableValue>();

            // Cells are matched to rows by position, so the order of rowText1 must match the order
            // of rowText2.
            rowText1.Add(new ReportTableValue (methodFeature.Caption(), string.Empty, string.Empty));
            rowText1.Add(new ReportTableValue (Locale.Message.Format("Configuration"), string.Empty, string.Empty));
            rowText1.Add(new ReportTableValue (Locale.Message.Format("Status"), string.Empty, string.Empty));

            reportTable.AddColumn(0, Locale.Message.Format("Optimization Method"), rowText1);

            rowText2.Add(new ReportTableValue(methodFeature.Description(), string.Empty, string.Empty));
            rowText2.Add(new ReportTableValue(methodFeature.Configuration(), string.Empty, string.Empty));
            rowText2.Add(new ReportTableValue(methodFeature.Status(), string.Empty, string.Empty));

            // Column 1 has an empty header, so "Optimization Method" is the only title in the
            // table.
            reportTable.AddColumn(1, string.Empty, rowText2);

            section.AddChild(reportTable);

            return section;
        }

        /// <summary>
        /// Builds the objectives and constraints table: a label column of 6 or 7 rows plus one
        /// column per parameter that has a criterion. It then removes empty columns and rows, and
        /// finally appends custom objective and custom constraint property tables for each
        /// criterion that has them.
        /// </summary>
        private ReportItem BuildObjectivesReportItem(
            IFullContext context,
            OptimizationModelDataObject model)
        {
            ReportSection section = new ReportSection();

            ReportTable reportTable = new ReportTable(string.Empty);

            int counter = 0;

            // goalObjIdMapping numbers the matched criteria 0, 1, 2 and so on in parameter-set
            // order, and idMapping looks criteria up by their "ID" property. Dictionary.Add throws
            // if two criteria share an ID.
            Dictionary<int, DataReference> goalObjIdMapping = new Dictionary<int, DataReference>();
            Dictionary<string, DataReference> idMapping = new Dictionary<string, DataReference>();

            // Criteria are listed from the model's own container under a read lock, which is
            // released before the parameter set is walked.
            using (context.ContainerReadLock(model.GetDataReference().Container))
            {
                foreach (DataReference goalRef in context.Project.GetDataReferencesByType(model.GetDataReference().Container, "OptimizationCriterion"))
                {
                    idMapping.Add((string)context.Project.GetProperty(goalRef, "ID"), goalRef);
                }
            }

            object locker = Addin.Locker;
            {
                var methodObj = context.Project.TryBind<IOptimizationMethodFeature>(model.Method);
                // Starts from the method feature's answer; the loop below can only turn it off.
                _startingvalue = methodObj.HasStartingPoint();


                IDXParameterSetHelper setHelper = new DXParameterSetHelper();
                {
                    // The walk runs under the add-in's shared lock. setHelper keeps its cursor
                    // between First and Next, so the whole walk stays inside one lock.
                    lock (locker)
                    {
                        setHelper.ParameterSet = model.AdaptedObject.ParameterSet;

                        IParameterItf parameter = setHelper.First(ParameterType.ptInput);

                        while (parameter != null)
                        {
                            DataReference dataParamRef;
                            // Parameters with no criterion of matching ID are skipped and do not
                            // advance counter, so the keys stay dense from 0 to Count-1. For
                            // example, parameters P1, P2 and P3 with criteria for P1 and P3 give
                            // key 0 for P1's criterion and key 1 for P3's.
                            if (idMapping.TryGetValue(parameter.ID, out dataParamRef))
                            {
                                goalObjIdMapping.Add(counter, dataParamRef);
                                ++counter;
                            }

                            // This check runs for every parameter, matched or not. A single
                            // discrete or level-based parameter anywhere in the set removes the
                            // "Starting Value" row for all columns.
                            if (Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.IsDiscreteOrContinuousUsingLevels(parameter))
                            {
                                _startingvalue = false;
                            }

                            parameter = setHelper.Next();
                        }
                    }
                }


                // first column, to define the rows
                int dxparamscount = goalObjIdMapping.Count;
                // The label column lists Domain, an optional Starting Value, Objective,
                // Constraint, Objective Importance, Constraint Importance and Constraint Handling.
                // GetGoalValues adds cells in exactly this order, so the two must change together.
                List<ReportTableValue> firstColumn = new List<ReportTableValue>();
                firstColumn.Add(new ReportTableValue(Locale.Message.Format("Domain"), string.Empty, string.Empty));
                if (_startingvalue)
                {
                    firstColumn.Add(new ReportTableValue(Locale.Message.Format("Starting Value"), string.Empty, string.Empty));
                }

                firstColumn.Add(new ReportTableValue(Locale.Message.Format("Objective"), string.Empty, string.Empty));
                firstColumn.Add(new ReportTableValue(Locale.Message.Format("Constraint"), string.Empty, string.Empty));
                firstColumn.Add(new ReportTableValue(Locale.Message.Format("Objective Importance"), string.Empty, string.Empty));
                firstColumn.Add(new ReportTableValue(Locale.Message.Format("Constraint Importance"), string.Empty, string.Empty));
                firstColumn.Add(new ReportTableValue(Locale.Message.Format("Constraint Handling"), string.Empty, string.Empty));
                reportTable.AddColumn(0, string.Empty, firstColumn);


                // fill the dictionaries
                _goalId2DisplayText.Clear();
                // The maps are cleared first because these fields persist across calls and Add
                // throws on an existing key.
                _constrId2DisplayText.Clear();
                _importanceId2DisplayText.Clear();
                _goalId2DisplayText.Add(enumGoalType.GT_UNDEFINED_GOAL, string.Empty);
                _goalId2DisplayText.Add(enumGoalType.GT_MINIMIZE, Locale.Message.Format("Minimize"));
                _goalId2DisplayText.Add(enumGoalType.GT_MAXIMIZE, Locale.Message.Format("Maximize"));
                _goalId2DisplayText.Add(enumGoalType.GT_SEEK_TARGET_VALUE, string.Empty);

                _constrId2DisplayText.Add(enumConstraintType.CT_UNDEFINED_CONSTRAINT, string.Empty);
                // A lower bound shows "Greater than" and an upper bound shows "Less than".
                _constrId2DisplayText.Add(enumConstraintType.CT_LOWER_BOUND, Locale.Message.Format("Greater than"));
                _constrId2DisplayText.Add(enumConstraintType.CT_EQUALITY, Locale.Message.Format("Near"));
                _constrId2DisplayText.Add(enumConstraintType.CT_UPPER_BOUND, Locale.Message.Format("Less than"));
                _constrId2DisplayText.Add(enumConstraintType.CT_BOUNDED, Locale.Message.Format("Inside Bounds"));

                // Medium importance shows as empty text, so only Lower and Higher appear in the
                // table.
                _importanceId2DisplayText.Add(OptimizationCriterionDataObject.enumImportanceLevel.eGI_MediumImportant, string.Empty);
                _importanceId2DisplayText.Add(OptimizationCriterionDataObject.enumImportanceLevel.eGI_LowImportant, Locale.Message.Format("Lower"));
                _importanceId2DisplayText.Add(OptimizationCriterionDataObject.enumImportanceLevel.eGI_HighImportant, Locale.Message.Format("Higher"));


                // other columns
                List<DXParameterDataObject> objs = new List<DXParameterDataObject >(dxparamscount);
                // GetGoalValues appends to headerStrings and objs in loop order, so index counter
                // reads back the header just added.
                List<string> headerStrings = new List<string>();
                for (counter = 0; counter < dxparamscount; counter++)
                {
                    var column = new List<ReportTableValue>();
                    // The out values are not needed for this table; only the column cells and the
                    // header are used.
                    GetGoalValues(context, goalObjIdMapping[counter], column, headerStrings, objs, out var dataToAdd, out var constrHandlingType);
                    // Parameter columns start at index 1, after the label column.
                    reportTable.AddColumn(counter + 1, headerStrings[counter], column);
                }


                // delete all the empty columns
                for (int i = 1; i < reportTable.GetColumnCount(); i++)
                {
                    // A column from index 1 on is removed when every row holds empty text, and i
                    // is stepped back because the following columns shift left. For example,
                    // removing column 2 of [labels, A, empty, B] moves B to index 2, where it is
                    // checked next.
                    int j;
                    for (j = 0; j < reportTable.GetRowCount(); j++)
                    {
                        // j stops at the first nonempty cell; if j reaches GetRowCount, no such
                        // cell was found.
                        if (reportTable.GetValue(j, i).GetContent() != string.Empty)
                        {
                            break;
                        }
                    }

                    if (j == reportTable.GetRowCount())
                    {
                        reportTable.RemoveColumn(i);
                        i--;
                    }
                }

                // delete the rows that are completely empty
                for (int i = 2; i < reportTable.GetRowCount(); i++)
                {
                    // Row pruning starts at row 2, so the Domain row and the row after it are kept
                    // even when empty. Any other row is removed when all its parameter columns are
                    // empty; the label column 0 is not checked.
                    int j;
                    for (j = 1; j < reportTable.GetColumnCount(); j++)
                    {
                        if (reportTable.GetValue(i, j).GetContent() != string.Empty)
                        {
                            break;
                        }
                    }

                    if (j == reportTable.GetColumnCount())
                    {
                        // The following rows shift up after a removal, hence i--.
                        reportTable.RemoveRow(i);
                        i--;
                    }
                }

                string message = string.Empty;
                message += Locale.Message.Format("Objectives and constraints of the optimization study");
                ReportText textItem = new ReportText(string.Empty, message);
                section.AddChild(textItem);

                // The intro text is added before the table, so it appears above it in the section.
                section.AddChild(reportTable);

                // add the properties of the custom objectives
                for (counter = 0; counter < dxparamscount; counter++)
                {
                    // All custom objective tables are added first, then a second pass adds the
                    // custom constraint tables, so the two kinds are grouped rather than
                    // interleaved.
                    DataReference goalObjRef = goalObjIdMapping[counter];
                    OptimizationCriterionDataObject goalObj = context.Project.TryBind<OptimizationCriterionDataObject>(goalObjRef);
                    if (goalObj != null)
                    {
                        // A table is added only when the criterion binds, has a definition list
                        // and BuildCustomPropertiesReport returns a table.
                        if (goalObj.CustomObjectiveDefinitionList != null)
                        {
                            string title = Locale.Message.Format("Custom Objective Properties ({0})", goalObj.DisplayText);
                            ReportTable table = BuildCustomPropertiesReport(context, title, goalObj.CustomObjectiveDefinitionList);
                            if (table != null)
                            {
                                section.AddChild(table);
                            }
                        }
                    }
                }

                for (counter = 0; counter < dxparamscount; counter++)
                {
                    DataReference goalObjRef = goalObjIdMapping[counter];
                    OptimizationCriterionDataObject goalObj = context.Project.TryBind<OptimizationCriterionDataObject>(goalObjRef);
                    if (goalObj != null)
                    {
                        if (goalObj.CustomConstraintDefinitionList != null)
                        {
                            string title = Locale.Message.Format("Custom Constraint Properties ({0})", goalObj.DisplayText);
                            ReportTable table = BuildCustomPropertiesReport(context, title, goalObj.CustomConstraintDefinitionList);
                            if (table != null)
                            {
                                section.AddChild(table);
                            }
                        }
                    }
                }

                return section;
            }
        }

        /// <summary>
        /// Builds the candidates table: a label column, one column per parameter that has a
        /// criterion, and a "Report" link column. Each candidate point gives one row, or two rows
        /// when the model has a parent. A rating table then goes to the appendix, and, when the
        /// model has no parent, the raw data table does too.
        /// </summary>
        private ReportItem BuildCandidatesReportItem(
            IFullContext context,
            OptimizationModelDataObject model)
        {
            ReportSection section = new ReportSection();

            ReportTable reportTable = new ReportTable(string.Empty);

            int counter = 0;

            Dictionary<int, DataReference> goalObjIdMapping = new Dictionary<int, DataReference>();
            Dictionary<string, DataReference> idMapping = new Dictionary<string, DataReference>();

            // Criteria are read from the command's Container property here, not from the model's
            // container.
            using (context.ContainerReadLock(Container))
            {
                foreach (DataReference goalRef in context.Project.GetDataReferencesByType(Container, "OptimizationCriterion"))
                {
                    idMapping.Add((string)context.Project.GetProperty(goalRef, "ID"), goalRef);
                }
            }

            // second part of the table
            IDXParameterSetHelper setHelper = new DXParameterSetHelper();
            {
                object locker = Addin.Locker;
                lock (locker)
                {
                    // Parameters are matched to criteria by ID in parameter-set order, the same
                    // way as in the objectives table.
                    setHelper.ParameterSet = model.AdaptedObject.ParameterSet;

                    IParameterItf parameter = setHelper.First(ParameterType.ptInput);

                    while (parameter != null)
                    {
                        DataReference dataParamRef;
                        if (idMapping.TryGetValue(parameter.ID, out dataParamRef))
                        {
                            goalObjIdMapping.Add(counter, dataParamRef);
                            ++counter;
                        }

                        parameter = setHelper.Next();
                    }
                }
            }

            int dxparamscount = goalObjIdMapping.Count;

            List<ReportTableValue> firstColumn = new List<ReportTableValue>();
            // The label column starts with no cells; AddRow supplies its cell for each row later.
            reportTable.AddColumn(0, string.Empty, firstColumn);

            List< DXParameterDataObject > objs = new List<DXParameterDataObject >(dxparamscount);
            List<string> headerStrings = new List<string>(dxparamscount);

            List<ReportTableValue> headerRow = new List<ReportTableValue>(dxparamscount);
            bool hasMin = false;
            bool hasStrict = false;
            // GetGoalValues is called here only for its header, parameter object, combined
            // criterion text and constraint handling code. The cells it builds are discarded by
            // column.Clear.
            for (counter = 0; counter < dxparamscount; counter++)
            {
                var column = new List<ReportTableValue>();
                GetGoalValues(context, goalObjIdMapping[counter], column, headerStrings, objs, out var dataToAdd, out var constrHandlingType);
                // Code 1 means a Relaxed constraint and code 2 a Strict one; these flags choose
                // the explanation text shown after the table.
                if (constrHandlingType == 1)
                {
                    hasMin = true;
                }
                else if (constrHandlingType == 2)
                {
                    hasStrict = true;
                }

                column.Clear();
                reportTable.AddColumn(counter + 1, headerStrings[counter], column);
                // headerRow holds each parameter's criterion summary, which is reused as the first
                // cell of that parameter's column in the rating table.
                headerRow.Add(new ReportTableValue(dataToAdd, string.Empty, string.Empty));
            }

            // After the loop, counter equals dxparamscount, so the "Report" column lands at index
            // dxparamscount + 1, after all parameter columns.
            reportTable.AddColumn(counter + 1, "Report", new List<ReportTableValue>());

            int rowcounter = 0;

            // Called once before GetRatingImage is used for the cells below.
            InitRatingsImages();
            bool cantCreateCandidates = false;

            // GetRating fills this on first use of each output parameter, and the rating table
            // reads it back, so both use the same range for a given parameter.
            var actualMinimumsMaximums = new Dictionary<DXParameterDataObject, Pair<double, double>>();


            // When this observer is null, no link cell is built for any row.
            ParameterSetDataBaseObserver designPointTableObserver = Addin.ParameterSetObserver;



            // decide if we will display the candidates or the simulation values
            var outputSource = _hasParent ? OutputSource.Simulation : OutputSource.Design;

            var pointRefs = new List<DataReference>();
            // Regular candidates come first in pointRefs and custom candidates follow them.
            var candidatesRefs = GetCandidatePointsQuery.InvokeAndWait(context, model.GetDataReference());
            if (candidatesRefs != null)
            {
                pointRefs.AddRange(candidatesRefs);
            }

            // With no regular candidates, a placeholder row is added and the rating appendix is
            // skipped. This happens even when custom candidates exist; those still get rows below.
            if (candidatesRefs == null || candidatesRefs.Count == 0)
            {
                // create the 'no candidates' row
                cantCreateCandidates = true;

                // The placeholder row holds the label plus dxparamscount + 1 empty cells: one per
                // parameter column and one for the "Report" column.
                var row = new List<ReportTableValue>(dxparamscount + 1);
                row.Add(new ReportTableValue(Locale.Message.Format("No Candidates"), string.Empty, string.Empty));
                for (int i = 0; i < dxparamscount + 1; i++)   // plus1 is for the report column
                {
                    row.Add(new ReportTableValue(string.Empty, string.Empty, string.Empty));
                }

                reportTable.AddRow(rowcounter++, row);
            }

            var customCandidatesRefs = GetCustomCandidatePointsQuery.InvokeAndWait(context, model.GetDataReference());
            if (customCandidatesRefs != null)
            {
                pointRefs.AddRange(customCandidatesRefs);
            }

            foreach (var candidateRef in pointRefs)
            {
                var point = context.Project.Bind<PointDataObject>(candidateRef);

                bool simulationValues = false;

                // Pass 0 reads values from outputSource. Pass 1 runs only when the model has a
                // parent and reads simulation values again, so a parented model gives two rows per
                // point and an unparented one gives one.
                for (int i = 0; i < 2; i++)
                {
                    try
                    {
                        IDictionary<DataReference, object> values;
                        string title;

                        if (i == 0)
                        {
                            values = GetPointParameterValuesQuery.InvokeAndWait(context, candidateRef, outputSource, ParameterValueType.ActualValue);
                            title = point.GetDisplayText(outputSource);

                            if (outputSource == OutputSource.Simulation)
                            {
                                simulationValues = true;
                            }
                        }
                        else
                        {
                            if (_hasParent)
                            {
                                values = GetPointParameterValuesQuery.InvokeAndWait(context, candidateRef, OutputSource.Simulation, ParameterValueType.ActualValue);
                                title = point.GetDisplayText(OutputSource.Simulation);
                                simulationValues = true;
                            }
                            else
                            {
                                continue;
                            }
                        }

                        // Capacity covers the title cell, dxparamscount value cells and the link
                        // cell.
                        var tableRow = new List<ReportTableValue>(dxparamscount + 1 + 1);  // we have the first column with the text candidate

                        tableRow.Add(new ReportTableValue(title, string.Empty, string.Empty));

                        for (int j = 0; j < dxparamscount; j++)
                        {
                            // objs[j] and goalObjIdMapping[j] are aligned because both were filled
                            // in the same loop above.
                            var value = objs[j];
                            var valueref = value.GetDataReference();
                            var goalref = goalObjIdMapping[j];
                            var goal = context.Project.TryBind<OptimizationCriterionDataObject>(goalref);

                            // values[valueref] throws when the point has no value for this
                            // parameter. The catch below then drops the whole row and continues
                            // with the next pass.
                            double displayValue = Addin.ConvertDataValueToUserValue(context, valueref, values[valueref]);
                            // The rating uses the value converted to user units. An output
                            // parameter's range is cached in actualMinimumsMaximums on first use.
                            int? rating = GetRating(goal, value, displayValue, actualMinimumsMaximums);
                            string imageFile = GetRatingImage(rating);

                            // get the display string of the value
                            string dispValue = Addin.GetDisplayString(displayValue);
                            tableRow.Add(new ReportTableValue(dispValue, imageFile, string.Empty));
                        }

                        // The point's simulation design set drives both the link cell and the
                        // approval icon.
                        bool hasSetId = point.TryGetDesignSet(OutputSource.Simulation, out var dsw);

                        // add the link cell
                        if (hasSetId && designPointTableObserver != null && simulationValues != false)
                        {
                            // A link is built only when the point has a design set, an observer
                            // exists and the row shows simulation values. Otherwise an empty cell
                            // keeps the row as wide as the header.
                            BuildDesignPointLink(context, designPointTableObserver, dsw.DesignSet, tableRow);
                        }
                        else
                        {
                            ReportTableValue linkCell = new ReportTableValue("", string.Empty, string.Empty);
                            tableRow.Add(linkCell);
                        }

                        // add the approval icon
                        if (hasSetId)
                        {
                            if (simulationValues)
                            {
                                // The approved icon is set on the title cell only for simulation
                                // rows whose design set the model reports as approved.
                                if (model.IsApprovedDesignSet(dsw.DesignSet))
                                {
                                    tableRow[0].SetIconSourceLocation(_approvedDesignPointIcon);
                                }
                            }
                        }

                        // rowcounter grows only when a row is actually added, so rows stay
                        // contiguous after a dropped one.
                        reportTable.AddRow(rowcounter++, tableRow);
                    }
                    catch (System.Exception)
                    {
                        // NOP
                    }
                }
            }

            // In the rating table, column 0 shows the seven rating levels as icons. Each other
            // column gives, for each level, the value ranges of one parameter that has a goal.
            ReportTable otherReportTable = new ReportTable(string.Empty);
            if (!cantCreateCandidates)
            {
                int columncounter = 0;
                for (counter = 0; counter < dxparamscount; counter++)
                {
                    var dxparam = objs[counter];
                    var goalref = goalObjIdMapping[counter];
                    var goal = context.Project.TryBind<OptimizationCriterionDataObject>(goalref);

                    // Only parameters with a target or an objective get a column. Discrete inputs,
                    // and parameters that are neither outputs nor inputs, are skipped as well.
                    if (goal.Target || goal.Objective != enumGoalId.eGI_Nothing)
                    {
                        string name = dxparam.DisplayText;
                        // When units exist, they are appended to the title in parentheses followed
                        // by a space.
                        if (!string.IsNullOrEmpty(dxparam.Units))
                        {
                            name += " (" + dxparam.Units + ") ";
                        }

                        var colTitleCell = new List<ReportTableValue>();

                        var outputParameter = dxparam as OutputParameterDataObject;

                        // The first cell is the parameter's criterion summary from GetGoalValues;
                        // the seven range cells follow it.
                        colTitleCell.Add(headerRow[counter]);

                        if (outputParameter != null)
                        {
                            // The range comes from the dictionary filled while rating candidates,
                            // or from the parameter's own bounds when it was never rated.
                            if (!actualMinimumsMaximums.TryGetValue(dxparam, out var minmax) || minmax == null)
                            {
                                minmax = new Pair<double, double>(outputParameter.LowerBound, outputParameter.UpperBound);
                            }

                            double zmin = minmax.First;
                            double zmax = minmax.Second;

                            colTitleCell.AddRange(ProcessRatings(goal, zmin, zmax));
                        }
                        else
                        {
                            var inputParam = dxparam as InputParameterDataObject;
                            if (inputParam == null || inputParam.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                            {
                                continue;
                            }

                            // Inputs use the goal's own bounds from GetLowerBound(true) and
                            // GetUpperBound(true), not the cached pairs used for outputs.
                            double zmin = goal.GetLowerBound(true);
                            double zmax = goal.GetUpperBound(true);

                            colTitleCell.AddRange(ProcessRatings(goal, zmin, zmax));
                        }

                        otherReportTable.AddColumn(columncounter++, name, colTitleCell);
                    }
                }

                List<ReportTableValue> firstColTitleCell = new List<ReportTableValue>();
                firstColTitleCell.Add(new ReportTableValue(Locale.Message.Format("Objective"), string.Empty, string.Empty));
                // Ratings run from 3 down to -3, the same order in which ProcessRatings yields its
                // cells, so each icon lines up with its ranges: one label cell plus seven icon
                // cells per column.
                for (int i = 3; i >= -3; i--)
                {
                    string imageFile = GetRatingImage(i);
                    firstColTitleCell.Add(new ReportTableValue(string.Empty, imageFile, string.Empty));
                }

                otherReportTable.AddColumn(0, string.Empty, firstColTitleCell);
            }

            string message = string.Empty;
            message += Locale.Message.Format("Candidates of the optimization study");
            ReportText textItem = new ReportText(string.Empty, message);
            section.AddChild(textItem);
            section.AddChild(reportTable);

            string message_1 = string.Empty;

            // The text after the table depends on the case. With no candidates, it is the
            // no-feasible-design message, plus a hint about Relaxed handling when a Strict
            // constraint exists. With candidates, it is a note only when some constraint is
            // Relaxed; otherwise an empty text item is still added.
            if (cantCreateCandidates)
            {
                message_1 = Locale.Message.Format("There is no feasible design given the objectives of the Optimization Study.");
                if (hasStrict)
                {
                    message_1 += Locale.Message.Format("You can set the 'Constraint Handling' property to 'Relaxed' in order to treat the upper, lower, and equality constraint objectives as goals. Thus any violation of the objectives is still considered as feasible.");
                }
            }

            if (!cantCreateCandidates)
            {
                if (hasMin)
                {
                    message_1 += Locale.Message.Format("The 'Constraint Handling' property is set to 'Relaxed' for some constraint objectives, which implies that the upper, lower, and equality constraint objectives are treated as goals. Thus any violation of the objectives is still considered as feasible.");
                }
            }

            ReportText textItem2 = new ReportText(string.Empty, message_1);
            section.AddChild(textItem2);

            if (!cantCreateCandidates)
            {
                otherReportTable.SetName(Locale.Message.Format("Table of Rating Values"));

                // Create the hyperlink to report it to the report appendix
                BuildAndSetAnchorId(otherReportTable, model.GetDataReference(), "ratings");
                // The rating table lives in the appendix under an anchor built from the model
                // reference and "ratings"; the section holds only a link to it.
                AddAppendix(otherReportTable);
                ReportLink linkItem = BuildLinkToItem(Locale.Message.Format("The table of Rating Values is provided in the Appendices."), otherReportTable);
                section.AddChild(linkItem);
            }

            // Raw Optimization Data Table (only for DirectOptim)
            if (!_hasParent)
            {
                // Only a model without a parent gets the raw data table added to the appendix and
                // linked from here.
                var addedTable = AddParametricTableToAppendix(context, model.GetDataReference(), "RawDataTable", Locale.Message.Format("Raw Optimization Data Table"), true);
                var linkItem = BuildLinkToItem(Locale.Message.Format("The Raw Data table is provided in the Appendices."), addedTable);
                section.AddChild(linkItem);
            }

            return section;
        }

        /// <summary>
        /// Reads one criterion's properties and produces several outputs for that criterion's
        /// parameter. These are a header string, a column of cells matching the label column of
        /// BuildObjectivesReportItem, and the parameter object appended to dxparams. The combined
        /// objective and constraint text and a constraint handling code come back through the out
        /// parameters.
        /// </summary>
        private void GetGoalValues(
            IQueryContext context,
            DataReference goalref,
            List<ReportTableValue> goalcolumn,
            List<string> goalsheader,
            List<DXParameterDataObject> dxparams,
            out string optimCriterion,
            out int constrHandlingType)
        {
            // Stays 0 unless a constraint is defined. With a constraint it becomes 1 for Relaxed
            // or 2 for Strict, and it is reset to 0 for inputs that are neither discrete nor
            // continuous using levels.
            constrHandlingType = 0;

            double lowerBound;
            double upperBound;
            double startingValue;
            enumGoalType objective;
            enumConstraintType constraint;
            double targetValue;
            double firstValue;
            double secondValue;
            OptimizationCriterionDataObject.enumImportanceLevel objsImportance;
            OptimizationCriterionDataObject.enumImportanceLevel constsImportance;
            enumConstraintHandlingType constraintHandling;
            IParameterItf parameter;
            string unit;
            string dataUnits;
            string quantityName;
            // All properties are read in one snapshot under the read lock of the criterion's
            // container.
            using (context.ContainerReadLock(goalref.Container))
            {
                var properties = context.Project.GetProperties(goalref);
                // then other properties
                lowerBound = (double)properties["LowerBound"];
                upperBound = (double)properties["UpperBound"];
                startingValue = (double)properties["StartingValue"];
                objective = (enumGoalType)properties["ObjectiveType"];
                constraint = (enumConstraintType)properties["ConstraintType"];

                targetValue = (double)properties["ObjectiveTargetValue"];
                firstValue = (double)properties["ConstraintFirstValue"];
                secondValue = (double)properties["ConstraintSecondValue"];
                objsImportance = (OptimizationCriterionDataObject.enumImportanceLevel)properties["ObjectiveImportance"];
                constsImportance = (OptimizationCriterionDataObject.enumImportanceLevel)properties["ConstraintImportance"];
                constraintHandling = (enumConstraintHandlingType)properties["ConstraintHandling"];

                parameter = (IParameterItf)properties["Parameter"];
                unit = (string)properties["Units"];
                dataUnits = (string)properties["DataUnits"];
                quantityName = (string)properties["QuantityName"];
            }

            // The parameter object comes from the evaluation container that owns the criterion,
            // looked up by the ID of the criterion's parameter.
            var parentObj = Addin.GetEvaluationContainerObject(context, goalref);

            var dxparamobj = parentObj.GetParameterDataObject(context, parameter.ID);

            // Appending here keeps dxparams aligned with the caller's column index.
            dxparams.Add(dxparamobj);

            // For example, display name "Length" with unit "mm" gives the header "Length (mm)";
            // without a unit, the name stands alone.
            string headerString = dxparamobj.GetDisplayName(true);

            if (!string.IsNullOrEmpty(unit))
            {
                headerString += " (" + unit + ")";
            }

            goalsheader.Add(headerString);

            // Only inputs show a Domain; other parameters get an empty cell so the row count still
            // matches the label column.
            var input = dxparamobj as InputParameterDataObject;
            if (input != null)
            {
                // For example, bounds 1 and 5 give "[1;5]", with each number formatted by
                // Addin.GetDisplayString.
                string boundariesString = "[" + Addin.GetDisplayString(lowerBound) + ";" + Addin.GetDisplayString(upperBound) + "]";
                goalcolumn.Add(new ReportTableValue(boundariesString, string.Empty, string.Empty));
            }
            else
            {
                goalcolumn.Add(new ReportTableValue(string.Empty, string.Empty, string.Empty));
            }

            // The Starting Value cell exists only when _startingvalue is set, mirroring the
            // optional row in the label column. Only inputs that are not discrete or level-based
            // show an actual value.
            if (_startingvalue)
            {
                if (input != null)
                {
                    if (!input.IsDiscreteOrContinuousUsingLevels)
                    {
                        goalcolumn.Add(new ReportTableValue(Addin.GetDisplayString(startingValue), string.Empty, string.Empty));
                    }
                    else
                    {
                        goalcolumn.Add(new ReportTableValue(string.Empty, string.Empty, string.Empty));
                    }
                }
                else
                {
                    goalcolumn.Add(new ReportTableValue(string.Empty, string.Empty, string.Empty));
                }
            }

            // objective type
            string dataToAdd = _goalId2DisplayText[objective];

            // Seek target maps to empty text, so its cell shows a space followed by the formatted
            // target value.
            if (objective == enumGoalType.GT_SEEK_TARGET_VALUE)
            {
                string tempstring = Addin.GetDisplayString(targetValue);
                dataToAdd = dataToAdd + " " + tempstring;
            }

            optimCriterion = dataToAdd;
            goalcolumn.Add(new ReportTableValue(dataToAdd, string.Empty, string.Empty));

            // The constraint map has entries only for undefined, lower bound, equality, upper
            // bound and bounded.
            string dataToAdd2 = _constrId2DisplayText[constraint];

            if (constraint != enumConstraintType.CT_UNDEFINED_CONSTRAINT)
            {
                string valueText;
                // For inputs that are continuous using levels, the first constraint value is
                // converted from unit to dataUnits for quantityName and replaced by the closest
                // manufacturable level before formatting. Discrete and other parameters format
                // firstValue as stored.
                if (input != null && input.IsContinuousUsingLevels)
                {
                    double coveredval = UnitsManager.ConvertUnit(firstValue, unit, dataUnits, quantityName);
                    double manufacturableval = input.FindClosestManufacturableValue(coveredval, out _);
                    valueText = Addin.GetDisplayString(manufacturableval);
                }
                else if (input != null && input.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                {
                    valueText = Addin.GetDisplayString(firstValue);
                }
                else
                {
                    valueText = Addin.GetDisplayString(firstValue);
                }

                if (constraint == enumConstraintType.CT_UPPER_BOUND ||
                    constraint == enumConstraintType.CT_LOWER_BOUND ||
                    constraint == enumConstraintType.CT_EQUALITY)
                {
                    // Single-value constraints read like "Less than 10".
                    dataToAdd2 = dataToAdd2 + " " + valueText;
                }

                if (constraint == enumConstraintType.CT_BOUNDED)
                {
                    // Bounded constraints read like "Inside Bounds [2;8]", with secondValue
                    // formatted as stored.
                    dataToAdd2 = dataToAdd2 + " [" + valueText + ";";
                    valueText = Addin.GetDisplayString(secondValue);
                    dataToAdd2 = dataToAdd2 + valueText + "]";
                }
            }

            // For example, "Minimize" and "Less than 10" combine to "Minimize;Less than 10"; when
            // either part is empty, no separator is added.
            if (!string.IsNullOrEmpty(optimCriterion) && !string.IsNullOrEmpty(dataToAdd2))
            {
                optimCriterion = optimCriterion + ";";
            }

            optimCriterion = optimCriterion + dataToAdd2;
            goalcolumn.Add(new ReportTableValue(dataToAdd2, string.Empty, string.Empty));

            // These lookups have entries only for medium, low and high importance.
            goalcolumn.Add(new ReportTableValue(_importanceId2DisplayText[objsImportance], string.Empty, string.Empty));
            goalcolumn.Add(new ReportTableValue(_importanceId2DisplayText[constsImportance], string.Empty, string.Empty));

            // constraint handling type
            if (constraint != enumConstraintType.CT_UNDEFINED_CONSTRAINT)
            {
                string strType;
                // CHT_DIRECT is shown as Relaxed, and every other handling type is shown as
                // Strict.
                if (constraintHandling == enumConstraintHandlingType.CHT_DIRECT) // 0
                {
                    strType = Locale.Message.Format("Relaxed");
                    constrHandlingType = 1;
                }
                else
                {
                    strType = Locale.Message.Format("Strict");
                    constrHandlingType = 2;
                }

                if (input != null)
                {
                    // For inputs, the handling text appears only when the input is discrete or
                    // continuous using levels. Other inputs get an empty cell and code 0, so they
                    // trigger neither note in the candidates section.
                    if (input.IsContinuousUsingLevels || input.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                    {
                        goalcolumn.Add(new ReportTableValue(strType, string.Empty, string.Empty));
                    }
                    else
                    {
                        goalcolumn.Add(new ReportTableValue(string.Empty, string.Empty, string.Empty));
                        constrHandlingType = 0;
                    }
                }
                else
                {
                    // Any parameter that is not an input always shows the handling text.
                    goalcolumn.Add(new ReportTableValue(strType, string.Empty, string.Empty));
                }
            }
            else
            {
                // With no constraint, the handling cell is empty and the code stays 0.
                goalcolumn.Add(new ReportTableValue(string.Empty, string.Empty, string.Empty));
            }

        }
        #endregion

        #region Ratings
        /// <summary>
        /// Rates one value against its criterion over a range taken from the parameter. Outputs use
        /// the cached pair or their bounds, non-discrete inputs use their bounds, and anything else
        /// uses 0 to 0. The criterion's GetParameterValueRating computes the rating itself.
        /// </summary>
        private static int? GetRating(
            OptimizationCriterionDataObject goalObj,
            DXParameterDataObject paramObj,
            object value,
            Dictionary<DXParameterDataObject, Pair<double, double>> minmaxvalues)
        {
            double zmin = 0.0;
            double zmax = 0.0;

            var outputParam = paramObj as OutputParameterDataObject;
            if (outputParam != null)
            {
                Pair<double, double> pair;

                // The first call for an output stores its bounds in minmaxvalues; later calls, and
                // the rating table, reuse that stored pair.
                if (minmaxvalues.TryGetValue(paramObj, out pair) && pair != null)
                {
                    zmin = pair.First;
                    zmax = pair.Second;
                }
                else
                {
                    zmin = outputParam.LowerBound;
                    zmax = outputParam.UpperBound;

                    pair = new Pair<double, double>(zmin, zmax);
                    minmaxvalues.Add(paramObj, pair);
                }
            }
            else
            {
                var input = paramObj as InputParameterDataObject;
                if (input != null && input.Nature != InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                {
                    zmin = input.LowerBound;
                    zmax = input.UpperBound;
                }
            }

            // value is the display value already converted to user units by the caller.
            return goalObj.GetParameterValueRating(value, zmin, zmax);
        }

        /// <summary>
        /// Yields exactly seven cells, for ratings 3 down to -3. Each cell lists the criterion's
        /// value ranges for that rating as "[ a ; b ]" blocks separated by spaces, or holds empty
        /// text when no range has that rating.
        /// </summary>
        private static IEnumerable<ReportTableValue> ProcessRatings(
            OptimizationCriterionDataObject goalObj,
            double zmin, double zmax)
        {
            // For example, if rating 3 covers ranges 0 to 1 and 4 to 5, the first cell reads "[ 0
            // ; 1 ] [ 4 ; 5 ]", with numbers formatted by Addin.GetDisplayString.
            for (int k = 3; k >= -3; k--)
            {
                var retlist = goalObj.GetParameterRangesOfRating(k, zmin, zmax);
                if (retlist.Count > 0)
                {
                    string textresult = string.Empty;

                    for (int i = 0; i < retlist.Count; i++)
                    {
                        if (i > 0)
                        {
                            textresult += " ";
                        }

                        textresult += "[ " + Addin.GetDisplayString(retlist[i].First) + " ; " + Addin.GetDisplayString(retlist[i].Second) + " ]";
                    }

                    // The enumeration is lazy, so GetParameterRangesOfRating runs only when the
                    // caller's AddRange reads the cells.
                    yield return new ReportTableValue(textresult, string.Empty, string.Empty);
                }
                else
                {
                    yield return new ReportTableValue(string.Empty, string.Empty, string.Empty);
                }
            }
        }
        #endregion
    }
}
