/*
 * Maintains a parallel-coordinates chart of design points, with one chart axis per parameter and
 * one polyline per plotted design point. Create builds a string variable for row labels, the
 * multi-axis chart, and, for every parameter matching _paramFilter, a double data variable (kept
 * in DataVariables) plus the chart variable returned by AddVariableToChart (kept in Variables),
 * both keyed by the same parameter reference. Update later reads the evaluation's design-points
 * table, refreshes axis bounds and labels, fills each data variable with the values of the plotted
 * rows, writes the row labels and recolours the lines. Enabling or disabling parameters goes
 * through SetParameterEnabledOptionalUpdate, which copies the state onto the chart variable and
 * reruns Update with "Enabled" as the modified property. ExportData writes the plotted rows that
 * lie inside every enabled axis's filter range, and the IChartDataModelAccess members report the
 * values of a hovered or selected row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;

#region Explicit namespace qualifiers
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Controller;
using Melmedex.Graphics.Data;
using Melmedex.Core.Locale;
using Melmedex.Utilities.FormatWriter;

using Melviren.ComponentSystem;
using Melmedex.Utilities.Collections;

using IEnumerable = System.Collections.IEnumerable;
using TraceWriter = Melmedex.Utilities.TraceWriter;
using Message = Melmedex.Core.Locale.Message;
using IDesignSet = Melmedex.DesignXplorer.Utils.IDesignSet;
using IDXMetaModel = Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel;
#endregion

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Chart data entity registered as a parallel chart. Within this class, Variables and
    /// DataVariables are filled only by Create. Update, Delete, ExportData and the selection
    /// members therefore rely on Create having run first. They also rely on the parameter-set
    /// helper still producing the same parameters in the same order, because that order is used as
    /// the column order.
    /// </summary>
    [DXChart(enumChartType.eParallelChart, IconName = "DXSamplesChart")]
    [DataEntity("DesignPointsParallelChart",
                Label = "Parameters Parallel",
                IsParameterizable = false,
                Exposure = ExposureLevel.None,
                MemberApplicabilityHandler = typeof(BaseChartDataObjectMemberApplicabilityHandler))]
    public class DesignPointsParallelChartDataObject :
        BaseChartDataObject,
        IChartDataModelAccess
    {
        #region Constructors

        /// <summary>
        /// SupportEnablingOutput starts false; Update later sets it according to whether any design
        /// point is solved, while input parameters can be toggled from the start.
        /// </summary>
        public DesignPointsParallelChartDataObject(
            string name,
            Melmedex.Core.DataModel.DataObjects.DataObjectContainer owningContainer)
            : base (name, owningContainer)
        {
            this.SupportEnablingInput  = true;
            this.SupportEnablingOutput = false;
            this._title = Message.Format("Parameters Parallel Chart");
        }

        #endregion

        // Declare the entity type string for the DesignPointsParallelChartDataObject
        public const string EntityType = "DesignPointsParallelChart";
        public const string ChartTypeName = "DesignPointsParallel";

        /// <summary>
        /// Filter passed to helper.First to choose the parameters that become chart axes. Create,
        /// Update and ExportData all iterate with it, and a parameter's position in that iteration
        /// is its design-points table column in Update and its export column in ExportData.
        /// </summary>
        private const int _paramFilter = 256;
        /// <summary>
        /// Filter passed to helper.First for the parameters that Create disables without an update
        /// and that Update enables again once every design point is solved.
        /// </summary>
        private const int _outputParamFilter = 4360;

        /// <summary>
        /// Reference to the string variable holding one row label per plotted design point. The
        /// chart is created with it as its label source, and Delete returns that object and sets
        /// this field back to null.
        /// </summary>
        [SpecAttribute(Exposure = ExposureLevel.Internal, Default = null)]
        public DataReference Labels;

        /// <summary>
        /// Maps each plotted parameter to its chart-side variable, which carries the axis
        /// properties: bounds, filter bounds, AutoBounds, label, RelativeOrder and Enabled.
        /// </summary>
        [SpecAttribute(Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> Variables;

        /// <summary>
        /// Maps each plotted parameter to the double variable whose VariableData holds that
        /// parameter's value for every plotted design point, in plotted-row order.
        /// </summary>
        [SpecAttribute(Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> DataVariables;

        [SpecAttribute(Exposure = ExposureLevel.Internal)]
        public List<Melmedex.Utilities.Color> Colors;

        /// <summary>
        /// Row index stored by SetSingleSelectedPoint and read by GetSelectedChartPointQualifiers;
        /// null means that no point is selected.
        /// </summary>
        private uint? _selectedPoint = null;

        #region Create

        /// <summary>
        /// Builds the chart and its per-parameter variables, then disables the output parameters.
        /// IsInitialized is false until the last step, so none of the enable or disable calls made
        /// here can trigger Update on a chart that is only partly built.
        /// </summary>
        public override void Create(
            IFullContext           context,
            DataReference          model)
        {
            base.Create(context, model);

            this.DisplayParameterFullName = false;
            this.IsInitialized            = false;
            // The evaluation container supplies the parameter references that key both
            // dictionaries.
            EvaluationContainer         container = this.Container as EvaluationContainer;

            // We need to pass a name for the labels
            string                      baseName = this.GetDataIdentifier().BaseName;
            // Child object names derive from this object's base name. For example, a base name
            // Chart1 gives Chart1_Labels, Chart1_Chart and Chart1_Var_ followed by each
            // parameter's base name.
            string                      labelsName = baseName + "_Labels";
            VariableDataObjectString    labels;
            // New data objects are created inside the container, so the container's write lock is
            // held only for that construction.
            using (context.ContainerWriteLock(container.ContainerReference))
            {
                labels = new VariableDataObjectString(labelsName, container);
            }

            string                      chartName = baseName + "_Chart";
            // The labels variable must exist first because its reference is given to the chart as
            // the label source. InvokeAndWait returns the chart reference synchronously, so it can
            // be stored and used by the calls below.
            this.Chart = CreateMultiAxisChart
                                    .InvokeAndWait(
                                                context,
                                                chartName,
                                                this._title,
                                                labels.GetDataReference());
            this.Labels = labels.GetDataReference();

            // Set up the default render styles
            SetRenderStyle.Create()
                .SetRenderObject(this.Chart)
                .SetLineStyle (RenderStyle.LineStyles.Line)
                .SetFillStyle (RenderStyle.FillStyles.None)
                .SetDotStyle(RenderStyle.DotStyles.Plus)
                .SetSymbolSize(5)
                .SetLineWidth(2)
                .SetSmoothing(true)
                .InvokeAsync(context);

            // Inputs
            IDXMetaModel        metamodel = context.Project.Bind<IDXMetaModel>(model);
            // The helper walks the meta-model's parameter set. First(filter) starts an iteration
            // and Next continues it until it returns null.
            IParameterSetItf    paramset = metamodel.ParameterSet;
            IDXParameterSetHelper   helper = new DXParameterSetHelper();
            helper.ParameterSet = paramset;

            // Create a variable, and add it to the chart, for each parameter
            int              order = 1;

            IParameterItf  prmItf;
            // Each call to the helper is made under Addin.Locker, the lock this code takes around
            // every parameter-set and design-table access.
            lock (Addin.Locker)
            {
                prmItf = helper.First(_paramFilter);
            }
            // Each pass builds one axis. The order counter starts at 1 and becomes the axis
            // RelativeOrder, so axes follow the helper's iteration order.
            while (prmItf != null)
            {
                DataReference   prm = container.GetParameterDataReference(context, prmItf.ID);
                DXParameterDataObject   prmData = context.Project.TryBind<DXParameterDataObject>(prm);
                List<double>    dataPoints = new List<double>();

                string          varName = baseName + "_Var_" + prm.BaseName;
                VariableDataObjectDouble    varData;
                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    varData = new VariableDataObjectDouble(varName, container);
                }
                // The data variable starts with an empty list; Update fills it once design points
                // are available.
                varData.VariableData = dataPoints;
                // Units and quantity are copied from the parameter so the axis values carry the
                // parameter's units.
                varData.Units        = prmData.DataUnits;
                varData.Quantity     = prmData.QuantityName;

                // Both dictionaries are keyed by this parameter reference. Update, ExportData and
                // SetParameterEnabledOptionalUpdate look the parameter up directly by that
                // reference.
                this.DataVariables.Add(prm, varData.GetDataReference());

                // AddVariableToChart returns a chart-side variable that is separate from varData.
                // The axis properties below are set on this chart-side variable.
                DataReference    variable = AddVariableToChart
                                       .InvokeAndWait(
                                                    context,
                                                    this.Chart,
                                                    varData.GetDataReference(),
                                                    prmData.GetDisplayName(this.DisplayParameterFullName),
                                                    null);
                this.Variables.Add(prm, variable);

                // Marks the parameter as enabled through the base implementation directly. This
                // bypasses this class's override, so no Update is requested.
                base.SetParameterEnabled(context, prm, true);

                Dictionary<string, object>      props = new Dictionary<string, object>(6);
                // The parameter's properties are read under its own container's read lock, and the
                // props dictionary is assembled inside that lock.
                using (context.ContainerReadLock(prm.Container))
                {
                    ReadOnlyDictionary<string, object>  prmProps = context.Project.GetProperties(prm);

                    bool                isIndependent = false;
                    // Only an input parameter whose Type property is eIndependent gets automatic
                    // bounds. Every other parameter gets fixed bounds, which are computed below.
                    if (prm.Type == "InputParameter" &&
                        enumSimulationType.eIndependent == (enumSimulationType)prmProps["Type"])
                        isIndependent = true;

                    if (isIndependent)
                    {
                        props.Add("AutoBounds", true);
                    }
                    else
                    {
                        double lower, upper;

                        // For a discrete input parameter, the bounds come from its levels rather
                        // than from its lower and upper bound.
                        if (prm.Type == "InputParameter" &&
                            ParameterNature.eNatureDiscrete == (ParameterNature)prmProps["Nature"])
                        {
                            InputParameterDataObject    inputPrm = context.Project.TryBind<InputParameterDataObject>(prm);

                            // Integer levels use the smallest and largest level. For example,
                            // levels {4, 1, 8} sort to {1, 4, 8}, which gives bounds 1 and 8.
                            if (InputParameterDataObject.enumDiscreteType.eInteger == inputPrm.DiscreteType)
                            {
                                List<double>    levelVals = new List<double>(inputPrm.GetIntegerDiscreteLevelsAsDouble());
                                levelVals.Sort();
                                lower = levelVals[0];
                                upper = levelVals[levelVals.Count - 1];
                            }
                            else
                            {
                                // Other discrete parameters are plotted by level position. Three
                                // levels therefore give bounds 1 to 3, which matches the 1-based
                                // positions Update writes for string levels.
                                lower = 1.0;
                                upper = inputPrm.DiscreteLevelValues.Count;
                            }
                        }
                        else
                        {
                            // Continuous parameters use their own lower and upper bound, read with
                            // the same false argument as in Update.
                            lower = prmData.GetLowerBound(false);
                            upper = prmData.GetUpperBound(false);
                        }
                        // RoundToLowerFloat and RoundToUpperFloat are applied to the lower and
                        // upper bound respectively. The results are converted from data values to
                        // user values and cast to float for the chart.
                        float       floatLower = (float)Addin.ConvertDataValueToUserValue(
                                                                            context,
                                                                            prm,
                                                                            RoundToLowerFloat(lower));
                        float       floatUpper = (float)Addin.ConvertDataValueToUserValue(
                                                                            context,
                                                                            prm,
                                                                            RoundToUpperFloat(upper));
                        // The filter range starts equal to the axis range, so no design point is
                        // filtered out when the chart is first built.
                        props.Add("BoundsMin", floatLower);
                        props.Add("FilterBoundsMin", floatLower);
                        
                        props.Add("BoundsMax", floatUpper);
                        props.Add("FilterBoundsMax", floatUpper);

                        props.Add("AutoBounds", false);
                    }

                    // Filter bounds are enabled on every axis, including auto-bounded ones, which
                    // get no filter range here.
                    props.Add("IsFilterBoundsEnabled", true);

                    props.Add("RelativeOrder", order);  // mean for sequential order if not specified
                }
                // The properties are applied asynchronously, after the parameter's read lock has
                // been released.
                SetEntityPropertiesCommand.InvokeAsync(context, variable, props);

                lock (Addin.Locker)
                {
                    prmItf = helper.Next();
                }
                ++order;
            }

            // Outputs, disable by default
            lock (Addin.Locker)
            {
                // The second iteration disables the output parameters with performUpdate false;
                // because IsInitialized is still false, no Update could run here in any case.
                prmItf = helper.First(_outputParamFilter);
            }
            while (prmItf != null)
            {
                DataReference    prm = container.GetParameterDataReference(context, prmItf.ID);
                SetParameterEnabledOptionalUpdate(context, prm, false, false);

                lock (Addin.Locker)
                {
                    prmItf = helper.Next();
                }
            }

            // From here on, enabling or disabling a parameter through the public methods can
            // trigger Update.
            this.IsInitialized = true;
        }

        #endregion

        #region Update

        /// <summary>
        /// Rebuilds the plotted data only when the object is out of date and an evaluation object
        /// named ChartEvaluation with a design-points table exists. If the table is missing or
        /// empty, IsUpToDate stays false. Any exception puts the object into OutOfDateWithError, is
        /// written to the trace and is rethrown.
        /// </summary>
        public override void Update(
            IFullContext                context,
            List<string>                modifiedProperties)
        {
            try
            {
                base.Update(context, modifiedProperties);

                if (this.IsUpToDate == false)
                {
                    // Without an evaluation object there is nothing to plot, and the object stays
                    // out of date.
                    DXEvaluationDataObject  evalObj = Addin.GetEvaluationObject(
                                                                        context,
                                                                        this.Model,
                                                                        "ChartEvaluation");
                    if (evalObj != null)
                    {
                        EvaluationContainer     evalContainer = this.Container as EvaluationContainer;
                        DataReference           tableRef = Addin.GetDesignPointsTable(
                                                                            context,
                                                                            evalObj.Model,
                                                                            evalContainer);

                        if (tableRef != null)
                        {
                            // TryBind may return null, which is folded into hasRows, so an unbound
                            // table is handled like an empty one.
                            IDXDataTable        table = context.Project.TryBind<IDXDataTable>(tableRef);
                            bool                allPointsSolved = true;
                            bool                hasRows;
                            lock (Addin.Locker)
                            {
                                hasRows = (table != null) && (table.DimRow != 0);
                            }

                            if (hasRows)
                            {
                                // Holds the table row indexes that will be plotted, in table
                                // order; every data variable and the labels list follow this
                                // order.
                                List<int>            selectedPointIndexes = new List<int>();

                                lock (Addin.Locker)
                                {
                                    IListCpp          lstCPP = (IListCpp)table.InitialObject;
                                    int               index = 0;
                                    // Rows are scanned in table order. The index of each solved
                                    // design set is kept, and a single unsolved set clears
                                    // allPointsSolved.
                                    foreach (IDesignSet designSet in lstCPP)
                                    {
                                        if (designSet.IsSolved)
                                        {
                                            selectedPointIndexes.Add(index);
                                        }
                                        else
                                            allPointsSolved = false;

                                        ++index;
                                    }
                                }

                                // Outputs can be toggled only after at least one solved point
                                // exists.
                                this.SupportEnablingOutput = (selectedPointIndexes.Count != 0);
                                // When nothing is solved, or the inherited _enabledOutputsCount is
                                // zero, every table row is plotted instead. For example, with 5
                                // rows of which rows 0 and 2 are solved, enabled outputs plot rows
                                // {0, 2}, and zero enabled outputs plot rows {0, 1, 2, 3, 4}.
                                if (!this.SupportEnablingOutput || _enabledOutputsCount == 0) // -> all enabled
                                {
                                    int             count;
                                    lock (Addin.Locker)
                                    {
                                        count = table.DimRow;
                                    }
                                    selectedPointIndexes.Clear();
                                    for (int ii = 0; ii < count; ++ii)
                                        selectedPointIndexes.Add(ii);
                                }

                                if (selectedPointIndexes.Count > 0) // If any solved points are available plot them
                                {
                                    //Prepare the tables here since the retrieval of parameter set will depend on the enabled states of the parameters
                                    IDXMetaModel        metamodel = context.Project.Bind<IDXMetaModel>(this.Model);
                                    IParameterSetItf    paramset = metamodel.ParameterSet;
                                    IDXParameterSetHelper   helper = new DXParameterSetHelper();
                                    helper.ParameterSet = paramset;

                                    // Outputs are switched on only when every row is solved and
                                    // the update was not caused by an enable change, so a disable
                                    // request is not undone by the update it triggers.
                                    // performUpdate is false to avoid entering Update again.
                                    if (allPointsSolved)
                                    {
                                        // Enable ALL results
                                        if ((modifiedProperties == null) || (!modifiedProperties.Contains("Enabled")))
                                        {
                                            IParameterItf   prmItf;
                                            lock (Addin.Locker)
                                            {
                                                prmItf = helper.First(_outputParamFilter);
                                            }
                                            while (prmItf != null)
                                            {
                                                DataReference   outPrm = evalContainer.GetParameterDataReference(context, prmItf.ID);
                                                SetParameterEnabledOptionalUpdate(context, outPrm, true, false);

                                                lock (Addin.Locker)
                                                {
                                                    prmItf = helper.Next();
                                                }
                                            }
                                        }
                                    }

                                    // Update all input and output parameters
                                    {
                                        // This second pass over the same parameters refreshes each
                                        // axis's bounds and label from the current parameter
                                        // definition.
                                        IParameterItf   prmItf;
                                        lock (Addin.Locker)
                                        {
                                            prmItf = helper.First(_paramFilter);
                                        }
                                        while (prmItf != null)
                                        {
                                            DataReference           inputParam = evalContainer.GetParameterDataReference(context, prmItf.ID);
                                            DXParameterDataObject   inputParamObj = context.Project.TryBind<DXParameterDataObject>(inputParam);

                                            // Variables is keyed by the evaluation container's
                                            // parameter reference, the same kind of reference
                                            // Create used as the key.
                                            DataReference           outputParam = this.Variables[inputParam];
                                            bool                    autoBounds;
                                            using (context.ContainerReadLock(outputParam.Container))
                                            {
                                                // AutoBounds is read back from the chart variable,
                                                // so a value changed after Create is respected here.
                                                autoBounds = (bool)context.Project.GetProperty(outputParam, "AutoBounds");
                                            }
                                            Dictionary<string, object>  props = new Dictionary<string, object>(4);

                                            using (context.ContainerReadLock(inputParam.Container))
                                            {
                                                // Fixed bounds are recomputed the same way as in
                                                // Create. Auto-bounded axes get no bounds from this
                                                // code.
                                                if (!autoBounds)
                                                {
                                                    double              lowerBnd;
                                                    double              upperBnd;
                                                    // The discrete check here reads Nature from the
                                                    // parameter interface instead of from the
                                                    // parameter's properties.
                                                    if (ParameterNature.eNatureDiscrete == prmItf.Nature)
                                                    {
                                                        InputParameterDataObject    discreteParam = context.Project.TryBind<InputParameterDataObject>(inputParam);
                                                        if (InputParameterDataObject.enumDiscreteType.eInteger == discreteParam.DiscreteType)
                                                        {
                                                            List<double>    levelVals = new List<double>(discreteParam.GetIntegerDiscreteLevelsAsDouble());
                                                            levelVals.Sort();
                                                            lowerBnd = levelVals[0];
                                                            upperBnd = levelVals[levelVals.Count - 1];
                                                        }
                                                        else
                                                        {
                                                            lowerBnd = 1.0;
                                                            upperBnd = discreteParam.DiscreteLevelValues.Count;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        lowerBnd = inputParamObj.GetLowerBound(false);
                                                        upperBnd = inputParamObj.GetUpperBound(false);
                                                    }
                                                    float       floatLower = (float)Addin.ConvertDataValueToUserValue(
                                                                                                        context,
                                                                                                        inputParam,
                                                                                                        RoundToLowerFloat(lowerBnd));
                                                    float       floatUpper = (float)Addin.ConvertDataValueToUserValue(
                                                                                                        context,
                                                                                                        inputParam,
                                                                                                        RoundToUpperFloat(upperBnd));
                                                    props.Add("BoundsMin", floatLower);
                                                    props.Add("BoundsMax", floatUpper);

                                                    // Filter bounds are reset to the full axis range
                                                    // unless this update came from an enable toggle or a
                                                    // display-name change. In those two cases the
                                                    // current filter range is kept.
                                                    if ((modifiedProperties == null) ||
                                                            (!(modifiedProperties.Contains("Enabled") ||
                                                                modifiedProperties.Contains("DisplayParameterFullName"))))
                                                    {
                                                        props.Add("FilterBoundsMin", floatLower);
                                                        props.Add("FilterBoundsMax", floatUpper);
                                                    }
                                                }

                                                // The label is refreshed on every pass, so switching
                                                // DisplayParameterFullName renames all axes.
                                                props.Add("Label", inputParamObj.GetDisplayName(this.DisplayParameterFullName));
                                            }
                                            // Reading is done under the parameter's read lock, and
                                            // writing under the chart variable's write lock; the
                                            // two locks are taken one after the other, never
                                            // nested.
                                            using (context.ContainerWriteLock(outputParam.Container))
                                            {
                                                context.Project.SetProperties(outputParam, props);
                                            }
                                            lock (Addin.Locker)
                                            {
                                                prmItf = helper.Next();
                                            }
                                        }
                                    }

                                    // All data variables and the labels variable are written while
                                    // this object's container write lock is held.
                                    using (context.ContainerWriteLock(this.Container.ContainerReference))
                                    {
                                        // Update the variable values for all parameters
                                        Dictionary<string, object>      data = new Dictionary<string, object>(3);
                                        // The table column is the parameter's position in the
                                        // helper iteration: the first parameter reads column 0,
                                        // the next one reads column 1, and so on.
                                        int                             column = 0;

                                        {
                                            IParameterItf   prmItf;
                                            lock (Addin.Locker)
                                            {
                                                prmItf = helper.First(_paramFilter);
                                            }
                                            while (prmItf != null)
                                            {
                                                var prmData = evalContainer.GetParameterDataObject(context, prmItf.ID);

                                                DataReference           outputParam = this.DataVariables[prmData.GetDataReference()];
                                                List<double>            dataPoints = new List<double>();
                                                List<double>            levels = null;

                                                // Discrete levels turn a cell value into the plotted
                                                // number. The cell is used as an index into levels;
                                                // for any other parameter, levels stays null and the
                                                // cell value is plotted as is.
                                                InputParameterDataObject    discreteParam = prmData as InputParameterDataObject;
                                                if ((discreteParam != null) &&
                                                    (InputParameterDataObject.enumParameterNature.eNatureDiscrete == discreteParam.Nature))
                                                {
                                                    if (InputParameterDataObject.enumDiscreteType.eInteger == discreteParam.DiscreteType)
                                                    {
                                                        // Levels keep the order returned by
                                                        // GetIntegerDiscreteLevelsAsDouble, unsorted,
                                                        // because the cell value indexes into that order.
                                                        // For example, levels {2, 5, 9} and a cell value of
                                                        // 1 plot 5.
                                                        levels = new List<double>(discreteParam.GetIntegerDiscreteLevelsAsDouble());
                                                    }
                                                    else if (InputParameterDataObject.enumDiscreteType.eString == discreteParam.DiscreteType)
                                                    {
                                                        // String levels become positions 1 to num, so a cell
                                                        // value of 0 plots 1.0, which fits the 1-to-count
                                                        // bounds set for these axes.
                                                        int num = discreteParam.DiscreteLevelValues.Count;

                                                        levels = new List<double>(num);
                                                        for (int vv = 1; vv <= num; ++vv)
                                                            levels.Add(vv);
                                                    }
                                                }

                                                lock (Addin.Locker)
                                                {
                                                    // One value is produced per plotted row, in the
                                                    // order of selectedPointIndexes, so every data
                                                    // variable lines up with the labels point by point.
                                                    foreach (int selectedPointIndex in selectedPointIndexes)
                                                    {
                                                        object  obj = table[selectedPointIndex, column];
                                                        // An empty cell is plotted as 0.0. A numeric cell is
                                                        // converted with the invariant culture, so the
                                                        // result does not depend on the user's locale.
                                                        if (obj == null)
                                                            dataPoints.Add(0.0);
                                                        else if (levels == null)        // just a number => not a string or discrete list
                                                            dataPoints.Add(Convert.ToDouble(obj, CultureInfo.InvariantCulture));
                                                        else
                                                            dataPoints.Add(levels[Convert.ToInt32(obj)]);
                                                    }
                                                }

                                                // The same dictionary is reused for each parameter,
                                                // so it is cleared before every write.
                                                data.Clear();
                                                data.Add("VariableData", dataPoints);

                                                context.Project.SetProperties(outputParam, data);

                                                lock (Addin.Locker)
                                                {
                                                    prmItf = helper.Next();
                                                }
                                                // The column advances together with the helper,
                                                // keeping the column index tied to the parameter
                                                // order.
                                                ++column;
                                            }
                                        }

                                        // Update the row labels.
                                        List<string>    rowLabels = new List<string>(selectedPointIndexes.Count);
                                        lock (Addin.Locker)
                                        {
                                            // Row labels are taken from the table's row names for
                                            // the same plotted indexes, so each label matches its
                                            // polyline.
                                            rowLabels.AddRange(selectedPointIndexes.Select(rowIndex => table.get_NameRow(rowIndex)));
                                        }
                                        context.Project.SetProperty(this.Labels, "VariableData", rowLabels);
                                    }

                                    // set the default render style properties
                                    List<Melmedex.Utilities.Color> colors;
                                    List<Melmedex.Utilities.Color> background;
                                    List<Melmedex.Utilities.Color> outline;
                                    // One colour is generated per plotted design point, so each
                                    // polyline gets its own line, fill and outline colour.
                                    GenerateColorList(selectedPointIndexes.Count, out colors, out background, out outline);
                                    // Reapplies the same style as Create, now with the per-point
                                    // colours; the call is asynchronous.
                                    SetRenderStyle.Create()
                                        .SetRenderObject(this.Chart)
                                        .SetLineStyle (RenderStyle.LineStyles.Line)
                                        .SetFillStyle (RenderStyle.FillStyles.None)
                                        .SetDotStyle(RenderStyle.DotStyles.Plus)
                                        .SetSymbolSize(5)
                                        .SetLineWidth(2)
                                        .SetSmoothing(true)
                                        .SetLineColors(colors)
                                        .SetFillColors(background)
                                        .SetOutlineColors(outline)
                                        .InvokeAsync(context);

                                    // This step is reached only when at least one row was plotted.
                                    this.IsUpToDate = true;
                                } // End ... if (selectedPointIndexes.Count > 0)
                            } // End ... if (hasRows)
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The error state is set before rethrowing, so the entity reports the failure even
                // if the caller does not handle it.
                this.SetErrorState(UpdatableEntityState.OutOfDateWithError, e);

                TraceWriter.WriteLine(e.ToString());
                throw;
            }
        }

        #endregion

        // Enable/disable parameters
        public override bool SetParameterEnabled(
            IFullContext        context,
            DataReference       parameter,
            bool                isEnabled)
        {
            // Public toggles always request an Update. The result is the resulting IsUpToDate when
            // something changed and the object is initialized, and false otherwise.
            return SetParameterEnabledOptionalUpdate(context, parameter, isEnabled, true);
        }

        public override bool SetAllParametersEnabled(
            IFullContext        context,
            bool                isEnabled)
        {
            // Passing null as the parameter makes the shared helper apply the state to every
            // parameter in ParameterIsEnabled.
            return SetParameterEnabledOptionalUpdate(context, null, isEnabled, true);
        }

        #region Delete

        /// <summary>
        /// Adds this object's helper variables to the objects deleted by the base: the labels
        /// variable and every data variable. Clearing the references afterwards leaves Labels null
        /// and DataVariables empty for any later call.
        /// </summary>
        public override IEnumerable<Melmedex.Core.DataModel.DataObjects.DataObject> Delete(IFullContext context)
        {
            List<Melmedex.Core.DataModel.DataObjects.DataObject>    deleted = new List<Melmedex.Core.DataModel.DataObjects.DataObject>(
                                                                base.Delete(context));
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                if (this.Labels != null)
                {
                    VariableDataObjectString   labels = context.Project.Bind<VariableDataObjectString>(this.Labels);
                    // Only objects that still bind are added to the returned list.
                    if (labels != null)
                        deleted.Add(labels);

                    this.Labels = null;
                }

                if (this.DataVariables.Count > 0)
                {
                    // Data variables that no longer bind are filtered out before being added.
                    deleted.AddRange(
                                this.DataVariables.Values.Select(
                                            dataRef => context.Project.Bind<VariableDataObjectDouble>(dataRef)).Where(dataVar => dataVar != null));
                    this.DataVariables.Clear();
                }
            }
            return deleted;
        }

        #endregion

        #region Import/Export

        /// <summary>
        /// Produces a comment line with the chart title, an optional model description, a comment
        /// line of the enabled parameters' names with units, a line of their IDs, and then one line
        /// per plotted row that passes every enabled axis filter. The result is empty when no
        /// parameter is enabled or no row is plotted.
        /// </summary>
        public override IEnumerable<LineFields> ExportData(IQueryContext context)
        {
            List<LineFields>        toReturn = new List<LineFields>();

            // Chart title
            CommentedLineFields     cl = new CommentedLineFields(1);
            using (context.ContainerReadLock(this.Chart.Container))
            {
                cl.Add((string)context.Project.GetProperty(this.Chart, "Title"));
            }

            // data available only on the evaluation container
            EvaluationContainer         container = this.Container as EvaluationContainer;
            IDXMetaModel                metamodel = context.Project.Bind<IDXMetaModel>(this.Model);
            IParameterSetItf            paramset = metamodel.ParameterSet;
            IDXParameterSetHelper       helper = new DXParameterSetHelper();
            helper.ParameterSet = paramset;

            IParameterItf               prmItf;
            lock (Addin.Locker)
            {
                prmItf = helper.First(_paramFilter);
            }

            // Both header lines start with a Name cell, which lines up with the row label that
            // begins each data row.
            CommentedLineFields     prmNamesCLine = new CommentedLineFields(Message.Format("Name"));
            LineFields              prmIDsLine = new LineFields(Message.Format("Name"));
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                // The row count is taken from the first parameter's data variable; Update writes
                // the same number of plotted rows into every data variable.
                DataReference           varRef = container.GetParameterDataReference(context, prmItf.ID);
                List<double>            varData = (List<double>)context.Project.GetProperty(this.DataVariables[varRef], "VariableData");

                int                     numRows = varData.Count;
                int                     numCols = this.Variables.Count;

                IDXMatrix2D                 matrix = new DXMatrix2D();
                // The matrix is written and read with indexes starting at 1: rr runs from 1, and
                // curCol starts at 1.
                matrix.Create(numRows, numCols);

                List<string>                rowLabels = null;
                List<double>                lows = new List<double>();
                List<double>                highs = new List<double>();
                List<bool>                  enableds = new List<bool>();

                int                     numEnabled = 0;
                int                     curCol = 1;
                while (prmItf != null)
                {
                    varRef = container.GetParameterDataReference(context, prmItf.ID);
                    varData = (List<double>)context.Project.GetProperty(this.DataVariables[varRef], "VariableData");

                    rowLabels = (List<string>)context.Project.GetProperty(this.Labels, "VariableData");

                    DataReference               prop = this.Variables[varRef];
                    double                      low, high;
                    bool                        enabled;
                    using (context.ContainerReadLock(prop.Container))
                    {
                        // Filter bounds are stored on the chart variable in user units. They are
                        // converted back with ConvertUserValueToDataValue, the reverse of the
                        // conversion Create and Update apply, so they can be compared with the
                        // stored values.
                        low = Convert.ToDouble(context.Project.GetProperty(prop, "FilterBoundsMin"));
                        low = Addin.ConvertUserValueToDataValue(context, varRef, low);
                        high = Convert.ToDouble(context.Project.GetProperty(prop, "FilterBoundsMax"));
                        high = Addin.ConvertUserValueToDataValue(context, varRef, high);
                        enabled = (bool)context.Project.GetProperty(prop, "Enabled");

                        // Only enabled parameters contribute to the two header lines.
                        if (enabled == true)
                        {
                            ++numEnabled;

                            DXParameterDataObject       dxParameter = context.Project.TryBind<DXParameterDataObject>(varRef);

                            prmIDsLine.Add(dxParameter.IMID);
                            string  name = dxParameter.GetDisplayName(true);
                            // Units are appended in parentheses when present; for example, a
                            // parameter shown as P1 with units mm becomes P1 (mm).
                            if (!string.IsNullOrEmpty(dxParameter.DataUnits))
                                name += " (" + dxParameter.DataUnits + ")";
                            prmNamesCLine.Add(name);
                        }

                        // lows, highs and enableds get an entry for every parameter, enabled or
                        // not, so entry cc belongs to matrix column cc + 1.
                        lows.Add(low);
                        highs.Add(high);
                        enableds.Add(enabled);
                    }
                    for (int rr = 1; rr <= varData.Count; ++rr)
                    {
                        matrix[rr, curCol] = varData[rr-1];
                    }

                    lock (Addin.Locker)
                    {
                        prmItf = helper.Next();
                    }
                    ++curCol;
                }

                // Without an enabled axis or a plotted row, nothing is returned, not even the
                // title line.
                if (numEnabled > 0 && numRows > 0)
                {
                    toReturn.Add(cl);

                    // Only a DOEModel adds its model description as an extra comment line, and
                    // only when the description is not empty.
                    if ("DOEModel" == this.Model.Type)
                    {
                        DOEModelDataObject  model = context.Project.TryBind<DOEModelDataObject>(this.Model);
                        if (model != null)
                        {
                            string              description = model.GetModelDescription(context);
                            if (!string.IsNullOrEmpty(description))
                            {
                                toReturn.Add(new CommentedLineFields(description));
                            }
                        }
                    }

                    toReturn.Add(prmNamesCLine);
                    toReturn.Add(prmIDsLine);

                    // Each row starts with its label; the values of the enabled columns follow, in
                    // axis order.
                    for (int rr = 0; rr < numRows; ++rr)
                    {
                        LineFields      row = new LineFields();
                        row.Add(rowLabels[rr]);
                        LineFields      aCurRow = row;

                        bool            addIt = true;

                        // Only enabled columns are written and tested. The row is dropped at the
                        // first enabled value outside its filter range: with a filter of [0, 10],
                        // a value of 12 drops the row, while a disabled column holding 12 has no
                        // effect.
                        for (int cc = 0; cc < this.Variables.Count; ++cc)
                        {
                            if (enableds[cc])
                            {
                                double     val = matrix[rr+1, cc+1];
                                if (val >= lows[cc] && val <= highs[cc])
                                    aCurRow.Add(val);
                                else
                                {
                                    addIt = false;
                                    break;
                                }
                            }
                        }

                        if (addIt)
                            toReturn.Add(aCurRow);
                    }
                }
            }

            return toReturn;
        }

        #endregion

        #region IChartDataModelAccess interface

        /// <summary>
        /// Values of this chart are never offered for copying to a response point.
        /// </summary>
        public bool CanCopyValuesToResponsePoint { get { return false; } }
        
        /// <summary>
        /// Always reports that selected data cannot be provided and that none is currently
        /// available.
        /// </summary>
        public bool CanProvideSelectedData(enumPointTypes type, out bool dataCurrentlyAvailable)
        {
            dataCurrentlyAvailable = false;
            return false;
        }

        /// <summary>
        /// Hover feedback is requested for every entity.
        /// </summary>
        public bool ProvidesMouseOverFeedback(DataReference entity)
        {
            return true;
        }

        /// <summary>
        /// Builds the hover qualifier for the row index carried by a DataPointQualifier. For each
        /// plotted parameter, it adds the value at that index in the parameter's data variable
        /// together with the parameter's DataUnits. Any other qualifier type gives null.
        /// </summary>
        public ChartPointQualifier GetCurrentChartPointQualifier(
            IQueryContext   context,
            DataReference   entity,
            IQualifier      qualifier)
        {
            DataPointQualifier      dataPointQualifier = qualifier as DataPointQualifier;
            if (null == dataPointQualifier)
                return null;
            uint                    rowIndex = dataPointQualifier.Index;

            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                ChartPointQualifier toReturn = new ChartPointQualifier();

                foreach (KeyValuePair<DataReference, DataReference> param2var in this.DataVariables)
                {
                    var values = (IEnumerable<double>)context.Project.GetProperty(param2var.Value, "VariableData");
                    // The index is a position in the plotted rows, not a design-points table row,
                    // because VariableData holds only the plotted rows.
                    double              value = ListOperations.TryItemAt(rowIndex, values);
                    string              display;
                    using (context.ContainerReadLock(param2var.Key.Container))
                    {
                        display = (string)context.Project.GetProperty(param2var.Key, "DataUnits");
                    }

                    toReturn.AddValue(param2var.Key, value, display);
                }
                return toReturn;
            }
        }

        /// <summary>
        /// Stores the row index for GetSelectedChartPointQualifiers. Qualifiers of any other type
        /// are rejected with false and leave the current selection unchanged.
        /// </summary>
        public bool SetSingleSelectedPoint(
            IProtectedContext   context,
            DataReference       entity,
            IQualifier          qualifier)
        {
            DataPointQualifier      dataPointQualifier = qualifier as DataPointQualifier;
            if (null == dataPointQualifier)
                return false;
            uint                     rowIndex = dataPointQualifier.Index;

            this._selectedPoint = rowIndex;
            return true;
        }

        /// <summary>
        /// Selection of whole parameters is not supported: the iterator yields nothing.
        /// </summary>
        public IEnumerable<DataReference> GetSelectedParameters(IQueryContext context)
        {
            yield break;
        }

        public void ClearSingleSelectedPoint()
        {
            this._selectedPoint = null;
        }

        /// <summary>
        /// Yields at most one qualifier, built the same way as in GetCurrentChartPointQualifier but
        /// for the stored row. With no stored row or a null context it yields nothing. Because this
        /// is an iterator, the read locks are taken only when the caller enumerates it.
        /// </summary>
        public IEnumerable<ChartPointQualifier> GetSelectedChartPointQualifiers(IQueryContext context)
        {
            if (context != null && this._selectedPoint != null)
            {
                using (context.ContainerReadLock(this.Container.ContainerReference))
                {
                    ChartPointQualifier toReturn = new ChartPointQualifier();

                    foreach (KeyValuePair<DataReference, DataReference> param2var in this.DataVariables)
                    {
                        var values = (IEnumerable<double>)context.Project.GetProperty(param2var.Value, "VariableData");
                        double              value = ListOperations.TryItemAt((uint)this._selectedPoint, values);
                        string              display;
                        using (context.ContainerReadLock(param2var.Key.Container))
                        {
                            display = (string)context.Project.GetProperty(param2var.Key, "DataUnits");
                        }

                        toReturn.AddValue(param2var.Key, value, display);
                    }
                    yield return toReturn;
                }
            }
        }

        #endregion

        /// <summary>
        /// Fills three parallel lists with count entries from a new bright-pastel ColorWheel. Each
        /// point's fill is the translucent variant with 0.7 and its outline the darker variant with
        /// 0.3 of its line colour. A count of zero gives three empty lists.
        /// </summary>
        private static void GenerateColorList
        (
            int count,
            out List<Melmedex.Utilities.Color> colours,
            out List<Melmedex.Utilities.Color> background,
            out List<Melmedex.Utilities.Color> outline
        )
        {
            colours = new List<Melmedex.Utilities.Color>();
            outline = new List<Melmedex.Utilities.Color>();
            background = new List<Melmedex.Utilities.Color>();
            ColorWheel wheel = new ColorWheel(ColorWheel.BrightPastel);
            for (int curPt = 0; curPt < count; ++curPt)
            {
                Melmedex.Utilities.Color color = wheel.Next();
                colours.Add(color);
                background.Add(Melmedex.Utilities.Color.translucent(color, 0.7f));
                outline.Add(Melmedex.Utilities.Color.darker(color, 0.3f));
            }
        }

        /// <summary>
        /// Applies isEnabled to one parameter, or to all when parameter is null, and copies each
        /// change the base accepts onto the chart variable's Enabled property. Update runs only
        /// when something changed, the object is initialized and performUpdate is true. The return
        /// value is then the resulting IsUpToDate, and false in every other case, including a
        /// successful change without an update.
        /// </summary>
        private bool SetParameterEnabledOptionalUpdate(
            IFullContext        context,
            DataReference       parameter,
            bool                isEnabled,
            bool                performUpdate)
        {
            bool                    retVal = false;

            // The loop iterates a copy of the keys, so it does not enumerate ParameterIsEnabled
            // while the base call may change it.
            List<DataReference>     prms = new List<DataReference>(this.ParameterIsEnabled.Keys);
            foreach (DataReference param in prms)
            {
                if (parameter == null || param == parameter)
                {
                    if (base.SetParameterEnabled(context, param, isEnabled))
                    {
                        // The dictionary indexer throws when a changed parameter has no chart
                        // variable, so each such parameter needs an entry in Variables.
                        DataReference   var = this.Variables[param];
                        using (context.ContainerWriteLock(var.Container))
                        {
                            context.Project.SetProperty(var, "Enabled", isEnabled);
                        }
                        retVal = true;
                    }
                }
            }

            if (retVal && this.IsInitialized)
            {
                if (performUpdate)
                {
                    // IsUpToDate is cleared first because Update does nothing while the object is
                    // up to date. Passing "Enabled" tells Update to keep the filter bounds and not
                    // to re-enable all outputs.
                    this.IsUpToDate = false;
                    Update(context, new List<string>() { "Enabled" });
                    return this.IsUpToDate;
                }
            }

            return false;
        }
    }
    // End of DesignPointsParallelChartDataObject.cs
}
