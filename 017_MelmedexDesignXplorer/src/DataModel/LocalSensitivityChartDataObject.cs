/*
 * Maintains a local sensitivity chart that turns each input parameter's sensitivity toward each
 * output into bar or pie chart data expressed as percentages. Create labels the Y axis with a
 * "(%)" suffix. Charts persisted below version 3 are flagged on load and get that suffix at the
 * next up-to-date Update, after which Version reports 3. UpdateChartData walks the filtered inputs
 * through a parameter set helper under Addin.Locker, extracts per-output values, normalizes them
 * according to Mode and AxesRangeMode, and writes bars or pie slices before setting labels once.
 * ExportData puts response point lines ahead of the chart description.
 */
namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.Graphics.Controller;
	using Melmedex.Core.Commands;
	using Melmedex.Core.Commands.Standard;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Core.Locale;
	using Melmedex.DesignXplorer.Commands;
	using Melmedex.DesignXplorer.Utils;
	using Melmedex.DesignXplorer.MetaModelManager;
	using Melmedex.DesignXplorer.ParameterManager;
	using Melmedex.Utilities;
	using Melmedex.Utilities.Collections;
	using Melmedex.Utilities.FormatWriter;
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using LineFields = Melmedex.Utilities.FormatWriter.LineFields;

	[DataEntity(
		EntityType
		, MemberApplicabilityHandler = typeof(LocalSensitivityChartDataObjectMemberApplicabilityHandler)
		, IsParameterizable = false
		, Exposure = ExposureLevel.Basic
		, Label = "Local Sensitivity"
	)]
	[DXChart(enumChartType.LocalSensitivity, IconName = "DXSensitivityChart", IsResponsePointDependent = true)]
	public class LocalSensitivityChartDataObject : BaseSensitivityChartDataObject
	{
		public const string EntityType = "LocalSensitivityChart";
		public const string ChartTypeName = "LocalSensitivity";
		/// <summary>
		/// Relative tolerance for ApproximatelyEqual, which scales it by the larger magnitude of
		/// the two operands.
		/// </summary>
		private const double Tolerance = 1e-15;
		/// <summary>
		/// Set while a chart persisted below version 3 waits for its percent label; while set,
		/// Version reports the persisted version and DisplayAxesRangeMode returns false.
		/// </summary>
		private bool _stillAtPreviousVersion = false;

		/// <summary>
		/// Used only in bar mode: OutputParameterMinMax divides by each output's bound width and
		/// fixes the axis range, while ChartData divides by each output's largest absolute
		/// sensitivity and lets the axis autoscale.
		/// </summary>
		[Spec(
			 Label = "Axes Range"
			 , Default = enumAxesRangeModes.OutputParameterMinMax
			 , Exposure = ExposureLevel.Basic
			 , Group = "Chart"
			 , OptionLabels = new string[] {
                "Use Min Max of the Output Parameter",
                "Use Chart Data"
            }
		)]
		public enumAxesRangeModes AxesRangeMode;

		/// <summary>
		/// Reference to the bar chart's Y axis, read in Create and when loading older charts; later
		/// code writes its label, range and AutoScale flag.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Cosmetic)]
		public DataReference YAxis;

		public LocalSensitivityChartDataObject(string name, DataObjectContainer owningContainer)
			: base(name, owningContainer)
		{
		}

		/// <summary>
		/// Keeps reporting the old version until Update has appended the percent suffix, so saving
		/// before that point does not mark the chart as migrated.
		/// </summary>
		public override int Version { get { return _stillAtPreviousVersion ? PersistedVersion : 3; } }

		public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
		{
			base.ProcessAugmentedPersistedData(dataPairs, context);
			if (PersistedVersion < 3)
			{
				// This means that this chart has been created with a previous version
				// We can't modify the chart at this stage but we can do it at Update stage, that's why we use a flag
				IsUpToDate = false;
				_stillAtPreviousVersion = true;
				// The axis reference is read now so that Update can relabel it later without
				// re-reading the bar chart.
				using (context.ContainerReadLock(BarChart.Container))
					YAxis = (DataReference)context.Project.GetProperty(BarChart, "YAxis");
			}
		}

		public override void Update(IFullContext context, List<string> modifiedProperties)
		{
			base.Update(context, modifiedProperties);
			// Relabeling waits until base.Update leaves the chart up to date; otherwise the flag
			// stays set and a later Update checks again.
			if (IsUpToDate && _stillAtPreviousVersion)
			{
				// This means that this chart has been created with a previous version
				// We modify the YAxis label to include (%) at Update stage, then we remove the flag
				string label;
				// Builds the label from the current DisplayText, so "Local Sensitivity" becomes
				// "Local Sensitivity (%)".
				using (context.ContainerReadLock(YAxis.Container))
					label = (string)context.Project.GetProperty(YAxis, "DisplayText");
				SetEntityPropertyCommand.InvokeAndWait(context, YAxis, "Label", label + " (%)");
				_stillAtPreviousVersion = false;
			}
		}

		protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
		{
			// The range mode changes how values are normalized, so the chart is invalidated before
			// the base handler processes the remaining changes.
			if (propertyChanges.ContainsKey("AxesRangeMode")) IsUpToDate = false;
			base.HandlePropertyChanges(propertyChanges);
		}

		/// <summary>
		/// Method called when a DataObject is created. this methods takes care of the creation of
		///     all the properties of the DataObject.
		/// </summary>
		/// <param name="context">Context used to create the DataObject.</param>
		/// <param name="model">All the behaviour exercised by the DataObject take place in the context
		///     of this model parameter.</param>
		public override void Create(IFullContext context, DataReference model)
		{
			// The title is assigned before base.Create runs and is reused below as the axis label,
			// giving "Local Sensitivity (%)".
			this._title = Message.Format("Local Sensitivity");
			base.Create(context, model);
			using (context.ContainerReadLock(BarChart.Container))
				YAxis = (DataReference)context.Project.GetProperty(BarChart, "YAxis");
			SetEntityPropertyCommand.InvokeAndWait(context, YAxis, "Label", _title + " (%)");
		}

		public override void DuplicateProperties(IFullContext context, DataReference sourceChart)
		{
			// Copies the range mode under the source container's read lock before the base method
			// copies its own properties.
			using (context.ContainerReadLock(sourceChart.Container))
				AxesRangeMode = (enumAxesRangeModes)context.Project.GetProperty(sourceChart, "AxesRangeMode");
			base.DuplicateProperties(context, sourceChart);
		}

		/// <summary>
		/// Returns false without writing data when SanityCheck fails or the owner is not an
		/// EvaluationContainer; otherwise returns true once the mode-specific branch has run.
		/// </summary>
		protected override bool UpdateChartData(IFullContext context)
		{
			if (!SanityCheck())
				return false;
			EvaluationContainer container = Container as EvaluationContainer;
			if (container == null)
				return false;
			IDXMetaModel metaModel = context.Project.Bind<IDXMetaModel>(Model);
			IParameterSetItf parameterSet = metaModel.ParameterSet;
			IDXParameterSetHelper parameterSetHelper = new DXParameterSetHelper();
			int variablesCount;
			// The helper's cursor state is touched only under Addin.Locker, including each First
			// and Next call below.
			lock (Addin.Locker)
			{
				parameterSetHelper.ParameterSet = parameterSet;
				variablesCount = parameterSetHelper.get_FilteredCount(InputParamFilter);
			}
			List<Color> colors = InitializeDataVariables(context, variablesCount, parameterSetHelper, container);
			ValuesAndLabels allSensitivitiesValues = null;
				if (Mode == enumSensitivityChartModes.BarChart)
				{
					int inputParamIndex = 0;
					// Each input gets a vertical slot of 1/(n+1): with 3 enabled inputs yScale is
					// 0.25, barSize 0.2 and the first offset 0.25 - 0.1 = 0.15, then 0.4 and 0.65.
					double yScale = 1.0 / (_enabledInputsCount + 1);
					double barSize = yScale * 0.8;
					double barOffset = yScale - barSize * 0.5;
					// Both lists hold one entry per enabled output in filter order: deltasInPerc
					// holds upper minus lower bound, and deltas keeps the pair for the zero-width
					// test.
					List<double> deltasInPerc = new List<double>();
					List<Pair<double, double>> deltas = new List<Pair<double, double>>();

					if (AxesRangeMode == enumAxesRangeModes.OutputParameterMinMax)
					{
						// Get deltas
						double minEncountered = 0.0;
						double maxEncountered = 0.0;
						lock (Addin.Locker)
						{
							var listedParam = parameterSetHelper.First(OutputParamFilter);
						while (listedParam != null)
						{
							var paramData = container.GetParameterDataReference(context, listedParam.ID);
							DXParameterDataObject param = context.Project.TryBind<DXParameterDataObject>(paramData);
							
							// Disabled outputs add no entry, so list positions count only enabled
							// outputs.
							if (ParameterIsEnabled[paramData])
							{
								deltasInPerc.Add(param.GetUpperBound(false) - param.GetLowerBound(false));
								deltas.Add(new Pair<double, double>(param.GetUpperBound(false), param.GetLowerBound(false)));
							}

							listedParam = parameterSetHelper.Next();
						}
						}

						// Compute percentages from raw values obtained above
						IDXParameterSetHelper parameterSetHelperInputs = new DXParameterSetHelper();
					IParameterItf listedParamPar;
					lock (Addin.Locker)
					{
						parameterSetHelperInputs.ParameterSet = parameterSet;
						listedParamPar = parameterSetHelper.First(InputParamFilter);
					}
					while (listedParamPar != null)
					{
						var paramData = container.GetParameterDataReference(context, listedParamPar.ID);

						// Retrieve all data values from this chart. Parameter by Subchart_index
						 allSensitivitiesValues = ExtractAllSensitivitiesValuesForAnInput(context, parameterSetHelperInputs, container, inputParamIndex, paramData);

						for (int subchartIndex = 0; subchartIndex < allSensitivitiesValues.Values.Count; subchartIndex++)
						{
							// An output whose bounds are equal within the relative tolerance has
							// no width, so its sensitivity is set to 0 instead of being divided.
							if (ApproximatelyEqual(deltas[subchartIndex].First, deltas[subchartIndex].Second, Tolerance))
							{
								allSensitivitiesValues.Values[subchartIndex] = 0.0;
								if (Bar_ManufVariables.ContainsKey(paramData))
									allSensitivitiesValues.Manufacturables[subchartIndex] = 0.0;
							}
							else
							{
								// A raw sensitivity of 2.5 on an output bounded by 10 and 60 gives
								// 2.5 * 100 / 50 = 5 percent.
								double perc = allSensitivitiesValues.Values[subchartIndex] * 100.0 / deltasInPerc[subchartIndex];

								// Only enabled inputs widen the axis range.
								if (ParameterIsEnabled[paramData])
								{
									if (perc > maxEncountered)
										maxEncountered = perc;
									if (perc < minEncountered)
										minEncountered = perc;
								}

								allSensitivitiesValues.Values[subchartIndex] = perc;
								// Manufacturable values are scaled by the same output width as the
								// main values.
								if (Bar_ManufVariables.ContainsKey(paramData))
									allSensitivitiesValues.Manufacturables[subchartIndex] = allSensitivitiesValues.Manufacturables[subchartIndex] * 100.0 / deltasInPerc[subchartIndex];
							} 
						}
						// Write data to chart
						SetBarChartValues(context, paramData, barSize, barOffset, colors[inputParamIndex], inputParamIndex, allSensitivitiesValues);

						// Disabled inputs are still written but do not advance the offset, so the
						// next input receives the same position.
						if (ParameterIsEnabled[paramData])
							barOffset += yScale;

						lock (Addin.Locker)
							listedParamPar = parameterSetHelper.Next();
						inputParamIndex++;
					}

						// Write the values to Local Sensitivity chart YAxis
						using (context.ContainerWriteLock(BarChart.Container))
						{
							// A negative minimum is widened to at least -100 and a positive
							// maximum to at least 100: min -30 and max 80 give -100 to 100, a min
							// of -250 stays, and 0 stays 0.
							if (minEncountered < 0)
							{
								if (minEncountered > -100)
									minEncountered = -100;
							}
							if (maxEncountered > 0)
							{
								if (maxEncountered < 100)
									maxEncountered = 100;
							}
							context.Project.SetProperty(YAxis, "RangeMin", minEncountered);
							context.Project.SetProperty(YAxis, "RangeMax", maxEncountered);
						}
						// Autoscaling is switched off so the RangeMin and RangeMax just written
						// take effect.
						using (context.ContainerWriteLock(YAxis.Container))
							context.Project.SetProperty(YAxis, "AutoScale", false);
					}
					else if (AxesRangeMode == enumAxesRangeModes.ChartData)
						{
							// Holds every input's extracted values, indexed by subChart, so
							// per-output maxima can be found before any value is normalized.
							List<ValuesAndLabels> valueset = new List<ValuesAndLabels>();
							int subChart = 0;
							IDXParameterSetHelper parameterSetHelperInputs = new DXParameterSetHelper();
						IParameterItf listedParamPar;
						lock (Addin.Locker)
						{
							parameterSetHelperInputs.ParameterSet = parameterSet;
							listedParamPar = parameterSetHelper.First(InputParamFilter);
						}
					while (listedParamPar != null)
					{
						var paramData = container.GetParameterDataReference(context, listedParamPar.ID);

						// Retrieve all data values from this chart. Parameter by subchartindex
						 allSensitivitiesValues = ExtractAllSensitivitiesValuesForAnInput(context, parameterSetHelperInputs, container, subChart, paramData);

						valueset.Add(allSensitivitiesValues);

						lock (Addin.Locker)
							listedParamPar = parameterSetHelper.Next();
							subChart++;
						}

						// Parallel lists with one entry per enabled output: the recorded index and
						// the largest absolute sensitivity across inputs.
						List<int> distinctSubChartIndex = new List<int>();
						List<double> distinctSubChartValue = new List<double>();
						lock (Addin.Locker)
						{
							var listedParam = parameterSetHelperInputs.First(OutputParamFilter);
							int outputParamIndex = 0;
							while (listedParam != null)
							{
								var paramData = container.GetParameterDataReference(context, listedParam.ID);
								if (ParameterIsEnabled[paramData])
								{
									// Get the highest sensitivity for this output. Initialize with first possible value
									int maxSubChartIndex = outputParamIndex; // outputParamIndex is used as subchart index
									// Scans the first variablesCount inputs at this output
									// position; values 0.2, -0.7 and 0.4 give a max of 0.7.
									double max = Math.Abs(valueset[0].Values[outputParamIndex]);
									for (int index = 1; index < variablesCount; index++)
									{
										if (max < Math.Abs(valueset[index].Values[outputParamIndex]))

										{
											max = Math.Abs(valueset[index].Values[outputParamIndex]);
											maxSubChartIndex = outputParamIndex;

										}
									}
									distinctSubChartIndex.Add(maxSubChartIndex);
									distinctSubChartValue.Add(max);
									outputParamIndex++; // increment only for enabled parameters
								}

								listedParam = parameterSetHelperInputs.Next();
							}
						}

					// A second pass restarts the enumeration and writes the normalized values,
					// continuing barOffset from the layout above.
					subChart = 0;
					lock (Addin.Locker)
					{
						listedParamPar = parameterSetHelper.First(InputParamFilter);
					}

						while (listedParamPar != null)
						{
							var paramData = container.GetParameterDataReference(context, listedParamPar.ID);

							for (int outputParamIndex = 0; outputParamIndex < distinctSubChartValue.Count; outputParamIndex++)
							{
								// An output whose largest magnitude is zero gets 0 for every input
								// instead of a division.
								if (ApproximatelyEqual(distinctSubChartValue[outputParamIndex], 0.0, Tolerance))
								{
									valueset[subChart].Values[outputParamIndex] = 0.0;
									if (Bar_ManufVariables.ContainsKey(paramData))
										valueset[subChart].Manufacturables[outputParamIndex] = 0.0;
								}
								else
								{
									// Each value becomes a percentage of that output's largest
									// magnitude: with a max of 0.7, a value of -0.35 becomes -50.
									valueset[subChart].Values[outputParamIndex] = valueset[subChart].Values[outputParamIndex] * 100.0 / distinctSubChartValue[outputParamIndex];
									if (Bar_ManufVariables.ContainsKey(paramData))
										valueset[subChart].Manufacturables[outputParamIndex] = valueset[subChart].Manufacturables[outputParamIndex] * 100.0 / distinctSubChartValue[outputParamIndex];
								}

							}
							SetBarChartValues(context, paramData, barSize, barOffset, colors[subChart], subChart, valueset[subChart]);

							if (ParameterIsEnabled[paramData])
							{ barOffset += yScale; }
								

							lock (Addin.Locker)
								listedParamPar = parameterSetHelper.Next();
							subChart++;
						}

						// No explicit range is written in this mode, so autoscaling fits the axis
						// to the normalized data.
						using (context.ContainerWriteLock(YAxis.Container))
							context.Project.SetProperty(YAxis, "AutoScale", true);
					}

					// Labels come from the last extracted input and are applied once; when no
					// input passed the filter, no labels are set.
					if (allSensitivitiesValues != null)
						SetLabels(context, allSensitivitiesValues.Labels, parameterSetHelper, container);
				}
				else if (Mode == enumSensitivityChartModes.PieChart)
				{
					int subchartIndex = 0;
					IDXParameterSetHelper parameterSetHelperInputs = new DXParameterSetHelper();
			IParameterItf listedParamPar;
			lock (Addin.Locker)
			{
				parameterSetHelperInputs.ParameterSet = parameterSet;
				listedParamPar = parameterSetHelper.First(InputParamFilter);
			}

			// Per output position, sums the absolute sensitivities over all inputs; the first
			// input creates the entries and later inputs add to them.
			List<double> valuesBiggestSum = new List<double>();
					List<ValuesAndLabels> allSensitivitiesValueset = new List<ValuesAndLabels>();
					while (listedParamPar != null)
					{
						var paramData = container.GetParameterDataReference(context, listedParamPar.ID);

						// Retrieve all data values from this chart. Parameter by Outputparameter
						 allSensitivitiesValues = ExtractAllSensitivitiesValuesForAnInput(context, parameterSetHelperInputs, container, subchartIndex, paramData);
						allSensitivitiesValueset.Add(allSensitivitiesValues);

						for (int outputParamIndex = 0; outputParamIndex < allSensitivitiesValues.Values.Count; outputParamIndex++)
						{
							if (subchartIndex == 0) // Initial value sum
								valuesBiggestSum.Add(Math.Abs(allSensitivitiesValues.Values[outputParamIndex]));
							else
								valuesBiggestSum[outputParamIndex] += Math.Abs(allSensitivitiesValues.Values[outputParamIndex]);
						}

						lock (Addin.Locker)
							listedParamPar = parameterSetHelper.Next();
						subchartIndex++;
					}

					lock (Addin.Locker)
					{
						// Computing percentage and writing to corresponding chart
						parameterSetHelperInputs.ParameterSet = parameterSet;
						listedParamPar = parameterSetHelper.First(InputParamFilter);
					}
					subchartIndex = 0;
					while (listedParamPar != null)
					{
						var paramData = container.GetParameterDataReference(context, listedParamPar.ID);

						// The loop length comes from this input's own value count, which must not
						// exceed the number of sums collected above.
						int variablesCountBis = allSensitivitiesValueset[subchartIndex].Values.Count;

						List<double> newValues = new List<double>(variablesCountBis);

						for (int index = 0; index < variablesCountBis; index++)
						{
							// A zero sum gives every slice 0; otherwise each slice is its absolute
							// share, so magnitudes 1, 3 and 4 with a sum of 8 give 12.5, 37.5 and
							// 50.
							if (ApproximatelyEqual(valuesBiggestSum[index], 0.0, Tolerance))
							{
								newValues.Add(0.0);
							}
							else
							{
								newValues.Add(Math.Abs(allSensitivitiesValueset[subchartIndex].Values[index]) * 100.0 / valuesBiggestSum[index]);
							}

						}
							// Each input's pie values use the color assigned to its position in
							// the input order.
							SetPieChartValues(context, paramData, newValues, colors[subchartIndex]);

						lock (Addin.Locker)
							listedParamPar = parameterSetHelper.Next();
							subchartIndex++;
						}

					if (allSensitivitiesValues != null)
						SetLabels(context, allSensitivitiesValues.Labels, parameterSetHelper, container);
				}
			return true;
		}

		public override IEnumerable<LineFields> ExportData(IQueryContext context)
		{
			// Collects the export lines in output order: the response point block first, when
			// present, then the chart block.
			List<LineFields> allSensitivitiesValues = new List<LineFields>();

			if (ResponsePoint != null)
			{
				allSensitivitiesValues.AddRange(ExportResponsePointData(context));
				// A null entry separates the response point lines from the chart lines.
				allSensitivitiesValues.Add(null);
			}

			ChartExportObject exportObject = GetExportObject(context);
			CommentedLineFields lineFields = new CommentedLineFields();
			// Writes the Mode label with its option label; the range mode line is added only in
			// bar mode, where that setting is used.
			lineFields.Add(TypeSpec.GetMember("Mode").Label + ": " + TypeSpec.GetLabelOfOptionSpecValue("Mode", Mode.ToString()));
			if (Mode == enumSensitivityChartModes.BarChart)
				lineFields.Add(TypeSpec.GetMember("AxesRangeMode").Label + ": " + TypeSpec.GetLabelOfOptionSpecValue("AxesRangeMode", AxesRangeMode.ToString()));
			exportObject.ChartDescription.Add(lineFields);

			allSensitivitiesValues.AddRange(exportObject.ConvertToLineFields());

			return allSensitivitiesValues;
		}

		/// <summary>
		/// True only for bar mode charts that are not waiting for the version 3 label update.
		/// </summary>
		public bool DisplayAxesRangeMode()
		{
			return !_stillAtPreviousVersion && Mode == enumSensitivityChartModes.BarChart;
		}

		/// <summary>
		/// The difference must not exceed epsilon times the larger magnitude. With b = 0 this
		/// becomes |a| &lt;= |a| * 1e-15, which holds only when a is exactly 0.
		/// </summary>
		private static bool ApproximatelyEqual(double a, double b, double epsilon)
		{
			double absA = Math.Abs(a);
			double absB = Math.Abs(b);
			double diff = Math.Abs(a - b);
			double largest = Math.Max(absA, absB);

			return diff <= largest * epsilon;
		}
	}
}
