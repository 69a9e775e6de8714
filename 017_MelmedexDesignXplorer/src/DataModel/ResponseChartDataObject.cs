/*
 * Plots a response model's output against one or two of its input parameters, in one of three
 * modes: a single 2D curve, one 2D curve per slice of a sweep parameter, or a 3D surface. Create
 * builds both an XY and an XYZ graphics chart with their backing data variables, and
 * SetChartFromMode makes one of them the active Chart according to Mode. Update evaluates the
 * model through ResponseChartEvaluator and writes the results into paired X/Y or X/Y/Z data
 * variables, adding design-point and manufacturable-level series. It then restyles the series and
 * switches them on or off through the Set*Style methods and ActivateVariables.
 * HandlePropertyChanges and Refresh only mark the object out of date (remapping Axes on a mode
 * switch), so the real work always happens in the next Update. The selection members record a
 * clicked point in _pos and the index fields, and GetSelectedChartPointQualifiers turns that
 * record into parameter values.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Melviren.ComponentSystem;
using Melviren.ParameterManager.Unmanaged;
using Melviren.TabularData;
using Melviren.TabularData.Queries;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

using IExecutionContext = Melmedex.Core.IExecutionContext;

using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Controller;
using IQualifier = Melmedex.Graphics.Controller.IQualifier;
using Melmedex.Graphics.Data;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities.FormatWriter;

namespace Melmedex.DesignXplorer.DataModel
{
	/// <summary>
	/// The attributes register the class as an XY chart kind that depends on a response point, and
	/// give its entity name as "ResponseChart", the same string EntityType holds.
	/// </summary>
	[DXChart(enumChartType.XY, IconName="DXResponseChart", IsResponsePointDependent = true)]
	[Melmedex.Core.DataSpecs.DataEntity("ResponseChart",
		MemberApplicabilityHandler = typeof(ResponseChartDataObjectMemberApplicabilityHandler), IsParameterizable = false, Label = "Response")]
	public class ResponseChartDataObject : BaseChartDataObject, IChartDataModelAccess
	{
		#region Public Constants

		/// <summary>
		/// Must match the entity name given in the DataEntity attribute above.
		/// </summary>
		public const string EntityType = "ResponseChart";
		public const string ChartTypeName = "Response";

		#endregion

		#region Public Specifications

		/// <summary>
		/// Selects which graphics chart is active (ChartXY for Curve2D and Slices2D, ChartXYZ for
		/// Surface3D); a change is handled in HandlePropertyChanges, which remaps Axes.
		/// </summary>
		[Spec(Label="Mode", Default=enumResponseChartModes.Curve2D, Group="Chart")]
		public enumResponseChartModes Mode;

		/// <summary>
		/// Spec range 2 to 100; data saved under the old name NumberXGridLines still loads into
		/// this field. Changing it marks the chart out of date and, outside Slices2D, also lets the
		/// next style pass be skipped.
		/// </summary>
		[Spec(Label = "Chart Resolution Along X", Group="Chart", Default=25, Min=2, Max=100, DeprecatedAlias="NumberXGridLines")]
		public int ChartResolutionAlongX;
		
		/// <summary>
		/// Changing it marks the chart out of date and always lets the next style pass be skipped,
		/// because it alters only the evaluated data.
		/// </summary>
		[Spec(Label = "Chart Resolution Along Y", Group="Chart", Default=25, Min=2, Max=100, DeprecatedAlias="NumberYGridLines")]
		public int ChartResolutionAlongY;

		/// <summary>
		/// Besides the evaluation, it spaces continuous sweep values in
		/// GetSelectedChartPointQualifiers; its minimum of 2 keeps the divisor NumberOfSlices - 1
		/// there from being zero.
		/// </summary>
		[Spec(Label = "Number of Slices", Group = "Chart", Default=25, Min=2, Max=100)]
		public int NumberOfSlices;

		/// <summary>
		/// Drives the Enabled flag of both DOE series; when it is the only property that changed,
		/// Update takes a short path that only toggles visibility.
		/// </summary>
		[Spec(Label="Show Design Points", Default=false, Group="Chart")]
		public bool ShowDesignPoints;

		/// <summary>
		/// Keyed by XAxis, YAxis, ZAxis and SweepAxis. YAxis holds the output in Curve2D and
		/// Slices2D but a second input in Surface3D, where ZAxis holds the output; SweepAxis keeps
		/// the second input so that mode switches can restore it.
		/// </summary>
		[Spec(Access=SpecAccess.AllPublic)]
		public Dictionary<ChartAxes, DataReference> Axes;

		/// <summary>
		/// Set by Create to whether the model has a second input; when false, Set3DStyle returns at
		/// once.
		/// </summary>
		[Spec(Access=SpecAccess.Internal, Exposure=ExposureLevel.Internal)]
		public bool Is3DModeAvailable = true;

		/// <summary>
		/// Graphics chart used as Chart in Curve2D and Slices2D.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public DataReference ChartXY;
		/// <summary>
		/// Reference to ChartXY's X axis; it is reassigned whenever the axis is converted between
		/// continuous and discrete, since the conversion commands return a new reference.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public DataReference ChartXY_XAxis;
		/// <summary>
		/// Reference to ChartXY's Y axis, read once from the chart in Create2D.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public DataReference ChartXY_YAxis;
		/// <summary>
		/// Plotted design series on ChartXY: one in Curve2D, one per slice in Slices2D. Series i
		/// reads data variables 2i and 2i+1 of ChartXY_DataVariables.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public List<DataReference> ChartXY_Variables;
		/// <summary>
		/// X/Y data variables in consecutive pairs; after Resize2DVariablesList its length is twice
		/// the length of ChartXY_Variables.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public List<DataReference> ChartXY_DataVariables;
		/// <summary>
		/// Series that shows the design points on ChartXY; null until Create2DDOEVariables has run.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public DataReference ChartXY_DOEVariable;
		/// <summary>
		/// The two data variables (X, then Y) behind ChartXY_DOEVariable.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public List<DataReference> ChartXY_DOEDataVariables;
		/// <summary>
		/// Manufacturable-level series on ChartXY, one per curve or slice, kept in step with
		/// ChartXY_ManufDataVariables by Resize2DManufVariablesList.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public List<DataReference> ChartXY_ManufVariables;
		/// <summary>
		/// X/Y data variables in pairs for the manufacturable series, using the same 2i/2i+1 layout
		/// as ChartXY_DataVariables.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public List<DataReference> ChartXY_ManufDataVariables;

		/// <summary>
		/// Graphics chart used as Chart in Surface3D.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public DataReference ChartXYZ;
		/// <summary>
		/// X axis of ChartXYZ; its Usability is turned on by Set3DStyle only when the X parameter
		/// is discrete.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public DataReference ChartXYZ_XAxis;
		/// <summary>
		/// Y axis of ChartXYZ; its Usability is turned on by Set3DStyle only when the Y parameter
		/// is discrete.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public DataReference ChartXYZ_YAxis;
		/// <summary>
		/// Z axis of ChartXYZ, which carries the output parameter's label.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public DataReference ChartXYZ_ZAxis;
		/// <summary>
		/// The surface series on ChartXYZ, fed by the three entries of ChartXYZ_DataVariables.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public DataReference ChartXYZ_Variable;
		/// <summary>
		/// X, Y and Z data variables, in that order, created in Create3D.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public List<DataReference> ChartXYZ_DataVariables;
		/// <summary>
		/// Design-point series on ChartXYZ; null until Create3DDOEVariables has run.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public DataReference ChartXYZ_DOEVariable;
		/// <summary>
		/// X, Y and Z data variables behind ChartXYZ_DOEVariable.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public List<DataReference> ChartXYZ_DOEDataVariables;
		/// <summary>
		/// Manufacturable-level series on ChartXYZ; null until Create3DManufVariables has run.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public DataReference ChartXYZ_ManufVariable;
		/// <summary>
		/// X, Y and Z data variables behind ChartXYZ_ManufVariable.
		/// </summary>
		[Spec(Exposure=ExposureLevel.Internal)]
		public List<DataReference> ChartXYZ_ManufDataVariables;
		
		#endregion

		#region Private Fields

		/// <summary>
		/// Solved, non-failed design sets returned by GetDesignPoints. Every full Update refreshes
		/// it, GetSelectedChartPointQualifiers fills it when still null, and
		/// _indexSelectedDesignPoint indexes into it.
		/// </summary>
		IListCpp _pListDesignPoints;

		/// <summary>
		/// Index of the clicked point in a DOE series, or -1 when no design point is selected.
		/// </summary>
		int _indexSelectedDesignPoint = -1;
		/// <summary>
		/// Index of the clicked level value for a discrete or level-based axis, or -1 when none is
		/// selected.
		/// </summary>
		int _indexSelectedLevel = -1;
		/// <summary>
		/// In Slices2D, the position of the clicked series in ChartXY_Variables or
		/// ChartXY_ManufVariables, which also equals the slice number; -1 when none is selected.
		/// </summary>
		int _indexSelectedSlice = -1;

		/// <summary>
		/// Chart coordinates of the clicked point: [0] is X, and [1] is Y in Surface3D. Null when
		/// no position has been recorded.
		/// </summary>
		double[] _pos = null;

		/// <summary>
		/// Set by HandlePropertyChanges for changes that leave styling as it is. While true, the
		/// unforced Set*Style calls only re-run ActivateVariables. A successful Update resets it.
		/// </summary>
		bool _styleUpdateCanBeSkipped = false;
		/// <summary>
		/// True from loading data older than version 2 until Update has created the series that
		/// such data lacks; Version reports the loaded version while it is set.
		/// </summary>
		bool _stillAtPreviousVersion;

		#endregion
		
		#region Construction

		/// <summary>
		/// The defaults set up the Curve2D layout (X must be an input, Y an output). Axes gets
		/// capacity 4, one slot per axis key.
		/// </summary>
		public ResponseChartDataObject(string name, DataObjectContainer owningContainer) : 
							base(name, owningContainer)
		{
			Axes = new Dictionary<ChartAxes, DataReference>(4);

			SupportAxes = true;

			AxesRestrictions.Add(ChartAxes.XAxis, enumAxisRestrictions.CanBeInputParameter);
			AxesRestrictions.Add(ChartAxes.YAxis, enumAxisRestrictions.CanBeOutputParameter);

			SupportEnablingInput = false;
			SupportEnablingOutput = false;
		}

		#endregion

		#region Access to the Model

		/// <summary>
		/// Version 2 is the current layout; while an upgrade is still pending, the loaded version
		/// is reported instead.
		/// </summary>
		public override int Version
		{
			get
			{
				if ( _stillAtPreviousVersion )
				    return PersistedVersion;
				return 2;
			}
		}

		public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
		{
			base.ProcessAugmentedPersistedData(dataPairs, context);

			// Data before version 2 has no SweepAxis entry: the Y axis is taken if it holds an
			// input, otherwise X. NumberOfSlices is reset from the gridline-count preference, and
			// the object is marked out of date so the next Update completes the upgrade.
			if (PersistedVersion < 2)
			{
				DataReference sweepAxis = (Axes[ChartAxes.YAxis].Type == "InputParameter" ? Axes[ChartAxes.YAxis] : Axes[ChartAxes.XAxis]);
				Axes[ChartAxes.SweepAxis] = sweepAxis;
				NumberOfSlices = (int)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_Graph_NumberOfGridlines");
				IsUpToDate = false;
				_stillAtPreviousVersion = true;
			}

			// Runs after loading so that Chart, Icon and AxesRestrictions match the persisted
			// Mode; in Surface3D or Slices2D it may also replace a Y or sweep axis that collides
			// with X.
			SetChartFromMode(context);
		}

		protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
		{
			// These four settings change the evaluated data, so the chart must be re-evaluated.
			if (propertyChanges.ContainsKey("ChartResolutionAlongX") || propertyChanges.ContainsKey("ChartResolutionAlongY")
				|| propertyChanges.ContainsKey("NumberOfSlices") || propertyChanges.ContainsKey("ShowDesignPoints"))
				IsUpToDate = false;

			// These changes alter only data or labels, so the next Update may skip restyling. X
			// resolution counts here in every mode except Slices2D. DisplayParameterFullName
			// allows the skip without itself invalidating the chart.
			if ((propertyChanges.ContainsKey("ChartResolutionAlongX") && Mode != enumResponseChartModes.Slices2D) ||
				propertyChanges.ContainsKey("ChartResolutionAlongY") || propertyChanges.ContainsKey("ShowDesignPoints") ||
				propertyChanges.ContainsKey("DisplayParameterFullName"))
				_styleUpdateCanBeSkipped = true;

			object newValue;
			// A mode switch moves the output parameter into the slot the new mode reads it from.
			// For example, with X=a, Y=out, Z=out and Sweep=b, switching to Surface3D gives Z=out
			// and Y=b. Switching back to Curve2D then finds input b in Y and restores Y=out from
			// Z.
			if (propertyChanges.TryGetValue("Mode", out newValue))
			{
				enumResponseChartModes newMode = (enumResponseChartModes)newValue;

				DataReference tmp;
				if (newMode == enumResponseChartModes.Curve2D)
				{
					// Leaving Surface3D: if Y does not already hold an output, the output saved in
					// ZAxis goes back into Y.
					if ( (Axes.TryGetValue(ChartAxes.ZAxis, out tmp)) && (Axes[ChartAxes.YAxis].DataIdentifier.Type != "OutputParameter") )
						Axes[ChartAxes.YAxis] = tmp;
				}
				else if (newMode == enumResponseChartModes.Surface3D)
				{
					// Save the current output into ZAxis before Y is given the second input.
					if ( (Axes.TryGetValue(ChartAxes.YAxis, out tmp)) && (tmp.DataIdentifier.Type == "OutputParameter") )
						Axes[ChartAxes.ZAxis] = tmp;
						
					// The sweep parameter becomes the surface's second input.
					if (Axes.TryGetValue(ChartAxes.SweepAxis, out tmp))
						Axes[ChartAxes.YAxis] = tmp;
				}
				else if (newMode == enumResponseChartModes.Slices2D)
				{
					// Coming from Surface3D, Y holds the second input; keep it as the sweep
					// parameter before restoring the output.
					if ((Axes.TryGetValue(ChartAxes.YAxis, out tmp)) && (tmp.DataIdentifier.Type == "InputParameter"))
						Axes[ChartAxes.SweepAxis] = tmp;

					// Same restore as for Curve2D: Y gets the output back from ZAxis when it does
					// not hold one.
					if ((Axes.TryGetValue(ChartAxes.ZAxis, out tmp)) && (Axes[ChartAxes.YAxis].DataIdentifier.Type != "OutputParameter"))
						Axes[ChartAxes.YAxis] = tmp;
				}

				// Any mode switch needs a new evaluation, because the data layout differs between
				// modes.
				IsUpToDate = false;
			}

			// The base class sees the changes only after the local flags and Axes are updated.
			base.HandlePropertyChanges(propertyChanges);
		}
		#endregion

		#region Commands

		/// <summary>
		/// Sets up a new chart: picks the first two inputs and the first output of the model,
		/// builds both graphics charts and starts in Curve2D.
		/// </summary>
		public override void Create(IFullContext context, DataReference model)
		{
			base.Create(context, model);

			EvaluationContainer container = Container as EvaluationContainer;
			IDXMetaModel mm = context.Project.Bind<IDXMetaModel>(model);
			IParameterSetItf paramSet = mm.ParameterSet;
			IDXParameterSetHelper helper = new DXParameterSetHelper();
			helper.ParameterSet  = paramSet;

			IParameterItf paramX, paramY, paramZ;
			// The helper walks the parameter set as a cursor, so Next must come straight after
			// First(PARAMS_INPUT) to yield the second input. The whole walk stays under
			// Addin.Locker.
			lock (Melmedex.DesignXplorer.Commands.Addin.Locker)
			{
				paramX = helper.First(FilterSet.PARAMS_INPUT);
				paramY = helper.Next();
				paramZ = helper.First(FilterSet.PARAMS_OUTPUT);
			}

			// A missing parameter (for example, no second input) gives a null reference, and the
			// ChartParameter then carries no parameter.
			DataReference paramRef = paramX != null ? container.GetParameterDataReference(context, paramX.ID) : null;
			ChartParameter x = new ChartParameter(context, ChartAxes.XAxis, paramRef, this);

			paramRef = paramY != null ? container.GetParameterDataReference(context, paramY.ID) : null;
			ChartParameter y = new ChartParameter(context, ChartAxes.YAxis, paramRef, this);

			paramRef = paramZ != null ? container.GetParameterDataReference(context, paramZ.ID) : null;
			ChartParameter z = new ChartParameter(context, ChartAxes.ZAxis, paramRef, this);

			// Surface3D needs a second input; with only one input, Set3DStyle later does nothing.
			Is3DModeAvailable = (y.Parameter != null);
			Mode = enumResponseChartModes.Curve2D;
			// X resolution, Y resolution and slice count all start from the same gridline-count
			// preference.
			ChartResolutionAlongX = (int)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_Graph_NumberOfGridlines");
			ChartResolutionAlongY = ChartResolutionAlongX;
			NumberOfSlices = ChartResolutionAlongX;

			// Y and Z both start with the output, and Sweep holds the second input, so the
			// remapping in HandlePropertyChanges finds each where it looks.
			Axes[ChartAxes.XAxis] = x.Parameter;
			Axes[ChartAxes.YAxis] = z.Parameter;
			Axes[ChartAxes.ZAxis] = z.Parameter;
			Axes[ChartAxes.SweepAxis] = y.Parameter;

			// Create2D sets _title, which Create3D reuses, so this order matters.
			Create2D(context, x, z);
			Create3D(context, x, y, z);
		}

		/// <summary>
		/// Copies settings, axes and graphics-chart properties from another response chart, which
		/// may live in another container.
		/// </summary>
		public override void DuplicateProperties(IFullContext context, DataReference sourceChart)
		{
			Dictionary<ChartAxes, DataReference> sourceAxes;
			List<DataReference> sourceChartXY_Variables;
			List<DataReference> sourceManufacturableVariables;
			DataReference sourceGraphicsChart;

			// All source values are read under one read lock on the source container before
			// anything here is changed.
			using (context.ContainerReadLock(sourceChart.Container))
			{
				Mode = (enumResponseChartModes)context.Project.GetProperty(sourceChart, "Mode");
				ShowDesignPoints = (bool)context.Project.GetProperty(sourceChart, "ShowDesignPoints");
				ChartResolutionAlongX = (int)context.Project.GetProperty(sourceChart, "ChartResolutionAlongX");
				ChartResolutionAlongY = (int)context.Project.GetProperty(sourceChart, "ChartResolutionAlongY");
				NumberOfSlices = (int)context.Project.GetProperty(sourceChart, "NumberOfSlices");

				sourceAxes = (Dictionary<ChartAxes, DataReference>)context.Project.GetProperty(sourceChart, "Axes");
				// The source graphics chart read here is the one opposite to the active mode
				// (ChartXYZ for the 2D modes); the copy at the end targets this object's chart of
				// the same kind.
				if ( (Mode == enumResponseChartModes.Curve2D) || (Mode == enumResponseChartModes.Slices2D) )
					sourceGraphicsChart = (DataReference)context.Project.GetProperty(sourceChart, "ChartXYZ");
				else
					sourceGraphicsChart = (DataReference)context.Project.GetProperty(sourceChart, "ChartXY");
				
				sourceChartXY_Variables = (List<DataReference>)context.Project.GetProperty(sourceChart, "ChartXY_Variables");
				sourceManufacturableVariables = (List<DataReference>)context.Project.GetProperty(sourceChart, "ChartXY_ManufVariables");
			}

			// Chart and AxesRestrictions must follow the copied Mode before axes are assigned and
			// styles applied.
			SetChartFromMode(context);

			// In the same container the source axis references are valid as they are. Elsewhere,
			// each one is looked up by parameter name in this object's Model, and a missing or
			// null source axis becomes null.
			if (sourceChart.Container == Container.ContainerReference)
			{
				foreach ( KeyValuePair<ChartAxes, DataReference> pair in sourceAxes )
					Axes[pair.Key] = pair.Value;
			}
			else
			{
				foreach ( KeyValuePair<ChartAxes, DataReference> pair in sourceAxes )
				{
					DataReference accessDataRef = null;
					if (pair.Value != null)
						accessDataRef = GetDXParameterQuery.InvokeAndWait(context, Model, pair.Value.Name);
					Axes[pair.Key] = accessDataRef;
				}
			}

			// The third ChartParameter here is built from SweepAxis, which is what
			// Set2DSlicesStyle needs.
			ChartParameter x = new ChartParameter(context, ChartAxes.XAxis, Axes[ChartAxes.XAxis], this);
			ChartParameter y = new ChartParameter(context, ChartAxes.YAxis, Axes[ChartAxes.YAxis], this);
			ChartParameter z = new ChartParameter(context, ChartAxes.SweepAxis, Axes[ChartAxes.SweepAxis], this);

			// Styles are forced, since _styleUpdateCanBeSkipped may still be set. For Slices2D,
			// the series lists are first grown or shrunk to the source's counts so that every
			// slice series receives its style.
			if (Mode == enumResponseChartModes.Curve2D)
				Set2DStyle(context, x, true);
			else if (Mode == enumResponseChartModes.Slices2D)
			{
				Resize2DVariablesList(context, sourceChartXY_Variables.Count);
				Resize2DManufVariablesList(context, sourceManufacturableVariables.Count);
				Set2DSlicesStyle(context, x, z, true);
			}
			else if (Mode == enumResponseChartModes.Surface3D)
				Set3DStyle(context, x, y, true);

			// The base copy runs after local styling, and before the graphics properties are
			// copied onto the charts built above.
			base.DuplicateProperties(context, sourceChart);

			if ( (Mode == enumResponseChartModes.Curve2D) || (Mode == enumResponseChartModes.Slices2D) )
				DuplicateGraphicsChartProperties(context, ChartXYZ, sourceGraphicsChart, GetVariablesMapping(context, sourceChart, sourceGraphicsChart));
			else
				DuplicateGraphicsChartProperties(context, ChartXY, sourceGraphicsChart, GetVariablesMapping(context, sourceChart, sourceGraphicsChart));

			// Axis property names for both charts are passed, whichever mode is active.
			DuplicateGraphicsAxesProperties(context, sourceChart, new string[] { "ChartXY_XAxis",  "ChartXY_YAxis", "ChartXYZ_XAxis", "ChartXYZ_YAxis", "ChartXYZ_ZAxis" });
		}

		/// <summary>
		/// Pairs each chart variable of this object with the source chart's variable in the same
		/// position, so that per-variable properties can be copied. Returns null for a chart type
		/// other than ChartXY or ChartXYZ.
		/// </summary>
		public override IEnumerable<KeyValuePair<DataReference, DataReference>> GetVariablesMapping(IQueryContext context, DataReference sourceChart, DataReference graphicsChart)
		{
			Dictionary<DataReference, DataReference> map = new Dictionary<DataReference, DataReference>();

			if (graphicsChart.Type == "ChartXY")
			{
				using (context.ContainerReadLock(sourceChart.Container))
				{
					List<DataReference> sourceChartXY_Variables = (List<DataReference>)context.Project.GetProperty(sourceChart, "ChartXY_Variables");
					// Pairing is by position and stops at the shorter list. For example, with 5
					// source slice series and 3 here, only the first 3 are mapped.
					if ((sourceChartXY_Variables != null) && (ChartXY_Variables != null))
					{
						int i = 0;
						foreach (DataReference chartVar in sourceChartXY_Variables)
						{
							if (i >= ChartXY_Variables.Count)
								break;
							map.Add(ChartXY_Variables[i++], chartVar);
						}
					}

					// Manufacturable series are paired the same way, stopping at the shorter list.
					List<DataReference> srcManufacturableVariables = (List<DataReference>) context.Project.GetProperty(sourceChart, "ChartXY_ManufVariables");
					if ((srcManufacturableVariables != null) && (ChartXY_ManufVariables != null))
					{
						int i = 0;
						foreach (DataReference chartVar in srcManufacturableVariables)
						{
							if (i >= ChartXY_ManufVariables.Count)
								break;
							map.Add(ChartXY_ManufVariables[i++], chartVar);
						}
					}

					// The DOE series is paired only when both sides have one.
					DataReference doeVariable = (DataReference)context.Project.GetProperty(sourceChart, "ChartXY_DOEVariable");
					if ((doeVariable != null) && (ChartXY_DOEVariable != null))
						map.Add(ChartXY_DOEVariable, doeVariable);
				}
				return map;
			}
			else if (graphicsChart.Type == "ChartXYZ")
			{
				// The XYZ chart has exactly one surface, one manufacturable and one DOE variable,
				// each paired only when both sides have it.
				DataReference variable;
				using (context.ContainerReadLock(sourceChart.Container))
				{
					variable = (DataReference)context.Project.GetProperty(sourceChart, "ChartXYZ_Variable");
					if ((variable != null) && (ChartXYZ_Variable != null))
						map.Add(ChartXYZ_Variable, variable);

					variable = (DataReference)context.Project.GetProperty(sourceChart, "ChartXYZ_ManufVariable");
					if ((variable != null) && (ChartXYZ_ManufVariable != null))
						map.Add(ChartXYZ_ManufVariable, variable);

					variable = (DataReference)context.Project.GetProperty(sourceChart, "ChartXYZ_DOEVariable");
					if ((variable != null) && (ChartXYZ_DOEVariable != null))
						map.Add(ChartXYZ_DOEVariable, variable);
				}

				return map;
			}
			return null;
		}

		/// <summary>
		/// Re-evaluates the model and rewrites data, labels and styles for the current Mode. Any
		/// exception puts the object in an error state and is rethrown.
		/// </summary>
		public override void Update(IFullContext context, List<string> modifiedProperties)
		{
			try
			{
				base.Update(context, modifiedProperties);

				// The base update runs first; the rest is skipped when nothing invalidated the
				// chart.
				if (IsUpToDate)
					return;

				// Completes the version upgrade by creating the manufacturable and DOE series that
				// older data lacks. Clearing the flag makes Version report 2.
				if (_stillAtPreviousVersion)
				{
					Resize2DManufVariablesList(context, 1);
					Create3DManufVariables(context);

					Create2DDOEVariables(context);
					Create3DDOEVariables(context);
					_stillAtPreviousVersion = false;
				}

				// Short path: when only ShowDesignPoints changed and the DOE data exist,
				// visibility is toggled without re-evaluating the model.
				if(modifiedProperties != null && modifiedProperties.Count == 1 && modifiedProperties.Contains("ShowDesignPoints") && ChartXY_DOEDataVariables.Count > 0)
				{
					SetShowDesignPoints(context, ShowDesignPoints);
					IsUpToDate = true;
					_styleUpdateCanBeSkipped = false;
					return;
				}

				// Mode or axes may have changed since the last run. This can replace a Y or sweep
				// axis that collides with X, so the ChartParameters below must be built
				// afterwards.
				SetChartFromMode(context);

				// The model is evaluated only when it is solved (UpToDate or Outdated). Otherwise
				// the method returns with IsUpToDate still false, so a later Update retries.
				IDXMetaModel mm = context.Project.Bind<IDXMetaModel>(Model);
				if(mm == null || (mm.SolveStatus != enumMMSolveStatus.UpToDate && mm.SolveStatus != enumMMSolveStatus.Outdated))
					return;

				ChartParameter x = new ChartParameter(context, ChartAxes.XAxis, Axes[ChartAxes.XAxis], this);
				ChartParameter y = new ChartParameter(context, ChartAxes.YAxis, Axes[ChartAxes.YAxis], this);
				ChartParameter z = new ChartParameter(context, ChartAxes.ZAxis, Axes[ChartAxes.ZAxis], this);
				ChartParameter sweep = new ChartParameter(context, ChartAxes.SweepAxis, Axes[ChartAxes.SweepAxis], this);
				
				// The plotted output sits in ZAxis in Surface3D and in YAxis in the other modes.
				string outputParamIMID = ( (Mode == enumResponseChartModes.Surface3D) ? z.ID : y.ID );
				string dependentParamLabel = ( (Mode == enumResponseChartModes.Surface3D) ? z.Label : y.Label );

				List<double> xpts = null, ypts = null, zpts = null;

				// Evaluate
				List<Pair<string, double>> pointValues = GetResponsePointParameterValues(context, mm);
				// The evaluator receives the response point's parameter values together with the
				// ID of the output to compute.
				ResponseChartEvaluator responseChartEvaluator = new ResponseChartEvaluator(mm, pointValues, outputParamIMID);

				InputParameterInfo xInfo = new InputParameterInfo();
				xInfo.Initialize(context, x.Parameter);

				InputParameterInfo yInfo = null;

				// Curve2D gets one X list and one output list. Slices2D gets the X support points
				// times the sweep support points as flat lists, with sweep values in ypts and
				// outputs in zpts. Surface3D gets an X by Y grid, also flattened.
				if (Mode == enumResponseChartModes.Curve2D)
					responseChartEvaluator.Evaluate2DSuppport(xInfo, x.SupportPointsCount, out xpts, out ypts);
				else if (Mode == enumResponseChartModes.Slices2D)
				{
					yInfo = new InputParameterInfo();
					yInfo.Initialize(context, sweep.Parameter);

					responseChartEvaluator.EvaluateSlices2DSuppport(xInfo, x.SupportPointsCount, yInfo, sweep.SupportPointsCount, out xpts, out ypts, out zpts);
				}
				else if (Mode == enumResponseChartModes.Surface3D)
				{
					yInfo = new InputParameterInfo();
					yInfo.Initialize(context, y.Parameter);

					responseChartEvaluator.Evaluate3DSuppport(xInfo, x.SupportPointsCount, yInfo, y.SupportPointsCount, out xpts, out ypts, out zpts);
				}

				// Get design points
				_pListDesignPoints = GetDesignPoints(mm);

				// Create title
				_title = Message.Format("Response Chart for {0}", dependentParamLabel);

				// Update chart
				if (Mode == enumResponseChartModes.Curve2D)
				{
					Update2DDataVariables(context, x, y, xpts, ypts);
					Update2DDOEDataVariables(context, x, y);
					
					// With a manufacturable X, the model is also evaluated at the allowed level
					// values only, and the result fills the manufacturable series.
					if (x.AxisNature == ParamAxisNature.ManufacturableValues)
					{   
						responseChartEvaluator.Evaluate2DFeasiblePoints(xInfo, out xpts, out ypts);
						Update2DManufDataVariables(context, x, y, xpts, ypts);
					}

					Set2DStyle(context, x, false);
				}
				else if (Mode == enumResponseChartModes.Slices2D)
				{
					Update2DSlicesDataVariables(context, x, sweep, y, xpts, ypts, zpts);
					Update2DDOEDataVariables(context, x, y);

					if (x.AxisNature == ParamAxisNature.ManufacturableValues)
					{
						// In Slices2D the manufacturable grid uses level counts for both X and the
						// sweep, matching the stride used in Update2DSlicesManufDataVariables.
						responseChartEvaluator.Evaluate3DFeasiblePoints(xInfo, x.LevelsCount, yInfo, sweep.LevelsCount, out xpts, out ypts, out zpts);
						Update2DSlicesManufDataVariables(context, x, sweep, xpts, ypts, zpts);
					}
					Set2DSlicesStyle(context, x, sweep, false);
				}
				else if (Mode == enumResponseChartModes.Surface3D)
				{
					// Surface3D cuts the XY series lists back to one, so slice series left over
					// from Slices2D do not stay on ChartXY.
					Resize2DVariablesList(context, 1);
					Resize2DManufVariablesList(context, 1);

					Update3DDataVariables(context, x, y, z, xpts, ypts, zpts);
					Update3DDOEDataVariables(context, x, y, z);
						
					// A manufacturable feasible-point surface is built when either input uses
					// manufacturable values.
					if (x.AxisNature == ParamAxisNature.ManufacturableValues || y.AxisNature == ParamAxisNature.ManufacturableValues)
					{   
						responseChartEvaluator.Evaluate3DFeasiblePoints(xInfo, x.LevelsCount, yInfo, y.LevelsCount, out xpts, out ypts, out zpts);
						Update3DManufDataVariables(context, x, y, z, xpts, ypts, zpts);
					}
					Set3DStyle(context, x, y, false);
				}

				// Set flags
				SetShowDesignPoints(context, ShowDesignPoints);
				IsUpToDate = true;
				_styleUpdateCanBeSkipped = false;
			}
			catch (Exception e)
			{
				// The error state is recorded before rethrowing, so the object shows as out of
				// date with an error even if the caller handles the exception.
				SetErrorState(UpdatableEntityState.OutOfDateWithError, e);
				TraceWriter.WriteLine(e.ToString());
				throw;
			}
		}

		/// <summary>
		/// Deletes this object's graphics content and returns every data object removed, including
		/// the data variables bound from the six lists.
		/// </summary>
		public override IEnumerable<DataObject> Delete(IFullContext context)
		{
			// The base deletion runs first; its results start the returned list.
			List<DataObject> deletedDataObjects = new List<DataObject>(base.Delete(context));

			// Delete Chart
			if ( Mode == enumResponseChartModes.Curve2D || Mode == enumResponseChartModes.Slices2D )
				DeleteChart.InvokeAndWait(context, ChartXYZ);
			else
				DeleteChart.InvokeAndWait(context, ChartXY);

			// Both references are cleared, whichever chart was deleted above.
			ChartXY = null;
			ChartXYZ = null;

			// Delete data variables and add them to the list of deleted objects
			List<List<DataReference>> chartVariables = new List<List<DataReference>>(6);
			// Lists that are already null are skipped.
			if (ChartXY_DataVariables != null)
				chartVariables.Add(ChartXY_DataVariables);
			if (ChartXY_DOEDataVariables != null)
				chartVariables.Add(ChartXY_DOEDataVariables);
			if (ChartXY_ManufDataVariables != null)
				chartVariables.Add(ChartXY_ManufDataVariables);
			if (ChartXYZ_DataVariables != null)
				chartVariables.Add(ChartXYZ_DataVariables);
			if (ChartXYZ_DOEDataVariables != null)
				chartVariables.Add(ChartXYZ_DOEDataVariables);
			if (ChartXYZ_ManufDataVariables != null)
				chartVariables.Add(ChartXYZ_ManufDataVariables);

			using (context.ContainerReadLock(Container.ContainerReference))
			{
				foreach (List<DataReference> variables in chartVariables)
				{
					// References that no longer bind are dropped. Each list is cleared after its
					// objects are collected, and then all six fields are set to null.
					deletedDataObjects.AddRange( variables.Select( dataRef => context.Project.Bind<VariableDataObjectDouble>(dataRef)).
																Where( dataVar => (dataVar != null) ));
					variables.Clear();
				}
				ChartXY_DataVariables = null;
				ChartXY_DOEDataVariables = null;
				ChartXY_ManufDataVariables = null;

				ChartXYZ_DataVariables = null;
				ChartXYZ_DOEDataVariables = null;
				ChartXYZ_ManufDataVariables = null;
			}

			// Done
			return deletedDataObjects;
		}

		/// <summary>
		/// Builds export rows for the current Mode: an optional response-point block, the chart
		/// title, an axis header row, a row of parameter IMIDs, the data points, and an optional
		/// design-point block. Null entries in the result separate blocks.
		/// </summary>
		public override IEnumerable<LineFields> ExportData(IQueryContext context)
		{
			List<LineFields> result = new List<LineFields>();

			// The response-point rows come first, followed by a null separator.
			if (ResponsePoint != null)
			{
				// Export the response point
				result.AddRange(this.ExportResponsePointData(context));
				result.Add(null);
			}

			using (context.ContainerReadLock(Container.ContainerReference))
			{
				// Set from the Enabled flag of the DOE series, which follows ShowDesignPoints; it
				// decides whether the design-point block is written.
				bool useDOEData = false;
				EvaluationContainer container = Container as EvaluationContainer;
				IDXMetaModel mm = context.Project.TryBind<IDXMetaModel>(Model);
				IParameterSetItf paramSet = mm.ParameterSet;

				using (context.ContainerReadLock(Chart.Container))
				{
					// Curve2D exports one two-column block. A header cell is the axis label with
					// the unit appended in parentheses, for example "Length" with units "mm" gives
					// "Length (mm)".
					if (Mode == enumResponseChartModes.Curve2D)
					{
						CommentedLineFields chartTitle = new CommentedLineFields((string)context.Project.GetProperty(ChartXY, "Title"));

						DXParameterDataObject xParam = context.Project.TryBind<DXParameterDataObject>(Axes[ChartAxes.XAxis]);
						DXParameterDataObject yParam = context.Project.TryBind<DXParameterDataObject>(Axes[ChartAxes.YAxis]);

						string xAxisTitle = (string)context.Project.GetProperty(ChartXY_XAxis, "Label");
						if ( !string.IsNullOrEmpty(xParam.DataUnits) )
							xAxisTitle += string.Concat(" (", xParam.DataUnits, ")");

						string yAxisTitle = (string)context.Project.GetProperty(ChartXY_YAxis, "Label");
						if ( !string.IsNullOrEmpty(yParam.DataUnits) )
							yAxisTitle += string.Concat(" (", yParam.DataUnits, ")");

						CommentedLineFields xyAxisHeaders = new CommentedLineFields() { xAxisTitle, yAxisTitle };
						LineFields xyAxisParamsIMID = new LineFields() { xParam.IMID, yParam.IMID };

						result.Add(chartTitle);
						result.Add(xyAxisHeaders);
						result.Add(xyAxisParamsIMID);

						DataReference doeVariableOutput = ChartXY_DOEVariable;

						useDOEData = (bool)context.Project.GetProperty(doeVariableOutput, "Enabled");
						bool useManufacturableResult = false;
						// The manufacturable data is exported instead of the design curve when its
						// series is Enabled, which ActivateVariables sets.
						if ((ChartXY_ManufVariables != null) && (ChartXY_ManufVariables.Count > 0))
						{
							DataReference manufVariableOutput = ChartXY_ManufVariables[0];
							useManufacturableResult = (bool)context.Project.GetProperty(manufVariableOutput, "Enabled");
						}
						List<double> xpts,ypts;
						if (useManufacturableResult)
						{
							xpts = (List<double>)context.Project.GetProperty(ChartXY_ManufDataVariables[0], "VariableData");
							ypts = (List<double>)context.Project.GetProperty(ChartXY_ManufDataVariables[1], "VariableData");
						}
						else
						{
							xpts = (List<double>)context.Project.GetProperty(ChartXY_DataVariables[0], "VariableData");
							ypts = (List<double>)context.Project.GetProperty(ChartXY_DataVariables[1], "VariableData");
						}

						// Rows are written only when both lists exist and have the same length.
						if ((xpts != null) && (ypts != null) && (xpts.Count == ypts.Count))
						{
							for (int i = 0; i < xpts.Count; ++i)
								result.Add(new LineFields() { xpts[i], ypts[i] });
						}
					}
					else if (Mode == enumResponseChartModes.Surface3D)
					{
						// Surface3D exports three columns, taken from the surface or the
						// manufacturable data variables.
						CommentedLineFields chartTitle = new CommentedLineFields((string)context.Project.GetProperty(ChartXYZ, "Title"));

						DXParameterDataObject xParam = context.Project.TryBind<DXParameterDataObject>(Axes[ChartAxes.XAxis]);
						DXParameterDataObject yParam = context.Project.TryBind<DXParameterDataObject>(Axes[ChartAxes.YAxis]);
						DXParameterDataObject zParam = context.Project.TryBind<DXParameterDataObject>(Axes[ChartAxes.ZAxis]);

						string xAxisTitle = (string)context.Project.GetProperty(ChartXYZ_XAxis, "Label");
						if (!string.IsNullOrEmpty(xParam.DataUnits))
							xAxisTitle += string.Concat(" (", xParam.DataUnits, ")");

						string yAxisTitle = (string)context.Project.GetProperty(ChartXYZ_YAxis, "Label");
						if ( !string.IsNullOrEmpty(yParam.DataUnits) )
							yAxisTitle += string.Concat(" (", yParam.DataUnits, ")");

						string zAxisTitle = (string)context.Project.GetProperty(ChartXYZ_ZAxis, "Label");
						if ( !string.IsNullOrEmpty(zParam.DataUnits) )
							zAxisTitle += string.Concat(" (", zParam.DataUnits, ")");

						CommentedLineFields xyzAxisHeaders = new CommentedLineFields() { xAxisTitle, yAxisTitle, zAxisTitle };
						LineFields xyzAxisParamsIMID = new LineFields() { xParam.IMID, yParam.IMID, zParam.IMID };

						result.Add(chartTitle);
						result.Add(xyzAxisHeaders);
						result.Add(xyzAxisParamsIMID);

						DataReference doeVariableOutput = ChartXYZ_DOEVariable;

						useDOEData = (bool)context.Project.GetProperty(doeVariableOutput, "Enabled");
						bool useManufacturableResult = false;
						if (ChartXYZ_ManufVariable != null)
						{
							DataReference manufVariableOutput = ChartXYZ_ManufVariable;
							useManufacturableResult = (bool)context.Project.GetProperty(manufVariableOutput, "Enabled");
						}
						List<double> xpts, ypts, zpts;
						if (useManufacturableResult)
						{
							xpts = (List<double>)context.Project.GetProperty(ChartXYZ_ManufDataVariables[0], "VariableData");
							ypts = (List<double>)context.Project.GetProperty(ChartXYZ_ManufDataVariables[1], "VariableData");
							zpts = (List<double>)context.Project.GetProperty(ChartXYZ_ManufDataVariables[2], "VariableData");
						}
						else
						{
							xpts = (List<double>)context.Project.GetProperty(ChartXYZ_DataVariables[0], "VariableData");
							ypts = (List<double>)context.Project.GetProperty(ChartXYZ_DataVariables[1], "VariableData");
							zpts = (List<double>)context.Project.GetProperty(ChartXYZ_DataVariables[2], "VariableData");
						}

						// All three lists must exist and have equal length before any rows are
						// written.
						if ((xpts != null) && (ypts != null) && (zpts != null) &&
							(xpts.Count == ypts.Count) && (xpts.Count == zpts.Count))
						{
							result.AddRange( xpts.Select( (t, i) =>
								new LineFields() { t, ypts[i], zpts[i] } )
							);
						}
					}
					else
					{
						// Slices2D writes one block per enabled series, each with a separator, the
						// slice label, the headers repeated and its X/Y rows.
						bool useManufacturableResult = false;
						if (ChartXY_ManufVariables != null)
						{
							DataReference manufVariableOutput = ChartXY_ManufVariables[0];
							useManufacturableResult = (bool)context.Project.GetProperty(manufVariableOutput, "Enabled");
						}

						result.Add(new CommentedLineFields((string)context.Project.GetProperty(ChartXY, "Title")));

						DXParameterDataObject xParam = context.Project.TryBind<DXParameterDataObject>(Axes[ChartAxes.XAxis]);
						DXParameterDataObject yParam = context.Project.TryBind<DXParameterDataObject>(Axes[ChartAxes.YAxis]);
						
						string xAxisTitle = (string)context.Project.GetProperty(ChartXY_XAxis, "Label");
						if ( !string.IsNullOrEmpty(xParam.DataUnits) )
							xAxisTitle += string.Concat(" (", xParam.DataUnits, ")");

						string yAxisTitle = (string)context.Project.GetProperty(ChartXY_YAxis, "Label");
						if ( !string.IsNullOrEmpty(yParam.DataUnits) )
							yAxisTitle += string.Concat(" (", yParam.DataUnits, ")");
						
						CommentedLineFields xyAxisHeaders = new CommentedLineFields() { xAxisTitle, yAxisTitle };
						LineFields xyAxisParamsIMID = new LineFields() { xParam.IMID, yParam.IMID };

						result.Add(xyAxisHeaders);
						result.Add(xyAxisParamsIMID);

						List<DataReference> chartVariables = null;
						List<DataReference> chartDataVariables = null;
						List<DataReference> chartDOEDataVariables = null;

						// Copies are taken so that the loop below indexes a fixed snapshot of the
						// series and data lists.
						if (useManufacturableResult)
						{
							chartVariables = new List<DataReference>(ChartXY_ManufVariables);
							chartDataVariables = new List<DataReference>(ChartXY_ManufDataVariables);
							chartDOEDataVariables = new List<DataReference>(ChartXY_ManufDataVariables);
						}
						else
						{
							chartVariables = new List<DataReference>(ChartXY_Variables);
							chartDataVariables = new List<DataReference>(ChartXY_DataVariables);
							chartDOEDataVariables = new List<DataReference>(ChartXY_DataVariables);
						}

						// Slice i reads its X values from data variable 2i and its Y values from
						// 2i+1. For example, slice 2 uses entries 4 and 5.
						for (int i = 0; i < chartVariables.Count; i++)
						{
							bool useData = (bool)context.Project.GetProperty(chartVariables[i], "Enabled");
							if (useData)
							{
								string label = (string)context.Project.GetProperty(chartVariables[i], "Label");
								result.Add(null);
								result.Add( new LineFields(label) );
								result.Add(xyAxisHeaders);
								result.Add(xyAxisParamsIMID);

								List<double> xpts = (List<double>)context.Project.GetProperty(chartDataVariables[i * 2], "VariableData");
								List<double> ypts = (List<double>)context.Project.GetProperty(chartDOEDataVariables[i * 2 + 1], "VariableData");

								if ((xpts != null) && (ypts != null) && (xpts.Count == ypts.Count))
								{
									result.AddRange( xpts.Select( (t, j) =>
										new LineFields() { t, ypts[j] } )
									);
								}
							}
						}
					}

					// DOE
					if (useDOEData)
					{
						// The design-point block has a header row of enabled parameters (display
						// text plus units) and a row of their IMIDs, each starting with a "Name"
						// column.
						CommentedLineFields doeTitle = new CommentedLineFields(Message.Format("Design Points"));
						CommentedLineFields doeMap = new CommentedLineFields( Message.Format("Name"));
						LineFields doeIMIDs = new LineFields( Message.Format("Name"));

						// Parameters
						lock (Melmedex.DesignXplorer.Commands.Addin.Locker)
						{
							IDXParameterSetHelper helper = new DXParameterSetHelper();
							helper.ParameterSet  = paramSet;
							IParameterItf param = helper.First(FilterSet.PARAMS_ENABLED);
							while (param != null)
							{
								DataReference paramRef = container.GetParameterDataReference(context, param.ID);

								DXParameterDataObject paramDO = context.Project.TryBind<DXParameterDataObject>(paramRef);
								string displayText = paramDO.DisplayText;
								if ( !string.IsNullOrEmpty(paramDO.DataUnits) )
									displayText += string.Concat(" (", paramDO.DataUnits, ")");

								doeMap.Add(displayText);
								doeIMIDs.Add(paramDO.IMID);

								param = helper.Next();
							}
						}

						result.Add(null);
						result.Add(doeTitle);
						result.Add(doeMap);
						result.Add(doeIMIDs);

						// Design points
						DataReference modelReference = Addin.GetSourceEntity(context, Model.Container, "DOEModel");
						if (modelReference != null)
						{
							DataReference tableReference = Addin.GetParametricTable(context, modelReference, "DesignPoints", null);
							IDXSheetInfo sheetInfo = context.Project.TryBind<IDXSheetInfo>(tableReference);
							if (sheetInfo != null)
							{
								ITabularData tabularData = context.Project.TryBind<ITabularData>(modelReference);
								// Column names come from the sheet's variables, without the
								// update-order variable.
								List<string> varNames = new List<string>(Coerce.ToEnumerable(tabularData.GetVariableInfoIter(sheetInfo),
																new Coerce.Exclude<IVariableInfo>(TabularDataHelper.FilterUpdateOrderVariable)).Select((var) => var.Name));

								List<object> designPointSet =
									GetTabularData.InvokeAndWait(context, modelReference, sheetInfo.Name, null, 0, sheetInfo.RowCount - 1, varNames) as List<object>;

								if (designPointSet != null)
								{
									// With exactly one row, the returned list is itself that
									// single row; otherwise each element is a row list.
									if (sheetInfo.RowCount == 1)
										result.Add(new LineFields(designPointSet));
									else
										result.AddRange( designPointSet.Select(row => new LineFields(row as List<Object>)) );
								}
							}
						}

						// parametric table
						TypeNamePair tableReferenceContainer = new TypeNamePair("ParametricTable", "DesignPoints");
						DataObject tableDataContainer;
						if (container.TryGetDataObject(tableReferenceContainer, out tableDataContainer))
						{
							DataReference tableRef = tableDataContainer.GetDataReference();
							IDXSheetInfo sheetInfo = context.Project.TryBind<IDXSheetInfo>(tableRef);
							// Unlike the table above, this one is read only when it has at least
							// one row.
							if ((sheetInfo != null) && (sheetInfo.RowCount > 0))
							{
								ITabularData tabularData = context.Project.TryBind<ITabularData>(Model);
								List<string> varNames = new List<string>(Coerce.ToEnumerable(tabularData.GetVariableInfoIter(sheetInfo),
																new Coerce.Exclude<IVariableInfo>(TabularDataHelper.FilterUpdateOrderVariable)).Select((var) => var.Name));

								List<object> designPointSet =
									GetTabularData.InvokeAndWait(context, Model, sheetInfo.Name, null, 0, sheetInfo.RowCount - 1, varNames) as List<object>;

								if (designPointSet != null)
								{
									if (sheetInfo.RowCount == 1)
										result.Add(new LineFields(designPointSet));
									else
										result.AddRange(designPointSet.Select(row => new LineFields(row as List<Object>)));
								}
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Forces the chart out of date when an input's use of manufacturable values is switched,
		/// or when its levels change while those values are in use. Always returns true.
		/// </summary>
		public override bool Refresh(IFullContext context, IDataChange change)
		{
			InputParameterPropertiesDataChange dataChange = change as InputParameterPropertiesDataChange;
			if (dataChange != null)
			{
				InputParameterDataObject par = dataChange.InputParameter;
				List<string> modifiedProperties = new List<string>(dataChange.ModifiedProperties);

				if ( modifiedProperties.Contains("UseManufacturableValues") || ( par.UseManufacturableValues && (modifiedProperties.Contains("NumberOfLevels") || modifiedProperties.Contains("ManufacturableValues")) ) )
					ForceOutOfDate();
			}
			return true;
		}

		#endregion

		#region private SetChartFromMode

		/// <summary>
		/// Makes Chart, Icon and AxesRestrictions match Mode. In Surface3D and Slices2D it may also
		/// replace an axis so that the two inputs differ.
		/// </summary>
		void SetChartFromMode(IProtectedContext context)
		{
			if (Mode == enumResponseChartModes.Curve2D)
			{
				Chart = ChartXY;

				AxesRestrictions.Clear();
				AxesRestrictions.Add(ChartAxes.XAxis, enumAxisRestrictions.CanBeInputParameter);
				AxesRestrictions.Add(ChartAxes.YAxis, enumAxisRestrictions.CanBeOutputParameter);

				Icon = "DXResponseChart2D";
			}
			else if (Mode == enumResponseChartModes.Surface3D)
			{
				// Surface3D draws on the XYZ chart.
				Chart = ChartXYZ;
				Icon = "DXResponseChart";

				// Ensure YAxis != XAxis
				if ( (Axes[ChartAxes.XAxis] == Axes[ChartAxes.YAxis]) || (Axes[ChartAxes.YAxis].DataIdentifier.Type == "OutputParameter") )
				{
					using (context.ContainerReadLock(Model.Container))
					{
						List<DataReference> allInputs = Addin.GetInputsFromContainerNoLock(context, Model.Container);
						foreach (DataReference input in allInputs)
						{
							if (((bool)context.Project.GetProperty(input, "Enabled")) && (input != Axes[ChartAxes.XAxis]))
							{
								Axes[ChartAxes.YAxis] = input;
								break;
							}
						}
					}
				}

				AxesRestrictions.Clear();
				AxesRestrictions.Add(ChartAxes.XAxis, enumAxisRestrictions.CanBeInputParameter);
				AxesRestrictions.Add(ChartAxes.YAxis, enumAxisRestrictions.CanBeInputParameter);
				AxesRestrictions.Add(ChartAxes.ZAxis, enumAxisRestrictions.CanBeOutputParameter);
			}
			else if (Mode == enumResponseChartModes.Slices2D)
			{
				// Slices2D draws on the same XY chart as Curve2D.
				Chart = ChartXY;
				Icon = "DXResponseChart2DSlices";

				// Ensure SweepAxis != XAxis
				if (Axes[ChartAxes.XAxis] == Axes[ChartAxes.SweepAxis])
				{
					using (context.ContainerReadLock(Model.Container))
					{
						List<DataReference> allInputs = Addin.GetInputsFromContainerNoLock(context, Model.Container);
						foreach (DataReference input in allInputs)
						{
							if (((bool)context.Project.GetProperty(input, "Enabled")) && (input != Axes[ChartAxes.XAxis]))
							{
								Axes[ChartAxes.SweepAxis] = input;
								break;
							}
						}
					}
				}

				AxesRestrictions.Clear();
				AxesRestrictions.Add(ChartAxes.XAxis, enumAxisRestrictions.CanBeInputParameter);
				AxesRestrictions.Add(ChartAxes.SweepAxis, enumAxisRestrictions.CanBeInputParameter);
				AxesRestrictions.Add(ChartAxes.YAxis, enumAxisRestrictions.CanBeOutputParameter);
			}
		}
		#endregion

		#region private SetLegendStyle
		/// <summary>
		/// Sets the legend viewport of the given chart to a relative height of 0.5.
		/// </summary>
		static void SetLegendStyle(IProtectedContext context, DataReference chart)
		{
			DataReference legend = GetEntityPropertyQuery.InvokeAndWait(context, chart, "Legend") as DataReference;
			DataReference viewport = GetEntityPropertyQuery.InvokeAndWait(context, legend, "Viewport") as DataReference;

			Dictionary<string, object> properties = new Dictionary<string, object>(2);
			properties.Add("DefinedAsAbsoluteOrRelative", Viewport.AbsoluteOrRelative.Relative);
			properties.Add("Height", 0.5f);
			SetEntityPropertiesCommand.InvokeAndWait(context, viewport, properties);
		}
		#endregion
		
		#region private GetDesignPoints

		/// <summary>
		/// Collects design sets: evaluates the model's parent first and keeps its list, then
		/// evaluates the model itself and adds to that list only the sets that are solved and not
		/// failed.
		/// </summary>
		static IListCpp GetDesignPoints(IDXMetaModel mm)
		{
			IEvaluationObject evalObject = new EvaluationObject();
			evalObject.EvaluationType = enumEvaluatorAddlFlag.DESIGN_POINTS;
			evalObject.ReturnType = enumEvaluatorReturnType.DESIGN_SET;

			IListCpp designPointList, designPointList2;
			// Both evaluations share one evaluation object under Addin.Locker; designPointList
			// holds the parent's result before the second call.
			lock (Melmedex.DesignXplorer.Commands.Addin.Locker)
			{
				mm.Parent.Evaluate(evalObject);
				designPointList = evalObject.DesignSetList;
				mm.Evaluate(evalObject);
			}
			designPointList2 = evalObject.DesignSetList;
			if (designPointList2.Count > 0)
			{
				foreach (IDesignSet ds in designPointList2)
				{
					if (ds.IsSolved && !ds.Failed)
						designPointList.Add(ds);
				}
			}
			return designPointList;
		}
		#endregion

		#region private SetShowDesignPoints

		/// <summary>
		/// Shows or hides both DOE series, XY and XYZ, so the setting holds after a mode switch.
		/// </summary>
		private void SetShowDesignPoints(IFullContext context, bool bShowDesignPoints)
		{
			using (context.ContainerWriteLock(Chart.Container))
			{
				context.Project.SetProperty(ChartXY_DOEVariable, "Enabled", bShowDesignPoints);
				context.Project.SetProperty(ChartXYZ_DOEVariable, "Enabled", bShowDesignPoints);
			}
		}
		#endregion

		#region private GetResponsePointParameterValues

		/// <summary>
		/// Builds one (parameter ID, value) pair for every parameter in the model's set. It expects
		/// ResponsePoint to be set, and its expressions must contain every parameter ID.
		/// </summary>
		List<Pair<string, double>> GetResponsePointParameterValues(IFullContext context, IDXMetaModel mm)
		{
			Dictionary<string, double> responseExpr = null;
			if (ResponsePoint != null)
			{
				ResponsePointDataObject rp = context.Project.Bind<ResponsePointDataObject>(ResponsePoint);
				responseExpr = rp.GetExpressionsAsDictionary(context);
			}

			IParameterSetItf paramSet = mm.ParameterSet;
			// The capacity comes from the expression count; the loop itself follows the parameter
			// set.
			List<Pair<string, double>> pointValues = new List<Pair<string, double>>(responseExpr.Count);
			foreach (IParameterItf param in paramSet.GetParamVec())
				pointValues.Add(new Pair<string, double>(param.ID, responseExpr[param.ID]));

			return pointValues;
		}
		#endregion

		#region private Distributed Create methods

		/// <summary>
		/// Builds the XY chart named after this object's base name plus "_ResponseXY", with one
		/// design series, one manufacturable series and the DOE series, all styled.
		/// </summary>
		void Create2D(IFullContext context, ChartParameter xParam, ChartParameter outputParam)
		{
			// Response Chart
			_title = Message.Format("Response for {0}", outputParam.Label);
			string baseName = GetDataIdentifier().BaseName;
			string chartName = baseName + "_ResponseXY";
			// The new chart becomes Chart, matching the Curve2D default set by Create.
			ChartXY = CreateXYChart.InvokeAndWait(context, chartName, _title, xParam.Label, outputParam.Label, null);
			Chart = ChartXY;

			// Evaluation variables
			using (context.ContainerReadLock(ChartXY.Container))
			{
				// The axis references are read back from the new chart and kept for labeling and
				// axis conversion.
				ChartXY_XAxis = (DataReference)context.Project.GetProperty(ChartXY, "XAxis");
				ChartXY_YAxis = (DataReference)context.Project.GetProperty(ChartXY, "YAxis");
			}
			Resize2DVariablesList(context, 1);
			Resize2DManufVariablesList(context, 1);
			Create2DDOEVariables(context);

			// Enable
			Set2DStyle(context, xParam, true);
		}

		/// <summary>
		/// Builds the XYZ chart named after this object's base name plus "_ResponseXYZ", with its
		/// surface, manufacturable and DOE series, then styles the surface and the legend.
		/// </summary>
		void Create3D(IFullContext context, ChartParameter xParam, ChartParameter yParam, ChartParameter zParam)
		{
			// Create the chart for the Response Chart
			string baseName = GetDataIdentifier().BaseName;
			string chartName = baseName + "_ResponseXYZ";

			string yParamLabel = (yParam != null) ? yParam.Label : "None";
			ChartXYZ = CreateXYZChart.InvokeAndWait(context, chartName, _title, xParam.Label, yParamLabel, zParam.Label, false, false);

			// create the data variables
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				// The three data variables are X, Y and Z, in that order, as AddVariableXYZToChart
				// expects.
				for (int i = 0; i < 3; ++i)
				{
					VariableDataObjectDouble dataVariable = new VariableDataObjectDouble("Data", Container);
					ChartXYZ_DataVariables.Add(dataVariable.GetDataReference());
				}
			}

			// create the variable and add it to the chart
			ChartXYZ_Variable = AddVariableXYZToChart.InvokeAndWait(context, ChartXYZ, ChartXYZ_DataVariables[0], ChartXYZ_DataVariables[1],
				ChartXYZ_DataVariables[2], zParam.Label, VariableBase.VariableStyle.Surface);

			// Evaluation variables
			using (context.ContainerReadLock(ChartXYZ.Container))
			{
				ChartXYZ_XAxis = (DataReference)context.Project.GetProperty(ChartXYZ, "XAxis");
				ChartXYZ_YAxis = (DataReference)context.Project.GetProperty(ChartXYZ, "YAxis");
				ChartXYZ_ZAxis = (DataReference)context.Project.GetProperty(ChartXYZ, "ZAxis");
			}

			// Enable
			Dictionary<string, object> properties = new Dictionary<string, object>(7);

			properties.Add("LineWidth", 2);
			properties.Add("LineStyle", RenderStyle.LineStyles.Solid);
			properties.Add("LineColors", ChartColors.GradientColorsArray);
			properties.Add("GradientAxis", RenderStyle.Axis.Z);
			properties.Add("Smoothing", true);
			properties.Add("BarWidth", 0.2f);
			properties.Add("BarOffset", 0.4f);

			using (context.ContainerWriteLock(ChartXYZ_Variable.Container))
			{
				VariableXYZ variable = context.Project.Bind<VariableXYZ>(ChartXYZ_Variable);
				RenderStyle style = context.Project.Bind<RenderStyle>(variable.Style);
				style.SetProperties(properties);
			}

			// The manufacturable and DOE series are created after the surface, so they are added
			// to the chart after it.
			Create3DManufVariables(context);
			Create3DDOEVariables(context);

			Set3DStyle(context, xParam, yParam, true);
			SetLegendStyle(context, ChartXYZ);
		}

		/// <summary>
		/// Grows or shrinks ChartXY_Variables to count series, with 2*count data variables behind
		/// them. For example, going from 1 to 3 series adds data variables 2 to 5 and then series
		/// on pairs (2,3) and (4,5), with RelativeOrder 2 and 3.
		/// </summary>
		void Resize2DVariablesList(IFullContext context, int count)
		{
			if (ChartXY_Variables.Count < count)
			{
				// Add Data Variables
				Dictionary<string, object> props = new Dictionary<string, object>(8);

				props.Add("FillColors", ChartColors.DefaultColorArray);
				props.Add("LineStyle", RenderStyle.LineStyles.Invalid);
				props.Add("LineWidth", 2);
				props.Add("LineColors", ChartColors.DefaultColorArray);
				props.Add("BarWidth", 0.2f);
				props.Add("BarOffset", 0.4f);
				props.Add("DotStyle", RenderStyle.DotStyles.Diamond);
				props.Add("Smoothing", false);

				// Data variables are created before the series that reference them.
				if (ChartXY_DataVariables.Count < 2 * count)
				{
					using (context.ContainerWriteLock(Container.ContainerReference))
					{
						while (ChartXY_DataVariables.Count < 2*count)
						{
							VariableDataObjectDouble variable = new VariableDataObjectDouble("Data", Container);
							ChartXY_DataVariables.Add(variable.GetDataReference());
						}
					}
				}

				while (ChartXY_Variables.Count < count)
				{
					// Each new series uses the next free pair of data variables.
					int index = 2 * ChartXY_Variables.Count;
					DataReference var = AddVariableXYToChart.InvokeAndWait(context, ChartXY, ChartXY_DataVariables[index], ChartXY_DataVariables[index + 1], "Output");
					ChartXY_Variables.Add(var);

					VariableXY variable = context.Project.Bind<VariableXY>(var);
					using (context.ContainerWriteLock(variable.Container.ContainerReference))
					{
						// RelativeOrder is the series' 1-based position in the list.
						variable.SetProperty("RelativeOrder", ChartXY_Variables.Count);
						RenderStyle style = context.Project.Bind<RenderStyle>(variable.Style);
						style.SetProperties(props);
					}
				}
			}

			// Remove excess Data Variables
			while (count < ChartXY_Variables.Count)
			{
				DataReference variableRef = ChartXY_Variables[ChartXY_Variables.Count - 1];
				RemoveVariableFromChart.InvokeAndWait(context, variableRef);
				ChartXY_Variables.Remove(variableRef);
			}

			// Data variables beyond 2*count are deleted from the container, also from the end.
			if (2 * count < ChartXY_DataVariables.Count)
			{
				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					while (2 * count < ChartXY_DataVariables.Count)
					{
						DataReference variableRef = ChartXY_DataVariables[ChartXY_DataVariables.Count - 1];
						VariableDataObjectDouble variable = context.Project.TryBind<VariableDataObjectDouble>(variableRef);
						Container.DeleteDataObject(variable);
						ChartXY_DataVariables.Remove(variableRef);
					}
				}
			}
		}

		/// <summary>
		/// Same growing and shrinking as Resize2DVariablesList, applied to the manufacturable
		/// series and their pairs of data variables.
		/// </summary>
		void Resize2DManufVariablesList(IFullContext context, int count)
		{
			if (ChartXY_ManufVariables.Count < count)
			{
				// Add Manufacturable Variables
				Dictionary<string, object> props = new Dictionary<string, object>(5);

				props.Add("FillColors", ChartColors.DefaultColorArray);
				props.Add("LineStyle", RenderStyle.LineStyles.Solid);
				props.Add("DotStyle", RenderStyle.DotStyles.Diamond);
				props.Add("SymbolSize", 10);
				props.Add("OutlineColors", ChartColors.DarkGrayArray);

				if (ChartXY_ManufDataVariables.Count < 2 * count)
				{
					using (context.ContainerWriteLock(Container.ContainerReference))
					{
						while (ChartXY_ManufDataVariables.Count < 2 * count)
						{
							VariableDataObjectDouble variable = new VariableDataObjectDouble("Data", Container);
							ChartXY_ManufDataVariables.Add(variable.GetDataReference());
						}
					}
				}

				while (ChartXY_ManufVariables.Count < count)
				{
					int index = 2 * ChartXY_ManufVariables.Count;
					DataReference var = AddVariableXYToChart.InvokeAndWait(context, ChartXY, ChartXY_ManufDataVariables[index], ChartXY_ManufDataVariables[index + 1], "Manuf");
					ChartXY_ManufVariables.Add(var);

					VariableXY variable = context.Project.Bind<VariableXY>(var);
					using (context.ContainerWriteLock(variable.Container.ContainerReference))
					{
						variable.SetProperty("RelativeOrder", ChartXY_ManufVariables.Count);
						RenderStyle style = context.Project.Bind<RenderStyle>(variable.Style);
						style.SetProperties(props);
					}
				}
			}

			// Remove excess Manufacturable Variables
			while (count < ChartXY_ManufVariables.Count)
			{
				DataReference variableRef = ChartXY_ManufVariables[ChartXY_ManufVariables.Count - 1];
				RemoveVariableFromChart.InvokeAndWait(context, variableRef);
				ChartXY_ManufVariables.Remove(variableRef);
			}

			if (2 * count < ChartXY_ManufDataVariables.Count)
			{
				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					while (2 * count < ChartXY_ManufDataVariables.Count)
					{
						DataReference variableRef = ChartXY_ManufDataVariables[ChartXY_ManufDataVariables.Count - 1];
						VariableDataObjectDouble variable = context.Project.TryBind<VariableDataObjectDouble>(variableRef);
						Container.DeleteDataObject(variable);
						ChartXY_ManufDataVariables.Remove(variableRef);
					}
				}
			}
		}

		/// <summary>
		/// Runs only when the XY DOE series is missing. It then rebuilds its two data variables and
		/// adds a styled line series named "DOE Points".
		/// </summary>
		void Create2DDOEVariables(IFullContext context)
		{
			if (ChartXY_DOEVariable == null)
			{
				// Leftover references are dropped so that indices 0 and 1 are the new X and Y
				// variables.
				ChartXY_DOEDataVariables.Clear();
				// Data variables
				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					VariableDataObjectDouble var;
					var = new VariableDataObjectDouble("DOEData", Container);
					ChartXY_DOEDataVariables.Add(var.GetDataReference());
					var = new VariableDataObjectDouble("DOEData", Container);
					ChartXY_DOEDataVariables.Add(var.GetDataReference());
				}

				// Chart variable
				DataReference doeVarRef = AddVariableXYToChart.InvokeAndWait(context, ChartXY, ChartXY_DOEDataVariables[0],
							ChartXY_DOEDataVariables[1], Message.Format("DOE Points"), VariableBase.VariableStyle.Line);
				ChartXY_DOEVariable = doeVarRef;

				Dictionary<string, object> props = new Dictionary<string, object>(6);
				props.Add("LineStyle", RenderStyle.LineStyles.Solid);
				props.Add("FillStyle", RenderStyle.FillStyles.None);
				props.Add("FillColors", ChartColors.LightGrayArray);
				props.Add("DotStyle", RenderStyle.DotStyles.Diamond);
				props.Add("SymbolSize", 10);
				props.Add("OutlineColors", ChartColors.DarkGrayArray);

				VariableXY doeVar = context.Project.Bind<VariableXY>(ChartXY_DOEVariable);
				using (context.ContainerWriteLock(ChartXY_DOEVariable.Container))
				{
					RenderStyle style = context.Project.Bind<RenderStyle>(doeVar.Style);
					style.SetProperties(props);
				}
			}
		}

		/// <summary>
		/// Runs only when the XYZ DOE series is missing, creating three data variables (X, Y, Z)
		/// and a styled series.
		/// </summary>
		void Create3DDOEVariables(IFullContext context)
		{
			if (ChartXYZ_DOEVariable == null)
			{
				ChartXYZ_DOEDataVariables.Clear();
				// Data variables
				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					// Evaluation variables
					for (int i = 0; i < 3; ++i)
					{
						VariableDataObjectDouble var = new VariableDataObjectDouble("DOEData", Container);
						ChartXYZ_DOEDataVariables.Add(var.GetDataReference());
					}
				}

				// Chart variable
				ChartXYZ_DOEVariable = AddVariableXYZToChart.InvokeAndWait(context, ChartXYZ, ChartXYZ_DOEDataVariables[0],
							ChartXYZ_DOEDataVariables[1], ChartXYZ_DOEDataVariables[2], Message.Format("DOE Points"), VariableBase.VariableStyle.Line);

				Dictionary<string, object> props = new Dictionary<string, object>(6);

				props.Add("LineStyle", RenderStyle.LineStyles.Solid);
				props.Add("FillStyle", RenderStyle.FillStyles.Solid);
				props.Add("FillColors", ChartColors.LightGrayArray);
				props.Add("DotStyle", RenderStyle.DotStyles.Diamond);
				props.Add("SymbolSize", 8);
				props.Add("OutlineColors", ChartColors.DarkGrayArray);

				VariableXYZ doeVar = context.Project.Bind<VariableXYZ>(ChartXYZ_DOEVariable);
				using (context.ContainerWriteLock(ChartXYZ_Variable.Container))
				{
					RenderStyle style = context.Project.Bind<RenderStyle>(doeVar.Style);
					style.SetProperties(props);
				}
			}
		}

		/// <summary>
		/// Runs only when the XYZ manufacturable series is missing. It appends three "Manuf" data
		/// variables and adds a series over them, leaving styling to Set3DStyle.
		/// </summary>
		void Create3DManufVariables(IFullContext context)
		{
			if (ChartXYZ_ManufVariable == null)
			{
				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					for (int i = 0; i < 3; ++i)
					{
						VariableDataObjectDouble var = new VariableDataObjectDouble("Manuf", Container);
						ChartXYZ_ManufDataVariables.Add(var.GetDataReference());
					}
				}

				ChartXYZ_ManufVariable = AddVariableXYZToChart.InvokeAndWait(context, ChartXYZ, ChartXYZ_ManufDataVariables[0],
							ChartXYZ_ManufDataVariables[1], ChartXYZ_ManufDataVariables[2], "Manuf");
			}
		}

		/// <summary>
		/// Sets the style for Response Chart.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="xParam"></param>
		/// <param name="forceUpdateVariableStyle"></param>
		void Set2DStyle(IFullContext context, ChartParameter xParam, bool forceUpdateVariableStyle)
		{
			// Computed before the skip check so that ActivateVariables still gets the right flag
			// when restyling is skipped.
			bool useManufacturableResult = (xParam.AxisNature == ParamAxisNature.ManufacturableValues);

			// The style is rebuilt when forced (creation or duplication) or when the last property
			// change was not one that allows skipping.
			if (forceUpdateVariableStyle || !_styleUpdateCanBeSkipped)
			{
				Dictionary<string, object> variableProps = new Dictionary<string, object>(7);
				Dictionary<string, object> manufVariableProps = new Dictionary<string, object>(6);
				Dictionary<string, object> xAxisProperties = new Dictionary<string, object>(3);

				VariableXY varXY = context.Project.Bind<VariableXY>(ChartXY_Variables[0]);

				// Enable appropriate variable for design/manufacturable data
				VariableBase.VariableStyle variableStyle = VariableBase.VariableStyle.Line;

				// A continuous X keeps a continuous auto-scaled axis, converting it back if it was
				// discrete; the design curve is dashed with diamond markers.
				if (xParam.AxisNature == ParamAxisNature.Continuous)
				{
					// switch back to continuous
					if (ChartXY_XAxis.Type == TypeSpecAttribute.GetTypeString(typeof(AxisDiscrete)))
						ChartXY_XAxis = MakeAxisContinuous.InvokeAndWait(context, ChartXY, ChartXY_XAxis);

					variableProps.Add("FillStyle", RenderStyle.FillStyles.None);
					variableProps.Add("FillColors", ChartColors.DefaultColorArray);
					variableProps.Add("DotStyle", RenderStyle.DotStyles.Diamond);
					variableProps.Add("SymbolSize", 5);
					variableProps.Add("LineStyle", RenderStyle.LineStyles.Dashed);
					variableProps.Add("LineColors", ChartColors.DefaultColorArray);
					variableProps.Add("OutlineColors", ChartColors.DefaultColorArray);

					xAxisProperties.Add("AutoScale", true);
				}
				else if (xParam.AxisNature == ParamAxisNature.ManufacturableValues)
				{
					// switch back to continuous
					if (ChartXY_XAxis.Type == TypeSpecAttribute.GetTypeString(typeof(AxisDiscrete)))
						ChartXY_XAxis = MakeAxisContinuous.InvokeAndWait(context, ChartXY, ChartXY_XAxis);

					variableProps.Add("FillStyle", RenderStyle.FillStyles.None);
					variableProps.Add("FillColors", ChartColors.DefaultColorArray);
					variableProps.Add("LineColors", ChartColors.LightGrayArray);
					variableProps.Add("LineStyle", RenderStyle.LineStyles.Dashed);
					variableProps.Add("DotStyle", RenderStyle.DotStyles.Invalid);

					manufVariableProps.Add("LineStyle", RenderStyle.LineStyles.Solid);
					manufVariableProps.Add("LineColors", ChartColors.DefaultColorArray);
					manufVariableProps.Add("FillColors", ChartColors.DefaultColorArray);
					manufVariableProps.Add("DotStyle", RenderStyle.DotStyles.Diamond);
					manufVariableProps.Add("SymbolSize", 10);
					manufVariableProps.Add("OutlineColors", ChartColors.DarkGrayArray);

					xAxisProperties.Add("AutoScale", true);
				}
				else if (xParam.AxisNature == ParamAxisNature.Discrete)
				{
					// switch to discrete
					if (ChartXY_XAxis.Type == TypeSpecAttribute.GetTypeString(typeof(AxisContinuous)))
						ChartXY_XAxis = MakeAxisDiscrete.InvokeAndWait(context, ChartXY, ChartXY_XAxis, ChartXY_DataVariables[0]);

					variableStyle = VariableBase.VariableStyle.Bar;
					variableProps.Add("FillStyle", RenderStyle.FillStyles.Solid);
					variableProps.Add("FillColors", ChartColors.DefaultColorArray);
					variableProps.Add("DotStyle", RenderStyle.DotStyles.Invalid);
					variableProps.Add("LineStyle", RenderStyle.LineStyles.Dashed);
					variableProps.Add("LineColors", ChartColors.DefaultColorArray);

					double xLower = xParam.LowerBound;
					double xUpper = xParam.UpperBound;
					double xRangeMargin = (xUpper - xLower) * 0.1;
					double xRangeMin = xLower - xRangeMargin;
					double xRangeMax = xUpper + xRangeMargin;

					xAxisProperties.Add("RangeMin", xRangeMin);
					xAxisProperties.Add("RangeMax", xRangeMax);
					xAxisProperties.Add("AutoScale", false);
				}

				// The manufacturable series is always given manufVariableProps, which stays empty
				// unless X is manufacturable.
				using (context.ContainerWriteLock(varXY.Container.ContainerReference))
				{
					varXY.SetProperty("DisplayAs", variableStyle);
					RenderStyle varXYStyle = context.Project.Bind<RenderStyle>(varXY.Style);
					varXYStyle.SetProperties(variableProps);

					varXY = context.Project.Bind<VariableXY>(ChartXY_ManufVariables[0]);
					varXYStyle = context.Project.Bind<RenderStyle>(varXY.Style);
					varXYStyle.SetProperties(manufVariableProps);

					context.Project.SetProperties(ChartXY_XAxis, xAxisProperties);
				}
			}
			// Runs whether or not restyling was skipped; the slice count is not used in Curve2D.
			ActivateVariables(context, useManufacturableResult, 0);
		}

		/// <summary>
		/// Sets the correct style for Surface chart.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="xParam"></param>
		/// <param name="yParam"></param>
		/// <param name="forceUpdateVariableStyle"></param>
		void Set3DStyle(IFullContext context, ChartParameter xParam, ChartParameter yParam, bool forceUpdateVariableStyle)
		{
			// Without a second input there is no surface to style or enable.
			if (!Is3DModeAvailable)
				return;

			// Manufacturable styling and visibility apply when either axis uses manufacturable
			// values.
			bool useManufacturableResult = ((xParam.AxisNature == ParamAxisNature.ManufacturableValues) ||
				(yParam.AxisNature == ParamAxisNature.ManufacturableValues));

			if (forceUpdateVariableStyle || !_styleUpdateCanBeSkipped)
			{
				// Enable appropriate variable for design/manufacturable data
				VariableBase.VariableStyle variableStyle = VariableBase.VariableStyle.Surface;
				Dictionary<string, object> variableProps = new Dictionary<string, object>(4);
				Dictionary<string, object> manufVariableProps = new Dictionary<string, object>(8);

				// Remove lines
				manufVariableProps.Add("GradientAxis", RenderStyle.Axis.Z);
				manufVariableProps.Add("LineStyle", RenderStyle.LineStyles.None);

				// An axis is made usable only when its parameter is discrete.
				bool enableXAxis = false, enableYAxis = false;

				if ( (xParam.AxisNature == ParamAxisNature.Continuous) &&
					(yParam.AxisNature == ParamAxisNature.Continuous) )
				{
					// Both Design: color design surface with a gradient
					// and leave Manufacturable data disabled.
					variableProps.Add("LineStyle", RenderStyle.LineStyles.None);
					variableProps.Add("LineColors", ChartColors.GradientColorsArray);
					variableProps.Add("FillStyle", RenderStyle.FillStyles.Gradient);
					variableProps.Add("FillColors", ChartColors.GradientColorsArray);
				}
				else if ( (xParam.AxisNature == ParamAxisNature.ManufacturableValues) &&
					(yParam.AxisNature == ParamAxisNature.ManufacturableValues) )
				{
					// Both Manufacturable: color the design as light gray as a background
					// and color Manufacturable card/bars with a solid gradient
					variableProps.Add("LineStyle", RenderStyle.LineStyles.Solid);
					variableProps.Add("LineColors", ChartColors.GradientColorsArray);
					variableProps.Add("FillStyle", RenderStyle.FillStyles.Solid);
					variableProps.Add("FillColors", ChartColors.LightGrayArray);

					// Manufacturable Variable
					manufVariableProps.Add("LineColors", ChartColors.DarkGrayArray);
					manufVariableProps.Add("LineWidth", 2);

					// In this case, the manuf values also represent the design surface, as there no intrapolation
					manufVariableProps.Add("FillStyle", RenderStyle.FillStyles.Gradient);
					manufVariableProps.Add("FillColors", ChartColors.GradientColorsArray);
					manufVariableProps.Add("DotStyle", RenderStyle.DotStyles.Diamond);
					manufVariableProps.Add("SymbolSize", 10);
				}
				else if ( (xParam.AxisNature == ParamAxisNature.Discrete) &&
							(yParam.AxisNature == ParamAxisNature.Discrete) )
				{
					// Both Discrete: use bars
					variableStyle = VariableBase.VariableStyle.Bar;
					variableProps.Add("LineStyle", RenderStyle.LineStyles.None);
					variableProps.Add("FillStyle", RenderStyle.FillStyles.Solid);
					variableProps.Add("FillColors", ChartColors.LightGrayArray);
					variableProps.Add("LineColors", ChartColors.GradientColorsArray);
					enableXAxis = enableYAxis = true;
				}
				else if ( ((xParam.AxisNature == ParamAxisNature.Continuous) &&
							(yParam.AxisNature == ParamAxisNature.ManufacturableValues)) ||
							((xParam.AxisNature == ParamAxisNature.ManufacturableValues) &&
							(yParam.AxisNature == ParamAxisNature.Continuous)) )
				{
					// Both Continuous/Mixed: color the design as light gray as a background
					// and color Manufacturable card/bars with a solid gradient
					variableProps.Add("LineStyle", RenderStyle.LineStyles.Solid);
					variableProps.Add("LineColors", ChartColors.GradientColorsArray);
					variableProps.Add("FillStyle", RenderStyle.FillStyles.Solid);
					variableProps.Add("FillColors", ChartColors.LightGrayArray);

					// Manufacturable Variable
					manufVariableProps.Add("LineColors", ChartColors.GradientColorsArray);
					manufVariableProps.Add("LineWidth", 2);
					manufVariableProps.Add("FillStyle", RenderStyle.FillStyles.None);
					manufVariableProps.Add("FillColors", ChartColors.GradientColorsArray);
					manufVariableProps.Add("DotStyle", RenderStyle.DotStyles.Invalid);
					manufVariableProps.Add("ComponentSortAxis", (xParam.AxisNature == ParamAxisNature.ManufacturableValues
						? RenderStyle.Axis.X : RenderStyle.Axis.Y));
				}
				else if( ((xParam.AxisNature == ParamAxisNature.Continuous) &&
							(yParam.AxisNature == ParamAxisNature.Discrete)) ||
		 					((xParam.AxisNature == ParamAxisNature.Discrete) &&
							(yParam.AxisNature == ParamAxisNature.Continuous)) )
				{
					// Both Mixed: color the design as independent line, or filled card
					variableProps.Add("LineStyle", RenderStyle.LineStyles.None);
					variableProps.Add("LineColors", ChartColors.GradientColorsArray);
					variableProps.Add("FillStyle", RenderStyle.FillStyles.Solid);
					variableProps.Add("FillColors", ChartColors.LightGrayArray);

					if (xParam.AxisNature == ParamAxisNature.Discrete)
						enableXAxis = true;
					else
						enableYAxis = true;
				}
				else if (
					((xParam.AxisNature == ParamAxisNature.ManufacturableValues) &&
					(yParam.AxisNature == ParamAxisNature.Discrete)) ||
					((xParam.AxisNature == ParamAxisNature.Discrete) &&
					(yParam.AxisNature == ParamAxisNature.ManufacturableValues)) )
				{
					// Both Mixed: color the design dark gray representing a manufacturable surface
					variableProps.Add("LineStyle", RenderStyle.LineStyles.Dashed);
					variableProps.Add("LineColors", ChartColors.LightGrayArray);
					variableProps.Add("FillStyle", RenderStyle.FillStyles.Solid);
					variableProps.Add("FillColors", ChartColors.LightGrayArray);

					// Manufacturable Variable
					manufVariableProps.Add("LineColors", ChartColors.DarkGrayArray);
					manufVariableProps.Add("LineWidth", 2);
					manufVariableProps.Add("FillStyle", RenderStyle.FillStyles.None);
					manufVariableProps.Add("FillColors", ChartColors.GradientColorsArray);
					manufVariableProps.Add("DotStyle", RenderStyle.DotStyles.Diamond);
					manufVariableProps.Add("SymbolSize", 10);

					if (xParam.AxisNature == ParamAxisNature.Discrete)
						enableXAxis = true;
					else
						enableYAxis = true;
				}

				using (context.ContainerWriteLock(ChartXYZ_Variable.Container))
				{
					VariableXYZ variable = context.Project.TryBind<VariableXYZ>(ChartXYZ_Variable);
					variable.SetProperty("DisplayAs", variableStyle);
					RenderStyle style = context.Project.TryBind<RenderStyle>(variable.Style);
					style.SetProperties(variableProps);
					
					// The manufacturable series is styled only when it is in use; TesselateData is
					// turned off for it.
					if (useManufacturableResult)
					{
						VariableXYZ manufVariable = context.Project.TryBind<VariableXYZ>(ChartXYZ_ManufVariable);
						manufVariable.SetProperty("TesselateData", false);
						RenderStyle manufStyle = context.Project.TryBind<RenderStyle>(manufVariable.Style);
						manufStyle.SetProperties(manufVariableProps);
					}

					context.Project.SetProperty(ChartXYZ_XAxis, "Usability", enableXAxis);
					context.Project.SetProperty(ChartXYZ_YAxis, "Usability", enableYAxis);
				}
			}
			ActivateVariables(context, useManufacturableResult, 0);
		}

		/// <summary>
		/// Styles every slice series on ChartXY, giving each slice its own color from a red-to-blue
		/// gradient with as many colors as the sweep has levels, then activates one series per
		/// sweep level.
		/// </summary>
		void Set2DSlicesStyle(IFullContext context, ChartParameter xParam, ChartParameter sweepParam, bool forceUpdateVariableStyle)
		{
			bool useManufacturableResult = (xParam.AxisNature == ParamAxisNature.ManufacturableValues);

			if (forceUpdateVariableStyle || !_styleUpdateCanBeSkipped)
			{
				Dictionary<string, object> variableProps = new Dictionary<string, object>(6);
				Dictionary<string, object> maunVariableProps = new Dictionary<string, object>(6);
				Dictionary<string, object> xAxisProperties = new Dictionary<string, object>(3);

				// Slices always use a continuous X axis, so a discrete axis left over from Curve2D
				// is converted back.
				if (ChartXY_XAxis.Type == TypeSpecAttribute.GetTypeString(typeof(AxisDiscrete)))
					ChartXY_XAxis = MakeAxisContinuous.InvokeAndWait(context, ChartXY, ChartXY_XAxis);

				if (xParam.AxisNature == ParamAxisNature.Continuous)
				{
					variableProps.Add("LineStyle", RenderStyle.LineStyles.Dashed);
					variableProps.Add("LineColors", ChartColors.DefaultColorArray);
					variableProps.Add("FillStyle", RenderStyle.FillStyles.None);
					variableProps.Add("DotStyle", RenderStyle.DotStyles.Invalid);
					variableProps.Add("SymbolSize", 5);
					variableProps.Add("OutlineColors", ChartColors.DefaultColorArray);

					xAxisProperties.Add("AutoScale", true);
				}
				else if (xParam.AxisNature == ParamAxisNature.ManufacturableValues)
				{
					variableProps.Add("LineStyle", RenderStyle.LineStyles.Dashed);
					variableProps.Add("LineColors", ChartColors.LightGrayArray);
					variableProps.Add("FillStyle", RenderStyle.FillStyles.None);
					variableProps.Add("DotStyle", RenderStyle.DotStyles.Invalid);

					maunVariableProps.Add("LineStyle", RenderStyle.LineStyles.Solid);
					maunVariableProps.Add("FillStyle", RenderStyle.FillStyles.None);
					maunVariableProps.Add("FillColors", ChartColors.DefaultColorArray);
					maunVariableProps.Add("DotStyle", RenderStyle.DotStyles.Diamond);
					maunVariableProps.Add("SymbolSize", 10);
					maunVariableProps.Add("OutlineColors", ChartColors.DarkGrayArray);

					xAxisProperties.Add("AutoScale", true);
				}
				else if (xParam.AxisNature == ParamAxisNature.Discrete)
				{

					variableProps.Add("LineStyle", RenderStyle.LineStyles.Solid);
					variableProps.Add("FillStyle", RenderStyle.FillStyles.None);
					variableProps.Add("DotStyle", RenderStyle.DotStyles.Diamond);
					variableProps.Add("SymbolSize", 10);
					variableProps.Add("OutlineColors", ChartColors.DarkGrayArray);

					double xLower = xParam.LowerBound;
					double xUpper = xParam.UpperBound;
					double xRangeMargin = (xUpper - xLower) * 0.1;
					double xRangeMin = xLower - xRangeMargin;
					double xRangeMax = xUpper + xRangeMargin;

					xAxisProperties.Add("RangeMin", xRangeMin);
					xAxisProperties.Add("RangeMax", xRangeMax);
					xAxisProperties.Add("AutoScale", false);
				}

				using (context.ContainerWriteLock(ChartXY.Container))
				{
					// One color enumerator serves all series. Only continuous and discrete X
					// advance it for design series, so in the manufacturable case the
					// manufacturable series take the colors from the start of the gradient.
					IEnumerator<Color> colorEnum = ChartColors.GradientRedBlue.Generate((uint)sweepParam.LevelsCount).GetEnumerator();
					foreach (DataReference varRef in ChartXY_Variables)
					{
						VariableXY varXY = context.Project.Bind<VariableXY>(varRef);
						varXY.SetProperty("DisplayAs", VariableBase.VariableStyle.Line);

						// A continuous X colors the slice lines; a discrete X colors the marker
						// fill.
						if (xParam.AxisNature == ParamAxisNature.Continuous)
						{
							colorEnum.MoveNext();
							variableProps["LineColors"] = new[] { colorEnum.Current };
						}
						else if (xParam.AxisNature == ParamAxisNature.Discrete)
						{
							colorEnum.MoveNext();
							variableProps["FillColors"] = new[] { colorEnum.Current };
						}

						RenderStyle varXYStyle = context.Project.Bind<RenderStyle>(varXY.Style);
						varXYStyle.SetProperties(variableProps);
					}
					// Enable manufacturable variables for 2D sweep
					if (xParam.AxisNature == ParamAxisNature.ManufacturableValues)
					{
						foreach (DataReference varRef in ChartXY_ManufVariables)
						{
							VariableXY varXY = context.Project.Bind<VariableXY>(varRef);
							varXY.SetProperty("Enabled", true);

							colorEnum.MoveNext();
							maunVariableProps["LineColors"] = new[] { colorEnum.Current };
							maunVariableProps["FillColors"] = new[] { colorEnum.Current };


							RenderStyle varXYStyle = context.Project.Bind<RenderStyle>(varXY.Style);
							varXYStyle.SetProperties(maunVariableProps);
						}
					}

					context.Project.SetProperties(ChartXY_XAxis, xAxisProperties);
				}
			}
			// The number of active series is the sweep's level count.
			ActivateVariables(context, useManufacturableResult, sweepParam.LevelsCount);
		}

		/// <summary>
		/// Updates the data variables with the design/manufacturable points.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="xParam"></param>
		/// <param name="outputParam"></param>
		/// <param name="xpts"></param>
		/// <param name="ypts"></param>
		void Update2DDataVariables(IFullContext context, ChartParameter xParam, ChartParameter outputParam, List<double> xpts, List<double> ypts)
		{
			// Curve2D uses exactly one series; extra slice series and their data are removed
			// first.
			Resize2DVariablesList(context, 1);

			// One dictionary is reused and cleared between the X and Y writes.
			Dictionary<string, object> dict = new Dictionary<string, object>(3);
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				// X
				dict.Add("VariableData", xpts);
				dict.Add("Quantity", xParam.QuantityName);
				dict.Add("Units", xParam.Unit);
				context.Project.SetProperties(ChartXY_DataVariables[0], dict);
				dict.Clear();

				// Y
				dict.Add("VariableData", ypts);
				dict.Add("Quantity", outputParam.QuantityName);
				dict.Add("Units", outputParam.Unit);
				context.Project.SetProperties(ChartXY_DataVariables[1], dict);
			}

			// Chart labels
			using (context.ContainerWriteLock(ChartXY.Container))
			{
				context.Project.SetProperty(ChartXY, "Title", _title);
				context.Project.SetProperty(ChartXY_XAxis, "Label", xParam.Label);
				context.Project.SetProperty(ChartXY_YAxis, "Label", outputParam.Label);
				context.Project.SetProperty(ChartXY_Variables[0], "Label", outputParam.Label);
			}
		}

		/// <summary>
		/// Updates the data variables with the design points.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="xParam"></param>
		/// <param name="outputParam"></param>
		void Update2DDOEDataVariables(IFullContext context, ChartParameter xParam, ChartParameter outputParam)
		{
			int count = _pListDesignPoints.Count;
			List<double> xpts = new List<double>(count);
			List<double> ypts = new List<double>(count);

			IParameterItf param1 = xParam.UnmanagedParameter;
			IParameterItf param2 = outputParam.UnmanagedParameter;
			foreach (IDesignSet ds in _pListDesignPoints)
			{
				xpts.Add(Convert.ToDouble(ds.GetParameterValue(param1.ID)));
				ypts.Add(Convert.ToDouble(ds.GetParameterValue(param2.ID)));
			}

			// Update data
			Dictionary<string, object> props = new Dictionary<string, object>(3);
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				props.Clear();
				props.Add("VariableData", xpts);
				props.Add("Quantity", xParam.QuantityName);
				props.Add("Units", xParam.Unit);
				context.Project.SetProperties(ChartXY_DOEDataVariables[0], props);

				props.Clear();
				props.Add("VariableData", ypts);
				props.Add("Quantity", outputParam.QuantityName);
				props.Add("Units", outputParam.Unit);
				context.Project.SetProperties(ChartXY_DOEDataVariables[1], props);
			}
		}

		/// <summary>
		/// Writes the manufacturable X/Y lists into pair 0 and labels the series "Manufacturable"
		/// followed by the output label.
		/// </summary>
		void Update2DManufDataVariables(IFullContext context, ChartParameter xParam, ChartParameter outputParam, List<double> xpts, List<double> ypts)
		{
			// Update data
			Dictionary<string, object> dataProps = new Dictionary<string, object>(3);
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				dataProps.Clear();
				dataProps.Add("VariableData", xpts);
				dataProps.Add("Quantity", xParam.QuantityName);
				dataProps.Add("Units", xParam.Unit);
				context.Project.SetProperties(ChartXY_ManufDataVariables[0], dataProps);

				dataProps.Clear();
				dataProps.Add("VariableData", ypts);
				dataProps.Add("Quantity", outputParam.QuantityName);
				dataProps.Add("Units", outputParam.Unit);
				context.Project.SetProperties(ChartXY_ManufDataVariables[1], dataProps);
			}

			using (context.ContainerWriteLock(ChartXY.Container))
			{
				string label = Message.Format("Manufacturable {0}", outputParam.Label);
				context.Project.SetProperty(ChartXY_ManufVariables[0], "Label", label);
			}
		}

		/// <summary>
		/// Writes X, Y and Z into the three surface data variables, then sets the chart title and
		/// the labels of all three axes and of the surface.
		/// </summary>
		void Update3DDataVariables(IFullContext context, ChartParameter xParam, ChartParameter yParam, ChartParameter zParam,
			List<double> xpts, List<double> ypts, List<double> zpts)
		{
			// variable
			Dictionary<string, object> dict = new Dictionary<string, object>(3);
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				// X
				dict.Add("VariableData", xpts);
				dict.Add("Quantity", xParam.QuantityName);
				dict.Add("Units", xParam.Unit);
				context.Project.SetProperties(ChartXYZ_DataVariables[0], dict);
				// Y
				dict.Clear();
				dict.Add("VariableData", ypts);
				dict.Add("Quantity", yParam.QuantityName);
				dict.Add("Units", yParam.Unit);
				context.Project.SetProperties(ChartXYZ_DataVariables[1], dict);
				// Z
				dict.Clear();
				dict.Add("VariableData", zpts);
				dict.Add("Quantity", zParam.QuantityName);
				dict.Add("Units", zParam.Unit);
				context.Project.SetProperties(ChartXYZ_DataVariables[2], dict);
			}

			// chart
			using (context.ContainerWriteLock(ChartXYZ.Container))
			{
				context.Project.SetProperty(ChartXYZ, "Title", _title);
				context.Project.SetProperty(ChartXYZ_XAxis, "Label", xParam.Label);
				context.Project.SetProperty(ChartXYZ_YAxis, "Label", yParam.Label);
				context.Project.SetProperty(ChartXYZ_ZAxis, "Label", zParam.Label);
				context.Project.SetProperty(ChartXYZ_Variable, "Label", zParam.Label);
			}
		}

		/// <summary>
		/// Same as Update2DDOEDataVariables, with a third value per design set for Z.
		/// </summary>
		void Update3DDOEDataVariables(IFullContext context, ChartParameter xParam, ChartParameter yParam, ChartParameter zParam)
		{
			int count = _pListDesignPoints.Count;
			List<double> xpts = new List<double>(count);
			List<double> ypts = new List<double>(count);
			List<double> zpts = new List<double>(count);

			IParameterItf param1 = xParam.UnmanagedParameter;
			IParameterItf param2 = yParam.UnmanagedParameter;
			IParameterItf param3 = zParam.UnmanagedParameter;
			foreach (IDesignSet ds in _pListDesignPoints)
			{
				xpts.Add(Convert.ToDouble(ds.GetParameterValue(param1.ID)));
				ypts.Add(Convert.ToDouble(ds.GetParameterValue(param2.ID)));
				zpts.Add(Convert.ToDouble(ds.GetParameterValue(param3.ID)));
			}

			// Update data
			Dictionary<string, object> props = new Dictionary<string, object>(3);
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				props.Add("VariableData", xpts);
				props.Add("Quantity", xParam.QuantityName);
				props.Add("Units", xParam.Unit);
				context.Project.SetProperties(ChartXYZ_DOEDataVariables[0], props);

				props.Clear();
				props.Add("VariableData", ypts);
				props.Add("Quantity", yParam.QuantityName);
				props.Add("Units", yParam.Unit);
				context.Project.SetProperties(ChartXYZ_DOEDataVariables[1], props);

				props.Clear();
				props.Add("VariableData", zpts);
				props.Add("Quantity", zParam.QuantityName);
				props.Add("Units", zParam.Unit);
				context.Project.SetProperties(ChartXYZ_DOEDataVariables[2], props);
			}
		}

		/// <summary>
		/// Writes the manufacturable grid into the three XYZ manufacturable data variables and
		/// labels that series.
		/// </summary>
		void Update3DManufDataVariables(IFullContext context, ChartParameter xParam, ChartParameter yParam, ChartParameter zParam,
			List<double> xpts, List<double> ypts, List<double> zpts)
		{
			// Update data
			Dictionary<string, object> dataProps = new Dictionary<string, object>(3);
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				dataProps.Add("VariableData", xpts);
				dataProps.Add("Quantity", xParam.QuantityName);
				dataProps.Add("Units", xParam.Unit);
				context.Project.SetProperties(ChartXYZ_ManufDataVariables[0], dataProps);

				dataProps.Clear();
				dataProps.Add("VariableData", ypts);
				dataProps.Add("Quantity", yParam.QuantityName);
				dataProps.Add("Units", yParam.Unit);
				context.Project.SetProperties(ChartXYZ_ManufDataVariables[1], dataProps);

				dataProps.Clear();
				dataProps.Add("VariableData", zpts);
				dataProps.Add("Quantity", zParam.QuantityName);
				dataProps.Add("Units", zParam.Unit);
				context.Project.SetProperties(ChartXYZ_ManufDataVariables[2], dataProps);
			}

			using (context.ContainerWriteLock(ChartXY.Container))
			{
				string label = Message.Format("Manufacturable {0}", zParam.Label);
				context.Project.SetProperty(ChartXYZ_ManufVariable, "Label", label);
			}
		}

		/// <summary>
		/// The evaluator returns flat lists in which slice s takes entries s*N to s*N+N-1, where N
		/// is the X support point count. X comes from xpts, the output from zpts and the sweep
		/// value from ypts. For example, with N=25, slice 2 uses entries 50 to 74.
		/// </summary>
		void Update2DSlicesDataVariables(IFullContext context, ChartParameter xParam, ChartParameter sweepParam, ChartParameter outputParam,
			IList<double> xpts, IList<double> ypts, IList<double> zpts)
		{
			// One series, and so one data pair, per sweep level.
			Resize2DVariablesList(context, sweepParam.LevelsCount);

			Dictionary<string, object> dict = new Dictionary<string, object>(3);
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				// For each slice, set the value points, ending with the XAxis, YAxis and which slice it represents
				for (int level = 0; level < sweepParam.LevelsCount; ++level)
				{
					List<double> sliceXPoints = new List<double>(xParam.SupportPointsCount);
					List<double> sliceYPoints = new List<double>(xParam.SupportPointsCount);

					int levelStride = level * xParam.SupportPointsCount;
					for (int count = 0; count < xParam.SupportPointsCount; ++count)
					{
						sliceXPoints.Add(xpts[levelStride + count]);
						sliceYPoints.Add(zpts[levelStride + count]);
					}

					// X
					dict.Clear();
					dict.Add("VariableData", sliceXPoints);
					dict.Add("Quantity", xParam.QuantityName);
					dict.Add("Units", xParam.Unit);
					context.Project.SetProperties(ChartXY_DataVariables[2 * level], dict);

					// Y
					dict.Clear();
					dict.Add("VariableData", sliceYPoints);
					dict.Add("Quantity", outputParam.QuantityName);
					dict.Add("Units", outputParam.Unit);
					context.Project.SetProperties(ChartXY_DataVariables[2 * level + 1], dict);

					// The first entry of a slice carries its sweep value; the label reads "IMID =
					// value" in user units.
					double sliceValue = ypts[levelStride];
					string sliceLabel = sweepParam.IMID + " = " + Addin.GetDisplayString(Addin.ConvertDataValueToUserValue(context, sweepParam.Parameter, sliceValue));
					using (context.ContainerWriteLock(ChartXY.Container))
					{
						context.Project.SetProperty(ChartXY_Variables[level], "Label", sliceLabel);
					}
				}
			}

			// set the chart labels
			using (context.ContainerWriteLock(ChartXY.Container))
			{
				context.Project.SetProperty(ChartXY, "Title", _title);
				context.Project.SetProperty(ChartXY_XAxis, "Label", xParam.Label);
				context.Project.SetProperty(ChartXY_YAxis, "Label", outputParam.Label);
			}
		}

		/// <summary>
		/// Same layout as Update2DSlicesDataVariables, but the stride is the X level count. For
		/// example, with 4 X levels, slice 1 uses entries 4 to 7. The output parameter is read from
		/// YAxis.
		/// </summary>
		void Update2DSlicesManufDataVariables(IFullContext context, ChartParameter xParam, ChartParameter sweepParam, IList<double> xpts, IList<double> ypts, IList<double> zpts)
		{
			Resize2DManufVariablesList(context, sweepParam.LevelsCount);
			ChartParameter outputParam = new ChartParameter(context, ChartAxes.YAxis, Axes[ChartAxes.YAxis], this);

			Dictionary<string, object> dict = new Dictionary<string, object>(3);
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				// For each slice, set the value points, ending with the XAxis, YAxis and which slice it represents
				for ( int level = 0; level < sweepParam.LevelsCount; ++level)
				{
					List<double> sliceXPoints = new List<double>(xParam.LevelsCount);
					List<double> sliceYPoints = new List<double>(xParam.LevelsCount);

					int levelStride = level * xParam.LevelsCount;
					for ( int count = 0; count < xParam.LevelsCount; ++count)
					{
						sliceXPoints.Add(xpts[levelStride + count]);
						sliceYPoints.Add(zpts[levelStride + count]);
					}

					// X
					dict.Clear();
					dict.Add("VariableData", sliceXPoints);
					dict.Add("Quantity", xParam.QuantityName);
					dict.Add("Units", xParam.Unit);
					context.Project.SetProperties(ChartXY_ManufDataVariables[2 * level], dict);

					// Y
					dict.Clear();
					dict.Add("VariableData", sliceYPoints);
					dict.Add("Quantity", outputParam.QuantityName);
					dict.Add("Units", outputParam.Unit);
					context.Project.SetProperties(ChartXY_ManufDataVariables[2 * level + 1], dict);

					double sliceValue = ypts[levelStride];
					string sliceLabel = sweepParam.IMID + " = " + Addin.GetDisplayString(Addin.ConvertDataValueToUserValue(context, sweepParam.Parameter, sliceValue));
					using (context.ContainerWriteLock(ChartXY.Container))
					{
						context.Project.SetProperty(ChartXY_ManufVariables[level], "Label", sliceLabel);
					}
				}
			}
		}

		/// <summary>
		/// Only one of the sets of data variables can be used at one time:
		///  - either the continuous/discrete design set of variables (ChartXY_DataVariables/ChartXY_Variables)
		///  - or the manufacturable set of variables (ChartXY_ManufDataVariables/ChartXY_ManufVariables)
		/// </summary>
		/// <param name="context"></param>
		/// <param name="useManufVariable"></param>
		/// <param name="slicesCount"></param>
		void ActivateVariables(IFullContext context, bool useManufVariable, int slicesCount)
		{
			// The lock is taken on the active chart's container.
			using (context.ContainerWriteLock(Chart.Container))
			{
				// In Curve2D, only series 0 of each list matters: the manufacturable series is
				// enabled and shown in the legend as the flag says, the design series is
				// legend-listed otherwise, and every other series is disabled.
				if (Mode == enumResponseChartModes.Curve2D)
				{
					context.Project.SetProperty(ChartXY_ManufVariables[0], "Enabled", useManufVariable);
					context.Project.SetProperty(ChartXY_ManufVariables[0], "IsIncludedInLegend", useManufVariable);
					context.Project.SetProperty(ChartXY_Variables[0], "IsIncludedInLegend", !useManufVariable);

					int count = ChartXY_Variables.Count;
					for (int i = 1; i < count; i++)
						context.Project.SetProperty(ChartXY_Variables[i], "Enabled", false);

					count = ChartXY_ManufVariables.Count;
					for (int i = 1; i < count; i++)
						context.Project.SetProperty(ChartXY_ManufVariables[i], "Enabled", false);
				}
				else if (Mode == enumResponseChartModes.Slices2D)
				{
					// Design variables
					int count = ChartXY_Variables.Count;
					// Only the first min(slicesCount, count) series are active. For example, 5
					// slices with 8 series enable series 0 to 4 and disable and hide series 5 to
					// 7.
					int activeCount = slicesCount > count ? count : slicesCount;

					for (int i = 0; i < activeCount; ++i)
					{
						// Design slices stay enabled even when manufacturable data is shown, as
						// background, but leave the legend to the manufacturable series.
						context.Project.SetProperty(ChartXY_Variables[i], "Enabled", true);
						context.Project.SetProperty(ChartXY_Variables[i], "IsIncludedInLegend", !useManufVariable);
					}
					for (int i = activeCount; i < count; ++i)
					{
						context.Project.SetProperty(ChartXY_Variables[i], "Enabled", false);
						context.Project.SetProperty(ChartXY_Variables[i], "IsIncludedInLegend", false);
					}

					count = ChartXY_ManufVariables.Count;
					activeCount = slicesCount > count ? count : slicesCount;
					for (int i = 0; i < activeCount; ++i)
					{
						context.Project.SetProperty(ChartXY_ManufVariables[i], "Enabled", useManufVariable);
						context.Project.SetProperty(ChartXY_ManufVariables[i], "IsIncludedInLegend", useManufVariable);
					}
					for (int i = activeCount; i < count; ++i)
					{
						context.Project.SetProperty(ChartXY_ManufVariables[i], "Enabled", false);
						context.Project.SetProperty(ChartXY_ManufVariables[i], "IsIncludedInLegend", false);
					}
				}
				else if (Mode == enumResponseChartModes.Surface3D)
				{
					// The surface itself stays enabled; only its legend entry is swapped with the
					// manufacturable series.
					context.Project.SetProperty(ChartXYZ_ManufVariable, "Enabled", useManufVariable);
					context.Project.SetProperty(ChartXYZ_ManufVariable, "IsIncludedInLegend", useManufVariable);
					context.Project.SetProperty(ChartXYZ_Variable, "IsIncludedInLegend", !useManufVariable);
				}
			}
		}

		#endregion

		#region ISelectInChartDataModelAccess Members

		/// <summary>
		/// True once any point has been recorded by position, design-point index or level index.
		/// </summary>
		public bool CanCopyValuesToResponsePoint
		{
			get { return (_pos != null || _indexSelectedDesignPoint != -1 || _indexSelectedLevel != -1); }
		}

		/// <summary>
		/// A response point can be filled from any kind of selection. Refinement and verification
		/// points need a position or a level and cannot use a design-point selection. The return
		/// value says whether the type is supported at all.
		/// </summary>
		public bool CanProvideSelectedData(enumPointTypes type, out bool dataCurrentlyAvailable)
		{
			if ((type == enumPointTypes.ResponsePoint) || (type == enumPointTypes.Any))
			{
				dataCurrentlyAvailable = ((_pos != null) || (_indexSelectedDesignPoint != -1) || (_indexSelectedLevel != -1));
				return true;
			}
			else if ((type == enumPointTypes.RefinementPoint) || (type == enumPointTypes.VerificationPoint))
			{
				dataCurrentlyAvailable = ((_pos != null) || (_indexSelectedLevel != -1));
				return true;
			}

			dataCurrentlyAvailable = false;
			return false;
		}

		public bool ProvidesMouseOverFeedback(DataReference entity)
		{
			return false;
		}

		public ChartPointQualifier GetCurrentChartPointQualifier(IQueryContext context, DataReference entity, IQualifier qualifier)
		{
			return null;
		}

		/// <summary>
		/// Records the clicked point and returns true when it was accepted. A data-point qualifier
		/// (series index plus position) takes precedence over a plain position qualifier. Fields
		/// not assigned in a branch keep their earlier values.
		/// </summary>
		public bool SetSingleSelectedPoint(IProtectedContext context, DataReference entity, IQualifier qualifier)
		{
			DataPointQualifier ptQual = qualifier as DataPointQualifier;
			PositionQualifier posQual = (ptQual == null) ? qualifier as PositionQualifier : null;

			// DOE variable
			if ((entity == ChartXY_DOEVariable) || (entity == ChartXYZ_DOEVariable))
			{
				if (ptQual != null)
				{
					_indexSelectedDesignPoint = (int)ptQual.Index;
					return true;
				}
			}

			// Response-related variables
			if (Mode == enumResponseChartModes.Curve2D)
			{
				// On the design curve, a continuous X without levels takes the click position.
				// Otherwise a data point supplies the position, plus a level index when X is
				// discrete.
				if (entity == ChartXY_Variables[0])
				{
					InputParameterDataObject xParam;
					using (context.ContainerReadLock(Model.Container))
					{
						xParam = context.Project.TryBind<InputParameterDataObject>(Axes[ChartAxes.XAxis]);
					}
					if (xParam == null)
						return false;

					// position
					if (xParam.IsContinuousNotUsingLevels && posQual != null)
					{
						_pos = posQual.Position;
						return true;
					}
					// use the level index for other axis natures
					if (ptQual != null)
					{
						_pos = ((PositionQualifier)ptQual.Position).Position;
						if (xParam.IsDiscrete)
						{
							_indexSelectedLevel = (int)ptQual.Index;
						}
						return true;
					}
				}
				else if (entity == ChartXY_ManufVariables[0] && ptQual != null)
				{
					// Qualify for manufacturable data point
					InputParameterDataObject xParam;
					using (context.ContainerReadLock(Model.Container))
					{
						xParam = context.Project.TryBind<InputParameterDataObject>(Axes[ChartAxes.XAxis]);
						if ((xParam != null) && (xParam.IsContinuousUsingLevels))
							_indexSelectedLevel = (int)ptQual.Index;
					}
					return true;
				}
			}
			else if (Mode == enumResponseChartModes.Slices2D)
			{
				// response axis values
				InputParameterDataObject xParam;
				using (context.ContainerReadLock(Model.Container))
				{
					xParam = context.Project.TryBind<InputParameterDataObject>(Axes[ChartAxes.XAxis]);
				}
				
				// With a level-based X, only manufacturable series are selectable. The click then
				// records the level and slice indices and clears any earlier position.
				if ( xParam.IsContinuousUsingLevels )
				{
					int index = 0;
					foreach (DataReference entityRef in ChartXY_ManufVariables)
					{
						if(entity == entityRef)
						{
							if (ptQual != null)
							{
								// clear the other positions
								_pos = null;

								// use the index for level values (manuf variable)
								_indexSelectedLevel = (int)ptQual.Index;

								// slice index
								_indexSelectedSlice = index;               

								return true;
							}
							else
							{
								return false;
							}
						}
						++index;
					}
				}
				else
				{
					int index = 0;
					// Otherwise the design series are searched. A discrete X needs a data point
					// for position, level and slice; a continuous X takes a position and the slice
					// index.
					foreach (DataReference entityRef in ChartXY_Variables)
					{
						if (entity == entityRef)
						{
							if (xParam.IsDiscrete)
							{
								if (ptQual != null)
								{
									// use index for discrete values (design variable)
									_pos = ((PositionQualifier)ptQual.Position).Position;
									_indexSelectedLevel = (int)ptQual.Index;

									// slice index
									_indexSelectedSlice = index;
									return true;
								}
								else
								{
									return false;
								}
							}
							// use position for continuous values
							else if (posQual != null)
							{
								_pos = posQual.Position;

								// slice index
								_indexSelectedSlice = index;

								return true;
							}

							return false;
						}
						++index;
					}
				}
			}
			else if (Mode == enumResponseChartModes.Surface3D)
			{
				if (entity == ChartXYZ_Variable)
				{
					InputParameterDataObject xParam, yParam;
					using (context.ContainerReadLock(Model.Container))
					{
						xParam = context.Project.TryBind<InputParameterDataObject>(Axes[ChartAxes.XAxis]);
						yParam = context.Project.TryBind<InputParameterDataObject>(Axes[ChartAxes.YAxis]);
					}

					// The surface refuses clicks when either input uses levels, since those points
					// belong to the manufacturable series.
					if ((xParam == null) || (yParam == null))
						return false;
					// Only allow selection if the parameters are either both continuous or discrete
					if( xParam.IsContinuousUsingLevels || yParam.IsContinuousUsingLevels)
						return false;
					// position qualifier (only continuous)
					if( xParam.IsContinuousNotUsingLevels && yParam.IsContinuousNotUsingLevels && posQual != null)
					{
						_pos = posQual.Position;
						return true;
					}
					// use the level index for other axis natures
					if (ptQual != null)
					{
						_pos = ((PositionQualifier)ptQual.Position).Position;
						TraceWriter.WriteLine("pos = " + _pos[0].ToString() + "; " + _pos[1].ToString());
						// A discrete axis also records the point index as the selected level.
						if (xParam.IsDiscrete || yParam.IsDiscrete)
						{
							_indexSelectedLevel = (int)ptQual.Index;
						}
						return true;
					}
				}
				else if (entity == ChartXYZ_ManufVariable)
				{
					// On the manufacturable surface a position is taken directly; a data point
					// also records a level index when either input uses levels.
					if (posQual != null)
					{
						_pos = posQual.Position;
						TraceWriter.WriteLine("pos = " + _pos[0].ToString() + "; " + _pos[1].ToString());
						return true;
					}
					else if (ptQual != null)
					{
						_pos = ((PositionQualifier)ptQual.Position).Position;
						TraceWriter.WriteLine("pos = " + _pos[0].ToString() + "; " + _pos[1].ToString());
						InputParameterDataObject xParam, yParam;
						using (context.ContainerReadLock(Model.Container))
						{
							xParam = context.Project.TryBind<InputParameterDataObject>(Axes[ChartAxes.XAxis]);
							yParam = context.Project.TryBind<InputParameterDataObject>(Axes[ChartAxes.YAxis]);

							if ((xParam != null) && (xParam.IsContinuousUsingLevels)
								|| (yParam != null) && (yParam.IsContinuousUsingLevels))
							{
								_indexSelectedLevel = (int)ptQual.Index;
							}
						}
						return true;
					}
				}
			}
			return false;
		}

		public IEnumerable<DataReference> GetSelectedParameters(IQueryContext context)
		{
			// This chart never reports selected parameters.
			yield break;
		}

		public void ClearSingleSelectedPoint()
		{

			// Resets every selection field to its empty value, null or -1.
			_pos = null;
			_indexSelectedDesignPoint = -1;
			_indexSelectedLevel = -1;
			_indexSelectedSlice = -1;

		}

		/// <summary>
		/// Yields at most one qualifier describing the selected point. A design-point selection
		/// yields that design set's values; any other selection yields initial values, then
		/// response-point values, then the values picked on the chart axes, added in that order.
		/// </summary>
		public IEnumerable<ChartPointQualifier> GetSelectedChartPointQualifiers(IQueryContext context)
		{
			ChartPointQualifier cpoint = null;
			if (_indexSelectedDesignPoint != -1)
			{
				cpoint = new ChartPointQualifier();
				// The design set list may not have been built yet, for example before the first
				// Update; it is loaded from the model here.
				if (_pListDesignPoints == null)
				{
					IDXMetaModel mm = context.Project.TryBind<IDXMetaModel>(Model);
					_pListDesignPoints = GetDesignPoints(mm);
				}

				IDesignSet ds = _pListDesignPoints[_indexSelectedDesignPoint] as IDesignSet;
				using (context.ContainerReadLock(Container.ContainerReference))
				{
					using (context.ContainerReadLock(Model.Container))
					{
						foreach (DataReference dataRef in Melmedex.DesignXplorer.Commands.Addin.GetInputsFromContainerNoLock(context, Model.Container))
						{
							InputParameterDataObject ip = context.Project.Bind<InputParameterDataObject>(dataRef);
							if (ip != null)
							{
								// Enabled inputs take the design set's value, as an int for
								// discrete parameters and a double otherwise. Disabled inputs take
								// their initial value, read under Addin.Locker.
								if (ip.Enabled)
								{
									object obj = ds.GetParameterValue(ip.AdaptedObject.ID);
									if (ip.IsDiscrete)
										cpoint.AddValue(dataRef, (int)obj, string.Empty);
									else
										cpoint.AddValue(dataRef, (double)obj, ip.DataUnits);
								}
								else
								{
									object initialValue;
									lock (Addin.Locker)
									{
										initialValue = UnmanagedParameterHelper.GetParameterInitialValue(ip.AdaptedObject);
									}
									cpoint.AddValue(dataRef, initialValue, ip.DataUnits);
								}
							}
						}
					}
				}
			}
			else if ((_indexSelectedLevel != -1) || (_indexSelectedSlice != -1) || (_pos != null))
			{
				cpoint = new ChartPointQualifier();

				// Get the point from out object
				lock (Addin.Locker)
				{
					using (context.MultiContainerReadLock(new DataContainerReference[] { Container.ContainerReference, Model.Container }))
					{
						// 1. Add all input param values (default to initial/lower bounds)
						foreach (DataReference dataRef in Melmedex.DesignXplorer.Commands.Addin.GetInputsFromContainerNoLock(context, Model.Container))
						{
							InputParameterDataObject ip = context.Project.Bind<InputParameterDataObject>(dataRef);
							if (ip != null)
							{
								object initialValue = UnmanagedParameterHelper.GetParameterInitialValue(ip.AdaptedObject);
								cpoint.AddValue(dataRef, initialValue, ip.DataUnits);
							}
						}
					}
				}

				// 2. Add all response point values
				if (ResponsePoint != null)
				{
					ResponsePointDataObject rp = context.Project.Bind<ResponsePointDataObject>(ResponsePoint);
					foreach ( KeyValuePair<DataReference, object> pair in rp.Expressions )
					{
						InputParameterDataObject ip = context.Project.TryBind<InputParameterDataObject>(pair.Key);
						if (ip != null)
						{
							cpoint.AddValue(pair.Key, pair.Value, ip.DataUnits);
						}
					}
				}

				if (Mode == enumResponseChartModes.Curve2D)
				{
					InputParameterDataObject xParam = context.Project.TryBind<InputParameterDataObject>(Axes[ChartAxes.XAxis]);
					// Curve2D adds the clicked X position when no level was picked and X is
					// continuous without levels; otherwise it adds the level value at the selected
					// index.
					if (_indexSelectedLevel == -1 && xParam.IsContinuousNotUsingLevels)
						cpoint.AddValue(Axes[ChartAxes.XAxis], _pos[0], xParam.Units);
					else
						cpoint.AddValue(Axes[ChartAxes.XAxis], xParam.GetLevel(_indexSelectedLevel), xParam.Units);
				}
				else if (Mode == enumResponseChartModes.Surface3D)
				{
					// Surface3D adds the clicked X and Y positions from _pos[0] and _pos[1].
					InputParameterDataObject xParam = context.Project.TryBind<InputParameterDataObject>(Axes[ChartAxes.XAxis]);
					cpoint.AddValue(Axes[ChartAxes.XAxis], _pos[0], xParam.Units);

					InputParameterDataObject yParam = context.Project.TryBind<InputParameterDataObject>(Axes[ChartAxes.YAxis]);
					cpoint.AddValue(Axes[ChartAxes.YAxis], _pos[1], yParam.Units);
				}
				else if (Mode == enumResponseChartModes.Slices2D)
				{
					InputParameterDataObject xParam = context.Project.TryBind<InputParameterDataObject>(Axes[ChartAxes.XAxis]);
					if ( _indexSelectedLevel == -1 && xParam.IsContinuousNotUsingLevels)
						cpoint.AddValue(Axes[ChartAxes.XAxis], _pos[0], xParam.Units);
					else
						cpoint.AddValue(Axes[ChartAxes.XAxis], xParam.GetLevel(_indexSelectedLevel), xParam.Units);

					InputParameterDataObject sweepParam = context.Project.TryBind<InputParameterDataObject>(Axes[ChartAxes.SweepAxis]);
					// A level-based sweep takes the level at the slice index. A continuous sweep
					// spaces NumberOfSlices values evenly between its bounds and clamps them: with
					// bounds 0 and 10 and 6 slices, the step is 2, so slice 3 maps to 6.
					if (sweepParam.IsDiscreteOrContinuousUsingLevels)
						cpoint.AddValue(Axes[ChartAxes.SweepAxis], sweepParam.GetLevel(_indexSelectedSlice), sweepParam.Units);
					else
					{
						double lower = sweepParam.LowerBound;
						double upper = sweepParam.UpperBound;
						double totalRange = upper - lower;
						double incrementBy = totalRange / (NumberOfSlices - 1);
						double cSliceValue = lower + (_indexSelectedSlice * incrementBy);
						if (cSliceValue > upper)
							cSliceValue = upper;
						else if (cSliceValue < lower)
							cSliceValue = lower;
						cpoint.AddValue(Axes[ChartAxes.SweepAxis], cSliceValue, sweepParam.Units);
					}
				}
			}
			if (cpoint != null)
			{
				string modelStr;
				using (context.ContainerReadLock(Model.Container))
				{
					modelStr = (string)context.Project.GetProperty(Model, "DisplayText");
				}
				// The text names the model and this chart, in the form "Created from model / chart
				// Chart".
				cpoint.Text = Message.Format("Created from {0} / {1} Chart", modelStr, DisplayText);
				yield return cpoint;
			}
		}

		#endregion
	}
}
