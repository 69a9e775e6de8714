/*
 * Builds the correlation part of a report. PopulateComponentSection returns early unless the model
 * is a CorrelationModelDataObject, and otherwise appends to the given section, in a fixed order: a
 * subtitle, warnings, parameter, property and description items, the major and minor input tables,
 * a design-point summary, and, for unedited solved correlations, matrix tables sent to the
 * appendix plus one item per chart. Each helper returns a ReportItem, or null when it has nothing
 * to show, and a null item is not added. Reads go through container read locks, and reads of
 * native table objects are also serialized on Addin.Locker. Most items get SetId(component.Name)
 * so the main report can link to the appendix.
 */
using System.Collections.Generic;
using System.Globalization;
using Melviren.ComponentSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.Utils;
using Melmedex.ReportUtility.Interop;


namespace Melmedex.DesignXplorer.Commands.Reporting
{
    /// <summary>
    /// Add Correlation Section to report for a given report authoring context using arguments
    /// </summary>
    [Command("GenerateCorrelationReport")]
    public class GenerateCorrelationReportCommand : GenerateReportBaseClass, ICommand
    {
        /// <summary>
        /// Authors the report section for a model correlation.
        /// </summary>
        protected override void PopulateComponentSection(Core.Commands.IFullContext context, Core.DataModel.DataReference component, ModelDataObject modelObject, ReportSection section)
        {
            // Taken before the type check and used later as the source for the appendix matrix
            // tables and the chart query.
            DataReference modelDataRef = modelObject.GetDataReference();

            // The "as" cast yields null for any other kind of model, and the section is then left
            // untouched.
            CorrelationModelDataObject correlModel = modelObject as CorrelationModelDataObject;
            if (correlModel == null)
                return;

            // Define section subtitle text: "The Correlation    a)uses real solves or response surface data,  b) sorts input and output parameters by importance."
            //---------------------------------------------------------
            string subTitle_description = string.Empty;
            if (false == correlModel.HasParent) // If no parent, it means that it is real solves correlation
            {
                subTitle_description += Message.Format("The Correlation is based on real solves.");
            }
            else
            {
                subTitle_description += Message.Format("The Correlation is based on Response Surface evaluation.");
            }
            // The subtitle is joined from three sentences in a fixed order: the data source, this
            // sentence, and the scope sentence below.
            subTitle_description += Message.Format("The Correlation sorts input and output parameters by importance.");

            // Same HasParent test as above: only real-solve correlations mention input parameters
            // and ranges, matching the Parameters item that is added only in that case.
            if (false == correlModel.HasParent)
            {
                subTitle_description += Message.Format("This section describes the selected input parameters and their variation range, the chosen Correlation type, and the generated Correlation Matrix and charts.");
            }
            else
            {
                subTitle_description += Message.Format("This section describes the chosen Correlation type and the generated Correlation Matrix and charts.");
            }
            ReportText subTitle = new ReportText(string.Empty, subTitle_description);
            subTitle.SetId(component.Name);  // Links the corr. object in the main report to a id matching the appendix
            section.AddChild(subTitle);

            // If local edits to Correlation matrix were made => display warning !!!!!!
            //-------------------------------------------------------------------------
            AddWarningReasons(component, modelObject, section);

            // Correlation Parameters 
            //------------------------
            if (false == correlModel.HasParent)
            {
                // Built only when there is no parent, so the Parameters item and the subtitle's
                // mention of input parameters always appear together.
                ReportItem itemParams = BuildParametersReportItem(context, correlModel);
                itemParams.SetName(Message.Format("Parameters"));
                itemParams.SetId(component.Name);
                section.AddChild(itemParams);
            }

            // Correlation Properties
            ReportItem itemGeneralConfig = BuildModelPropertiesReportItem(context, correlModel, null, Message.Format("Correlation Properties"));
            itemGeneralConfig.SetId(component.Name);
            section.AddChild(itemGeneralConfig);

            // Description
            ReportItem itemDescription = BuildCorrelationDescriptionReportItem(context, correlModel);
            itemDescription.SetName(Message.Format("Description"));
            itemDescription.SetId(component.Name);
            section.AddChild(itemDescription);

            // Major Input parameters
            ReportItem majorInputParamsItem = BuildFilteredInputTableReportItem(context, correlModel, "MajorInputParametersTable");
            // The helper returns null when the named table has zero rows, and the item is then
            // skipped.
            if (majorInputParamsItem != null)
            {
                majorInputParamsItem.SetName(Message.Format("Major Input Parameters"));
                majorInputParamsItem.SetId(component.Name);
                section.AddChild(majorInputParamsItem);
            }

            // Expand for Minor Input parameters
            ReportItem minorInputParamsItem = BuildFilteredInputTableReportItem(context, correlModel, "MinorInputParametersTable");
            // Same null rule as the major table; each of the two tables may appear without the
            // other.
            if (minorInputParamsItem != null)
            {
                minorInputParamsItem.SetName(Message.Format("Minor Input Parameters"));
                minorInputParamsItem.SetId(component.Name);
                section.AddChild(minorInputParamsItem);
            }
            
            // Design Points + Failed Design Points
            //--------------------------------------
            ReportItem designPointsItem = BuildMatrixSummarySection(context, correlModel);
            // Null when the design-point setting is missing or empty, and then no design-point
            // section is added.
            if (designPointsItem != null)
            {
                section.AddChild(designPointsItem);
            }

            // Only add matrix and charts if correlation has been solved. Otherwise the section is
            // empty and will be invalid.

            if (correlModel.Edited == false)
            {
                // Skip this for PostSolveModded correlations.
                if (correlModel.SolveStatus == MetaModelManager.enumMMSolveStatus.eSolved || 
                    correlModel.SolveStatus == MetaModelManager.enumMMSolveStatus.eSolvedButNotUpToDate)
                {
                    // Reached only when Edited is false and the status is eSolved or
                    // eSolvedButNotUpToDate; in any other case neither matrix goes to the
                    // appendix.
                    AddParametricTableToAppendix(context, modelDataRef, "CorrelationMatrix", Message.Format("Correlation Matrix"), false);
                    AddParametricTableToAppendix(context, modelDataRef, "DeterminationMatrix", Message.Format("Determination Matrix"), false);

                    // Create a chart for each parametric plot. Add charts as children to report:
                    List<DataReference> chartDataRefs = GetModelChartsQuery.InvokeAndWait(context, modelDataRef);
                    // Each chart is built separately; any that comes back null is skipped, and the
                    // rest are tagged with the component name.
                    foreach (DataReference chartDataRef in chartDataRefs)
                    {
                        ReportItem item = BuildChartReportItem(context, chartDataRef);
                        if (item != null)
                        {
                            item.SetId(component.Name);
                            section.AddChild(item);
                        }
                    }
                }
            }
        }


        
        /// <summary>
        /// Returns a section holding a two-column table: column 0 has three labels and column 1 the
        /// matching values in the same row order, so both lists must be edited together. The
        /// threshold is formatted with the invariant culture, so 0.5 prints as "0.5" whatever the
        /// user locale.
        /// </summary>
        private ReportItem BuildCorrelationDescriptionReportItem(Core.Commands.IFullContext context, CorrelationModelDataObject model)
        {
            ReportSection section = new ReportSection();

            ReportTable table = new ReportTable(string.Empty);

            string thresholdStr = model.RelevanceThreshold.ToString(CultureInfo.InvariantCulture);
            string configuration = model.Configuration();

            string outputParameters = string.Empty;

            DataContainerReference containerref = model.GetDataReference().Container;

            // The read lock covers listing and binding the outputs; the "NoLock" helper relies on
            // the caller holding it, and it is released before the table is built.
            using (context.ContainerReadLock(containerref))
            {
                var outputList = Addin.GetOutputsFromContainerNoLock(context, containerref);

                foreach (DataReference outputRef in outputList)
                {
                    // The TryBind result is used without a null check.
                    OutputParameterDataObject output = context.Project.TryBind<OutputParameterDataObject>(outputRef);
                    // Outputs flagged IgnoreForFiltering are left out; with outputs A, B (ignored)
                    // and C, the value becomes "A, C".
                    if (output.IgnoreForFiltering == true)
                        continue;

                    // The first name starts the list and each later one is prefixed with ", ", so
                    // there is no leading or trailing comma; with no eligible outputs the value
                    // stays empty.
                    if (string.IsNullOrEmpty(outputParameters))
                    {
                        outputParameters = output.DisplayText;
                    }
                    else
                    {
                        outputParameters = outputParameters + ", " + output.DisplayText;
                    }
                }
            }

            {
                List<ReportTableValue> descriptorArray = new List<ReportTableValue>()
                {
                    new ReportTableValue(Message.Format("Relevance Threshold"), string.Empty, string.Empty),
                    new ReportTableValue(Message.Format("Configuration"), string.Empty, string.Empty),
                    new ReportTableValue(Message.Format("Filtering Output Parameters"), string.Empty, string.Empty)
                };

                // Column index 0 carries the heading; the label rows line up with the values added
                // in column 1.
                table.AddColumn(0, Message.Format("Filtering Method"), descriptorArray);
            }
            {
                List<ReportTableValue> descriptionArray = new List<ReportTableValue>()
                {
                    new ReportTableValue(thresholdStr, string.Empty, string.Empty),
                    new ReportTableValue(configuration, string.Empty, string.Empty), 
                    new ReportTableValue(outputParameters, string.Empty, string.Empty)
                };

                table.AddColumn(1, string.Empty, descriptionArray);
            }

            section.AddChild(table);
            
            return section;
        }

       
        /// <summary>
        /// Returns null when the design-point setting is missing or its list is empty. Failed
        /// points come from a stored count, solved points are counted one by one, and outdated
        /// points are the remainder. Example: 10 points, 2 failed, 5 solved gives 3 outdated, which
        /// takes the first, three-part message.
        /// </summary>
        private ReportItem BuildMatrixSummarySection(Core.Commands.IQueryContext context, CorrelationModelDataObject correlModel)
        {
            IListCpp designPointSetsCpp = (IListCpp)correlModel.AdaptedObject.get_Setting("ID_DesignPoints");

            if (designPointSetsCpp == null)
                return null;

            int numPts = designPointSetsCpp.Count;

            if (numPts == 0)
                return null;

            int numFailedDPs = (int)correlModel.AdaptedObject.get_Setting("ID_FailedDPsCount");
            int numSolvedDPs = 0;
            // IsSolved is checked on every design set, so the solved count reflects the current
            // state of each point.
            foreach (IDesignSet designSetCpp in designPointSetsCpp)
            {
                if (designSetCpp.IsSolved == true)
                    numSolvedDPs++;
            }

            int numOutdatedDPs = numPts - numFailedDPs - numSolvedDPs;

            string dpStr = string.Empty;
            // Branches go from all three kinds being present, to pairs, to a single kind; when
            // only one count is nonzero, the "All of the" wording is used. Example: 4 solved, 0
            // failed, 0 outdated gives "All of the 4 points are up-to-date."
            if (numFailedDPs > 0 && numSolvedDPs > 0 && numOutdatedDPs > 0)
            {
                dpStr += Message.Format("There are a total of {0} points: {1} are up-to-date, {2} have failed to udpate and {3} are not updated yet.", numPts, numSolvedDPs, numFailedDPs, numOutdatedDPs);
            }
            else if (numFailedDPs > 0 && numSolvedDPs > 0)
            {
                dpStr += Message.Format("There are a total of {0} points: {1} are up-to-date and {2} have failed to udpate.", numPts, numSolvedDPs, numFailedDPs);
            }
            else if (numFailedDPs > 0 && numOutdatedDPs > 0)
            {
                dpStr += Message.Format("There are a total of {0} points: {1} have failed to udpate and {2} are not updated yet.", numPts, numFailedDPs, numOutdatedDPs);
            }
            else if (numSolvedDPs > 0 && numOutdatedDPs > 0)
            {
                dpStr += Message.Format("There are a total of {0} points: {1} are up-to-date and {2} are not updated yet.", numPts, numSolvedDPs, numOutdatedDPs);
            }
            else if (numFailedDPs > 0)
            {
                dpStr += Message.Format("All of the {0} points have failed to update.", numFailedDPs);
            }
            else if (numSolvedDPs > 0)
            {
                dpStr += Message.Format("All of the {0} points are up-to-date.", numSolvedDPs);
            }
            else if (numOutdatedDPs > 0)
            {
                dpStr += Message.Format("All of the {0} points are out-of-date.", numOutdatedDPs);
            }

            // The space always separates the count sentence from the optional convergence
            // sentence, which is written only when auto-stop is enabled.
            dpStr += " ";
            if (correlModel.AutoStopType == CorrelationModelDataObject.enumCorrelationAutoStopType.eEnableAutoStop)
            {
                // With auto-stop enabled, Converged picks between the success and failure
                // sentences.
                if (correlModel.Converged == true)
                {
                    dpStr += Message.Format("The correlation process has successfully converged.");
                }
                else
                {
                    dpStr += Message.Format("The correlation process was not able to converge.");
                }
            }

            ReportText dpNumText = new ReportText(string.Empty, dpStr);

            // The full design-point table goes to the appendix, and the returned item becomes the
            // target of the link below.
            ReportItem designSetsItem = AddParametricTableToAppendix(context, correlModel.GetDataReference(), "DesignPoints", Message.Format("Design Points of Correlation"), true);

            ReportLink subLink = BuildLinkToItem(Message.Format("The table of all Design Points is provided in the Appendices."), designSetsItem);

            // The section holds the count text followed by the link to the appendix table.
            ReportSection section = new ReportSection(Message.Format("Design Points of Correlation"));
            section.AddChild(dpNumText);
            section.AddChild(subLink);

            return section;
        }


