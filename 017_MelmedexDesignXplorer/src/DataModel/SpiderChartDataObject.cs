/*
 * Builds and keeps up to date a spider (multi-axis) chart that plots one response point's value
 * for each output parameter. Create makes a one-element string labels variable and the chart.
 * Then, for each parameter the set helper yields for the output job-action flags, it makes a
 * double data variable and a chart axis variable, stored in DataVariables and Variables under the
 * same parameter key. Update writes the response point's values into the data variables and widens
 * the axis bounds to fit them, SetParameterEnabled switches an axis on or off, and Delete gathers
 * the owned variables. ExportData turns the same data into table lines. The other methods index
 * the dictionaries that Create fills, so Create must run first, and every First/Next call on the
 * parameter set helper is made under Addin.Locker.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Data;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities.FormatWriter;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Registered under EntityType and flagged as response-point dependent: Create, Update and
    /// ExportData all read the ResponsePoint reference to get the label text and values.
    /// </summary>
    [DataEntity(EntityType, MemberApplicabilityHandler = typeof(BaseChartDataObjectMemberApplicabilityHandler), IsParameterizable = false, Label = "Spider", Exposure = ExposureLevel.Style)]
    [DXChart(enumChartType.Spider, IconName = "DXSpiderChart", IsResponsePointDependent = true)]
    public class SpiderChartDataObject : BaseChartDataObject
    {
        #region Constants

        public const string EntityType = "SpiderChart";
        public const string ChartTypeName = "Spider";

        #endregion // Constants

        #region Spec

        #region Hidden

        /// <summary>
        /// Reference to the one-element string variable holding the response point's display text;
        /// it is the label source handed to the chart in Create and is set to null by Delete once
        /// queued.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Output)]
        public DataReference Labels;

        /// <summary>
        /// Maps each parameter reference to the double variable holding its value: Update writes a
        /// one-element list into it and ExportData reads element 0.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Output)]
        public Dictionary<DataReference, DataReference> DataVariables;

        /// <summary>
        /// Maps each parameter reference to the chart axis variable returned by AddVariableToChart;
        /// bounds, label, relative order and Enabled are written on these entries.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Output)]
        public Dictionary<DataReference, DataReference> Variables;

        #endregion // Hidden

        #endregion // Spec

        #region Public Methods

        public SpiderChartDataObject(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
        {
            // Enabling is offered for outputs but not inputs, matching Create, which only walks
            // parameters with output job-action flags.
            SupportEnablingInput = false;
            SupportEnablingOutput = true;
        }

        #region DataObject Methods

        public override void Create(IFullContext context, DataReference model)
        {
            base.Create(context, model);

            EvaluationContainer parentContainer = Container as EvaluationContainer;
            IDXMetaModel dxModel = context.Project.Bind<IDXMetaModel>(model);

            IParameterSetItf parameterSet = dxModel.ParameterSet;
            IDXParameterSetHelper parameterSetHelper = new DXParameterSetHelper();
            parameterSetHelper.ParameterSet = parameterSet;

            // Shared prefix for the objects made here, so an identifier X yields "X_Labels" and
            // "X_Chart".
            string dataIdentifier = GetDataIdentifier().BaseName;

            // Create the labels object.
            string labelsName = dataIdentifier + "_Labels";
            VariableDataObjectString labelsVar;

            // The new variable is created inside the parent container, so that container is held
            // under a write lock while it is built and filled.
            using (context.ContainerWriteLock(parentContainer.ContainerReference))
            {
                labelsVar = new VariableDataObjectString(labelsName, parentContainer);
                // The initial label is the response point's display text; Update rewrites it from
                // the bound response point.
                string responsePointName = (string) context.Project.GetProperty(ResponsePoint, "DisplayText");
                labelsVar.VariableData = new[] { responsePointName };
            }

            // Create the chart.
            _title = Message.Format("Spider Chart");

            string chartName = dataIdentifier + "_Chart";
            // InvokeAndWait blocks until the chart exists, because Chart is used right away by
            // SetRenderStyle and by every AddVariableToChart call in the loop.
            Chart = CreateMultiAxisChart.InvokeAndWait(
                context,
                chartName,
                _title,
                labelsVar.GetDataReference(),
                MultiAxisChart.ChartStyle.Spider);

            Labels = labelsVar.GetDataReference();
            DataVariables = new Dictionary<DataReference, DataReference>();
            Variables = new Dictionary<DataReference, DataReference>();

            // One colour entry each, since the chart gets a single series for the single response
            // point.
            List<Color> lineColors = new List<Color>(1);
            List<Color> fillColors = new List<Color>(1);

            ColorWheel cw = new ColorWheel();
            Color lineColor = cw.Next();
            lineColors.Add(lineColor);
            // The fill keeps the upper three bytes of the line colour and sets the low byte to
            // 0x22; for example, 0x3366CCFF masks to 0x3366CC00 and becomes 0x3366CC22.
            fillColors.Add(new Color((lineColor.ToUInt() & 0xFFFFFF00) + 0x22));

            // Sent with InvokeAsync, so Create does not wait for the styling to be applied before
            // adding variables.
            SetRenderStyle.Create(Chart)
                .SetLineStyle(RenderStyle.LineStyles.Solid)
                .SetFillStyle(RenderStyle.FillStyles.Gradient)
                .SetSmoothing(true)
                .SetLineColors(lineColors)
                .SetFillColors(fillColors)
                .InvokeAsync(context);

            // Axis order follows the helper's iteration order: the first parameter gets
            // RelativeOrder 1, the next 2, and so on.
            int relativeOrder = 1;
            IParameterItf dxParameter;

            lock (Addin.Locker)
            {
                dxParameter = parameterSetHelper.First(DesignXplorerSupport.DesignXplorerJobAction.OUTPUT_RESPONSESURFACE |
                                                       DesignXplorerSupport.DesignXplorerJobAction.OUTPUT_SIMULATION |
                                                       DesignXplorerSupport.DesignXplorerJobAction.OUTPUT_DERIVED_SIMULATION);
            }

            // The helper returns null after the last matching parameter, which ends the loop; if
            // no parameter matches, the chart gets no axes.
            while (dxParameter != null)
            {
                DataReference parameter = parentContainer.GetParameterDataReference(context, dxParameter.ID);
                DXParameterDataObject parameterObj = context.Project.TryBind<DXParameterDataObject>(parameter);

                // Create the Variables
                string variableName = "Var_" + parameter.Name;
                VariableDataObjectDouble variable;

                using (context.ContainerWriteLock(parentContainer.ContainerReference))
                {
                    variable = new VariableDataObjectDouble(variableName, parentContainer);
                }

                // Add the Variables to the Chart
                DataReference chartVariable = AddVariableToChart.InvokeAndWait(
                    context,
                    Chart,
                    variable.GetDataReference(),
                    parameterObj.GetDisplayName(DisplayOptions.DisplayParameterIds.DisplayParameterFullName));

                // Capacity 6 matches the six properties added below.
                Dictionary<string, object> propertiesToSet = new Dictionary<string, object>(6);

                using (context.ContainerReadLock(parameter.Container))
                {
                    double parameterMin = (double) context.Project.GetProperty(parameter, "LowerBound");
                    double parameterMax = (double) context.Project.GetProperty(parameter, "UpperBound");

                    // The double bounds are turned into floats through RoundToLowerFloat and
                    // RoundToUpperFloat. Bounds and filter bounds are given the same values, and
                    // AutoBounds is written as false next to them.
                    float min = RoundToLowerFloat(parameterMin);
                    float max = RoundToUpperFloat(parameterMax);

                    propertiesToSet.Add("BoundsMin", min);
                    propertiesToSet.Add("FilterBoundsMin", min);

                    propertiesToSet.Add("BoundsMax", max);
                    propertiesToSet.Add("FilterBoundsMax", max);

                    propertiesToSet.Add("AutoBounds", false);

                    propertiesToSet.Add("RelativeOrder", relativeOrder);
                }

                // All six properties go to the chart variable in one SetProperties call under its
                // own container's write lock.
                using (context.ContainerWriteLock(chartVariable.Container))
                {
                    context.Project.SetProperties(chartVariable, propertiesToSet);
                }

                // Dictionary.Add throws on a duplicate key, so each parameter may appear only once
                // in the helper's iteration.
                DataVariables.Add(parameter, variable.GetDataReference());
                Variables.Add(parameter, chartVariable);

                // Parameter is enabled by default.
                base.SetParameterEnabled(context, parameter, true);

                lock (Addin.Locker)
                {
                    // Next is called under the same lock as First, because the helper keeps its
                    // position between calls.
                    dxParameter = parameterSetHelper.Next();
                }
                ++relativeOrder;
            }
        }

        /// <summary>
        /// A thrown exception marks the object OutOfDateWithError, is traced, and is rethrown. A
        /// missing evaluation object returns without setting IsUpToDate, so a later Update tries
        /// again. A missing response point still ends with IsUpToDate set to true, with no values
        /// written.
        /// </summary>
        public override void Update(IFullContext context, List<string> modifiedProperties)
        {
            try
            {
                base.Update(context, modifiedProperties);

                if (IsUpToDate)
                {
                    return;
                }

                DXEvaluationDataObject evaluationObj = Addin.GetEvaluationObject(context, this.Model, "ChartEvaluation");

                if (evaluationObj == null)
                {
                    return;
                }

                // Update the initial data (if any).
                ResponsePointDataObject responsePoint = context.Project.TryBind<ResponsePointDataObject>(ResponsePoint);

                if (responsePoint != null)
                {
                    // Labels
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        context.Project.SetProperty(Labels, "VariableData", new[] { responsePoint.DisplayText });
                    }

                    List<DataReference> parameters;

                    using (context.ContainerReadLock(evaluationObj.Model.Container))
                    {
                        // Every output listed here must have entries in DataVariables and
                        // Variables from Create; indexing an unregistered one throws
                        // KeyNotFoundException.
                        parameters = Addin.GetOutputsFromContainerNoLock(context, evaluationObj.Model.Container);
                    }

                    // One dictionary is reused for every parameter and cleared before each of its
                    // two uses.
                    Dictionary<string, object> propertiesToSet = new Dictionary<string, object>(5);

                    foreach (DataReference parameter in parameters)
                    {
                        OutputParameterDataObject parameterObj = context.Project.TryBind<OutputParameterDataObject>(parameter);
                        // Parsed with the invariant culture, so an expression such as "1.5" is
                        // read the same way whatever the user's locale is.
                        double convertValue = Convert.ToDouble(responsePoint.Expressions[parameter], CultureInfo.InvariantCulture);

                        List<double> varData = new List<double>(1);
                        varData.Add(convertValue);
                        propertiesToSet.Clear();

                        propertiesToSet.Add("Quantity", parameterObj.QuantityName);
                        propertiesToSet.Add("Units", parameterObj.DataUnits);
                        propertiesToSet.Add("VariableData", varData);

                        using (context.ContainerWriteLock(Container.ContainerReference))
                        {
                            context.Project.SetProperties(DataVariables[parameter], propertiesToSet);
                        }

                        float min = Convert.ToSingle(parameterObj.GetLowerBound(true));
                        float max = Convert.ToSingle(parameterObj.GetUpperBound(true));

                        // UserValue is the converted value.
                        // We have to convert to user units in order to have expected axis' min/max.
                        // Effective value can be outside of design range, so we adjust min/max accordingly.
                        convertValue = parameterObj.ConvertDataUnitAsUserUnit(convertValue, null);

                        // Comparisons are made in float, matching the bound type. For example,
                        // with bounds 0 and 10 and a user-unit value of 12.3, min stays 0 and max
                        // becomes RoundToUpperFloat(12.3).
                        if ((float) convertValue < min)
                        {
                            min = RoundToLowerFloat(convertValue);
                        }
                        if ((float) convertValue > max)
                        {
                            max = RoundToUpperFloat(convertValue);
                        }

                        propertiesToSet.Clear();
                        propertiesToSet.Add("BoundsMin", min);
                        propertiesToSet.Add("FilterBoundsMin", min);

                        propertiesToSet.Add("BoundsMax", max);
                        propertiesToSet.Add("FilterBoundsMax", max);

                        // The label is read under a read lock and compared first, so Label is only
                        // written when the display name has changed.
                        DataReference variable = Variables[parameter];
                        string label;

                        using (context.ContainerReadLock(variable.Container))
                        {
                            label = (string) context.Project.GetProperty(variable, "Label");
                        }

                        string newLabel = parameterObj.GetDisplayName(DisplayOptions.DisplayParameterIds.DisplayParameterFullName);

                        if (label != newLabel)
                        {
                            propertiesToSet.Add("Label", newLabel);
                        }

                        // Bounds, filter bounds and any new label are written in one call under
                        // the chart variable's container write lock.
                        using (context.ContainerWriteLock(variable.Container))
                        {
                            context.Project.SetProperties(variable, propertiesToSet);
                        }
                    }
                }
                IsUpToDate = true;
            }
            catch (Exception e)
            {
                SetErrorState(UpdatableEntityState.OutOfDateWithError, e);
                TraceWriter.WriteLine(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// The chart variable's Enabled property is written only when the base call returns true,
        /// and the base result is returned either way. Variables must already hold the parameter,
        /// which Create ensures for the parameters it walked.
        /// </summary>
        public override bool SetParameterEnabled(IFullContext context, DataReference parameter, bool isEnabled)
        {
            if (base.SetParameterEnabled(context, parameter, isEnabled))
            {
                DataReference variable = Variables[parameter];

                using (context.ContainerWriteLock(variable.Container))
                {
                    context.Project.SetProperty(variable, "Enabled", isEnabled);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the base objects plus the labels variable and the data variables for the caller
        /// to delete. The fields are set to null here, so a second call adds nothing further from
        /// them.
        /// </summary>
        public override IEnumerable<DataObject> Delete(IFullContext context)
        {
            List<DataObject> toDelete = new List<DataObject>(base.Delete(context));

            // Protect the container
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                // Bind results that are null are skipped, so only existing variables end up in the
                // list.
                if (Labels != null)
                {
                    VariableDataObjectString labelsVar = context.Project.Bind<VariableDataObjectString>(Labels);

                    if (labelsVar != null)
                    {
                        toDelete.Add(labelsVar);
                    }
                    Labels = null;
                }

                if (DataVariables != null)
                {
                    toDelete.AddRange(DataVariables.Values
                        .Select(dataRef => context.Project.Bind<VariableDataObjectDouble>(dataRef))
                        .Where(dataVar => dataVar != null));

                    DataVariables.Clear();
                    DataVariables = null;
                }
            }
            return toDelete;
        }

        #endregion // DataObject Methods

        #region Export Methods

        /// <summary>
        /// The output begins with the response point block, if there is one, followed by a null
        /// entry that separates it from the chart data. Next come six lines: the title, names,
        /// IMIDs, values, minimums and maximums. Each row starts with its caption cell and gets one
        /// cell per enabled parameter, in helper order, so the columns line up across rows.
        /// </summary>
        public override IEnumerable<LineFields> ExportData(IQueryContext context)
        {
            List<LineFields> data = new List<LineFields>();

            // Export Response Point
            if (ResponsePoint != null)
            {
                data.AddRange(ExportResponsePointData(context));
                data.Add(null);
            }

            // Add the Chart Data.
            CommentedLineFields chartHeader = new CommentedLineFields(1);

            using (context.ContainerReadLock(Chart.Container))
            {
                // The header holds one field, the chart's current Title property.
                chartHeader.Add((string) context.Project.GetProperty(Chart, "Title"));
            }
            LineFields responsePoint = new LineFields();

            using (context.ContainerReadLock(ResponsePoint.Container))
            {
                responsePoint.Add((string) context.Project.GetProperty(ResponsePoint, "DisplayText"));
            }
            EvaluationContainer parentContainer = Container as EvaluationContainer;
            IDXMetaModel dxModel = context.Project.Bind<IDXMetaModel>(Model);

            IParameterSetItf parameterSet = dxModel.ParameterSet;
            IDXParameterSetHelper parameterSetHelper;

            lock (Addin.Locker)
            {
                parameterSetHelper = new DXParameterSetHelper();
                parameterSetHelper.ParameterSet = parameterSet;
            }

            IParameterItf dxParameter;

            lock (Addin.Locker)
            {
                dxParameter = parameterSetHelper.First(
                    DesignXplorerSupport.DesignXplorerJobAction.OUTPUT_RESPONSESURFACE |
                    DesignXplorerSupport.DesignXplorerJobAction.OUTPUT_SIMULATION |
                    DesignXplorerSupport.DesignXplorerJobAction.OUTPUT_DERIVED_SIMULATION);
            }

            // Commented line holding the column names; each enabled parameter adds a name with its
            // units to it.
            CommentedLineFields parameters = new CommentedLineFields();

            // Limited support of translations in tabular format.
            parameters.Add(Message.Format("Name"));
            
            LineFields imid = new LineFields();

            // Limited support of translations in tabular format.
            imid.Add(Message.Format("Name"));
            LineFields mins = new LineFields();

            // Limited support of translations in tabular format.
            mins.Add(Message.Format("Minimums"));
            LineFields maxs = new LineFields();

            // Limited support of translations in tabular format.
            maxs.Add(Message.Format("Maximums"));

            // The container stays read-locked for the whole walk, since DataVariables entries are
            // read inside it.
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                while (dxParameter != null)
                {
                    DataReference parameter = parentContainer.GetParameterDataReference(context, dxParameter.ID);

                    // Disabled parameters are skipped in every row, but the helper still advances
                    // past them below.
                    if (ParameterEnabled(parameter))
                    {
                        DataReference variable = DataVariables[parameter];

                        OutputParameterDataObject dxParameterObj = context.Project.TryBind<OutputParameterDataObject>(parameter);
                        string name = dxParameterObj.DisplayText;

                        // Units are appended only when present: "Mass" with DataUnits "kg" becomes
                        // "Mass (kg)", and without units it stays "Mass".
                        if (!String.IsNullOrEmpty(dxParameterObj.DataUnits))
                        {
                            name = name + " (" + dxParameterObj.DataUnits + ")";
                        }
                        parameters.Add(name);
                        imid.Add(dxParameterObj.IMID);

                        // Update stores a one-element list, so element 0 is the response point's
                        // value for this parameter.
                        List<double> varData = (List<double>) context.Project.GetProperty(variable, "VariableData");
                        responsePoint.Add(varData[0]);

                        DataReference chartVariable = Variables[parameter];

                        using (context.ContainerReadLock(chartVariable.Container))
                        {
                            // The chart variable's bounds are copied as raw objects, which are the
                            // floats written by Create or Update.
                            ReadOnlyDictionary<string, object> properties = context.Project.GetProperties(chartVariable);
                            mins.AddObject(properties["BoundsMin"]);
                            maxs.AddObject(properties["BoundsMax"]);
                        }
                    }

                    lock (Addin.Locker)
                    {
                        dxParameter = parameterSetHelper.Next();
                    }
                }
            }
            data.Add(chartHeader);
            data.Add(parameters);
            data.Add(imid);
            data.Add(responsePoint);
            data.Add(mins);
            data.Add(maxs);

            return data;
        }

        #endregion // Export Methods

        #endregion // Public Methods
    }
}
