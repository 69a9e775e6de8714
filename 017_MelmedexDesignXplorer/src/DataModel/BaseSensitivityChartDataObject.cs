/*
 * Maintains a sensitivity chart that can be shown either as a bar chart or as a pie chart, and
 * builds both charts up front so Mode only decides which one Chart points at. Create allocates the
 * per-input dictionaries, a string variable of output labels, both charts, and one bar and one pie
 * series per input parameter. Update configures and runs a sensitivity evaluation, copies its
 * result matrix into _sensitivity, then calls UpdateChartData, which walks the inputs in filter
 * order and fills the active chart's series from that matrix. Enabling or disabling parameters
 * toggles series and redraws from the stored matrix without re-evaluating. Selection, export and
 * delete all read the same per-input dictionaries, so those must stay in step with the charts'
 * series lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Data;
using Melmedex.Graphics.Data.Series;
using System.Xml.Serialization;
using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.Utilities.FormatWriter;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.MetaModelManager;
using System.IO;
using Melmedex.Graphics.Controller;
using Melmedex.Utilities;


namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Definition

    /// <summary>
    /// Keeps both chart references at all times; SetChartFromMode copies the one matching Mode into
    /// Chart. Walks over the parameter set hold Addin.Locker around the helper's First and Next
    /// calls, because the helper keeps a cursor between them.
    /// </summary>
    [DataEntity(Exposure = ExposureLevel.Internal)]
    public abstract class BaseSensitivityChartDataObject : BaseChartDataObject, IChartDataModelAccess
    {
        /// <summary>
        /// Filter passed to the parameter helper when the whole parameter set used by this chart is
        /// walked: enabling everything in Create, building export headers in GetExportObject and
        /// ordering pie labels in SetLabels.
        /// </summary>
        protected const int ParamFilter = 69888;

        /// <summary>
        /// Filter for the output parameters; their count and order decide how slots of _sensitivity
        /// are read and which label sits at each chart position.
        /// </summary>
        protected const int OutputParamFilter = 4356;

        #region Data Members

        /// <summary>
        /// Changing Mode marks the object out of date through HandlePropertyChanges, and the next
        /// Update points Chart at the matching chart.
        /// </summary>
        [Spec(Label = "Mode", 
            Default = enumSensitivityChartModes.BarChart, 
            Group = "Chart", 
            OptionLabels = new string[] { "Bar", "Pie" },
            Exposure = ExposureLevel.Public)]
        public enumSensitivityChartModes Mode;

        /// <summary>
        /// Bar chart built in Create; it holds one bar series per input plus a second bar series
        /// for inputs with manufacturable values.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference BarChart = null;

        /// <summary>
        /// String variable with the enabled outputs' display names; the bar chart uses it for its
        /// categories and the pie chart as DivisionLabels.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference Labels = null;

        /// <summary>
        /// Maps each input parameter reference to its bar series on BarChart; GetSelectedParameters
        /// searches these values to turn a clicked series back into its input.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> Bar_Variables = null;

        /// <summary>
        /// Maps each input to the double variable holding its bar values, one value per enabled
        /// output.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> Bar_DataVariables = null;

        /// <summary>
        /// Second bar series per input, present only for inputs using manufacturable values while a
        /// ResponsePoint exists; CreateInputParameterVariable removes it once the input stops using
        /// them.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> Bar_ManufVariables = null;

        /// <summary>
        /// Data variables behind Bar_ManufVariables, keyed the same way and removed together with
        /// them.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> Bar_ManufDataVariables = null;

        /// <summary>
        /// Pie chart built in Create next to the bar chart; Delete removes it explicitly when the
        /// bar mode is active.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference PieChart = null;

        /// <summary>
        /// Maps each input to the double variable holding its pie values.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> Pie_DataVariables = null;

        /// <summary>
        /// Maps each input to its pie series; SetLabels gives these series their labels and
        /// relative order.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, DataReference> Pie_Variables = null;

        /// <summary>
        /// Unlike the other two filters this is an instance field. It decides which parameters get
        /// series, how many gradient colors are generated and the column index ipi used to read
        /// _sensitivity.
        /// </summary>
        protected int InputParamFilter = 65794;

        /// <summary>
        /// Copy of the evaluation's result matrix. Update sets it to null before evaluating, and
        /// SanityCheck refuses to draw while it is null.
        /// </summary>
        private IDXMatrix2D _sensitivity = null;
        /// <summary>
        /// -1 means no data point index is selected; otherwise it is a position among the enabled
        /// outputs, resolved in GetSelectedParameters.
        /// </summary>
        int _selectedIndex = -1;
        /// <summary>
        /// Chart series last picked through SetSingleSelectedPoint, compared against the dictionary
        /// values in GetSelectedParameters.
        /// </summary>
        DataReference _selectedVar = null;
        #endregion Data Members

        protected BaseSensitivityChartDataObject(string name,
                                                 DataObjectContainer owningContainer)
			: base(name, owningContainer)
		{
			// Lets both inputs and outputs be switched on and off for this chart; EnableParameters
			// treats the two kinds differently.
			SupportEnablingInput = true;
			SupportEnablingOutput = true;
		}

		protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
		{
			// A mode change only clears IsUpToDate; the switch of Chart and Icon happens in
			// SetChartFromMode during the next Update.
			if (propertyChanges.ContainsKey("Mode"))
				IsUpToDate = false;
			
			base.HandlePropertyChanges(propertyChanges);
		}

		public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs,
		                                                   IProtectedContext context)
		{
			base.ProcessAugmentedPersistedData(dataPairs, context);
			// Recomputes the icon from the loaded Mode, using the same choice as SetChartFromMode.
			Icon = Mode == enumSensitivityChartModes.BarChart ? "DXSensitivityChart" : "DXPieChart";
		}

		#region Entity Methods

		/// <summary>
		/// Order matters: the dictionaries must exist before CreateInputParameterVariable adds to
		/// them, and Labels and both charts must exist before the per-input series are attached.
		/// </summary>
		public override void Create(IFullContext context, DataReference model)
		{
			// Call base implementation
			base.Create(context, model);

			// Fill parameters enabled
			EvaluationContainer evalContainer = Container as EvaluationContainer;

			IDXMetaModel metaModel = context.Project.Bind<IDXMetaModel>(model);
			IParameterSetItf parameterSet = metaModel.ParameterSet;

			IDXParameterSetHelper parameterHelper = new DXParameterSetHelper();
			parameterHelper.ParameterSet = parameterSet;

			Pie_DataVariables = new Dictionary<DataReference, DataReference>();
			Pie_Variables = new Dictionary<DataReference, DataReference>();

			Bar_DataVariables = new Dictionary<DataReference, DataReference>();
			Bar_Variables = new Dictionary<DataReference, DataReference>();
			Bar_ManufDataVariables = new Dictionary<DataReference, DataReference>();
			Bar_ManufVariables = new Dictionary<DataReference, DataReference>();

			var paramLabels = new List<string>();

			lock (Addin.Locker)
			{
				// Initialize and save all variables enabled
				IParameterItf param = parameterHelper.First(ParamFilter);

				while (param != null)
				{
					// The reference from GetParameterDataReference is the key used in
					// ParameterIsEnabled and in all the per-input dictionaries.
					DataReference paramRef = evalContainer.GetParameterDataReference(context, param.ID);

					// Enable all parameters by default
					base.SetParameterEnabled(context, paramRef, true);

					param = parameterHelper.Next();
				}

				// Initialize data for the labels
				param = parameterHelper.First(OutputParamFilter);

				while (param != null)
				{
					DataReference parameterRef = evalContainer.GetParameterDataReference(context, param.ID);
					DXParameterDataObject parameter =
						context.Project.TryBind<DXParameterDataObject>(parameterRef);
					// Initial label list: one display name per output in filter order, taken
					// before any output is disabled; SetLabels later replaces it with the enabled
					// outputs only.
					paramLabels.Add(parameter.GetDisplayName(DisplayParameterFullName));

					param = parameterHelper.Next();
				}
			}

			string dataIdentifierBaseName = GetDataIdentifier().BaseName;

			string name = dataIdentifierBaseName + "SensLabels";

			VariableDataObjectString s;
			// The label variable is created under the evaluation container's write lock, and its
			// data is assigned after that lock is released.
			using (context.ContainerWriteLock(evalContainer.ContainerReference))
			{
				s = new VariableDataObjectString(name, evalContainer);
			}
			s.VariableData = paramLabels;
			Labels = s.GetDataReference();

			name = dataIdentifierBaseName + "SensBarChart";

			// The bar chart takes Labels for its categories and becomes the active chart, matching
			// the BarChart default of Mode.
			BarChart = CreateXYChart.InvokeAndWait(context, name, _title, Message.Format("Output Parameters"), _title, Labels);
			Chart = BarChart;

			name = dataIdentifierBaseName + "SensPieChart";

			PieChart = CreatePieChart.InvokeAndWait(context, name, _title, false);

			// Set properties to get a more readable representation
			DataReference yAxis;

			using (context.ContainerReadLock(BarChart.Container))
			{
				// YAxis is read under the bar chart's container read lock; the axis container's
				// write lock then covers the axis setting and both pie settings.
				yAxis = (DataReference)context.Project.GetProperty(BarChart, "YAxis");
			}

			using (context.ContainerWriteLock(yAxis.Container))
			{
				context.Project.SetProperty(yAxis, "AutoScale", true);
				context.Project.SetProperty(PieChart, "ShowPercentages", false);
				context.Project.SetProperty(PieChart, "DivisionLabels", Labels);
			}

            // Initialize all input variables
			int nbinput;
            IEnumerator<Color> colorEnum;

			lock (Addin.Locker)
			{
				// The same filter drives the count and the walk, so the gradient yields one color
				// per input; for example, 3 inputs produce 3 colors taken in filter order.
				nbinput = parameterHelper.get_FilteredCount(InputParamFilter);
                IParameterItf param = parameterHelper.First(InputParamFilter);

                colorEnum = ChartColors.GradientRedBlue.Generate((uint)nbinput).GetEnumerator();

				while (param != null)
				{
					DataReference paramRef = evalContainer.GetParameterDataReference(context, param.ID);

                    // MoveNext runs once per input before Current is read, so the first input gets
                    // the first gradient color.
                    colorEnum.MoveNext();

                    CreateInputParameterVariable(context, paramRef, colorEnum.Current);              

					param = parameterHelper.Next();
				}
			}
		}

		/// <summary>
		/// Mode is copied first so SetChartFromMode points Chart at the same kind of chart as the
		/// source before the base copies the active chart's properties.
		/// </summary>
		public override void DuplicateProperties(IFullContext context, DataReference sourceChart)
		{
			DataReference otherChart;
			using (context.ContainerReadLock(sourceChart.Container))
			{
				Mode = (enumSensitivityChartModes)context.Project.GetProperty(sourceChart, "Mode");
				// Reads the source's inactive chart, whose properties are copied below onto this
				// object's inactive chart, so both modes match the source.
				otherChart = (DataReference)context.Project.GetProperty(sourceChart,
				                                                        (Mode == enumSensitivityChartModes.BarChart)
				                                                        	? "PieChart"
				                                                        	: "BarChart");
			}

			SetChartFromMode();

			base.DuplicateProperties(context, sourceChart);

			// Need to duplicate chart properties for other charts!			
			DuplicateGraphicsChartProperties(context,
			                                 (Mode == enumSensitivityChartModes.BarChart)
			                                 	? PieChart
			                                 	: BarChart, otherChart, null);

			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				// The duplicate holds no sensitivity matrix, so it must evaluate on its next
				// Update.
				SetProperty("IsUpToDate", false);
			}
		}

		/// <summary>
		/// Flow: base update, early exit when up to date, configure and run the evaluation, copy
		/// its matrix, redraw, and only then set IsUpToDate. Every early return leaves the chart
		/// out of date, and exceptions are recorded and rethrown.
		/// </summary>
		public override void Update(IFullContext context, List<string> modifiedProperties)
		{
			try
			{
				base.Update(context, modifiedProperties);

				// Still up to date after the base update means no new evaluation is needed.
				if (IsUpToDate)
					return;

				// Without an evaluation object the method returns quietly and the chart stays out
				// of date.
				DXEvaluationDataObject evaluation = Addin.GetEvaluationObject(context, Model,
				                                                              "ChartEvaluation");
				if (evaluation == null)
					return;

				SetChartFromMode();

				// Cleared before evaluating so a failure further down leaves SanityCheck false,
				// and EnableParameters cannot redraw old values.
				_sensitivity = null;

				Dictionary<string, object> props;
				using (context.ContainerWriteLock(evaluation.Container.ContainerReference))
				{
					// Requests a sensitivity evaluation; a ResponsePoint, when set, is passed as
					// InputData, and the same condition makes exported rows read Local
					// Sensitivity.
					props = new Dictionary<string, object>(3);
					props.Add("EvaluationType", enumEvaluatorAddlFlag.eVAL_SENSITIVITY);
					props.Add("ReturnType",
					          enumEvaluatorReturnType.eRET_ENABLEDPTS);

					if (ResponsePoint != null)
						props.Add("InputData", ResponsePoint);

					evaluation.SetProperties(props);
				}

				// When the query says the evaluation cannot run, the method returns before
				// IsUpToDate is set.
				if (CanRunEvaluationQuery.InvokeAndWait(context, evaluation.GetDataReference()))
				{
					// Run evaluation
					RunEvaluationCommand.InvokeAndWait(context, evaluation.GetDataReference());

					// If the evaluation reports a sweep-point return type after running, no matrix
					// is read and the chart stays out of date.
					if (evaluation.ReturnType == enumEvaluatorReturnType.eRET_SWEEPPOINT)
						return;

					// Retrieve table
					DataReference iFCTableDataReference;
					using (context.ContainerReadLock(evaluation.Container.ContainerReference))
					{
						iFCTableDataReference = (DataReference)evaluation.GetProperty("OutputData");
					}

					// A missing output reference or table is an error; the catch block then
					// records OutOfDateWithError and rethrows.
					if (iFCTableDataReference == null)
					{
						throw new Exception("Cannot retrieve sensitivity matrix");
					}

					IDXDataTable table = context.Project.TryBind<IDXDataTable>(iFCTableDataReference);

					if (table == null)
					{
						throw new Exception("Cannot retrieve SensTable");
					}

					lock (Addin.Locker)
					{
						// A table with zero rows or zero columns returns quietly, leaving
						// _sensitivity null and the chart out of date.
						if (table.DimRow == 0 || table.DimCol == 0)
							return;
					}
					
					// The matrix is copied into a new DXMatrix2D, so later redraws read this
					// object's own copy rather than the table's InitialObject.
					IDXMatrix2D initialMatrix = (IDXMatrix2D)table.InitialObject;
                    _sensitivity = new DXMatrix2D();
                    
                    initialMatrix.CopyTo(_sensitivity);

					// A false result from UpdateChartData leaves IsUpToDate false.
					bool res = UpdateChartData(context);

					if (!res)
						return;
				}
				else
				{
					return;
				}

				IsUpToDate = true;
			}
			catch(Exception e)
			{
				// Records the error state and traces the exception before rethrowing, so callers
				// still see the failure.
				SetErrorState(UpdatableEntityState.OutOfDateWithError, e);
                TraceWriter.WriteLine(e.ToString());
                throw;
            }
		}

		/// <summary>
		/// All three enabling entry points share EnableParameters; the all-parameters variant
		/// passes null, which means every key in ParameterIsEnabled.
		/// </summary>
		public override bool SetParameterEnabled(IFullContext context, DataReference parameter, bool isEnabled)
		{
			return EnableParameters(context, new DataReference[] { parameter }, isEnabled);
		}

		public override bool SetParametersEnabled(IFullContext context, IEnumerable<DataReference> parameters, bool isEnabled)
		{
			return EnableParameters(context, parameters, isEnabled);
		}

		public override bool SetAllParametersEnabled(IFullContext context, bool isEnabled)
		{
            return EnableParameters(context, null, isEnabled);
		}

		/// <summary>
		/// Collects the data objects this chart owns and adds them to the base's list, so the
		/// caller deletes them together.
		/// </summary>
		public override IEnumerable<DataObject> Delete(IFullContext context)
		{
			List<DataObject> objectsToDelete = new List<DataObject>(base.Delete(context));

			// Only the chart for the inactive mode is deleted here; the active one is the chart
			// referenced by Chart.
			if (Mode == enumSensitivityChartModes.BarChart)
				DeleteChart.InvokeAndWait(context, PieChart);
			else
				DeleteChart.InvokeAndWait(context, BarChart);

            PieChart = BarChart = null;

			using (context.ContainerReadLock(Container.ContainerReference))
			{
				if(Labels != null)
				{
					VariableDataObjectString var = context.Project.Bind<VariableDataObjectString>(Labels);
					if(var != null)
						objectsToDelete.Add(var);
					
					Labels = null;
				}

				if(Bar_DataVariables != null)
				{
					// Only the data objects for the bars and the pie series are collected
					// here. The chart series themselves go with their charts.
					objectsToDelete.AddRange(
							Bar_DataVariables.Values
								.Select(dataRef => context.Project.Bind<VariableDataObjectDouble>(dataRef))
								.Where(dataVar => dataVar != null));

					// Each dictionary is cleared and set to null after collection, so a later
					// Delete finds nothing left to collect.
					Bar_DataVariables.Clear();
					Bar_DataVariables = null;
				}

				if(Bar_ManufDataVariables != null)
				{
					objectsToDelete.AddRange(
							Bar_ManufDataVariables.Values
								.Select(dataRef => context.Project.Bind<VariableDataObjectDouble>(dataRef))
								.Where(dataVar => dataVar != null));

					Bar_ManufDataVariables.Clear();
					Bar_ManufDataVariables = null;
				}
				
				if(Pie_DataVariables != null)
				{
					objectsToDelete.AddRange(
							Pie_DataVariables.Values
								.Select(dataRef => context.Project.Bind<VariableDataObjectDouble>(dataRef))
								.Where(dataVar => dataVar != null));

					Pie_DataVariables.Clear();
					Pie_DataVariables = null;
				}
			}

			return objectsToDelete;
		}

		#endregion Entity Methods

		#region Export Methods

		/// <summary>
		/// Response point rows come first, followed by a null entry that separates them from the
		/// chart table.
		/// </summary>
		public override IEnumerable<LineFields> ExportData(IQueryContext context)
		{
			List<LineFields> exportObject = new List<LineFields>();
			if (ResponsePoint != null)
			{
				exportObject.AddRange(ExportResponsePointData(context));
				exportObject.Add(null);
			}

			ChartExportObject outputData = GetExportObject(context);
			
			exportObject.AddRange(outputData.ConvertToLineFields());
			
			return exportObject;
		}
		/// <summary>
		/// Builds a table with one header column per enabled output and one row per enabled input,
		/// both in ParamFilter order.
		/// </summary>
		protected ChartExportObject GetExportObject(IQueryContext context)
		{
			ChartExportObject exportObject = new ChartExportObject();
			CommentedLineFields titleLine;
			using (context.ContainerReadLock(Chart.Container))
			{
				titleLine = new CommentedLineFields((string)context.Project.GetProperty(Chart, "Title"));
				exportObject.ChartDescription.Add(titleLine);
			}

			// Both header lists start with a Name column, matching the row-name cell that begins
			// each data row.
			exportObject.ParamDescription.Add(Message.Format("Name"));

			exportObject.DataHeader.Add(Message.Format("Name"));

			List<DataReference> paramRefList = new List<DataReference>();

			EvaluationContainer evalContainer = Container as EvaluationContainer;

			IDXMetaModel metaModel = context.Project.Bind<IDXMetaModel>(Model);
			IParameterSetItf parameterSet = metaModel.ParameterSet;

			lock (Addin.Locker)
			{
				IDXParameterSetHelper parameterHelper = new DXParameterSetHelper();
				parameterHelper.ParameterSet = parameterSet;

				IParameterItf param = parameterHelper.First(ParamFilter);

				while (param != null)
				{
					if (evalContainer != null)
					{
						DataReference paramRef = evalContainer.GetParameterDataReference(context, param.ID);
						DXParameterDataObject paramDataObject = context.Project.TryBind<DXParameterDataObject>(paramRef);
						// Enabled inputs are kept for the rows; enabled outputs become columns,
						// with the display name in ParamDescription and the IMID in DataHeader.
						// Disabled parameters of either kind are dropped.
						if (ParameterIsEnabled[paramRef])
						{
							if (paramDataObject.Input)
							{
								paramRefList.Add(paramRef);
							}
							else
							{
								exportObject.ParamDescription.Add(paramDataObject.GetDisplayName(DisplayParameterFullName));
								exportObject.DataHeader.Add(paramDataObject.IMID);
							}
						}
					}
					
					param = parameterHelper.Next();
				}
			}

			// Export data about each input
			DataReference dataVarRef;
			foreach (DataReference paramRef in paramRefList)
			{
				LineFields dataLine = new LineFields();

				InputParameterDataObject param = context.Project.TryBind<InputParameterDataObject>(paramRef);

				// Name of sensitivity variable
				StringWriter sw = new StringWriter();
				// Row name example: with no ResponsePoint and an input whose IMID is P1, the cell
				// reads the localized "Sensitivities" followed by ":P1".
				if (ResponsePoint == null)
					sw.Write(Message.Format("Sensitivities"));
				else
					sw.Write(Message.Format("Local Sensitivity"));

				sw.Write(":" + param.IMID);

				dataLine.Add(sw.ToString());

				dataVarRef = null;
				// Values come from the active mode's data variable; in bar mode the manufacturable
				// series is exported instead when the input uses manufacturable values and a
				// ResponsePoint is set.
				if (Mode == enumSensitivityChartModes.BarChart)
				{
					dataVarRef = Bar_DataVariables[paramRef];
					if (param.UseManufacturableValues && ResponsePoint != null)
					{
						dataVarRef = Bar_ManufDataVariables[paramRef];
					}
				}
				else if (Mode == enumSensitivityChartModes.PieChart)
				{
					dataVarRef = Pie_DataVariables[paramRef];
				}

				// Data for that variable
				List<double> vals;
				using (context.ContainerReadLock(Container.ContainerReference))
				{
					// The values appended after the row name are those written by the last chart
					// update, one per enabled output.
					vals = (List<double>)context.Project.GetProperty(dataVarRef, "VariableData");
				}
				dataLine.AddRange(vals);

				// Add new line to export
				exportObject.Rows.Add(dataLine);
			}


			return exportObject;
		}

		#endregion

		#region IDataModelAccess Members

		/// <summary>
		/// Only input-property changes matter here: toggling UseManufacturableValues, or changing
		/// NumberOfLevels or ManufacturableValues on an input that uses them, forces a
		/// re-evaluation. Every other change is ignored, and the method always returns true.
		/// </summary>
		public override bool Refresh(IFullContext context, IDataChange change)
		{
			InputParameterPropertiesDataChange dataChange = change as InputParameterPropertiesDataChange;
			if (dataChange != null)
			{
				var inputParamChange = dataChange.InputParameter;

				List<string> props = new List<string>(dataChange.ModifiedProperties);
				if (props.Contains("UseManufacturableValues") ||
					(inputParamChange.UseManufacturableValues &&
						(props.Contains("NumberOfLevels") || props.Contains("ManufacturableValues"))))
				{
					ForceOutOfDate();
				}
			}

			return true;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Used before drawing and after duplication; any Mode other than BarChart selects the pie
		/// chart.
		/// </summary>
		private void SetChartFromMode()
		{
			if (Mode == enumSensitivityChartModes.BarChart)
			{
				Chart = BarChart;
				Icon = "DXSensitivityChart";
			}
			else
			{
				Chart = PieChart;
				Icon = "DXPieChart";
			}
		}

		/// <summary>
		/// Redraws from _sensitivity without running an evaluation, so both Update and
		/// EnableParameters use it. It returns false when no matrix is held or the container is not
		/// an EvaluationContainer.
		/// </summary>
		protected virtual bool UpdateChartData(IFullContext context)
        {
			if (!SanityCheck())
				return false;

			// Get useful data structures
			EvaluationContainer evalContainer = Container as EvaluationContainer;
			if (evalContainer == null)
				return false;

			IDXMetaModel metaModel = context.Project.Bind<IDXMetaModel>(Model);
			IParameterSetItf parameterSet = metaModel.ParameterSet;

			IDXParameterSetHelper paramHelper = new DXParameterSetHelper();
			// A second helper is needed because ExtractAllSensitivitiesValuesForAnInput walks the
			// outputs while paramHelper's cursor still sits on the current input.
			IDXParameterSetHelper paramHelper2 = new DXParameterSetHelper();

			// Save global data
			int nbinput;

			IParameterItf param;

			int ipi = 0;

			List<Color> colorSet;

			lock (Addin.Locker)
			{
				
				paramHelper.ParameterSet = parameterSet;
				nbinput = paramHelper.get_FilteredCount(InputParamFilter);

				paramHelper2.ParameterSet = parameterSet;

				param = paramHelper.First(InputParamFilter);

			}

			// Create all necessary variables and variables
			colorSet = InitializeDataVariables(context, nbinput, paramHelper, evalContainer);

			// allValues keeps the last input's result. Its labels depend only on the enabled
			// outputs, so any input's list can feed SetLabels; it stays null when there are no
			// inputs, and SetLabels is then skipped.
			ValuesAndLabels allValues = null;
			// Each enabled input gets a slot of width 1/(n+1), with n being _enabledInputsCount.
			// Bars fill 80% of the slot, and the first offset sits half a bar before the first
			// slot boundary. Example: n = 3 gives deps2 = 0.25, dw = 0.2 and doffset = 0.15, then
			// 0.40 and 0.65 for the next enabled inputs.
			double deps2 = 1.0 / (_enabledInputsCount + 1);
			double dw = deps2 * 0.8;
			double doffset = deps2 - dw * 0.5;
		    // InitializeDataVariables has already moved paramHelper past the last input, so the
		    // cursor is reset before drawing.
		    lock (Addin.Locker)
		    {
		        param = paramHelper.First(InputParamFilter);
		    }
            while (param != null)
			{
				DataReference paramRef = evalContainer.GetParameterDataReference(context, param.ID);

				// First extract sensitivities values
				allValues = ExtractAllSensitivitiesValuesForAnInput(context, paramHelper2, evalContainer, ipi,
				                                                    paramRef);

				if (Mode == enumSensitivityChartModes.BarChart)
				{
					SetBarChartValues(context,
					                  paramRef, dw, doffset, colorSet[ipi], ipi, allValues);
					// Only enabled inputs advance the offset, so disabled inputs leave no gaps
					// between the visible bars.
					if(ParameterIsEnabled[paramRef])
					{
						doffset += deps2;
					}
				}
				else if (Mode == enumSensitivityChartModes.PieChart)
				{
					// Pie mode writes only pie values; the bar data variables keep what they held
					// before.
					SetPieChartValues(context,
					                  paramRef, allValues.Values, colorSet[ipi]);
				}

                lock (Addin.Locker)
                {
                    param = paramHelper.Next();
                }

				// ipi counts every input, enabled or not, so it stays the column index into
				// _sensitivity and the index into colorSet.
				ipi++;
			}

            // We have to wait until we know how many serie have been written to set labels
			if (allValues != null)
				SetLabels(context, allValues.Labels, paramHelper, evalContainer);

			return true;
		}

		/// <summary>
		/// Makes sure each input has its series and returns one gradient color per input in filter
		/// order, so colorSet[ipi] belongs to the input at position ipi. It leaves the helper's
		/// cursor past the last input.
		/// </summary>
		protected List<Color> InitializeDataVariables(
			IFullContext context, int nbinput, IDXParameterSetHelper paramSetHelper,
			EvaluationContainer container)
		{
			List<Color> value = new List<Color>();

            IEnumerator<Color> colorEnum = ChartColors.GradientRedBlue.Generate((uint)nbinput).GetEnumerator();

			IParameterItf param;
			lock (Addin.Locker)
			{
				param = paramSetHelper.First(InputParamFilter);
			}
            // Set when any manufacturable series was added or removed; SynchronizeDataVariables
            // then rebuilds the dictionaries from the charts' series lists.
            bool variableModified = false;
			while (param != null)
			{
				DataReference paramRef = container.GetParameterDataReference(context, param.ID);

                colorEnum.MoveNext();

                // Create variable objects
				variableModified |= CreateInputParameterVariable(context, paramRef, colorEnum.Current);
                value.Add(colorEnum.Current);

				lock (Addin.Locker)
				{
                    param = paramSetHelper.Next();
				}
			}

			// Get the definitive ids for the data and the charts
			if (variableModified)
				SynchronizeDataVariables(context, paramSetHelper, container);

			return value;
		}

		/// <summary>
		/// False until Update has copied a matrix, and again from the start of each Update until
		/// the copy succeeds.
		/// </summary>
		protected bool SanityCheck()
		{
			return (_sensitivity != null);
		}

		/// <summary>
		/// Writes the shared label list, then gives each input's pie series its display name and a
		/// RelativeOrder of 1, 2, 3 in ParamFilter order. Parameters without a pie series, such as
		/// outputs, are skipped without using an order number.
		/// </summary>
		protected void SetLabels(IFullContext context, List<string> labels, IDXParameterSetHelper paramSetHelper, EvaluationContainer container)
		{
			// Set Labels
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				context.Project.SetProperty(Labels, "VariableData", labels);
			}

            lock (Addin.Locker)
            {
                IParameterItf param = paramSetHelper.First(ParamFilter);
                int order = 1;
                while (param != null)
                {
                    DataReference paramRef = container.GetParameterDataReference(context, param.ID);

                    DataReference varRef;
                    if (Pie_Variables.TryGetValue(paramRef, out varRef))
                    {
                        DXParameterDataObject outputParam =
                            context.Project.TryBind<DXParameterDataObject>(paramRef);
                        using (context.ContainerWriteLock(varRef.Container))
                        {
                            context.Project.SetProperty(varRef, "Label",
                                                        outputParam.GetDisplayName(DisplayParameterFullName));
                            context.Project.SetProperty(varRef, "RelativeOrder", order++);
                        }
                    }

                    param = paramSetHelper.Next();
                }
            }
		}

		/// <summary>
		/// Reads one input's column of _sensitivity and returns the values, the manufacturable
		/// values and the labels for the enabled outputs only.
		/// </summary>
		protected ValuesAndLabels ExtractAllSensitivitiesValuesForAnInput(
			IFullContext context, IDXParameterSetHelper paramSetHelper2, EvaluationContainer container, int ipi, DataReference inputRef)
        {
            ValuesAndLabels allValues = new ValuesAndLabels();
            
            int ipo = 0;

            lock (Addin.Locker)
            {
                int nboutput = paramSetHelper2.get_FilteredCount(OutputParamFilter);
                // Each output takes one slot when get_UBound(2) equals the output count, otherwise
                // two, the second holding the manufacturable value. Example: 3 outputs and an
                // upper bound of 6 give nbcol = 2, so output ipo = 1 reads index 3 and its
                // manufacturable value index 4, in column ipi + 1.
                int nbcol = _sensitivity.get_UBound(2) == nboutput ? 1 : 2;

                IParameterItf param = paramSetHelper2.First(OutputParamFilter);
                while (param != null)
                {
                    DataReference paramRef = container.GetParameterDataReference(context, param.ID);

                    DXParameterDataObject outputParam = context.Project.TryBind<DXParameterDataObject>(paramRef);
                    if (ParameterIsEnabled[paramRef])
                    {
                        // Indices are 1-based. ipo advances for every output, so a disabled output
                        // is skipped without shifting where later outputs are read.
                        double val = _sensitivity[ipo * nbcol + 1, ipi + 1];
                        allValues.Values.Add(val);

                        if (nbcol == 2)
                        {
                            // Manufacturable values are collected only for inputs that have a
                            // manufacturable bar series.
                            if (Bar_ManufVariables.ContainsKey(inputRef))
                            {
                                double valManf = _sensitivity[ipo * nbcol + 2, ipi + 1];
                                allValues.Manufacturables.Add(valManf);
                            }
                        }
                        allValues.Labels.Add(outputParam.GetDisplayName(DisplayParameterFullName));
                    }

                    param = paramSetHelper2.Next();
                    ipo++;
                }
            }

            return allValues;
		}

        /// <summary>
        /// The deps2 argument receives the bar width dw from UpdateChartData, not the slot width.
        /// </summary>
        protected void SetBarChartValues(IFullContext context, DataReference inputRef, double deps2, double doffset, Color color, int ipi, ValuesAndLabels allValues)
		{
			DataReference dataVarRef = Bar_DataVariables[inputRef];
			DataReference barVarRef = Bar_Variables[inputRef];

			Variable var = context.Project.Bind<Variable>(barVarRef);

			bool isManufacturableEnabled = false;

			using (context.ContainerWriteLock(barVarRef.Container))
			{
				RenderStyle rs = context.Project.Bind<RenderStyle>(var.Style);
				rs.SetProperty("BarWidth", deps2);
				rs.SetProperty("BarOffset", doffset);

				// When the input has a manufacturable series, its main bar is drawn light gray and
				// left out of the legend, and the manufacturable bar takes the input's color and
				// the legend entry.
				if (Bar_ManufDataVariables.ContainsKey(inputRef))
				{
					isManufacturableEnabled = true;
					rs.SetProperty("LineColors", ChartColors.LightGrayArray);
					rs.SetProperty("FillColors", ChartColors.LightGrayArray);
				}
				else
				{
					rs.SetProperty("LineColors", new Color[] { color });
					// The fill color keeps the upper three bytes of the line color and sets the
					// lowest byte to 0x50.
					rs.SetProperty("FillColors", new Color[] { new Color((color.ToUInt() & 0xFFFFFF00) + 0x50) });
				}

				TraceWriter.WriteLine("Bar style: width=" + deps2.ToString() + " offset=" + doffset.ToString(), "BarSensitivityChart");
			}

			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				context.Project.SetProperty(dataVarRef, "VariableData", allValues.Values);
			}

			InputParameterDataObject param = context.Project.TryBind<InputParameterDataObject>(inputRef);
			using (context.ContainerWriteLock(BarChart.Container))
			{
				context.Project.SetProperty(barVarRef, "Label", param.GetDisplayName(DisplayParameterFullName));
				context.Project.SetProperty(barVarRef, "IsIncludedInLegend", !isManufacturableEnabled);
				// RelativeOrder puts the manufacturable bar just before the main one: ipi = 0
				// gives 1 and 2, and ipi = 1 gives 3 and 4.
				context.Project.SetProperty(barVarRef, "RelativeOrder", (ipi + 1) * 2);
			}

			if (isManufacturableEnabled)
			{
				DataReference dataManufVarRef = Bar_ManufDataVariables[inputRef];
				DataReference barManufVarRef = Bar_ManufVariables[inputRef];
				Variable varMaunf = context.Project.Bind<Variable>(barManufVarRef);
				using (context.ContainerWriteLock(barManufVarRef.Container))
				{
					RenderStyle rs = context.Project.Bind<RenderStyle>(varMaunf.Style);
					rs.SetProperty("BarWidth", deps2);
					rs.SetProperty("BarOffset", doffset);
					rs.SetProperty("LineColors", new Color[] { color });
					rs.SetProperty("FillColors", new Color[] { new Color((color.ToUInt() & 0xFFFFFF00) + 0x50) });

					TraceWriter.WriteLine("Bar style: width=" + deps2.ToString() + " offset=" + doffset.ToString(), "BarSensitivityChart");
				}

				// Set values
				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					context.Project.SetProperty(dataManufVarRef, "VariableData", allValues.Manufacturables);
				}

				// Set label
				using (context.ContainerWriteLock(BarChart.Container))
				{
					context.Project.SetProperty(barManufVarRef, "Label", param.GetDisplayName(DisplayParameterFullName));
					context.Project.SetProperty(barManufVarRef, "IsIncludedInLegend", true);
					context.Project.SetProperty(barManufVarRef, "RelativeOrder", (ipi * 2) + 1);
				}
			}
		}

		/// <summary>
		/// Reassigns every dictionary entry by position from the charts' Variables lists. For each
		/// input in filter order it expects the main bar, followed by the manufacturable bar when
		/// the input has one, and one pie series per input. Each Data reference is then read from
		/// the bound series.
		/// </summary>
		protected void SynchronizeDataVariables(IFullContext context, IDXParameterSetHelper paramSetHelper, EvaluationContainer container)
		{
			List<DataReference> barVars;
			List<DataReference> pieVars;
			using (context.ContainerWriteLock(BarChart.Container))
			{
				barVars = new List<DataReference>((IEnumerable<DataReference>)context.Project.GetProperty(BarChart, "Variables"));
				pieVars = new List<DataReference>((IEnumerable<DataReference>)context.Project.GetProperty(PieChart, "Variables"));
			}

		    lock (Addin.Locker)
		    {
		        IParameterItf param = paramSetHelper.First(InputParamFilter);
		        int i = 0, j = 0;
		        while (param != null)
		        {
		            DataReference paramRef = container.GetParameterDataReference(context, param.ID);
		            // i advances twice for inputs with a manufacturable series, j once per input.
		            Bar_Variables[paramRef] = barVars[i++];

		            Variable var = context.Project.Bind<Variable>(Bar_Variables[paramRef]);
		            Bar_DataVariables[paramRef] = var.Data;


		            if (Bar_ManufVariables.ContainsKey(paramRef))
		            {
		                Bar_ManufVariables[paramRef] = barVars[i++];
		                var = context.Project.Bind<Variable>(Bar_ManufVariables[paramRef]);
		                Bar_ManufDataVariables[paramRef] = var.Data;
		            }

		            Pie_Variables[paramRef] = pieVars[j++];
		            var = context.Project.Bind<Variable>(Pie_Variables[paramRef]);
		            Pie_DataVariables[paramRef] = var.Data;

		            param = paramSetHelper.Next();
		        }
		    }
		}

		/// <summary>
		/// Writes the values to the input's pie data and recolors its series with the fill rule
		/// used for bars.
		/// </summary>
		protected void SetPieChartValues(IFullContext context, DataReference inputRef, List<double> values, Color color)
		{
			DataReference pieVar = Pie_Variables[inputRef];
			DataReference pieData = Pie_DataVariables[inputRef];

			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				context.Project.SetProperty(pieData, "VariableData", values);
			}

			Variable var = context.Project.Bind<Variable>(pieVar);
			using (context.ContainerWriteLock(pieVar.Container))
			{
				RenderStyle rs = context.Project.Bind<RenderStyle>(var.Style);
				rs.SetProperty("LineColors", new Color[] { color });
				rs.SetProperty("FillColors", new Color[] { new Color((color.ToUInt() & 0xFFFFFF00) + 0x50) });
			}
		}

        /// <summary>
        /// Returns true when base.SetParameterEnabled changed an output, or changed an input that
        /// has at least one series.
        /// </summary>
        private bool EnableParameters(IFullContext context, IEnumerable<DataReference> parameters, bool isEnabled)
        {
            bool res = false;

            List<DataReference> commandParamList = new List<DataReference>();
            // A null or empty list falls back to every key in ParameterIsEnabled.
            if (parameters != null)
                commandParamList.AddRange(parameters);

            if (commandParamList.Count == 0) // Treat all parameter commands
                commandParamList.AddRange(ParameterIsEnabled.Keys);

            foreach (DataReference paramRef in commandParamList)
            {
                if (base.SetParameterEnabled(context, paramRef, isEnabled))
                {
                    // An output only needs a redraw, because extraction and labels skip disabled
                    // outputs. An input also gets the Enabled flag set on each of its pie, bar and
                    // manufacturable series.
                    if (paramRef.Type == "OutputParameter")
                    {
                        res = true;
                    }
                    else
                    {
                        DataReference varDataRef;
                        if (Pie_Variables.TryGetValue(paramRef, out varDataRef))
                        {
                            using (context.ContainerWriteLock(varDataRef.Container))
                            {
                                context.Project.SetProperty(varDataRef, "Enabled", isEnabled);
                            }
                            res = true;
                        }
                        if (Bar_Variables.TryGetValue(paramRef, out varDataRef))
                        {
                            using (context.ContainerWriteLock(varDataRef.Container))
                            {
                                context.Project.SetProperty(varDataRef, "Enabled", isEnabled);
                            }
                            res = true;
                        }
                        if (Bar_ManufVariables.TryGetValue(paramRef, out varDataRef))
                        {
                            using (context.ContainerWriteLock(varDataRef.Container))
                            {
                                context.Project.SetProperty(varDataRef, "Enabled", isEnabled);
                            }
                            res = true;
                        }
                    }
                }
            }

            // One redraw follows all the changes. If no matrix is held yet, the object is marked
            // out of date instead, but the call still returns true.
            if (res)
            {
                bool successful = UpdateChartData(context);
                if (!successful)
                {
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        SetProperty("IsUpToDate", false);
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Creates and initializes chart variable and float data for the
        /// specified input parameter
        /// </summary>
        /// <param name="context">Command context</param>
        /// <param name="inputRef">Reference to input parameter</param>
        /// <returns><c>true</c> if variable objects for input parameter were created 
        /// or deleted</returns>
        protected bool CreateInputParameterVariable(IFullContext context, DataReference inputRef, Color col)
        {
            // The main bar and pie series are created only the first time an input is seen; result
            // is set only when a manufacturable series is added or removed.
            bool result = false;

            InputParameterDataObject inputParam =
               context.Project.TryBind<InputParameterDataObject>(inputRef);
            bool hasManufacturableValues = inputParam.UseManufacturableValues;

            // Bar variables
            if (!Bar_Variables.ContainsKey(inputRef))
            {
                // Capacity 6 leaves room for LineColors and FillColors, added below; the same
                // property set styles both the bar series and the pie series.
                var properties = new Dictionary<string, object>(6);
                properties.Add("FillStyle", RenderStyle.FillStyles.eFILLHORZ);
                properties.Add("Smoothing", true);
                properties.Add("BarWidth", 0.2f);
                properties.Add("DotStyle", RenderStyle.DotStyles.eSOLID);

                string dataIdentifierBaseName = GetDataIdentifier().BaseName;

                // Names join this object's identifier base name with the input's name, so each
                // input gets its own bar and pie data variable.
                string dataVariableName = dataIdentifierBaseName + "SensBarDataVariable" + inputRef.Name;

                VariableDataObjectDouble dataVar;
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    dataVar = new VariableDataObjectDouble(dataVariableName, Container);
                }

                Bar_DataVariables.Add(inputRef, dataVar.GetDataReference());

                DataReference varRef = AddVariableToChart.InvokeAndWait(
                                          context, BarChart,
                                          dataVar.GetDataReference(),
                                          inputParam.GetDisplayName(DisplayParameterFullName),
                                          Variable.VariableStyle.eBAR);

                Bar_Variables.Add(inputRef, varRef);

                properties["LineColors"] = new Color[] { col };
                // Fill uses the upper three bytes of col with 0x22 as the lowest byte;
                // SetBarChartValues and SetPieChartValues later rewrite it with 0x50.
                properties["FillColors"] = new Color[] { new Color((col.ToUInt() & 0xFFFFFF00) + 0x22) };

                Variable var = context.Project.Bind<Variable>(varRef);
                using (context.ContainerWriteLock(varRef.Container))
                {
                    RenderStyle rs = context.Project.Bind<RenderStyle>(var.Style);
                    rs.SetProperties(properties);
                }

                string pieDataVariableName = dataIdentifierBaseName + "SensPieDataVariable" + inputRef.Name;

                VariableDataObjectDouble pieDataVar;
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    pieDataVar = new VariableDataObjectDouble(pieDataVariableName, Container);
                }
                Pie_DataVariables.Add(inputRef, pieDataVar.GetDataReference());

                DataReference pieVarRef =
                   AddVariableToChart.InvokeAndWait(
                         context,
                         PieChart,
                         pieDataVar.GetDataReference(),
                         inputParam.GetDisplayName(DisplayParameterFullName),
                         Variable.VariableStyle.ePIE);

                Pie_Variables.Add(inputRef, pieVarRef);
                var = context.Project.Bind<Variable>(pieVarRef);
                using (context.ContainerWriteLock(pieVarRef.Container))
                {
                    RenderStyle rs = context.Project.Bind<RenderStyle>(var.Style);
                    rs.SetProperties(properties);
                }

                // Set values only the first time
                base.SetParameterEnabled(context, inputRef, true);
            }

            // Inputs with manufacturable values get the extra bar series when a ResponsePoint
            // exists. Other inputs lose any they had, both the data object and the chart series.
            if (hasManufacturableValues)
            {
                result = CreateManufVariable(context, inputRef);
            }
            else
            {
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    DataReference manufRef;
                    // Delete variable object for manufacturable data if existing
                    if (Bar_ManufDataVariables.TryGetValue(inputRef, out manufRef))
                    {
                        VariableDataObjectDouble manufVar = context.Project.Bind<VariableDataObjectDouble>(manufRef);
                        Container.DeleteDataObject(manufVar);
                        Bar_ManufDataVariables.Remove(inputRef);

                        result = true;
                    }

                    // Delete variable object for manufacturable data if existing
                    if (Bar_ManufVariables.TryGetValue(inputRef, out manufRef))
                    {
                        RemoveVariableFromChart.InvokeAndWait(context, manufRef);
                        Bar_ManufVariables.Remove(inputRef);

                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Without a ResponsePoint no series is created and false is returned. A new series starts
        /// with the input's current enablement; its colors are set later by SetBarChartValues.
        /// </summary>
        private bool CreateManufVariable(IFullContext context, DataReference inputRef)
        {
            if (ResponsePoint == null)
            {
                return false;
            }

            bool result = false;

            // Add manufacturable variables only if a response point is defined
            if (!Bar_ManufVariables.ContainsKey(inputRef))
            {
                result = true;

                InputParameterDataObject inputParam =
                   context.Project.TryBind<InputParameterDataObject>(inputRef);

                string dataIdentifierBaseName = GetDataIdentifier().BaseName;

                string dataVariableName = dataIdentifierBaseName + "SensBarManufDataVariable" + inputRef.Name;

                VariableDataObjectDouble dataVar;
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    dataVar = new VariableDataObjectDouble(dataVariableName, Container);
                }

                Bar_ManufDataVariables.Add(inputRef, dataVar.GetDataReference());

                DataReference varRef = AddVariableToChart.InvokeAndWait(
                                        context, BarChart,
                                        dataVar.GetDataReference(),
                                        inputParam.GetDisplayName(DisplayParameterFullName),
                                        Variable.VariableStyle.eBAR);

                Bar_ManufVariables.Add(inputRef, varRef);

                var properties = new Dictionary<string, object>(4);
                properties.Add("FillStyle", RenderStyle.FillStyles.eFILLHORZ);
                properties.Add("Smoothing", true);
                properties.Add("BarWidth", 0.2f);
                properties.Add("DotStyle", RenderStyle.DotStyles.eSOLID);

                Variable var = context.Project.Bind<Variable>(varRef);
                using (context.ContainerWriteLock(varRef.Container))
                {
                    RenderStyle rs = context.Project.Bind<RenderStyle>(var.Style);
                    rs.SetProperties(properties);
                }

                bool parameterEnabled = ParameterEnabled(inputRef);
                using (context.ContainerWriteLock(Chart.Container))
                {
                    context.Project.SetProperty(varRef, "Enabled", parameterEnabled);
                }
            }

            return result;
        }

        #endregion Private Methods

        #region Public Properties
        /// <summary>
        /// Declare the chart as not allowing to copy values someplace else.
        /// </summary>
        public bool CanCopyValuesToResponsePoint
        {
            get { return false; }
        }
		
		/// <summary>
		/// Function to determine if we are able to provide something else than the response chart itself.
		/// </summary>
		/// <param name="type">The type of entity we want to get for the selected point</param>
		/// <param name="dataCurrentlyAvailable">Should <c>true</c> if there is valid data to return.</param>
		/// <returns><c>true</c> is <paramref name="type"/> can be returned by this object, <c>false</c> otherwise.</returns>
		public bool CanProvideSelectedData(enumPointTypes type, out bool dataCurrentlyAvailable)
		{
            // This chart offers no selected-point data of any type.
            dataCurrentlyAvailable = false;
			return false;
		}

		/// <summary>
		/// Function to determine if we want a mouse over action.
		/// </summary>
		/// <param name="entity">The reference of the entity on which we have the mouse over.</param>
		/// <returns><c>true</c> if mouse over action is handled by the chart object.</returns>
		public bool ProvidesMouseOverFeedback(DataReference entity)
		{
			return false;      
        }

        public ChartPointQualifier GetCurrentChartPointQualifier(IQueryContext context, DataReference entity, IQualifier qualifier)
        {
            // No point qualifier is offered for any entity.
            return null;
        }

        /// <summary>
        /// Function to request feedback on a chart object
        /// </summary>
        /// <param name="context">The context to use.</param>
        /// <param name="entity">The selected entity, could be null.</param>
        /// <param name="qualifier">The qualifier of the selected point on <paramref name="entity"/>, could be null.</param>
        /// <returns><c>true</c> if feedback was/could be returned <c>false</c> otherwise.</returns>
        public bool SetSingleSelectedPoint(IProtectedContext context, DataReference entity, IQualifier qualifier)
        {
            // Bar mode needs both a series and a data point. Pie mode accepts the series alone and
            // updates the index only when a qualifier comes with it.
            if (Mode == enumSensitivityChartModes.BarChart)
            {
                if(entity != null && qualifier != null)
                {
                    _selectedVar = entity;
                    _selectedIndex = (int)((qualifier as DataPointQualifier).Index);
                    return true;
                }
            }
            else if (Mode == enumSensitivityChartModes.PieChart)
            {
                if (entity != null)
                {
                    _selectedVar = entity;

                    if (qualifier != null)
                        _selectedIndex = (int)((qualifier as DataPointQualifier).Index);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Function to provide the parameters matching the current selection.
        /// </summary>
        /// <param name="context">The context to use</param>
        /// <returns>The data.</returns>
        public IEnumerable<DataReference> GetSelectedParameters(IQueryContext context)
        {
            // First yields the input whose series in the active mode matches _selectedVar, then
            // the output at the selected index.
            if (_selectedVar != null)
            {
                if (Mode == enumSensitivityChartModes.BarChart)
                {
                    foreach (var pair in Bar_Variables)
                    {
                        if (_selectedVar == pair.Value)
                        {
                            yield return pair.Key;
                        }
                    }
                    
                    foreach (var pair in Bar_ManufVariables)
                    {
                        if (_selectedVar == pair.Value)
                        {
                            yield return pair.Key;
                        }
                    }
                }
                else if (Mode == enumSensitivityChartModes.PieChart)
                {
                    foreach (var pair in Pie_Variables)
                    {
                        if (_selectedVar == pair.Value)
                        {
                            yield return pair.Key;
                        }
                    }
                }
            }

            // The index counts only enabled outputs in OutputParamFilter order. Example: with
            // outputs A enabled, B disabled and C enabled, index 1 yields C; an index past the
            // last enabled output yields nothing.
            if (_selectedIndex != -1)
            {
                DataReference dataRef = null;

                EvaluationContainer evalContainer = Container as EvaluationContainer;

                IDXMetaModel metaModel = context.Project.Bind<IDXMetaModel>(Model);

                IDXParameterSetHelper parameterHelper = new DXParameterSetHelper();

                lock (Addin.Locker)
                {
                    parameterHelper.ParameterSet = metaModel.ParameterSet;

                    int cnt = 0;
                    IParameterItf param = parameterHelper.First(OutputParamFilter);
                    while (param != null)
                    {
                        DataReference paramRef = evalContainer.GetParameterDataReference(context, param.ID);
                        if (ParameterEnabled(paramRef))
                        {
                            if (cnt == _selectedIndex)
                            {
                                dataRef = paramRef;
                                break;
                            }
                            cnt++;
                        }
                        param = parameterHelper.Next();
                    }
                }

                if (dataRef != null)
                    yield return dataRef;
            }
        }

        /// <summary>
        /// Resets both parts of the selection, so GetSelectedParameters yields nothing until the
        /// next selection.
        /// </summary>
        public void ClearSingleSelectedPoint()
        {
            _selectedVar = null;
            _selectedIndex = -1;
        }

        public IEnumerable<ChartPointQualifier> GetSelectedChartPointQualifiers(IQueryContext context)
        {
            // Yields no qualifiers.
            yield break;
        }

		#endregion

    }
	#endregion Entity Definition
}
