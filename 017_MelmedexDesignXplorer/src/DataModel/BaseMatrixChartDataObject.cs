using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Controller;
using Melmedex.Utilities;
using LineFields = Melmedex.Utilities.FormatWriter.LineFields;
using CommentedLineFields = Melmedex.Utilities.FormatWriter.CommentedLineFields;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Base class for variation charts displaying DXParameterDataObject data in a matrix grid (use a ParametricTable).
    /// </summary>
    /// <remarks>
    /// The matrix grid has its columns/rows displayed in the same arrangement as the corresponding parameters arranged with
    /// the "grid" placement style showing either the input or output filter (ie. outputs all use the default option).
    /// </remarks>
    [DataEntity(Exposure = ExposureLevel.Internal)]
    public abstract class BaseMatrixChartDataObject : BaseChartDataObject, IChartDataModelAccess
    {
        /// <summary>
        /// The name of the parametric table.
        /// </summary>
        protected string ParametricTableName = string.Empty;

        /// <summary>
        /// The matrix color range. Must be overridden in derived classes before matrix creation.
        /// </summary>
        protected Color[] MatrixColorRange;

        /// <summary>
        /// The matrix range. Must be overridden in derived classes before matrix creation.
        /// </summary>
        protected float[] MatrixRange;

        /// <summary>
        /// Map a internal parameters reference to a external data chart variable reference.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> DataVariables;

        /// <summary>
        /// Map a internal parameters reference to a external chart variable reference.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> Variables;

        #region Constructors

        /// <summary>
        /// Base constructor for variation charts displaying DX table charts.
        /// </summary>
        /// <param name="name">The internal name of the data object.</param>
        /// <param name="owningContainer">The container where the data object is created.</param>
        protected BaseMatrixChartDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }
        #endregion

        #region BaseChartDataObject overrides

        /// <summary>
        /// Creates the chart and its variables.
        /// </summary>
        public override void Create(IFullContext context, DataReference model)
        {
            // The base create runs first, and the chart and variable names below are built from
            // this object's data identifier.
            base.Create(context, model);

            // Create a variation chart
            string chartId = GetDataIdentifier().BaseName;
            string chartName = chartId + "_Chart";

            // MatrixColorRange and MatrixRange are passed as they are, so derived classes must set
            // them before this call.
            Chart = CreateCorrelationMatrix.InvokeAndWait(context, chartName, _title, MatrixColorRange, MatrixRange);

            DataVariables = new Dictionary<DataReference, DataReference>();
            Variables = new Dictionary<DataReference, DataReference>();

            EvaluationContainer evalContainer = Container as EvaluationContainer;
            IDXMetaModel mm = context.Project.Bind<IDXMetaModel>(model);
            IParameterSetItf parameterSet = mm.ParameterSet;

            // Populate the DataVariables with the parameters of the analysis
            IDXParameterSetHelper paraSetHelper = new DXParameterSetHelper();
            paraSetHelper.ParameterSet = parameterSet;

            // define these here so that we don't need to keep bindings
            List<Pair<DataReference, DataReference>> refs = new List<Pair<DataReference, DataReference>>();

            // The parameter set is walked and the evaluation container is written under both the
            // addin lock and the container write lock. The pairs are kept in refs, so no parameter
            // binding is held once the locks are released.
            lock (Addin.Locker)
            {
                IParameterItf para = paraSetHelper.First(IParameterSetHelperFilter.DesignPoints);
                using (context.ContainerWriteLock(evalContainer.ContainerReference))
                {
                    while (para != null)
                    {
                        DataReference paraRef = evalContainer.GetParameterDataReference(context, para.ID);
                        // For example, a chart id "C1" and a parameter named "P1" give the data
                        // variable "C1_MatrixP1".
                        string dataVariableName = string.Format("{0}_Matrix{1}", chartId, paraRef.Name);

                        var dataVar = new VariableDataObjectDouble(dataVariableName, evalContainer);
                        DataReference dataVarRef = dataVar.GetDataReference();
                        refs.Add(new Pair<DataReference, DataReference>(dataVarRef, paraRef));
                        // Keys are parameter references, so a parameter met twice in the walk
                        // would make this Add throw.
                        DataVariables.Add(paraRef, dataVarRef);

                        // call the base class SetParameterEnabled to set the internal bits of the chart without setting the display value, 
                        // which is to be setup explicitly when a variable is added
                        base.SetParameterEnabled(context, paraRef, true);

                        para = paraSetHelper.Next();
                    }
                }
            }

            // Starts at 1, so the first added variable gets RelativeOrder 1, the next 2, and so on
            // in the walk order of the parameter set.
            int i = 1;
            foreach (var item in refs)
            {
                // TryBind can return null. GetDisplayName on the next line then assumes every
                // design-point parameter binds to a DXParameterDataObject.
                DXParameterDataObject param = context.Project.TryBind<DXParameterDataObject>(item.Second);

                DataReference varRef = AddVariableToChart.InvokeAndWait(context, Chart, item.First,
                    param.GetDisplayName(DisplayParameterFullName));
                using (context.ContainerWriteLock(varRef.Container))
                {
                    // reset the order to place variables in the creation order, not sorted by plot type (ie. axis first)
                    context.Project.SetProperty(varRef, "RelativeOrder", i++);
                }
                // Variables and DataVariables share the same parameter keys. Update, ExportData
                // and SetParameterEnabled index both maps directly by those keys.
                Variables.Add(item.Second, varRef); // using second to give easiest verification
            }
        }

        /// <summary>
        /// Update the matrix with new parameter values from the evaluation (parametric table). Only updates show
        /// parameters, but must update them all since the matrix can handle only all parameters.
        /// </summary>
        public override void Update(IFullContext context, List<string> modifiedProperties)
        {
            try
            {
                base.Update(context, modifiedProperties);

                // Early out if no updates pending
                if (IsUpToDate) return;

                // Early out when no data available
                var dmToplevelFile = context.Project.Bind<IDXMetaModel>(Model);
                // Only a solved model, with or without warnings, is read. Any other solve status
                // leaves IsUpToDate false, so a later update tries again.
                if (dmToplevelFile.SolveStatus != enumMMSolveStatus.mmsUpToDate &&
                    dmToplevelFile.SolveStatus != enumMMSolveStatus.mmsUpToDateWithWarnings) return;

                // Get parametric container owning the responses
                // This is extremely inefficient because it usually is the same evaluation...
                DXEvaluationDataObject parEval = Addin.GetEvaluationObject(context, Model, "ChartEvaluation");
                if (null == parEval) return;
                var evalContainer = Container as EvaluationContainer;
                DataReference tableReference = Addin.GetParametricTable(context, parEval.Model, ParametricTableName,
                    evalContainer);
                if (null == tableReference) return;
                var tableDoc = context.Project.TryBind<IDXDataTable>(tableReference);
                lock (Addin.Locker)
                {
                    // An empty or unbound table returns before any write. The early return inside
                    // the lock still releases it.
                    if (null == tableDoc || tableDoc.DimCol == 0 || tableDoc.DimRow == 0) return;
                }

                using (evalContainer.LockForWrites(context))
                {
                    lock (Addin.Locker)
                    {
                        IParameterSetItf paramSet = dmToplevelFile.ParameterSet;
                        var paraSetHelper = new DXParameterSetHelper();
                        paraSetHelper.ParameterSet = paramSet;

                        // The table's column count is used as the number of values per parameter.
                        // Values are read as get_Value(j, i), with j the parameter rank in walk
                        // order and i running from 0 to DimCol - 1. The table layout must
                        // therefore match the parameter walk order.
                        int row = tableDoc.DimCol;
                        IParameterItf para = paraSetHelper.First(IParameterSetHelperFilter.DesignPoints);
                        int j = 0;
                        while (para != null)
                        {
                            var data_values = new List<double>(row);
                            for (int i = 0; i < row; ++i) data_values.Add((double)tableDoc.get_Value(j, i));
                            j++;

                            DataReference paraRef = evalContainer.GetParameterDataReference(context, para.ID);
                            DXParameterDataObject param = context.Project.TryBind<DXParameterDataObject>(paraRef);
                            // Indexing throws KeyNotFoundException if a parameter was added after
                            // Create. The catch below then marks the chart out of date with error.
                            DataReference dataRefVar = DataVariables[paraRef];
                            // Every design-point parameter is written, enabled or not, because the
                            // matrix works only with the full set.
                            context.Project.SetProperty(dataRefVar, "VariableData", data_values);
                            DataReference paraChartVar = Variables[paraRef];
                            using (context.ContainerWriteLock(paraChartVar.Container))
                            {
                                context.Project.SetProperty(paraChartVar, "Label",
                                    param.GetDisplayName(DisplayParameterFullName));
                            }

                            para = paraSetHelper.Next();
                        }
                    }
                }

                // Set only after every parameter is written. An exception or early return leaves
                // the chart out of date.
                IsUpToDate = true;
            }
            catch (Exception ex)
            {
                // The error state is recorded and traced before rethrowing, so callers still see
                // the exception.
                SetErrorState(UpdatableEntityState.OutOfDateWithError, ex);
                TraceWriter.WriteLine(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Sets the enabled state of a given parameter. The method throws an exception if the given
        /// parameter is not found in the response point set.
        /// </summary>
        /// <param name="context">Query context.</param>
        /// <param name="parameter">The parameter to set enabled /disabled.</param>
        /// <param name="isEnabled">The new enabled value.</param>
        /// <returns>Returns true on success.</returns>
        public override bool SetParameterEnabled(IFullContext context, DataReference parameter, bool isEnabled)
        {
            // The variable's Enabled flag changes only when the base call reports success. The
            // base call alone throws for an unknown parameter.
            if (base.SetParameterEnabled(context, parameter, isEnabled))
            {
                // Set the variables visibility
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
        /// Deletes the chart model.
        /// </summary>
        public override IEnumerable<DataObject> Delete(IFullContext context)
        {
            List<DataObject> result = new List<DataObject>(base.Delete(context));

            using (context.ContainerReadLock(Container.ContainerReference))
            {
                // DataVariables is null after a previous Delete, so a repeated Delete only returns
                // the base objects.
                if (DataVariables != null)
                {
                    // Delete the variables
                    result.AddRange(DataVariables.Values.Select(
                        dataRef => context.Project.Bind<VariableDataObjectDouble>(dataRef))
                        .Where(dataVar => dataVar != null));
                    DataVariables.Clear();
                    // Set to null so the null check above skips this block on any later call.
                    DataVariables = null;
                }
            }

            return result;
        }

        #endregion

        #region Export to WB

        /// <summary>
        /// Exports the chart response points data.
        /// </summary>
        public override IEnumerable<LineFields> ExportData(IQueryContext context)
        {
            var exportData = new List<LineFields>();

            // The first exported line is a commented line holding the chart title. The labels line
            // is inserted after it at index 1.
            var line = new CommentedLineFields(1);
            using (context.ContainerReadLock(Chart.Container))
            {
                line.Add((string)context.Project.GetProperty(Chart, "Title"));
            }
            exportData.Add(line);

            EvaluationContainer evalContainer = Container as EvaluationContainer;
            // Without an evaluation container, only the title line is exported.
            if (null == evalContainer) return exportData;

            // First level container is the project
            var dmToplevelFile = context.Project.Bind<IDXMetaModel>(Model);
            IParameterSetItf parameterSet = dmToplevelFile.ParameterSet;

            lock (Addin.Locker)
            {
                // Get required informations from the DesignXplorer side
                var paraSetHelper = new DXParameterSetHelper();
                paraSetHelper.ParameterSet = parameterSet;

                // Define the display order from the enabled variables
                using (context.ContainerReadLock(Container.ContainerReference))
                {
                    IParameterItf para = paraSetHelper.First(IParameterSetHelperFilter.DesignPoints);
                    int rank = 0;
                    // The list holds the ranks of disabled parameters in walk order. The filter
                    // below uses these as indexes into each VariableData list.
                    var disabled = new List<int>();
                    var sortedRefs = new List<DataReference>();
                    while (para != null)
                    {
                        DataReference paraRef = evalContainer.GetParameterDataReference(context, para.ID);

                        // prepare the export of diabled variables
                        DataReference paraChartVar = Variables[paraRef];
                        using (context.ContainerReadLock(paraChartVar.Container))
                        {
                            var enabled = (bool)context.Project.GetProperty(paraChartVar, "Enabled");
                            if (enabled) sortedRefs.Add(paraRef);
                            else disabled.Add(rank);
                        }
                        para = paraSetHelper.Next();
                        rank++;
                    }

                    // Get variables data and fill the data structure
                    var labels = new LineFields();
                    // The null leads the labels row, before the column labels.
                    labels.Add(null);
                    foreach (DataReference paraRef in sortedRefs)
                    {
                        DataReference paraChartVar = Variables[paraRef];
                        string dataLabel;
                        using (context.ContainerReadLock(paraChartVar.Container))
                        {
                            dataLabel = (string)context.Project.GetProperty(paraChartVar, "Label");
                        }
                        DataReference dataRefVar = DataVariables[paraRef];
                        var values = (List<double>)context.Project.GetProperty(dataRefVar, "VariableData");

                        var column = new LineFields();
                        column.Add(dataLabel);
                        // The index of a value is compared against the ranks of disabled
                        // parameters. For example, with disabled rank 1, the value at index 1 is
                        // dropped from every exported column.
                        column.AddRange(values.Where((t, index) => !disabled.Contains(index)));
                        labels.Add(dataLabel);
                        exportData.Add(column);
                    }
                    // The labels row goes right after the title and before the data columns, which
                    // were already added in order.
                    exportData.Insert(1, labels);
                }
            }

            return exportData;
        }
        #endregion

        #region IChartDataModelAccess Members

        /// <summary>
        /// Not available here.
        /// </summary>
        public bool CanCopyValuesToResponsePoint { get { return false; } }

        /// <summary>
        /// No response point selection here.
        /// </summary>
        public bool CanProvideSelectedData(enumPointTypes type, out bool dataCurrentlyAvailable)
        {
            dataCurrentlyAvailable = false;
            return false;
        }

        /// <summary>
        /// No mouse-over feedback.
        /// </summary>
        public bool ProvidesMouseOverFeedback(DataReference entity)
        {
            return false;
        }

        /// <summary>
        /// No mouse-over feedback.
        /// </summary>
        public ChartPointQualifier GetCurrentChartPointQualifier(IQueryContext context, DataReference entity, IQualifier qualifier)
        {
            return null;
        }

        /// <summary>
        /// Keep the selection, will be used to select a response point, as soon
        /// it will be set in the same location of the matrix.
        /// The position matrix information are converted in an input parameter only selection.
        /// The second position in the qualifier indicates where to stop the into the update
        /// selection. It is used to avoid a response point selection but select only the inputs.
        /// </summary>
        public bool SetSingleSelectedPoint(IProtectedContext context, DataReference entity, IQualifier qualifier)
        {
            if (null != qualifier)
            {
                // A qualifier that is not a PositionQualifier still returns true but stores null,
                // so GetSelectedParameters then yields nothing.
                _posQual = qualifier as PositionQualifier;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Provides the list of input parameters selected in the chart. If the selection
        /// is a response point, this method is overloaded.
        /// </summary>
        /// <remarks>
        /// You cannot select single point or multiple point UI in a Matrix chart.
        /// The user selects only a single point and based on this selection,
        /// a point is selected in the associated response point (if any).
        /// </remarks>
        public IEnumerable<DataReference> GetSelectedParameters(IQueryContext context)
        {
            if (null != _posQual)
            {
                var evalContainer = Container as EvaluationContainer;
                IDXMetaModel metaModel = context.Project.Bind<IDXMetaModel>(Model);
                var paraSetHelper = new DXParameterSetHelper();
                int i = 0;
                var refs = new List<DataReference>();
                lock (Addin.Locker)
                {
                    paraSetHelper.ParameterSet = metaModel.ParameterSet;
                    IParameterItf para = paraSetHelper.First(IParameterSetHelperFilter.DesignPoints);
                    while (para != null)
                    {
                        DataReference paraRef = evalContainer.GetParameterDataReference(context, para.ID);
                        // i counts only enabled parameters, so matrix positions index the enabled
                        // parameters in walk order.
                        if (ParameterEnabled(paraRef))
                        {
                            // Position[0] and Position[1] are the two matrix indexes. A diagonal
                            // cell, where both are equal, yields a single parameter.
                            if (_posQual.Position[0] == i) refs.Add(paraRef);
                            else if (_posQual.Position[0] != _posQual.Position[1] && _posQual.Position[1] == i)
                                refs.Add(paraRef);

                            i++;
                        }
                        para = paraSetHelper.Next();
                    }
                }

                // if the y axis of the matrix is greater than the x, we swap the order of the parameters
                if (_posQual.Position[0] > _posQual.Position[1]) refs.Reverse();
                foreach (var dataReference in refs)
                    yield return dataReference;
            }
        }

        /// <summary>
        /// Ends a qualifier sequence (kept for BaseChart classes but should never be called!) clears the data in the first
        /// selected point.
        /// </summary>
        public void ClearSingleSelectedPoint()
        {
            // Only the stored position is dropped. Nothing in the chart itself changes.
            _posQual = null;
        }

        /// <summary>
        /// Provides the qualifiers associated with the currently selected points
        /// in the chart.
        /// </summary>
        public IEnumerable<ChartPointQualifier> GetSelectedChartPointQualifiers(IQueryContext context)
        {
            // Useless code write to overload of the iterator implementation
            yield break;
        }

        private PositionQualifier _posQual = null;
        #endregion
    }
}
