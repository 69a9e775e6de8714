/*
 * Abstract base for design-exploration chart data objects. The constructor takes the chart type,
 * icon and response-point dependency from a DXChartAttribute on the concrete type. Per-parameter
 * and per-variable enable flags live in dictionaries, and cached counts of enabled inputs, outputs
 * and variables are kept beside them. These counts are saved as extra persisted data, and -1 marks
 * a count that must be recomputed on the next change. A chart tracker is created by Create for new
 * charts or by ProcessAugmentedPersistedData on load, and Dispose or Delete releases it.
 * Duplication copies enable flags, then graphics chart, style, legend, variable and axis
 * properties, keeping only visible non-reference members.
 */
using Melmedex.Graphics.Controller;
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Utilities.FormatWriter;
using Melmedex.Utilities.Collections;
using Melmedex.Graphics.Commands;
using Melmedex.Units.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Utils;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.DesignXplorer.DataModel
{
	/// <summary>
	/// Subclasses must carry their own DXChartAttribute, or the constructor throws.
	/// </summary>
	[DataEntity(Exposure = ExposureLevel.Invisible)]
	public abstract class BaseChartDataObject : IUpdatableEntityDataObjectImpl, IChartFeature, IDisposable
	{
		/// <summary>
		/// Relative tolerance for RoundToLowerFloat and RoundToUpperFloat, applied to the magnitude
		/// of the value.
		/// </summary>
		private const double FloatRelativeEpsilon = 1e-5;

		/// <summary>
		/// Set at the end of Dispose so that later calls return at once.
		/// </summary>
		protected bool _isdisposed;
		
		/// <summary>
		/// Graphics chart behind this object; Delete removes it and clears the reference, and
		/// DuplicateProperties copies from the source's Chart into this one.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Invisible)]
		public DataReference Chart;

		/// <summary>
		/// Not persisted, so it is always taken from the attribute in the constructor.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Invisible, Default = enumChartType.None, IsPersistent = false)]
		public enumChartType ChartType;

		[Spec(Exposure = ExposureLevel.Invisible, Default = true)]
		public bool IsInitialized;

		[Spec(Exposure = ExposureLevel.Invisible, Access = SpecAccess.ReadOnly, IsPersistent = false)]
		public string Icon;

		[Spec(Exposure = ExposureLevel.Invisible, Access = SpecAccess.ReadOnly)]
		public DataReference Model;

		/// <summary>
		/// When set, ExportResponsePointData reads its DisplayText and Expressions.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Invisible, Access = SpecAccess.ReadOnly)]
		public DataReference ResponsePoint;

		[Spec(Exposure = ExposureLevel.Invisible, Access = SpecAccess.ReadOnly, IsPersistent = false)]
		public bool IsResponsePointDependent;

		[Spec(Exposure = ExposureLevel.Invisible, Access = SpecAccess.ReadOnly, IsPersistent = false)]
		public bool SupportAxes;

		/// <summary>
		/// Starts empty; nothing in this class fills it.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Invisible, Access = SpecAccess.ReadOnly, IsPersistent = false)]
		public Dictionary<ChartAxes, enumAxisRestrictions> AxesRestrictions = new Dictionary<ChartAxes, enumAxisRestrictions>();

		/// <summary>
		/// Null until the first SetParameterEnabled or SetAllParametersEnabled call. Only keys
		/// whose Type is "InputParameter" or "OutputParameter" feed the cached counts.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Invisible, Access = SpecAccess.ReadOnly)]
		public Dictionary<DataReference, bool> ParameterIsEnabled;

		/// <summary>
		/// Null until the first SetVariableEnabled or SetAllVariableEnabled call.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Invisible, Access = SpecAccess.ReadOnly)]
		public Dictionary<DataReference, bool> VariableIsEnabled;

		[Spec(Exposure = ExposureLevel.Invisible, Access = SpecAccess.ReadOnly)]
		public bool SupportEnablingInput;

		[Spec(Exposure = ExposureLevel.Invisible, Access = SpecAccess.ReadOnly)]
		public bool SupportEnablingOutput;

		/// <summary>
		/// HandlePropertyChanges marks the chart out of date when this changes, and Create seeds it
		/// from a user preference.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Basic, Label = "Display Parameter Full Name", Group = "Chart", Access = SpecAccess.FullAccess, Default = true)]
		public bool DisplayParameterFullName;

		/// <summary>
		/// -1 means unknown; SetParameterEnabled recounts inputs and outputs together when either
		/// of them is -1.
		/// </summary>
		protected int _enabledInputsCount = -1;
		protected int _enabledOutputsCount = -1;
		/// <summary>
		/// -1 means unknown; SetVariableEnabled recounts it from VariableIsEnabled.
		/// </summary>
		protected int _enabledVariablesCount = -1;
		protected string _title = String.Empty;
		/// <summary>
		/// Created in Create or ProcessAugmentedPersistedData and released in Dispose; it can stay
		/// null if loading returns early.
		/// </summary>
		private ChartTracker _chartTracker;

		protected BaseChartDataObject(string name, DataObjectContainer owningContainer)
			: base(name, owningContainer)
		{
			// get the DXChart attribute
			object[] attrs = this.GetType().GetCustomAttributes(typeof(DXChartAttribute), false);

			// GetCustomAttributes is called with inherit false, so an attribute on a base class
			// does not count.
			if (attrs.Length == 0)
				throw new InvalidOperationException(SystemMessage.Format("DXChartAttribute Expected"));

			// Only the first attribute found is used.
			DXChartAttribute dxChartAttribute = (DXChartAttribute)attrs[0];
			
			// set chart type and icon
			ChartType = dxChartAttribute.ChartType;
			Icon = dxChartAttribute.IconName;
			IsResponsePointDependent = dxChartAttribute.IsResponsePointDependent;
		}

		/// <summary>
		/// Takes care about serialization
		/// </summary>
		/// <param name="dataPairs"></param>
		/// <param name="context"></param>
		public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
		{
			base.AugmentPersistedData(dataPairs, context);

			// The counts are written even when they are -1, so a reload restores the unknown state
			// and the next setter recounts.
			dataPairs.Add("EnabledInputsCount", _enabledInputsCount);
			dataPairs.Add("EnabledOutputsCount", _enabledOutputsCount);
			dataPairs.Add("EnabledVariablesCount", _enabledVariablesCount);
		}

		/// <summary>
		/// Takes care about reading data
		/// </summary>
		/// <param name="dataPairs"></param>
		/// <param name="context"></param>
		public override void ProcessAugmentedPersistedData(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
		{
			base.ProcessAugmentedPersistedData(dataPairs, context);

			// When the container is not an EvaluationContainer or failed to load, the method
			// returns before it restores the counts and before it creates the tracker.
			EvaluationContainer evaluationContainer = Container as EvaluationContainer;
			if (evaluationContainer == null || evaluationContainer.FailedToLoad)
				return;

			object value;
			// A missing key leaves the count at its field value, -1 for a new object, so it is
			// recomputed lazily; a stored value must be a boxed int for the cast.
			if (dataPairs.TryGetValue("EnabledInputsCount", out value))
				_enabledInputsCount = (int)value;

			if (dataPairs.TryGetValue("EnabledOutputsCount", out value))
				_enabledOutputsCount = (int)value;

			if (dataPairs.TryGetValue("EnabledVariablesCount", out value))
				_enabledVariablesCount = (int)value;

			// create the tracker
			_chartTracker = new ChartTracker(GetDataReference());
		}

		/// <summary>
		/// Called when data model property changes. This method just mark the chart as out-of-date
		/// </summary>
		/// <param name="propertyChanges"></param>
		protected override void HandlePropertyChanges(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> propertyChanges)
		{
			// Only this property marks the chart out of date here; every change is still passed to
			// the base class.
			if (propertyChanges.ContainsKey("DisplayParameterFullName"))
				IsUpToDate = false;

			base.HandlePropertyChanges(propertyChanges);
		}

        /// <summary>
        /// Resolves the given property name of this chart data object to the corresponding
        /// data spec of its type spec.
        /// </summary>
        /// <param name="propertyname"></param>
        /// <returns></returns>
        public virtual DataSpec GetTranslatedDataSpec(string propertyname)
        {
            // The type spec is cast to DataSpec to look up the member; the lookup result is
            // returned as it stands.
            return ((DataSpec)TypeSpec).GetMember(propertyname);
        }

		/// <summary>
		/// Iterator that runs only when enumerated. It yields four lines: the response point's
		/// display text, a header of parameter names with units, a "Name" row of IMIDs, and a
		/// values row led by the display text.
		/// </summary>
		protected IEnumerable<LineFields> ExportResponsePointData(IQueryContext context)
		{
			CommentedLineFields cfields = new CommentedLineFields(1);

			#region Design points headers

			// DesignPoint id label
			CommentedLineFields dpid = new CommentedLineFields();
			// The header starts with a "Name" label so that its columns line up with the IMID row,
			// which also starts with "Name".
			dpid.Add(Message.Format("Name"));

			// Design point ids
			LineFields dpdata = new LineFields(Message.Format("Name"));

			// Parameter values
			LineFields values = new LineFields();

			// design point value
			Dictionary<DataReference, object> dspoint = null;

			// Printing the values of the input/output parameters
			if (ResponsePoint != null)
			{
				// Both properties are read under one read lock on the point's container.
				DataReference dspointReference = ResponsePoint;
				using (context.ContainerReadLock(dspointReference.Container))
				{
					string displaytext = (string)context.Project.GetProperty(dspointReference, "DisplayText");
					cfields.Add(displaytext);
					values.Add(displaytext);
					dspoint = (Dictionary<DataReference, object>)context.Project.GetProperty(dspointReference, "Expressions");
				}
			}

			// create the parameter set binder
            EvaluationContainer container = Container as EvaluationContainer;
			IDXMetaModel metaModel = context.Project.Bind<IDXMetaModel>(Model);
			IParameterSetItf parameterSet = metaModel.ParameterSet;
			// Parameters are walked under Addin.Locker with the helper's First and Next until Next
			// returns null.
			lock (Addin.Locker)
			{
				// bind the parameter set
				IDXParameterSetHelper helper = new DXParameterSetHelper();
				helper.ParameterSet = parameterSet;
				IParameterItf param = helper.First(256);
				while (param != null)
				{
					DataReference reference = container.GetParameterDataReference(context, param.ID);
					DXParameterDataObject data = context.Project.TryBind<DXParameterDataObject>(reference);

					// Without a response point the parameters are still walked but nothing is
					// added, so the header and IMID lines carry only their "Name" label.
					if (dspoint != null)
					{
						// Example: display text "Length" with units "mm" gives the header "Length
						// (mm)"; empty units give just "Length".
						string unit = data.DisplayText;
						if (!String.IsNullOrEmpty(data.DataUnits))
							unit += " (" + data.DataUnits + ")";

						dpid.Add(unit);
						dpdata.Add(data.IMID);
						// The expressions dictionary must hold each parameter reference, since a
						// missing key makes the indexer throw.
						values.AddObject(dspoint[reference]);
					}

					param = helper.Next();
				}
			}

			#endregion

			// The four lines are yielded in this order, and the export relies on it to match
			// columns across rows.
			yield return cfields;
			yield return dpid;
			yield return dpdata;
			yield return values;
		}

		public virtual List<string> GetReportText(IQueryContext context)
		{
			// The base returns null, so callers must allow for no report text.
			return null;
		}

		public virtual void Create(IFullContext context, DataReference model)
		{
			// Used for new charts; loaded charts get their tracker in
			// ProcessAugmentedPersistedData instead.
			Model = model;
			_chartTracker = new ChartTracker(GetDataReference());
			DisplayParameterFullName = (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_DisplayParameterFullName");
		}

		public virtual void Update(IFullContext context, List<string> modifiedProperties = null)
		{
			// The base update only clears the error message.
			ClearErrorMessage();
		}

		public virtual void Clean(IFullContext context)
		{
			// Clean does no work beyond marking the chart out of date.
			IsUpToDate = false;
		}

		/// <summary>
		/// Gets the Graphics chart variables mapping
		/// </summary>
		/// <param name="context"></param>
		/// <param name="sourceChart"></param>
		/// <param name="graphicsChart"></param>
		/// <returns></returns>
		public virtual IEnumerable<KeyValuePair<DataReference, DataReference>> GetVariablesMapping(IQueryContext context, DataReference sourceChart, DataReference graphicsChart)
		{
			// A null mapping makes DuplicateGraphicsChartProperties pair the variables by
			// position.
			return null;
		}

		/// <summary>
		/// Duplicate the chart properties
		/// </summary>
		/// <param name="context"></param>
		/// <param name="sourceChart"></param>
		public virtual void DuplicateProperties(IFullContext context, DataReference sourceChart)
		{
			BaseChartDataObject sourceChartObject;
			using (context.ContainerReadLock(sourceChart.Container))
			{
				// The source object is bound under a read lock on its own container; its fields
				// are read after the lock is released.
				sourceChartObject = context.Project.Bind<BaseChartDataObject>(sourceChart);
			}

			DisplayParameterFullName = sourceChartObject.DisplayParameterFullName;

			if (sourceChartObject.ParameterIsEnabled != null)
			{
				// In the same container the keys are reused as they are; otherwise each key is
				// resolved by name in this chart's Model, so a flag goes to the parameter of the
				// same name here.
				if (sourceChart.Container == Container.ContainerReference)
				{
					foreach (var item in sourceChartObject.ParameterIsEnabled)
					{
						// Going through SetParameterEnabled keeps the cached counts in step with
						// the dictionary.
						SetParameterEnabled(context, item.Key, item.Value);
					}
				}
				else
				{
					foreach (var item in sourceChartObject.ParameterIsEnabled)
					{
						DataReference parameter = GetDXParameterQuery.InvokeAndWait(context, Model, item.Key.Name);
						SetParameterEnabled(context, parameter, item.Value);
					}
				}
			}

			// Graphics properties are copied after the flags, using the mapping from the
			// overridable GetVariablesMapping.
			DuplicateGraphicsChartProperties(context, Chart, sourceChartObject.Chart, GetVariablesMapping(context, sourceChart, sourceChartObject.Chart));
		}

		/// <summary>
		/// Updates the Axis object of a particular chart.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="sourceChart"></param>
		/// <param name="axisPropertyNames">
		/// Names of the Axis related properties
		/// </param>
		protected void DuplicateGraphicsAxesProperties(IFullContext context, DataReference sourceChart, params string[] axisPropertyNames)
		{
			using (context.ContainerReadLock(sourceChart.Container))
			{
				// Each named axis property is read from the source chart. A null source axis is
				// skipped, and the filtered properties are copied onto this object's axis of the
				// same name.
				foreach (string axisPropertyName in axisPropertyNames)
				{
					DataReference sourceAxis = (DataReference)context.Project.GetProperty(sourceChart, axisPropertyName);
					if (sourceAxis == null)
						continue;

					using (context.ContainerWriteLock(sourceAxis.Container))
					{
						DataReference targetAxis = (DataReference)this.GetProperty(axisPropertyName);
						// Axes of different types are skipped, so properties are copied only
						// between axes of the same type.
						if (targetAxis.Type != sourceAxis.Type)
							continue;

						var properties = context.Project.GetProperties(sourceAxis);
						context.Project.SetProperties(targetAxis, GetFilteredProperties(context, sourceAxis, properties));
					}
				}
			}
		}

		public virtual bool SetParameterEnabled(IFullContext context, DataReference parameter, bool isEnabled)
		{
			if (ParameterIsEnabled == null)
				ParameterIsEnabled = new Dictionary<DataReference, bool>();

			// Lazy recount from the dictionary. Example: entries {input:true, input:false,
			// output:true} give 1 input and 1 output.
			if (_enabledInputsCount == -1 || _enabledOutputsCount == -1)
			{
				// recount count of selected, enabled parameters
				_enabledInputsCount = _enabledOutputsCount = 0;
				foreach (var item in this.ParameterIsEnabled)
				{
					if (item.Value)
					{
						if (item.Key.Type == "InputParameter")
							_enabledInputsCount++;
						else if (item.Key.Type == "OutputParameter")
							_enabledOutputsCount++;
					}
				}
			}

			bool existingValue;
			if (ParameterIsEnabled.TryGetValue(parameter, out existingValue))
			{
				// Setting the value it already has changes nothing and returns false, so the
				// counts cannot drift.
				if (isEnabled == existingValue)
					return false;

				ParameterIsEnabled[parameter] = isEnabled;
			}
			else
			{
				// A parameter not yet in the dictionary is added even when disabled; a disabled
				// one was not counted, so the counts stay as they are.
				ParameterIsEnabled.Add(parameter, isEnabled);
				// A new disabled entry returns true even though no count changes.
				if (!isEnabled)
					return true;
			}

			// Types other than the two parameter kinds update the dictionary but no count.
			if (parameter.Type == "InputParameter")
				_enabledInputsCount += isEnabled ? 1 : -1;
			else if (parameter.Type == "OutputParameter")
				_enabledOutputsCount += isEnabled ? 1 : -1;

			// True means the dictionary changed.
			return true;
		}

		public bool ParameterEnabled(DataReference parameter)
		{
			// An unknown parameter, or no dictionary at all, reads as disabled.
			bool enabled = false;
			if (ParameterIsEnabled != null)
				ParameterIsEnabled.TryGetValue(parameter, out enabled);

			return enabled;
		}

		public bool RemoveFromParameterEnabledList(DataReference parameter)
		{
			// Returns true only when an entry was removed; the count for its type is then lowered
			// by one.
			if (ParameterIsEnabled != null && ParameterIsEnabled.Remove(parameter))
			{
				if (parameter.Type == "InputParameter")
					_enabledInputsCount--;
				else if (parameter.Type == "OutputParameter")
					_enabledOutputsCount--;
				return true;
			}

			return false;
		}

		public virtual bool SetAllParametersEnabled(IFullContext context, bool isEnabled)
		{
			if (ParameterIsEnabled == null)
				ParameterIsEnabled = new Dictionary<DataReference, bool>();

			// The keys are copied first so that the loop can assign into the dictionary while it
			// walks. Only parameters already in the dictionary are affected.
			var dataRefList = new List<DataReference>(ParameterIsEnabled.Keys);

			bool result = false;
			foreach (var parameter in dataRefList)
			{
				// The result is true if any parameter changed; an empty dictionary gives false.
				result |= this.SetParameterEnabled(context, parameter, isEnabled);
			}

			return result;
		}

		public bool AllParametersAreEnabled
		{
			get
			{
				// Both a null dictionary and an empty one count as all enabled.
				return ParameterIsEnabled == null ? true : !ParameterIsEnabled.Values.Contains(false);
			}
		}

		public bool AllVariablesAreEnabled
		{
			get
			{
				return VariableIsEnabled == null ? true : !VariableIsEnabled.Values.Contains(false);
			}
		}

		public virtual bool SetParametersEnabled(IFullContext context, IEnumerable<DataReference> parameters, bool isEnabled)
		{
			// A null list means every parameter already in the dictionary.
			if (parameters == null)
				return this.SetAllParametersEnabled(context, isEnabled);

			bool result = false;
			foreach (DataReference parameter in parameters)
			{
				result |= SetParameterEnabled(context, parameter, isEnabled);
			}

			return result;
		}

		public virtual bool SetVariableEnabled(IFullContext context, DataReference variable, bool isEnabled)
		{
			if (VariableIsEnabled == null)
				VariableIsEnabled = new Dictionary<DataReference, bool>();

			// Lazy recount: each true entry adds one, whatever its type.
			if (_enabledVariablesCount == -1)
			{
				// recount count of selected, enabled variables
				_enabledVariablesCount = 0;
				foreach (var item in this.VariableIsEnabled)
				{
					if (item.Value)
						_enabledVariablesCount++;
				}
			}

			bool existingValue;
			if (VariableIsEnabled.TryGetValue(variable, out existingValue))
			{
				// Same value: nothing changes and the call returns false.
				if (isEnabled == existingValue)
					return false;

				VariableIsEnabled[variable] = isEnabled;
			}
			else
			{
				VariableIsEnabled.Add(variable, isEnabled);
				if (!isEnabled)
					return true;
			}
			
			// Unlike parameters, every variable counts, whatever its type; a new variable added as
			// disabled leaves the count as it is.
			_enabledVariablesCount += isEnabled ? 1 : -1;

			return true;
		}

		public virtual bool SetVariablesEnabled(IFullContext context, IEnumerable<DataReference> variables, bool isEnabled)
		{
			// A null list means every variable already in the dictionary.
			if (variables == null)
				return this.SetAllVariableEnabled(context, isEnabled);

			bool result = false;
			foreach (DataReference variable in variables)
			{
				result |= SetVariableEnabled(context, variable, isEnabled);
			}

			return result;
		}

		public virtual bool SetAllVariableEnabled(IFullContext context, bool isEnabled)
		{
			if (VariableIsEnabled == null)
				VariableIsEnabled = new Dictionary<DataReference, bool>();

			// The keys are copied for the same reason as in SetAllParametersEnabled.
			var dataRefList = new List<DataReference>(VariableIsEnabled.Keys);

			bool result = false;
			foreach (var variable in dataRefList)
			{
				result |= this.SetVariableEnabled(context, variable, isEnabled);
			}

			return result;
		}

		#region IChartFeature Members

		/// <summary>
		/// Iterator: the chart is deleted and this object disposed only when the caller enumerates
		/// the result.
		/// </summary>
		public virtual IEnumerable<DataObject> Delete(IFullContext context)
		{
			if (Chart != null)
			{
				DeleteChart.InvokeAndWait(context, Chart);
				Chart = null;
			}

			// Dispose runs after the graphics chart is deleted and the reference cleared.
			Dispose();

			yield break;
		}

		/// <summary>
		/// The base yields no qualifiers.
		/// </summary>
		public virtual IEnumerable<VariableQualifier> GetVariableQualifiers()
		{
			yield break;
		}

		/// <summary>
		/// The base returns null rather than an empty sequence.
		/// </summary>
		public virtual IEnumerable<LineFields> ExportData(IQueryContext context)
		{
			return null;
		}

		#endregion

		#region IDisposable Members

		public virtual void Dispose()
		{
			if (_isdisposed)
				return;

			if (_chartTracker != null)
			{
				// The tracker is disposed once and the field cleared, so later calls see no
				// tracker.
				_chartTracker.Dispose();
				_chartTracker = null;
			}

			_isdisposed = true;
		}

		#endregion	

		#region Helpers

		/// <summary>
		/// Moves the value down by 1e-5 of its magnitude before narrowing to float. Example: 100
		/// gives 99.999 and -100 gives -100.001; 0 stays 0.
		/// </summary>
		protected static float RoundToLowerFloat(double dVal)
		{
			return (float)(dVal - FloatRelativeEpsilon * Math.Abs(dVal));
		}
		/// <summary>
		/// The mirror of RoundToLowerFloat: 100 gives 100.001, so the pair widens a range slightly
		/// before the float cast.
		/// </summary>
		protected static float RoundToUpperFloat(double dVal)
		{
			return (float)(dVal + FloatRelativeEpsilon * Math.Abs(dVal));
		}

		protected static void DuplicateGraphicsChartProperties(IFullContext context, DataReference targetChart, DataReference sourceChart, IEnumerable<KeyValuePair<DataReference, DataReference>> variableMapping)
		{
			// Chart, style, legend and variable properties are all written under one write lock on
			// the target's container.
			using (context.ContainerWriteLock(targetChart.Container))
			{
				#region Chart properties

				var chartProps = context.Project.GetProperties(sourceChart);
				context.Project.SetProperties(targetChart, GetFilteredProperties(context, sourceChart, chartProps));

				// style node
				DataReference sourceStyle = (DataReference)chartProps["Style"];
				var styleProps = context.Project.GetProperties(sourceStyle);
				DataReference targetStyle = (DataReference)context.Project.GetProperty(targetChart, "Style");
				context.Project.SetProperties(targetStyle, GetFilteredProperties(context, sourceStyle, styleProps));

				// legend node
				DataReference sourceLegend = (DataReference)chartProps["Legend"];
				var legendProps = context.Project.GetProperties(sourceLegend);
				DataReference targetLegend = (DataReference)context.Project.GetProperty(targetChart, "Legend");
				context.Project.SetProperties(targetLegend, GetFilteredProperties(context, sourceLegend, legendProps));
				#endregion

				if (variableMapping != null)
				{
					// Each pair is passed as (target, source): the key is the target variable and
					// the value the source.
					foreach (var item in variableMapping)
					{
						DuplicateGraphicsVariableProperties(context, item.Key, item.Value);
					}
				}
				else
				{
					// Positional pairing. Example: with 3 source and 2 target variables, the first
					// two are copied and the third is ignored; extra target variables keep their
					// own properties.
					List<DataReference> targetVariables = new List<DataReference>((IEnumerable<DataReference>)context.Project.GetProperty(targetChart, "Variables"));
					int count = 0;
					foreach (DataReference variable in (IEnumerable<DataReference>)chartProps["Variables"])
					{
						if (count == targetVariables.Count)
							break;

						DuplicateGraphicsVariableProperties(context, targetVariables[count++], variable);
					}
				}
			}
		}

		/// <summary>
		/// Duplicate the properties from source to target
		/// </summary>
		/// <param name="context"></param>
		/// <param name="targetVariable"></param>
		/// <param name="sourceVariable"></param>
		private static void DuplicateGraphicsVariableProperties(IFullContext context, DataReference targetVariable, DataReference sourceVariable)
		{
			#region Variable shared properties

			ReadOnlyDictionary<string, object> properties = context.Project.GetProperties(sourceVariable);
			// A variable's own properties are copied first, then its Style node's.
			context.Project.SetProperties(targetVariable, GetFilteredProperties(context, sourceVariable, properties));

			// style node
			DataReference sourceStyle = (DataReference)properties["Style"];
			ReadOnlyDictionary<string, object> styleProps = context.Project.GetProperties(sourceStyle);
			DataReference targetStyle = (DataReference)context.Project.GetProperty(targetVariable, "Style");
			context.Project.SetProperties(targetStyle, GetFilteredProperties(context, sourceStyle, styleProps));

			#endregion
		}

		/// <summary>
		/// Get filtered properties, remove properties that should not be duplicated;
		/// </summary>
		/// <param name="context"></param>
		/// <param name="entity"></param>
		/// <param name="properties"></param>
		/// <returns></returns>
		private static IDictionary<string, object> GetFilteredProperties(IQueryContext context, DataReference entity, IDictionary<string, object> properties)
		{
			// Members are kept only if the type spec calls them applicable to this entity and
			// ShouldProcessMember accepts them; values come from the passed dictionary.
			TypeSpec entitySpec = context.Project.GetTypeSpec(entity);
			Dictionary<string, object> result = new Dictionary<string, object>();

			string[] appliableProperties;
			// The applicable-member query runs with the entity container's lock suspended.
			using (context.SuspendContainerLock(entity.Container))
			{
				appliableProperties = entitySpec.GetObjectApplicableMembers(entity, properties, context);
				foreach (string propertyName in appliableProperties)
				{
					DataSpec member = ((DataSpec)entitySpec).GetMember(propertyName);
					if (ShouldProcessMember(member))
						result.Add(propertyName, properties[propertyName]);
				}
			}

			return result;
		}

		private static bool ShouldProcessMember(IDataSpecProperties memberSpec)
		{
			// null member
			if (memberSpec == null)
				return false;

			// invisible property
			if (memberSpec.Exposure == ExposureLevel.Invisible)
				return false;

			// singleton reference => skip it
			if (memberSpec is DataReferenceSpec)
				return false;

			// reference set => skip it
			if (memberSpec is DataReferenceSetSpec)
				return false;

			// a list: find out if it's a list of reference, a list of references should be ignored
			IListSpecProperties listSpec = memberSpec as IListSpecProperties;
			// Lists are excluded when their elements are container references, lists of references
			// or references; other lists are kept.
			if (listSpec != null)
			{
				if (listSpec.ElementSpec is DataContainerReferenceSpec)
					return false;

				ListSpec<DataReference> specList = listSpec.ElementSpec as ListSpec<DataReference>;
				if (specList != null)
					return false;

				if (listSpec.ElementSpec is DataReferenceSpec)
					return false;

				return true;
			}

			// a dictionary: find out if it's a dictionary of references, a dictionary of references should be ignored
			IDictionarySpecProperties dictSpec = memberSpec as IDictionarySpecProperties;
			// Dictionaries of references are excluded; any other member that got this far is kept.
			return dictSpec == null || !(dictSpec.ElementSpec is DataReferenceSpec);
		}

        /// <summary>
        /// Sends an information message about the chart migration to the event manager.
        /// </summary>
        protected void PublishMigrationMessage(IQueryContext context)
        {
            string compName;
            // Looks up the component that owns the Model's container, then that component's
            // system, reading each DisplayText under its own read lock.
            DataReference compRef = GetMasterComponentForContainerQuery.InvokeAndWait(context, Model.Container);
            using (context.ContainerReadLock(compRef.Container))
            {
                compName = (string)context.Project.GetProperty(compRef, "DisplayText");
            }

            string sysName;
            DataReference systemRef = GetSystemForComponentQuery.InvokeAndWait(context, compRef);
            using (context.ContainerReadLock(systemRef.Container))
            {
                sysName = (string)context.Project.GetProperty(systemRef, "DisplayText");
            }

            // Example: chart "Response", component "Optimization", system "System A" gives "The
            // chart Response for the Optimization component in System A has been migrated."
            string statusMessage = Message.Format("The chart {0} for the {1} component in {2} has been migrated.", DisplayText, compName, sysName);
            context.EventManager.PublishAndWait(EventBuilder.BuildStandardMessageEvent(MessageType.Information, "Update", ToString(), statusMessage, Model.Container));
        }

        #endregion

	}
}