        /// <summary>
        /// Renders the named parametric table as one report column per table column, and returns
        /// null when it has no rows. Cells in columns 0 and 2 are integer indices into the enabled
        /// filtering and configuration names; other cells are doubles formatted by
        /// Addin.GetDisplayString. Example: a cell value of 1 in column 0 with filtering names {P1,
        /// P2} shows "P2"; an index of 5 leaves the cell empty.
        /// </summary>
        private ReportItem BuildFilteredInputTableReportItem(Core.Commands.IFullContext context, CorrelationModelDataObject corrModel, string tableName)
        {
            ReportSection section = new ReportSection();
            ReportTable table = new ReportTable(string.Empty);

            string[] filteringArray;
            string[] configurationArray;
            DataContainerReference containerref = corrModel.GetDataReference().Container;
            // The enabled-name arrays are read under a lock on the model's container.
            using (context.ContainerReadLock(containerref))
            {
                Addin.GetEnabledParameterNamesFromContainerNoLock(context, containerref,
                    out filteringArray, out configurationArray);
            }

            DataReference table1 = GetParametricTableQuery.InvokeAndWait(context, corrModel.GetDataReference(), tableName);

            int rows;
            int cols;

            // The dimensions are read under a lock on the table's own container, which is taken
            // separately from the one above.
            using (context.ContainerReadLock(table1.Container))
            {
                rows = (int)context.Project.GetProperty(table1, "DimRow");
                cols = (int)context.Project.GetProperty(table1, "DimCol");
            }

            // With zero rows no section is built, and the caller adds nothing.
            if (rows > 0)
            {
                // Work with the parametric table as data model object.
                // Get a bound parametric table:
                ParametricTableDataObject paramTable = context.Project.Bind<ParametricTableDataObject>(table1);

                for (int colItr = 0; colItr < cols; colItr++)
                {
                    List<ReportTableValue> outputArray = new List<ReportTableValue>();

                    string columnName;
                    // Every access to the adapted native table, names and values alike, is done
                    // inside Addin.Locker.
                    lock (Addin.Locker)
                        columnName = paramTable.AdaptedObject.get_NameCol(colItr);

                    for (int rowItr = 0; rowItr < rows; rowItr++)
                    {
                        object cellValue;
                        lock (Addin.Locker)
                            cellValue = paramTable.AdaptedObject.get_Value(rowItr, colItr);

                        string unitStr = string.Empty;

                        if (colItr == 0)
                        {
                            // The index is parsed from the cell's string form; an index past the
                            // end of the filtering array leaves the cell text empty.
                            int index = int.Parse(cellValue.ToString());
                            if (index < filteringArray.GetLength(0))
                            {
                                unitStr = filteringArray[index];
                            }
                        }
                        else if (colItr == 2)
                        {
                            // Column 2 maps its index the same way, but into the configuration
                            // names.
                            int index = int.Parse(cellValue.ToString());
                            if (index < configurationArray.GetLength(0))
                            {
                                unitStr = configurationArray[index];
                            }
                        }
                        else
                        {
                            // The cast needs the cell to hold a boxed double.
                            unitStr = Addin.GetDisplayString((double)cellValue);
                        }

                        outputArray.Add(new ReportTableValue(unitStr, string.Empty, string.Empty));
                    }
                    // The column keeps its source index and name, so the report shows the columns
                    // in table order.
                    table.AddColumn(colItr, columnName, outputArray);
                }

                section.AddChild(table);
                return section;
            }
            return null;
        }
    }
}
