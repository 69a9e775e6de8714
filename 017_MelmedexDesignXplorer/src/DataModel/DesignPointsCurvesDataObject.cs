/*
 * Builds and maintains an XY chart that plots the values of design points against model
 * parameters, with two X axes (bottom, top) and two Y axes (left, right). The Axes dictionary
 * records what each chart axis shows: a parameter reference, this object's own reference (meaning
 * design point numbers), or null (unassigned). Create makes the chart, the four axes, two integer
 * label variables, four double data variables and four chart variables that pair every X axis with
 * every Y axis. Update reads the design points table, fills those variables and switches axes
 * between discrete and continuous, while DuplicateProperties, Delete and ExportData reuse the same
 * fixed slot layout. Create must therefore run before the other methods, which index XAxesLabels,
 * DataVariables and Variables by position.
 */
namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Melviren.ComponentSystem;

    using Melmedex.Core.Commands;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;

    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.MetaModelManager;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.DesignXplorer.Queries;
    using Melmedex.DesignXplorer.Utils;

    using Melmedex.Graphics.Commands;
    using Melmedex.Graphics.Data;
    using static Melmedex.Graphics.Data.RenderStyle;
    using static Melmedex.Graphics.Data.VariableBase;

    using Melmedex.Utilities;
    using Melmedex.Utilities.FormatWriter;

    /// <summary>
    /// <forDevelopment />
    /// Design points vs parameter chart data model
    /// </summary>
    [DataEntity(EntityType, MemberApplicabilityHandler = typeof(BaseChartDataObjectMemberApplicabilityHandler), IsParameterizable = false, Label = "Design Points vs Parameter", Exposure = ExposureLevel.Public)]
    [DXChart(enumChartType.DesignPointVsParameters, IconName = "DXDesignPointChart")]
    public class DesignPointsCurvesDataObject : BaseChartDataObject
    {
        #region Constants

        /// <forDevelopment />
        public const string EntityType = "DesignPointsCurvesChart";

        /// <forDevelopment />
        public const string ChartTypeName = "DesignPointsCurves";
        #endregion
        #region Fields

        /// <summary>
        /// How to display the design points on an axis
        /// </summary>
        private readonly string _strDesignPoints = Message.Format("Points Name");

        /// <forDevelopment />
        [Spec(Exposure = ExposureLevel.Public, Access = SpecAccess.Write)]
        public Dictionary<ChartAxes, DataReference> Axes;

        /// <forDevelopment />
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference XBottomAxis;

        /// <forDevelopment />
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference YLeftAxis;

        /// <forDevelopment />
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference XTopAxis;

        /// <forDevelopment />
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference YRightAxis;

        /// <forDevelopment />
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> Variables;

        /// <forDevelopment />
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> DataVariables;

        /// <forDevelopment />
        [Spec(Exposure = ExposureLevel.Internal)]
        public List<DataReference> XAxesLabels;

        #endregion Fields
        #region Constructors

        /// <forDevelopment />
        public DesignPointsCurvesDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            // init data to DataRef
            Axes = new Dictionary<ChartAxes, DataReference>(4);

            SupportAxes = true;

            // Set Axes restrictions
            AxesRestrictions.Add(ChartAxes.XAxis, enumAxisRestrictions.CanBeInputParameter | enumAxisRestrictions.CanBeOutputParameter | enumAxisRestrictions.CanBeDesignPoints);
            // Unlike the bottom X axis, the top X axis may be left unassigned; neither Y axis
            // accepts design points, so design point numbers can only ever appear on an X axis.
            AxesRestrictions.Add(ChartAxes.XTopAxis, enumAxisRestrictions.CanBeInputParameter | enumAxisRestrictions.CanBeOutputParameter | enumAxisRestrictions.CanBeDesignPoints | enumAxisRestrictions.CanBeUnassigned);
            AxesRestrictions.Add(ChartAxes.YAxis, enumAxisRestrictions.CanBeInputParameter | enumAxisRestrictions.CanBeOutputParameter | enumAxisRestrictions.CanBeUnassigned);
            AxesRestrictions.Add(ChartAxes.YRightAxis, enumAxisRestrictions.CanBeInputParameter | enumAxisRestrictions.CanBeOutputParameter | enumAxisRestrictions.CanBeUnassigned);

            SupportEnablingInput = false;
            SupportEnablingOutput = false;
            // This title is handed to CreateXYChart in Create as the chart title.
            _title = Message.Format("Design Points vs Parameter");
        }

        #endregion Constructors
        #region Methods
        // --------------------------------------------------------------------

        /// <inheritdoc />
        public override void Create(IFullContext context, DataReference model)
        {
            // Base setup runs first; the rest of the method treats Container as an
            // EvaluationContainer, so with any other container type the cast below yields null and
            // the later lock and lookup calls on it throw.
            base.Create(context, model);

            var container = Container as EvaluationContainer;

            // find 1st output parameter, used as default model
            var mmo = context.Project.Bind<IDXMetaModel>(model);
            // The helper wraps the model's parameter set so the default Y parameter can be picked
            // by iterating it.
            var ps = mmo.ParameterSet;
            IDXParameterSetHelper paramHelper = new DXParameterSetHelper { ParameterSet = ps };
            IParameterItf param;
            // Reads of the parameter set happen under the shared Addin.Locker; the filter value
            // handed to First depends on whether the meta model solved, and First returns null
            // when nothing matches.
            lock (Addin.Locker)
            {
                if (mmo.SolveStatus == enumMMSolveStatus.Success)
                {
                    param = paramHelper.First(264);
                }
                else
                {
                    param = paramHelper.First(258);
                }
            }
            DataReference paramReference = null;
            DXParameterDataObject paramData = null;
            // null may be returned if no DOE solve that was done did not have any parameter set.
            if (param != null)
            {
                // The parameter ID is resolved to its data reference in this evaluation container,
                // and TryBind then gives the parameter data object used for the axis title.
                paramReference = container.GetParameterDataReference(context, param.ID);
                paramData = context.Project.TryBind<DXParameterDataObject>(paramReference);
            }

            // The chart is named after this object's base name, e.g. a base name of "DPChart1"
            // gives "DPChart1_Chart".
            var name = GetDataIdentifier().BaseName;
            var chartName = name + "_Chart";
            // With no default parameter the left Y axis title stays empty; otherwise it is the
            // parameter's display name in the form chosen by DisplayParameterFullName.
            var yAxis = param != null ? paramData.GetDisplayName(DisplayParameterFullName) : string.Empty;

            // The bottom X axis title is the design points label, since the bottom X axis starts
            // out showing design point numbers.
            Chart = CreateXYChart.InvokeAndWait(context, chartName, _title, _strDesignPoints, yAxis);

            // get axes
            XBottomAxis = GetEntityPropertyQuery.InvokeAndWait(context, Chart, "XAxis") as DataReference;
            YLeftAxis = GetEntityPropertyQuery.InvokeAndWait(context, Chart, "YAxis") as DataReference;

            // add new axes
            XTopAxis = AddSecondaryAxisToChartXY.InvokeAndWait(context, Chart, Axis.X, "x-axis 2");
            YRightAxis = AddSecondaryAxisToChartXY.InvokeAndWait(context, Chart, Axis.Y, "y-axis 2");

            // hide legend
            var legendReference = GetEntityPropertyQuery.InvokeAndWait(context, Chart, @"Legend") as DataReference;
            // The legend is switched off asynchronously, and only when the chart reports a Legend
            // entity.
            if (legendReference != null)
            {
                SetEntityPropertyCommand.InvokeAsync(context, legendReference, @"Enabled", false);
            }

            // create new DO
            XAxesLabels = new List<DataReference>(2);
            VariableDataObjectInt xBotLabels;
            VariableDataObjectInt xTopLabels;
            // Both label objects are created with this container as owner, so they are constructed
            // while its write lock is held.
            using (context.ContainerWriteLock(container.ContainerReference))
            {
                xBotLabels = new VariableDataObjectInt("_XBotLabels", container);
                xTopLabels = new VariableDataObjectInt("_XTopLabels", container);
            }

            XAxesLabels.Add(xBotLabels.GetDataReference());
            XAxesLabels.Add(xTopLabels.GetDataReference());

            VariableDataObjectDouble dataXBottom;
            VariableDataObjectDouble dataYLeft;
            VariableDataObjectDouble dataXTop;
            VariableDataObjectDouble dataYRight;
            // The four double variables hold the plotted parameter values and are likewise created
            // under the container's write lock.
            using (context.ContainerWriteLock(container.ContainerReference))
            {
                dataXBottom = new VariableDataObjectDouble("_DataXBottom", container);
                dataYLeft = new VariableDataObjectDouble("_DataYLeft", container);
                dataXTop = new VariableDataObjectDouble("_DataXTop", container);
                dataYRight = new VariableDataObjectDouble("_DataYRight", container);
            }

            // The slot order is fixed: 0 bottom X, 1 left Y, 2 top X, 3 right Y; Update,
            // ExportData and the variable pairing below all rely on these positions.
            DataVariables.Add(dataXBottom.GetDataReference());
            DataVariables.Add(dataYLeft.GetDataReference());
            DataVariables.Add(dataXTop.GetDataReference());
            DataVariables.Add(dataYRight.GetDataReference());

            // Create and add variables
            var variable = CreateAndAddVariable(context, Chart, DataVariables[0], DataVariables[1], XBottomAxis, YLeftAxis, Palette.Turquoise, DotStyles.Ellipse);
            // The four variables are stored in a fixed order: 0 bottom X with left Y, 1 top X with
            // left Y, 2 top X with right Y, 3 bottom X with right Y; ellipses mark the bottom X
            // axis, diamonds the top, turquoise the left Y axis and tomato the right.
            Variables.Add(variable);
            variable = CreateAndAddVariable(context, Chart, DataVariables[2], DataVariables[1], XTopAxis, YLeftAxis, Palette.Turquoise, DotStyles.Diamond);
            Variables.Add(variable);
            variable = CreateAndAddVariable(context, Chart, DataVariables[2], DataVariables[3], XTopAxis, YRightAxis, Palette.Tomato, DotStyles.Diamond);
            Variables.Add(variable);
            variable = CreateAndAddVariable(context, Chart, DataVariables[0], DataVariables[3], XBottomAxis, YRightAxis, Palette.Tomato, DotStyles.Ellipse);
            Variables.Add(variable);

            // init class members
            Axes.Add(ChartAxes.XAxis, GetDataReference());
            // The bottom X axis was just mapped to this object's own reference, i.e. design point
            // numbers; the left Y axis gets the default parameter, which can be null, and both
            // secondary axes start unassigned.
            Axes.Add(ChartAxes.YAxis, paramReference);
            Axes.Add(ChartAxes.XTopAxis, null);
            Axes.Add(ChartAxes.YRightAxis, null);
        }

        /// <inheritdoc />
        public override void Update(IFullContext context, List<string> modifiedProperties)
        {
            // Any exception below marks the object as out of date with error, is traced and
            // rethrown; every early return instead leaves IsUpToDate unset so a later Update tries
            // again.
            try
            {
                base.Update(context, modifiedProperties);

                // check currently out-of-date
                if (IsUpToDate)
                {
                    // Nothing is recomputed when the base update left the object up to date.
                    return;
                }

                // get data model eval data object
                var evalData = Addin.GetEvaluationObject(context, Model, @"ChartEvaluation");

                // extraction not yet done
                if (evalData == null)
                {
                    // A missing evaluation object means extraction has not yet run, so there is
                    // nothing to plot.
                    return;
                }

                // The same EvaluationContainer cast as in Create; UpdateDataVariable needs it to
                // map parameter IDs to references.
                var container = Container as EvaluationContainer;

                // The design points table belongs to the evaluation object's model; without it the
                // method returns early.
                var designPointTableRef = Addin.GetDesignPointsTable(context, evalData.Model, container);
                if (designPointTableRef == null)
                {
                    return;
                }

                var designPointTable = context.Project.TryBind<IDXDataTable>(designPointTableRef);
                // An unbound table or one with zero rows counts as nothing to plot; the row count
                // is read under the shared lock.
                lock (Addin.Locker)
                {
                    if (designPointTable == null || designPointTable.DimRow == 0)
                    {
                        return;
                    }
                }

                var chart = evalData.Model;

                // The evaluation object's model is bound as the meta model, which supplies the
                // solve status and the parameter set.
                var mmo = context.Project.Bind<IDXMetaModel>(chart);

                // selection of valid design points
                var dpIndexes = new List<int>();
                // dpIndexes are table row positions and dpNames the integer labels shown on a
                // design point axis; both lists grow together, so entry i of one matches entry i
                // of the other.
                var dpNames = new List<int>();

                // The table's initial object is enumerated as a list of design sets, one per table
                // row.
                var initDesignPointSets = (IListCpp)designPointTable.InitialObject;
                // After a successful solve only solved design sets are kept and their Name is
                // parsed as an integer, which throws on a non-numeric name and lands in the error
                // handler. Example: sets "1", "2", "3" with only 1 and 3 solved give dpIndexes [0,
                // 2] and dpNames [1, 3].
                if (mmo.SolveStatus == enumMMSolveStatus.Success)
                {
                    var index = 0;
                    foreach (IDesignSet dps in initDesignPointSets)
                    {
                        if (dps.IsSolved)
                        {
                            dpIndexes.Add(index);
                            dpNames.Add(int.Parse(dps.Name));
                        }

                        index++;
                    }
                }
                else
                {
                    // Without a successful solve every row is kept and labelled from 1: three rows
                    // give dpIndexes [0, 1, 2] and dpNames [1, 2, 3].
                    var initDesignPointsCount = initDesignPointSets.Count;
                    for (int index = 0; index < initDesignPointsCount; index++)
                    {
                        dpIndexes.Add(index);
                        dpNames.Add(index + 1);
                    }
                }

                // Each ID is the data reference an axis plots; it stays null for an unassigned
                // axis, and UpdateChartVariable then writes null data and an empty label to the
                // variables using it.
                DataReference xBotID = null, yLeftID = null, xTopID = null, yRightID = null;

                // helper
                var ps = mmo.ParameterSet;
                IDXParameterSetHelper paramHelper;
                lock (Addin.Locker)
                {
                    // The helper is built under the shared lock because it wraps the meta model's
                    // parameter set.
                    paramHelper = new DXParameterSetHelper { ParameterSet = ps };
                }

                // -------------
                // update data

                // XBottom
                if (Axes[ChartAxes.XAxis] == GetDataReference())
                {
                    // When the bottom X axis shows design points, the labels computed above and
                    // the points caption go into the bottom label variable, which then becomes
                    // that axis's data.
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        context.Project.SetProperty(XAxesLabels[0], @"VariableData", dpNames);
                        context.Project.SetProperty(XAxesLabels[0], @"DisplayText", _strDesignPoints);
                    }

                    xBotID = XAxesLabels[0];
                }
                else if (Axes[ChartAxes.XAxis] != null)
                {
                    // Otherwise the bottom X axis shows a parameter, and its values for the
                    // selected rows are written into data slot 0.
                    xBotID = DataVariables[0];

                    UpdateDataVariable(context, designPointTable, dpIndexes, paramHelper, container, Axes[ChartAxes.XAxis], xBotID);
                }

                // YLeft
                if (Axes[ChartAxes.YAxis] != null)
                {
                    // The left Y axis can only hold a parameter, so its values go into data slot
                    // 1.
                    yLeftID = DataVariables[1];

                    UpdateDataVariable(context, designPointTable, dpIndexes, paramHelper, container, Axes[ChartAxes.YAxis], yLeftID);
                }

                // XTop
                if (Axes[ChartAxes.XTopAxis] == GetDataReference())
                {
                    // The top X axis follows the same two cases as the bottom one, using label
                    // slot 1 and data slot 2.
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        context.Project.SetProperty(XAxesLabels[1], @"VariableData", dpNames);
                        context.Project.SetProperty(XAxesLabels[1], @"DisplayText", _strDesignPoints);
                    }

                    xTopID = XAxesLabels[1];
                }
                else if (Axes[ChartAxes.XTopAxis] != null)
                {
                    xTopID = DataVariables[2];

                    UpdateDataVariable(context, designPointTable, dpIndexes, paramHelper, container, Axes[ChartAxes.XTopAxis], xTopID);
                }

                // YRight
                if (Axes[ChartAxes.YRightAxis] != null)
                {
                    // The right Y axis values go into data slot 3.
                    yRightID = DataVariables[3];

                    UpdateDataVariable(context, designPointTable, dpIndexes, paramHelper, container, Axes[ChartAxes.YRightAxis], yRightID);
                }

                // -------------------------
                // Update chart attributes
                UpdateAxis(context, Axes[ChartAxes.XAxis], XAxesLabels[0], ref XBottomAxis);
                // Both X axes pass through UpdateAxis by ref because converting an axis between
                // discrete and continuous returns a new axis reference that replaces the stored
                // field.
                UpdateAxis(context, Axes[ChartAxes.XTopAxis], XAxesLabels[1], ref XTopAxis);
                // Grid lines depend on how many axes are assigned, so they are refreshed after the
                // data.
                UpdateGridLines(context);

                // --------------------------
                // update graphics variables
                UpdateChartVariable(context, Variables[0], XBottomAxis, xBotID, YLeftAxis, yLeftID);
                // The variables are refreshed in the order Create built them, each with its X
                // axis, X data, Y axis and Y data.
                UpdateChartVariable(context, Variables[1], XTopAxis, xTopID, YLeftAxis, yLeftID);
                UpdateChartVariable(context, Variables[2], XTopAxis, xTopID, YRightAxis, yRightID);
                UpdateChartVariable(context, Variables[3], XBottomAxis, xBotID, YRightAxis, yRightID);

                // The object is marked up to date only after every step above has succeeded.
                IsUpToDate = true;
            }
            catch (Exception exc)
            {
                // The error state is recorded before the trace and rethrow, so the object shows
                // the failure even though the caller also receives the exception.
                SetErrorState(UpdatableEntityState.OutOfDateWithError, exc);

                TraceWriter.WriteLine(exc.ToString());
                throw;
            }
        }

        /// <inheritdoc />
        public override void DuplicateProperties(IFullContext context, DataReference sourceChart)
        {
            // Base properties are copied first; the axis assignments from the source chart are
            // then remapped for this chart.
            base.DuplicateProperties(context, sourceChart);

            // get source axes
            Dictionary<ChartAxes, DataReference> srcAxes;
            // The source's Axes dictionary is read under its container's read lock.
            using (context.ContainerReadLock(sourceChart.Container))
            {
                srcAxes = (Dictionary<ChartAxes, DataReference>)context.Project.GetProperty(sourceChart, "Axes");
            }

            // change the docking reference of the source design points parameter to point to this chart
            if (sourceChart.Container == Container.ContainerReference)
            {
                // Within the same container a parameter reference is reused as it stands, while a
                // design point entry, recognised by its EntityType, is replaced by this chart's
                // own reference so the copy does not point back at the source chart.
                foreach (var kvp in srcAxes)
                {
                    if (kvp.Value != null)
                    {
                        if (kvp.Value.Type == EntityType)
                        {
                            Axes[kvp.Key] = GetDataReference();
                        }
                        else
                        {
                            Axes[kvp.Key] = kvp.Value;
                        }
                    }
                    else
                    {
                        Axes[kvp.Key] = null;
                    }
                }
            }
            else
            {
                // Across containers a design point entry is again mapped to this chart, while
                // parameters are looked up by name in this chart's Model, so an assignment carries
                // over only as far as that lookup returns a parameter.
                foreach (var kvp in srcAxes)
                {
                    if (kvp.Value != null)
                    {
                        if (kvp.Value.Type == EntityType)
                        {
                            Axes[kvp.Key] = GetDataReference();
                        }
                        else
                        {
                            var axisParamRef = GetDXParameterQuery.InvokeAndWait(context, Model, kvp.Value.Name);
                            Axes[kvp.Key] = axisParamRef;
                        }
                    }
                    else
                    {
                        Axes[kvp.Key] = null;
                    }
                }
            }

            // With the new assignments in place, the X axes are converted to match, then the
            // graphics settings of all four axes are copied from the source's axis fields.
            UpdateAxis(context, Axes[ChartAxes.XAxis], XAxesLabels[0], ref XBottomAxis);
            UpdateAxis(context, Axes[ChartAxes.XTopAxis], XAxesLabels[1], ref XTopAxis);

            DuplicateGraphicsAxesProperties(context, sourceChart, @"XBottomAxis", @"XTopAxis", @"YLeftAxis", @"YRightAxis");
        }

        /// <inheritdoc />
        public override IEnumerable<DataObject> Delete(IFullContext context)
        {
            // Besides what the base returns, the label and data variables this chart owns are
            // handed back so the caller deletes them along with it.
            var dataObjects = new List<DataObject>(base.Delete(context));

            // The owned objects are bound under the container's read lock; references that no
            // longer bind are dropped from the result.
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                if (XAxesLabels != null)
                {
                    dataObjects.AddRange(
                        XAxesLabels
                            .Select(context.Project.Bind<VariableDataObjectInt>)
                            .Where(intVar => intVar != null)
                        );
                    // The label list is cleared and nulled so a second Delete adds nothing more
                    // for it.
                    XAxesLabels.Clear();
                    XAxesLabels = null;
                }

                if (DataVariables != null)
                {
                    dataObjects.AddRange(
                        DataVariables
                            .Select(context.Project.Bind<VariableDataObjectDouble>)
                            .Where(dataVar => dataVar != null)
                        );
                    // Nulling the data list likewise keeps a repeated Delete from returning the
                    // same objects twice.
                    DataVariables = null;
                }
            }

            return dataObjects;
        }

        /// <inheritdoc />
        public override IEnumerable<LineFields> ExportData(IQueryContext context)
        {
            // The output is a commented title line, an optional commented model description, then
            // one block per assigned X axis with a commented names line, a keys line and one row
            // per design point holding the X value followed by the left and right Y values.
            var lines = new List<LineFields>();

            // Title
            var ttl = new CommentedLineFields(1);
            // The title comes from the chart entity and is read under the chart container's read
            // lock.
            using (context.ContainerReadLock(Chart.Container))
            {
                ttl.Add((string)context.Project.GetProperty(Chart, @"Title"));
            }

            lines.Add(ttl);

            // AddIn
            if (Model.Type == @"DOEModel")
            {
                // A model description line is added only for a model of type "DOEModel" that binds
                // and returns a non-empty description.
                var modelObj = context.Project.TryBind<DOEModelDataObject>(Model);
                if (modelObj != null)
                {
                    var doeType = modelObj.GetModelDescription(context);
                    if (!string.IsNullOrEmpty(doeType))
                    {
                        lines.Add(
                            new CommentedLineFields { doeType }
                        );
                    }
                }
            }

            // The flag is true only when the bottom X axis is assigned but its block ends up not
            // written; the top block checks it to decide whether a null entry goes before its own
            // lines.
            var hasXVariableBeenWritten = false;

            // XBottom - YLeft
            if (Axes[ChartAxes.XAxis] != null)
            {
                hasXVariableBeenWritten = true;

                // The X column is the design point labels when the bottom axis shows design
                // points, otherwise data slot 0; a Y column exists only for an assigned Y axis.
                var xData = Axes[ChartAxes.XAxis] == GetDataReference() ? XAxesLabels[0] : DataVariables[0];
                var yData = Axes[ChartAxes.YAxis] != null ? DataVariables[1] : null;
                var yData2 = Axes[ChartAxes.YRightAxis] != null ? DataVariables[3] : null;

                // A block needs an X column and at least one Y column.
                if (xData != null && (yData != null || yData2 != null))
                {
                    using (context.ContainerReadLock(Container.ContainerReference))
                    {
                        // Labels are stored as List<int> and parameter values as List<double>;
                        // both are boxed into one list so the rows are written the same way, and
                        // any other type leaves the list empty.
                        var dataXBottom = context.Project.GetProperty(xData, @"VariableData");
                        var dataIndices = new List<object>();
                        if (dataXBottom is List<int>)
                        {
                            var dataIndicesInt = (List<int>)dataXBottom;
                            dataIndices.AddRange(dataIndicesInt.Cast<object>());
                        }
                        else if (dataXBottom is List<double>)
                        {
                            var dataIndicesDbl = (List<double>)dataXBottom;
                            dataIndices.AddRange(dataIndicesDbl.Cast<object>());
                        }

                        // names
                        var dNames = new CommentedLineFields();
                        var dKeys = new LineFields();
                        // When the X assignment does not bind as a parameter data object, the
                        // points label serves as both key and name.
                        var xDataObj = context.Project.TryBind<DXParameterDataObject>(Axes[ChartAxes.XAxis]);
                        if (xDataObj == null)
                        {
                            dKeys.Add(_strDesignPoints);
                            dNames.Add(_strDesignPoints);
                        }
                        else
                        {
                            // A parameter is keyed by its IMID and named by its display text plus
                            // units, e.g. "Length" with units "mm" gives "Length (mm)".
                            dKeys.Add(xDataObj.IMID);
                            var label = xDataObj.DisplayText;
                            if (!string.IsNullOrEmpty(xDataObj.DataUnits))
                            {
                                label += " (" + xDataObj.DataUnits + ")";
                            }

                            dNames.Add(label);
                        }

                        List<double> dataYLeft = null;
                        if (yData != null)
                        {
                            // Y values are read as List<double>, the type UpdateDataVariable
                            // writes.
                            dataYLeft = (List<double>)context.Project.GetProperty(yData, @"VariableData");
                            var yDataObj = context.Project.TryBind<DXParameterDataObject>(Axes[ChartAxes.YAxis]);
                            dKeys.Add(yDataObj.IMID);
                            var label = yDataObj.DisplayText;
                            if (!string.IsNullOrEmpty(yDataObj.DataUnits))
                            {
                                label += " (" + yDataObj.DataUnits + ")";
                            }

                            dNames.Add(label);
                        }

                        List<double> dataYRight = null;
                        if (yData2 != null)
                        {
                            dataYRight = (List<double>)context.Project.GetProperty(yData2, @"VariableData");
                            var yDataObj = context.Project.TryBind<DXParameterDataObject>(Axes[ChartAxes.YRightAxis]);
                            dKeys.Add(yDataObj.IMID);
                            var label = yDataObj.DisplayText;
                            if (!string.IsNullOrEmpty(yDataObj.DataUnits))
                            {
                                label += " (" + yDataObj.DataUnits + ")";
                            }

                            dNames.Add(label);
                        }

                        // Rows are written only when the X count equals the count of at least one
                        // assigned Y list; e.g. 5 X values and 5 left Y values give the names
                        // line, the keys line and 5 rows.
                        if ((dataYLeft != null && dataIndices.Count == dataYLeft.Count)
                            || (dataYRight != null && dataIndices.Count == dataYRight.Count))
                        {
                            // Resetting the flag here means a written bottom block causes a null
                            // entry before the top block.
                            hasXVariableBeenWritten = false;

                            lines.Add(dNames);
                            lines.Add(dKeys);

                            for (var i = 0; i < dataIndices.Count; i++)
                            {
                                // Capacity three covers the X value plus up to two Y values.
                                var dLine = new LineFields(3);
                                dLine.AddObject(dataIndices[i]);

                                if (dataYLeft != null)
                                {
                                    dLine.Add(dataYLeft[i]);
                                }

                                if (dataYRight != null)
                                {
                                    dLine.Add(dataYRight[i]);
                                }

                                lines.Add(dLine);
                            }
                        }
                    }
                }
            }

            // XTop - YLeft
            if (Axes[ChartAxes.XTopAxis] != null)
            {
                // The top block mirrors the bottom one with label slot 1 and data slot 2, sharing
                // the same Y columns.
                var xData = Axes[ChartAxes.XTopAxis] == GetDataReference() ? XAxesLabels[1] : DataVariables[2];
                var yData = Axes[ChartAxes.YAxis] != null ? DataVariables[1] : null;
                var yData2 = Axes[ChartAxes.YRightAxis] != null ? DataVariables[3] : null;

                if (xData != null && (yData != null || yData2 != null))
                {
                    using (context.ContainerReadLock(Container.ContainerReference))
                    {
                        var dataXBottom = context.Project.GetProperty(xData, @"VariableData");
                        var dataIndices = new List<object>();
                        if (dataXBottom is List<int>)
                        {
                            var dataIndicesInt = (List<int>)dataXBottom;
                            dataIndices.AddRange(dataIndicesInt.Cast<object>());
                        }
                        else if (dataXBottom is List<double>)
                        {
                            var dataIndicesDbl = (List<double>)dataXBottom;
                            dataIndices.AddRange(dataIndicesDbl.Cast<object>());
                        }

                        // names
                        var dNames = new CommentedLineFields();
                        var dKeys = new LineFields();
                        var xDataObj = context.Project.TryBind<DXParameterDataObject>(Axes[ChartAxes.XTopAxis]);
                        if (xDataObj == null)
                        {
                            dKeys.Add(_strDesignPoints);
                            dNames.Add(_strDesignPoints);
                        }
                        else
                        {
                            dKeys.Add(xDataObj.IMID);
                            var label = xDataObj.DisplayText;
                            if (!string.IsNullOrEmpty(xDataObj.DataUnits))
                            {
                                label += " (" + xDataObj.DataUnits + ")";
                            }

                            dNames.Add(label);
                        }

                        List<double> dataYLeft = null;
                        if (yData != null)
                        {
                            dataYLeft = (List<double>)context.Project.GetProperty(yData, @"VariableData");
                            var yDataObj = context.Project.TryBind<DXParameterDataObject>(Axes[ChartAxes.YAxis]);
                            dKeys.Add(yDataObj.IMID);
                            var label = yDataObj.DisplayText;
                            if (!string.IsNullOrEmpty(yDataObj.DataUnits))
                            {
                                label += " (" + yDataObj.DataUnits + ")";
                            }

                            dNames.Add(label);
                        }

                        List<double> dataYRight = null;
                        if (yData2 != null)
                        {
                            dataYRight = (List<double>)context.Project.GetProperty(yData2, @"VariableData");
                            var yDataObj = context.Project.TryBind<DXParameterDataObject>(Axes[ChartAxes.YRightAxis]);
                            dKeys.Add(yDataObj.IMID);
                            var label = yDataObj.DisplayText;
                            if (!string.IsNullOrEmpty(yDataObj.DataUnits))
                            {
                                label += " (" + yDataObj.DataUnits + ")";
                            }

                            dNames.Add(label);
                        }

                        if ((dataYLeft != null && dataIndices.Count == dataYLeft.Count)
                            || (dataYRight != null && dataIndices.Count == dataYRight.Count))
                        {
                            // A null entry goes in before the top block unless the bottom axis was
                            // assigned but its block was not written.
                            if (!hasXVariableBeenWritten)
                            {
                                lines.Add(null);
                            }

                            lines.Add(dNames);
                            lines.Add(dKeys);

                            for (var i = 0; i < dataIndices.Count; i++)
                            {
                                var dLine = new LineFields(3);
                                dLine.AddObject(dataIndices[i]);

                                if (dataYLeft != null)
                                {
                                    dLine.Add(dataYLeft[i]);
                                }

                                if (dataYRight != null)
                                {
                                    dLine.Add(dataYRight[i]);
                                }

                                lines.Add(dLine);
                            }
                        }
                    }
                }
            }

            return lines;
        }
        // --------------------------------------------------------------------

        private static DataReference CreateAndAddVariable(IProtectedContext context, DataReference chart, DataReference xData, DataReference yData, DataReference xAxis, DataReference yAxis, Color color, DotStyles dotStyle)
        {
            // The variable is added with no label and the default style, then linked to its X and
            // Y axes.
            var variable = AddVariableXYToChart.InvokeAndWait(context, chart, xData, yData, string.Empty, VariableStyle.Default);
            LinkVariableToChartXYAxes.InvokeAndWait(context, chart, xAxis, yAxis, variable);

            // The Y axis title background takes the variable's colour; each Y axis gets this call
            // twice with the same colour, so left stays turquoise and right tomato.
            SetEntityPropertyCommand.InvokeAsync(context, yAxis, @"TitleBackgroundColor", color);

            // Lines and fills use the colour at half translucency, outlines a darker shade of it.
            var sample = Color.translucent(color, 0.5f);
            var outline = Color.darker(color, 0.3f);

            SetRenderStyle props = SetRenderStyle.Create().SetRenderObject(variable).SetLineColors(new[] { sample }).SetFillColors(new[] { sample }).SetOutlineColors(new[] { outline });
            // Points are sorted along X and joined by linear interpolation; bar width zero and bar
            // offset are set along with the dot style and sizes.
            props.SetDotStyle(dotStyle)
                .SetSymbolSize(7)
                .SetLineWidth(3)
                .SetLineStyle(LineStyles.Solid)
                .SetFillStyle(FillStyles.Solid)
                .SetBarOffset(0.5f)
                .SetBarWidth(0)
                .SetComponentSortAxis(Axis.X)
                .SetShowLinearInterpolationOfLines(true)
                .InvokeAndWait(context);

            return variable;
        }

        // --------------------------------------------------------------------

        private void UpdateAxis(IFullContext context, DataReference param, DataReference axesLabels, ref DataReference axis)
        {
            // Nothing changes for an axis that does not exist or has no assignment.
            if (axis == null || param == null)
            {
                return;
            }

            // get data type strings
            var strDataAxis = TypeSpecAttribute.GetTypeString(typeof(AxisContinuous));
            // The current kind of an axis is found by comparing its Type with the type strings of
            // the continuous and discrete axis classes.
            var strValueAxis = TypeSpecAttribute.GetTypeString(typeof(AxisDiscrete));

            // A design point assignment needs a discrete axis, so a continuous one gets its labels
            // refreshed and is converted to use the label variable; an axis that is already
            // discrete is left as it is.
            if (param == GetDataReference())
            {
                // discrete labels
                if (axis.Type == strDataAxis)
                {
                    UpdateDiscreteAxisLabel(context, param, axesLabels);
                    axis = MakeAxisDiscrete.InvokeAndWait(context, Chart, axis, axesLabels);
                }
            }
            else
            {
                // check in case, as a result of the load, that the axis data object does not correspond to what it should
                if (axis.Type == strValueAxis)
                {
                    axis = MakeAxisContinuous.InvokeAndWait(context, Chart, axis);
                }
            }
        }

        // --------------------------------------------------------------------

        private static void UpdateDiscreteAxisLabel(IFullContext context, DataReference param, DataReference axesLabels)
        {
            // Only a discrete input parameter yields labels; anything that does not bind as an
            // input parameter, or is not discrete, leaves the label variable untouched.
            var dx = context.Project.TryBind<InputParameterDataObject>(param);
            if (dx == null)
            {
                return;
            }

            if (dx.Nature != InputParameterDataObject.enumParameterNature.eNatureDiscrete)
            {
                return;
            }

            // Integer levels become labels by value, other levels by 1-based position: levels 10,
            // 20, 40 give [10, 20, 40], while three non-integer levels give [1, 2, 3].
            var labels = new List<int>(dx.DiscreteLevelValues.Count);
            if (dx.DiscreteType == InputParameterDataObject.enumDiscreteType.eInteger)
            {
                labels.AddRange(dx.DiscreteLevelValues.Select(level => Convert.ToInt32(level)));
            }
            else
            {
                for (int i = 1; i <= dx.DiscreteLevelValues.Count; i++)
                {
                    labels.Add(i);
                }
            }

            // The labels are written under the write lock of the label variable's container.
            using (context.ContainerWriteLock(axesLabels.Container))
            {
                context.Project.SetProperty(axesLabels, @"VariableData", labels);
            }
        }

        // --------------------------------------------------------------------

        private void UpdateChartVariable(IFullContext context, DataReference variable, params DataReference[] axis)
        {
            // Exactly four references are expected, in the order X axis, X data, Y axis, Y data;
            // any other count throws.
            if (axis.Length != 4)
            {
                throw new ArgumentException();
            }

            var xAxis = axis[0];
            var xData = axis[1];
            var yAxis = axis[2];
            var yData = axis[3];

            // Get Variable name
            string xName = string.Empty, yName = string.Empty;
            // The data objects' display texts supply both the variable label and the axis labels.
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                if (xData != null)
                {
                    xName = (string)context.Project.GetProperty(xData, @"DisplayText");
                }

                if (yData != null)
                {
                    yName = (string)context.Project.GetProperty(yData, @"DisplayText");
                }
            }

            // update variable
            var label = string.Empty;
            // A label is built only when both data references exist, e.g. "Length" and "Mass" give
            // "Length vs Mass"; otherwise it stays empty.
            if ((xData != null) && (yData != null))
            {
                label = Message.Format("{0} vs {1}", xName, yName);
            }

            using (context.ContainerWriteLock(variable.Container))
            {
                var props = new Dictionary<string, object>(3)
                            {
                                {@"XData", xData},
                                {@"YData", yData},
                                {@"Label", label}
                            };
                // Null data references are written as they are, which clears the variable's X or Y
                // data for an unassigned axis.
                context.Project.SetProperties(variable, props);

                var variableXY = context.Project.TryBind<VariableXY>(variable);
                var renderStyle = context.Project.TryBind<RenderStyle>(variableXY.Style);

                // Getting the axis type
                if (xAxis != null)
                {
                    // The X axis is matched to its assignment by comparing it with the stored
                    // bottom axis; any other X axis is read as the top one.
                    var axisX = xAxis == XBottomAxis ? Axes[ChartAxes.XAxis] : Axes[ChartAxes.XTopAxis];
                    if (axisX != null)
                    {
                        // A discrete input parameter is drawn as steps; continuous input
                        // parameters and everything else, including design point assignments, are
                        // drawn as solid lines.
                        if (axisX.Type == @"InputParameter")
                        {
                            ParameterNature nature;
                            using (context.ContainerReadLock(axisX.Container))
                            {
                                nature = (ParameterNature)context.Project.GetProperty(axisX, @"Nature");
                            }

                            // discrete parameters are step functions
                            if (nature == ParameterNature.Discrete)
                            {
                                renderStyle.SetProperty(@"LineStyle", LineStyles.Step);
                            }
                            else
                            {
                                renderStyle.SetProperty(@"LineStyle", LineStyles.Solid);
                            }
                        }
                        else
                        {
                            renderStyle.SetProperty(@"LineStyle", LineStyles.Solid);
                        }
                    }
                }
            }

            // Axis labels are set after the write lock is released; an axis without data gets an
            // empty label.
            SetEntityPropertyCommand.InvokeAndWait(context, xAxis, @"Label", xName);
            SetEntityPropertyCommand.InvokeAndWait(context, yAxis, @"Label", yName);
        }

        // --------------------------------------------------------------------

        private void UpdateDataVariable(
            IFullContext context, IDXDataTable table, IEnumerable<int> validIndexes, IDXParameterSetHelper paramSetHelper,
            EvaluationContainer container, DataReference parameter, DataReference dataVar)
        {
            // One value is collected per valid row index, in the order of validIndexes.
            var data = new List<double>();

            var paramDisplayText = string.Empty;
            var quantityName = string.Empty;
            var units = string.Empty;

            // Gets the data from the design points table.
            if (parameter != null)
            {
                var paramData = context.Project.TryBind<DXParameterDataObject>(parameter);

                // idx counts parameters walked from First with the same filter value, so when the
                // matching reference is found it is the parameter's column in the table; e.g. a
                // match on the third parameter gives column 2.
                var idx = 0;
                IParameterItf param;
                lock (Addin.Locker)
                {
                    param = paramSetHelper.First(256);
                    while (param != null)
                    {
                        var paramRef = container.GetParameterDataReference(context, param.ID);
                        if (paramRef == parameter)
                        {
                            break;
                        }

                        param = paramSetHelper.Next();
                        idx++;
                    }
                }

                // Found the corresponding parameter.
                if (param != null)
                {
                    // Discrete input parameters need a mapping from stored level index to plotted
                    // value, built the same way as the discrete axis labels.
                    paramDisplayText = paramData.GetDisplayName(DisplayParameterFullName);
                    List<int> discreteLevelValues = null;
                    var inputParam = paramData as InputParameterDataObject;
                    if (inputParam != null && inputParam.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                    {
                        discreteLevelValues = new List<int>(inputParam.DiscreteLevelValues.Count);
                        if (inputParam.DiscreteType == InputParameterDataObject.enumDiscreteType.eInteger)
                        {
                            discreteLevelValues.AddRange(inputParam.DiscreteLevelValues.Select(level => Convert.ToInt32(level)));
                        }
                        else
                        {
                            for (int i = 1; i <= inputParam.DiscreteLevelValues.Count; i++)
                            {
                                discreteLevelValues.Add(i);
                            }
                        }
                    }

                    lock (Addin.Locker)
                    {
                        foreach (var index in validIndexes)
                        {
                            // Table cells are read under the shared lock, by row from validIndexes
                            // and by the column found above.
                            var value = table[index, idx];

                            // An empty cell is plotted as zero.
                            if (value == null)
                            {
                                data.Add(0);
                            }
                            else if (discreteLevelValues == null)
                            {
                                // Values of continuous parameters are converted with the invariant
                                // culture.
                                data.Add(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                // A discrete value is an index into the level list: with integer
                                // levels [10, 20, 40] a stored 2 plots as 40, while with
                                // non-integer levels it plots as 3.
                                data.Add(Convert.ToDouble(discreteLevelValues[Convert.ToInt32(value)]));
                            }
                        }
                    }
                }

                // Quantity and units are taken whenever a parameter is given, even if no matching
                // column was found and the data list stays empty.
                quantityName = paramData.QuantityName;
                units = paramData.DataUnits;
            }

            // All four properties are written together, so a null parameter leaves empty strings
            // and an empty list behind.
            using (context.ContainerWriteLock(dataVar.Container))
            {
                var pairs = new Dictionary<string, object>(4)
                            {
                                {@"Quantity", quantityName},
                                {@"Units", units},
                                {@"DisplayText", paramDisplayText},
                                {@"VariableData", data}
                            };
                context.Project.SetProperties(dataVar, pairs);
            }
        }

        // --------------------------------------------------------------------

        private void UpdateGridLines(IProtectedContext context)
        {
            // To display GridLines, there can be no more than 2 axes (either one of each or a pair on one side)
            var num = Axes.Values.Count(dataref => dataref != null);
            // Example: bottom X and left Y assigned gives a count of 2 and grids shown; assigning
            // the top X axis as well raises it to 3 and hides the grid on all four axes.
            var show = num <= 2;

            // The same visibility goes to every axis, assigned or not, and each update is sent
            // asynchronously.
            SetEntityPropertyCommand.InvokeAsync(context, XBottomAxis, @"ShowGrid", show);
            SetEntityPropertyCommand.InvokeAsync(context, YLeftAxis, @"ShowGrid", show);
            SetEntityPropertyCommand.InvokeAsync(context, XTopAxis, @"ShowGrid", show);
            SetEntityPropertyCommand.InvokeAsync(context, YRightAxis, @"ShowGrid", show);
        }

        #endregion
    }
}
