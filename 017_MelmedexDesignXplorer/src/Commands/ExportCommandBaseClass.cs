/*
 * Helpers that export commands use to write project data as delimited text. CheckFilePath rejects
 * a save target in a read-only directory or an existing read-only file. GetChartData appends a
 * chart's exported rows to a caller's list. WriteTabularData writes one sheet of tabular data to a
 * CSV writer: a commented description, then a header line, an identifier line and the data rows,
 * with candidate point rows added when the metamodel is an optimization model that has a parent.
 * WritePointsData writes the enabled inputs and all outputs of an optimization model with one row
 * per point and output source. WriteWarningReasons adds a commented note when the model relies on
 * user-approved data.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities;
using Melmedex.Utilities.FormatWriter;
using Melmedex.Utilities.Collections;

using Melviren.TabularData;
using TDQueries = Melviren.TabularData.Queries;


namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// This class contains helper methods for commands that export data
    /// </summary>
    public class ExportCommandBaseClass
    {
        /// <summary>
        /// Helper method to validate a path given to a save file query.
        /// </summary>
        /// <param name="filename"></param>
        public static void CheckFilePath(string filename)
        {
            // A null or empty filename passes without any check.
            if (!string.IsNullOrEmpty(filename))
            {
                // A bare filename such as "out.csv" has no directory part, so "." is used to check
                // the current directory.
                string directory = System.IO.Path.GetDirectoryName(filename);
                if (string.IsNullOrEmpty(directory))
                {
                    directory = ".";
                }

                // The directory is checked first, so a read-only directory is reported even when
                // the file is writable.
                if (Melmedex.Utilities.FileSystem.IsReadOnly(directory))
                {
                    throw new UserReadableFailureException(
                        Message.Format("The specified directory is read-only. Path: {0}", directory));
                }

                // The file-level check only applies when the file already exists, since a new file
                // has no attributes of its own.
                if (System.IO.File.Exists(filename) && FileSystem.IsReadOnly(filename))
                {
                    throw new UserReadableFailureException(
                        Message.Format("The specified file is read-only. Path: {0}", filename));
                }
            }
        }

        /// <summary>
        /// Helper method that gets chart data (either from a chart or from a table of a chart)
        /// and appends it to <paramref name="chartRows"/>.
        /// </summary>
        /// <param name="context">Query context.</param>
        /// <param name="chart">Reference to chart data object.</param>
        /// <param name="chartRows">Container into which data is appended.</param>        
        /// <returns>If false operation was not successful - caller can throw an
        /// appropriate exception.</returns>
        protected static bool GetChartData(IQueryContext context,
            DataReference chart, ref List<LineFields> chartRows)
        {
            // When the reference cannot be bound as a chart, the method returns false and leaves
            // chartRows unchanged.
            BaseChartDataObject chartData =
                context.Project.TryBind<BaseChartDataObject>(chart);
            if (chartData == null)
            {
                return false;
            }

            // Rows are appended to the list passed in, so rows the caller already put
            // there are kept.
            if (chartRows == null)
            {
                // A null list is replaced here, which is why the parameter is passed by ref.
                chartRows = new List<LineFields>();
            }
            chartRows.AddRange(chartData.ExportData(context));
            return true;
        }

        /// <summary>
        /// Writes the sheet's description, an optional DOE model description, a header line, an
        /// identifier line and then the data rows. When the sheet is not an IDXSheetInfo, or the
        /// query returns no list, nothing at all is written.
        /// </summary>
        protected void WriteTabularData(CsvWriter writer,
            IQueryContext context,
            DataReference data,
            DataReference tabulardata,
            ISheetInfo sheet)
        {
            ITabularData tabData = context.Project.TryBind<ITabularData>(tabulardata);
            // Column names passed to the query, with the variables that
            // TabularDataHelper.FilterUpdateOrderVariable matches left out.
            List<string> v = new List<string>(Coerce.ToEnumerable(tabData.GetVariableInfoIter(sheet),
                    new Coerce.Exclude<IVariableInfo>(TabularDataHelper.FilterUpdateOrderVariable))
                .Select(var => var.Name));
            IDXSheetInfo dxSheet = sheet as IDXSheetInfo;
            if (dxSheet == null)
            {
                return;
            }

            // Requests rows 0 to RowCount - 1 inclusive, that is, every row of the sheet.
            List<object> fullData = TDQueries.GetTabularData.InvokeAndWait(
                context, tabulardata, sheet.Name, null, 0, dxSheet.RowCount - 1, v) as List<object>;
            if (fullData == null)
            {
                return;
            }

            List<LineFields> csvList = new List<LineFields>(dxSheet.RowCount);
            // With a single row, the code treats the returned list as that row's values. With
            // several rows, each element is taken as one row's list, so RowCount 3 gives three
            // LineFields.
            if (dxSheet.RowCount == 1)
            {
                csvList.Add(new LineFields(fullData));
            }
            else
            {
                csvList.AddRange(
                    fullData.Select(ires => new LineFields(ires as List<object>)));
            }

            DataReference metamodel = Addin.GetMetaModelFromContainer(context, tabulardata.Container);

            // results and extraParameters are parallel lists with one entry per candidate point,
            // in the query's order. An entry is added even when a point has no simulation design
            // set, so both indexes stay aligned.
            List<object> results = new List<object>(); //Enumerate Results
            List<object> extraParameters = new List<object>(); //Enumerate Extra Parameters (input/output)

            // Need to insert project point data on the left
            if (csvList.Any() && metamodel.Type == "OptimizationModel")
            {
                bool hasOptimization;
                // HasParent is read while the metamodel's container holds a read lock. Candidate
                // points are only collected when it is true.
                using (context.ContainerReadLock(metamodel.Container))
                {
                    hasOptimization = (bool) context.Project.GetProperty(metamodel, "HasParent");
                }

                if (hasOptimization)
                {
                    DataReferenceSet candidatePoints =
                        Melmedex.DesignXplorer.Queries.GetCandidatePointsQuery.InvokeAndWait(context, metamodel);

                    foreach (DataReference candidatePoint in candidatePoints)
                    {
                        CandidatePointDataObject cp = context.Project.TryBind<CandidatePointDataObject>(candidatePoint);

                        List<object> result = new List<object>();
                        IDictionary<DataReference, object> inputOutParameter = new Dictionary<DataReference, object>();

                        DesignSetWrapper desSet;
                        if (cp != null && cp.TryGetDesignSet(OutputSource.Simulation, out desSet))
                        {
                            // A candidate point row starts with the design set caption. Parameter
                            // values are appended later, one per parameter-value column, in column
                            // order.
                            result.Add(desSet.DesignSet.Caption);
                            inputOutParameter =
                                cp.GetAllParameterValuesOrdered(OutputSource.Simulation,
                                    ParameterValueType.ActualValue);
                        }

                        results.Add(result);
                        extraParameters.Add(inputOutParameter);
                    }
                }
            }

            CommentedLineFields headerLine = new CommentedLineFields(); //Enumerate headers
            LineFields contentLine = new LineFields(); //Tablular data content

            // For Parametric Table, rename and reorder coloumns, obtain variable
            IDXTabularData dxTabData = context.Project.TryBind<IDXTabularData>(tabulardata);
            // This loop walks every variable of the sheet, with no filter, to build the header
            // line (names with units) and the content line (parameter identifiers or names).
            IVariableInfoIter iter = dxTabData.GetVariableInfoIter(sheet);
            while (iter.MoveNext())
            {
                IVariableInfo vi = iter.Current;
                ParametricTableVariable ptv = vi as ParametricTableVariable;
                if (ptv != null)
                {
                    if (ptv.DataAreParameterValues)
                    {
                        // Adds this column's value to each candidate point row. A Quantity is
                        // written in the column's unit when the column has one, and as its raw
                        // value otherwise.
                        for (int j = 0; j < results.Count; j++)
                        {
                            List<object> result = results[j] as List<object>;
                            IDictionary<DataReference, object> extraParamList =
                                extraParameters[j] as IDictionary<DataReference, object>;
                            if (extraParamList != null && extraParamList.Any())
                            {
                                object val = extraParamList[ptv.Parameter];
                                Quantity qtyVal = val as Quantity;
                                if (qtyVal != null)
                                {
                                    if (String.IsNullOrEmpty(vi.Unit))
                                    {
                                        result.Add(qtyVal.Value);
                                    }
                                    else
                                    {
                                        result.Add(qtyVal.ConvertUnit(vi.Unit, vi.QuantityType).Value);
                                    }
                                }
                                else
                                {
                                    result.Add(val);
                                }
                            }
                        }

                        DXParameterDataObject param =
                            context.Project.TryBind<DXParameterDataObject>(ptv.Parameter);
                        if (param != null)
                        {
                            // The identifier goes into the content line only when the parameter
                            // binds, but the header always gets the column name, so the two lines
                            // can differ in length.
                            contentLine.Add(param.IMID);
                        }

                        string tmp = vi.Name;
                        // A unit is appended with a trailing space: name "P1" and unit "mm" give
                        // "P1 (mm) ".
                        if (!String.IsNullOrEmpty(vi.Unit))
                            tmp += " (" + vi.Unit + ") ";

                        headerLine.Add(tmp);
                    }
                    else
                    {
                        //It is TaggedId
                        DXParameterDataObject param = null;
                        if (ptv.Parameter != null)
                        {
                            param = context.Project.TryBind<DXParameterDataObject>(ptv.Parameter);
                        }

                        // For a tagged-id column the identifier goes to the content line and the
                        // name to the header. If no parameter binds, only the name goes to the
                        // content line and the header gets nothing.
                        if (param != null)
                        {
                            contentLine.Add(param.IMID); //<--Tagged ID
                            headerLine.Add(vi.Name); //<--Headers
                        }
                        else
                        {
                            contentLine.Add(vi.Name); //<--Headers
                        }
                    }

                    // Parametric table variables are fully handled above, so the generic handling
                    // below is skipped for them.
                    continue;
                }

                // Update-order and report-image columns add nothing to either line.
                if (vi is ParametricTableUpdateOrderVariable || vi is ParametricTableReportImageVariable) continue;

                contentLine.Add(vi.Name);
            }

            // The sheet description is always the first line written for a DX sheet.
            writer.WriteCommentedLine(sheet.Description);

            // The DOE model description is added unless the exported item is an input parameter,
            // and only when it is not empty.
            if (metamodel.Type == "DOEModel" && data.Type != "InputParameter")
            {
                DOEModelDataObject doe = context.Project.TryBind<DOEModelDataObject>(metamodel);
                if (doe != null)
                {
                    string desc = doe.GetModelDescription(context);
                    if (!String.IsNullOrEmpty(desc))
                    {
                        writer.WriteCommentedLine(desc);
                    }
                }
            }

            if (headerLine.Any())
            {

                LineFields firstLine = csvList.FirstOrDefault();
                // When data rows are wider than the header, one empty cell is put in front. A
                // 4-field row with headers h1, h2 and h3 gives "", h1, h2, h3. Only one cell is
                // added, whatever the difference.
                if (firstLine != null && firstLine.Count > headerLine.Count)
                {
                    headerLine.Insert(0, String.Empty);
                }
                writer.WriteLineFields(headerLine);
            }

            // The content line is written once, just before the first non-null data row. After
            // data row i, candidate point row i is written when it holds more than the caption.
            int resIndex = 0;
            LineFields contentRow = null;
            foreach (LineFields row in csvList)
            {
                if (row != null)
                {
                    if (contentRow == null)
                    {
                        contentRow = row;
                        writer.WriteLineFields(contentLine);
                    }

                    writer.WriteLineFields(row);
                }

                if (results.Any() && resIndex < results.Count)
                {
                    List<object> resLine = results[resIndex] as List<object>;
                    if (resLine != null && resLine.Count > 1)
                    {
                        writer.WriteLineFields(new LineFields(resLine));
                    }
                }

                // The index moves on for null rows as well, so candidate rows stay paired with
                // data row positions.
                resIndex++;
            }
        }

        /// <summary>
        /// Writes a "Candidate Points" section: a commented header of parameter names, an
        /// identifier line, and a row per point and output source. The rows appear only when the
        /// model solved successfully.
        /// </summary>
        protected void WritePointsData(DelimitedFormatWriter writer,
            IQueryContext context,
            DataReference model, List<DataReference> points)
        {
            OptimizationModelDataObject optmod =
                context.Project.Bind<OptimizationModelDataObject>(model);
            OrderedDictionary<DataReference, DXParameterDataObject> paramDict =
                new OrderedDictionary<DataReference, DXParameterDataObject>();
            ModelContainer mc;
            using (context.ContainerReadLock(model.Container))
            {
                // If the container object under this key is not a ModelContainer, the method
                // returns before writing anything.
                mc = context.Project.GetContainerObject(model.Container, "DesignXplorer_MagicKey") as ModelContainer;
                if (mc == null)
                {
                    return;
                }
                
                // The NoLock helpers are called while the read lock above is held. Enabled inputs
                // are added before outputs, so this insertion order sets the column order.
                foreach (DataReference input in Addin.GetInputsFromContainerNoLock(context, model.Container))
                {
                    InputParameterDataObject inpdo = context.Project.Bind<InputParameterDataObject>(input);
                    if (inpdo != null)
                    {
                        if (inpdo.Enabled)
                        {
                            paramDict.Add(input, inpdo);
                        }
                    }
                }

                foreach (DataReference output in Addin.GetOutputsFromContainerNoLock(context, model.Container))
                {
                    OutputParameterDataObject outpdo = context.Project.Bind<OutputParameterDataObject>(output);
                    if (outpdo != null)
                    {
                        paramDict.Add(output, outpdo);
                    }
                }
            }

            CommentedLineFields share = new CommentedLineFields();
            // The commented header and the identifier line both start with a "Name" cell, which
            // lines up with the display text cell at the start of each point row.
            share.Add(Message.Format("Name"));

            LineFields nameParameterIds = new LineFields();
            nameParameterIds.Add(Message.Format("Name"));

            foreach (KeyValuePair<DataReference, DXParameterDataObject> kvp in paramDict)
            {
                // Name (unit)
                string name = kvp.Value.DisplayText;
                if (!string.IsNullOrEmpty(kvp.Value.Units))
                {
                    name += " (" + kvp.Value.Units + ") ";
                }

                share.Add(name);
                nameParameterIds.Add(kvp.Value.IMID);               
            }

            List<LineFields> fullPoints = new List<LineFields>();
            // Points are only written after a successful solve. Otherwise the section has a title
            // and header but no rows.
            if (optmod.SolveStatus == MetaModelManager.enumMMSolveStatus.Success)
            {
                if (points.Any())
                {
                    foreach (DataReference dr in points)
                    {
                        PointDataObject point = context.Project.TryBind<PointDataObject>(dr);
                        // Each point gives one row per available output source, and the first cell
                        // is the point's display text for that source.
                        List<OutputSource> outputsSources = point.GetAvailableOutputValuesSource();
                        foreach (OutputSource or in outputsSources)
                        {
                            LineFields csvB1LeftName = new LineFields();
                            csvB1LeftName.Add(point.GetDisplayText(or));

                            IDictionary<DataReference, object> orderedParams =
                                point.GetAllParameterValuesOrdered(or, ParameterValueType.ActualValue);
                            foreach (KeyValuePair<DataReference, object> kvp in orderedParams)
                            {
                                Quantity qtyVal = kvp.Value as Quantity;
                                if (qtyVal != null)
                                {
                                    // The parameter's entry in paramDict supplies the unit, so
                                    // Quantity values are converted to the same unit shown in the
                                    // header.
                                    DXParameterDataObject param = paramDict[kvp.Key];
                                    if (string.IsNullOrEmpty(param.Units)) {
                                        csvB1LeftName.Add(qtyVal.Value);
                                    }
                                    else {
                                        csvB1LeftName.Add(qtyVal.ConvertUnit(param.Units, param.QuantityName).Value);
                                    }
                                }
                                else
                                {
                                    csvB1LeftName.AddObject(kvp.Value);
                                }
                            }

                            fullPoints.Add(csvB1LeftName);
                        }
                    }
                }
            }

            // The title and header are always written. The identifier line appears only when at
            // least one point row exists.
            writer.WriteCommentedLine(Message.Format("Candidate Points"));

            writer.WriteLineFields(share);
            if (fullPoints.Any())
            {
                writer.WriteLineFields(nameParameterIds);
            }

            foreach (LineFields lf in fullPoints)
            {
                writer.WriteLineFields(lf);
            }
        }

        protected void WriteWarningReasons( IFullContext context, DataContainerReference container, CsvWriter writer )
        {
            // Finds the metamodel of the container and binds it as a model so its state can be
            // checked.
            DataReference modelDR = Addin.GetMetaModelFromContainer( context, container );
            ModelDataObject model = context.Project.TryBind<ModelDataObject>( modelDR );

            // The commented note is written only when the model's state has the
            // GeneratedDataApproved warning reason. Nothing is written otherwise.
            if ( model.State.WarningReason(WarningReasons.GeneratedDataApproved ) )
            {
                writer.WriteCommentedLine( Message.Format("This component relies on user-approved data. Some design points may include non-parametric changes to the model.") );
            }
        }
    }
}
