/*
 * Exposes a correlation-analysis model to the project data model: its settings, a status output,
 * the tables it presents and the charts it supports. Edits arrive through DoPropertyChange and
 * ProcessMemberChanges, which re-check the reasons the model cannot run. Before a run,
 * PushNewPropertiesValues copies the applicable settings into AdaptedObject under string keys.
 * RetrievePropertiesValues reads them back, and ExecuteFinalizeRun signals the output values after
 * a run. SetupTables builds five parametric tables, and the two matrix tables plus the design
 * points table are kept in _mypresentationsheets for GetPresentationSheets to filter by chart
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
  /// <summary>
  /// Data entity registered as "CorrelationModel", not parameterizable.
  /// ModelDataObjectMemberApplicabilityHandler decides which members apply, and
  /// GetApplicableMembers below gives the member list this class uses.
  /// </summary>
  [DataEntity("CorrelationModel", MemberApplicabilityHandler = typeof(ModelDataObjectMemberApplicabilityHandler),
     IsParameterizable = false, Exposure = ExposureLevel.Public)]
  public class CorrelationModelDataObject : ModelDataObject, IPresentationTabularData
  {
    #region Properties

    /// <summary>
    /// Auto stop choice. The enum values are implicitly 0 and 1, and GetApplicableMembers compares
    /// the stored value against 1 to detect eEnableAutoStop.
    /// </summary>
    [SpecAttribute(OptionLabels = new[] { "Execute All Simulations", "Enable Auto Stop" })]
    public enum enumCorrelationAutoStopType
    {
      // Order matters: eEnableAutoStop must stay equal to 1 for the integer test in
      // GetApplicableMembers, and the value is stored as ID_EXECUTE_ALL_SIMULATIONS.
      eExecuteAllSimulations, eEnableAutoStop,
    }

    /// <summary>
    /// Correlation method sent to ID_LINEAR_CORRELATION_TYPE; the values start at 1, so a stored 0
    /// would cast to an undefined enum value.
    /// </summary>
    [SpecAttribute(OptionLabels = new[] { "Spearman", "Pearson" })]
    public enum enumLinearCorrelationType
    {
      // Explicit values 1 and 2 are what travel through put_Setting and come back through the cast
      // in RetrievePropertiesValues.
      eSpearman = 1, ePearson = 2,
    }

    [Spec(Label = "Correlation Type", Group = "Parameters Correlation", Exposure = ExposureLevel.Public)]
    public enumLinearCorrelationType LinearCorrelationType;

    /// <summary>
    /// Must be at least 1 (default 100). ProcessMemberChanges and the parameter-cache handler
    /// compare it with the enabled parameter count for COR_NotEnoughSamples.
    /// </summary>
    [Spec(Label = "Number Of Samples", Min = 1, Default = 100, Group = "Parameters Correlation", Exposure = ExposureLevel.Public)]
    public int NumberSamples;

    /// <summary>
    /// Read-only, non-persistent output computed on each read: true only when auto stop is enabled
    /// and AdaptedObject reports ID_CONVERGED equal to 1. With auto stop off it is false whatever
    /// the setting holds.
    /// </summary>
    [Spec(Label = "Converged", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Output,
      Group = "Correlation Status", Exposure = ExposureLevel.Public, IsPersistent = false)]
    public bool Converged
    {
      get
      {
        return (AutoStopType == enumCorrelationAutoStopType.eEnableAutoStop &&
                (int)AdaptedObject.get_Setting("ID_CONVERGED") == 1);
      }
    }

    /// <summary>
    /// When true it is pushed as ID_RESTARTMODE = 1, else 0; it is read back as true only for the
    /// value 1.
    /// </summary>
    [Spec(Label = "Reuse the samples already generated", Default = true, Group = "Parameters Correlation", Exposure = ExposureLevel.Public)]
    public bool RestartMode;

    /// <summary>
    /// Defaults to auto stop. When auto stop is off, the three accuracy and frequency members below
    /// are left out of the applicable members and so are not pushed.
    /// </summary>
    [Spec(Label = "Auto Stop Type", Default = enumCorrelationAutoStopType.eEnableAutoStop,
      Group = "Parameters Correlation", Exposure = ExposureLevel.Public)]
    public enumCorrelationAutoStopType AutoStopType;

    /// <summary>
    /// Non-negative tolerance, pushed only while auto stop is enabled; expressions are not allowed
    /// for it.
    /// </summary>
    [Spec(Label = "Mean Value Accuracy", Default = 0.01, Min = 0d, Group = "Parameters Correlation", Exposure = ExposureLevel.Public,
      ExpressionAllowed = false)]
    public double MeanValueAccuracy;

    [Spec(Label = "Standard Deviation Accuracy", Default = 0.02, Min = 0d, Group = "Parameters Correlation", Exposure = ExposureLevel.Public,
      ExpressionAllowed = false)]
    public double StandardDeviationAccuracy;

    [Spec(Label = "Convergence Check Frequency", Default = 10, Min = 1, Group = "Parameters Correlation", Exposure = ExposureLevel.Public)]
    public int ConvergenceCheckFrequency;

    [Spec(Label = "Size of Generated Sample Set", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Output,
      Group = "Correlation Status", Exposure = ExposureLevel.Public)]
    public int SampleSetSize;

    /// <summary>
    /// Shown as a slider limited to the range 0 to 1, default 0.5; it is always an applicable
    /// member.
    /// </summary>
    [Spec(Label = "Relevance Threshold", Presentation = "Slider", Default = 0.5, Min = 0d, Max = 1d,
      Group = "Filtering Method", Exposure = ExposureLevel.Public, ExpressionAllowed = false)]
    public double RelevanceThreshold;

    [Spec(Label = "Correlation Filtering", Default = true, Group = "Filtering Method", Exposure = ExposureLevel.Public)]
    public bool CorrelationFiltering;

    [Spec(Label = "R2 Contribution Filtering", Default = true, Group = "Filtering Method", Exposure = ExposureLevel.Public)]
    public bool R2ContributionFiltering;

    /// <summary>
    /// Spec bounds start at 1 to 20 with default 10, but Refresh rewrites the bounds and default
    /// when input parameters are enabled or disabled.
    /// </summary>
    [Spec(Label = "Maximum Number of Major Inputs", Default = 10, Min = 1, Max = 20, Group = "Filtering Method",
      Exposure = ExposureLevel.Public, ExpressionAllowed = false)]
    public int MaximumNumberMajorInputs;

    /// <summary>
    /// Builds a new read-only list on each read holding the five chart types that can be created
    /// from this model.
    /// </summary>
    public override System.Collections.ObjectModel.ReadOnlyCollection<Type> SupportedChartTypes
    {
      get
      {
        return new System.Collections.ObjectModel.ReadOnlyCollection<Type>(new[]
                               {
                                  typeof(CorrelationChartDataObject),
                                  typeof(DeterminationMatrixChartDataObject),
                                  typeof(CorrelationScatterChartDataObject),
                                  typeof(SensitivitiesChartDataObject), 
								typeof(DeterminationHistogramChartDataObject), 
                                });
      }
    }

    /// <summary>
    /// A design set helper is needed only when the model has no parent.
    /// </summary>
    public override bool NeedsCalculateDesignSetHelper
    {
      get
      {
        return (!this.HasParent);
      }
    }

    #endregion

    /// <summary>
    /// Entity type name, matching the DataEntity attribute.
    /// </summary>
    public const string EntityType = "CorrelationModel";
    /// <summary>
    /// Sheets returned by GetPresentationSheets. SetupTables and ClearTabularData empty it, so it
    /// holds only the sheets of the latest setup.
    /// </summary>
    readonly List<ISheetInfo> _mypresentationsheets = new List<ISheetInfo>();

    /// <summary>
    /// This constructor does not subscribe to design point solve setting changes;
    /// ProcessAugmentedPersistedData does that after persisted data is loaded.
    /// </summary>
    public CorrelationModelDataObject(string name, DataObjectContainer owningContainer)
      : base(name, owningContainer)
    {

    }

    /// <summary>
    /// Metamodel-based creation subscribes to design point solve setting changes at once; Dispose
    /// unsubscribes.
    /// </summary>
    public CorrelationModelDataObject(IDXMetaModel metamodel, DataObjectContainer owningContainer, string name, string dxcontextname)
      : base(metamodel, name, dxcontextname, owningContainer)
    {
      ConnectToDesignPointSolveSettingsChanges();
    }

    #region OVERRIDES

    /// <summary>
    /// Maps each member name to its field value and returns true. Names not listed go to the base
    /// class, so a new setting needs a case here and in DoPropertyChange.
    /// </summary>
    protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
    {
      switch (propertyName)
      {
        case "LinearCorrelationType":
          propertyValue = LinearCorrelationType;
          break;
        case "NumberSamples":
          propertyValue = NumberSamples;
          break;
        case "AutoStopType":
          propertyValue = AutoStopType;
          break;
        case "MeanValueAccuracy":
          propertyValue = MeanValueAccuracy;
          break;
        case "StandardDeviationAccuracy":
          propertyValue = StandardDeviationAccuracy;
          break;
        case "ConvergenceCheckFrequency":
          propertyValue = ConvergenceCheckFrequency;
          break;
        case "SampleSetSize":
          propertyValue = SampleSetSize;
          break;
        case "Converged":
          propertyValue = Converged;
          break;
        case "RestartMode":
          propertyValue = RestartMode;
          break;
        case "RelevanceThreshold":
          propertyValue = RelevanceThreshold;
          break;
        case "CorrelationFiltering":
          propertyValue = CorrelationFiltering;
          break;
        case "R2ContributionFiltering":
          propertyValue = R2ContributionFiltering;
          break;
        case "MaximumNumberMajorInputs":
          propertyValue = MaximumNumberMajorInputs;
          break;
        default:
          return base.DoPropertyLookup(propertyName, out propertyValue);
      }
      return true;
    }

    /// <summary>
    /// Casts the boxed value to the member's type, so a value boxed as another type (for example an
    /// int for a double member) throws InvalidCastException.
    /// </summary>
    protected override bool DoPropertyChange(string propertyName, object propertyValue)
    {
      switch (propertyName)
      {
        case "LinearCorrelationType":
          LinearCorrelationType = (enumLinearCorrelationType)propertyValue;
          break;
        case "NumberSamples":
          NumberSamples = (int)propertyValue;
          break;
        case "AutoStopType":
          AutoStopType = (enumCorrelationAutoStopType)propertyValue;
          break;
        case "MeanValueAccuracy":
          MeanValueAccuracy = (double)propertyValue;
          break;
        case "StandardDeviationAccuracy":
          StandardDeviationAccuracy = (double)propertyValue;
          break;
        case "ConvergenceCheckFrequency":
          ConvergenceCheckFrequency = (int)propertyValue;
          break;
        // SampleSetSize is an output filled from ID_SAMPLESETSIZE; the change is accepted but the
        // value is ignored.
        case "SampleSetSize":
          break;
        case "RestartMode":
          RestartMode = (Boolean)propertyValue;
          break;
        case "RelevanceThreshold":
          RelevanceThreshold = (double)propertyValue;
          break;
        case "CorrelationFiltering":
          CorrelationFiltering = (bool)propertyValue;
          break;
        case "R2ContributionFiltering":
          R2ContributionFiltering = (bool)propertyValue;
          break;
        case "MaximumNumberMajorInputs":
          MaximumNumberMajorInputs = (int)propertyValue;
          break;
        // Converged is computed on read, so incoming values are accepted and dropped.
        case "Converged":
          break;
        default:
          return base.DoPropertyChange(propertyName, propertyValue);
      }
      return true;
    }

    /// <summary>
    /// Runs the cannot-run checks with pending values before the base class applies them, so the
    /// state reflects the values about to be stored.
    /// </summary>
    protected override void ProcessMemberChanges(ReadOnlyDictionary<String, Object> propertyChanges)
    {
      if (propertyChanges.Count > 0)
      {
        Object temp;
        if (propertyChanges.TryGetValue("NumberSamples", out temp))
        {
          // Checked only when NumberSamples is among the changes, using the new value and the
          // current enabled parameter count.
          State.CheckCannotRunReasons(CannotRunReasons.COR_NotEnoughSamples, temp, this._dxContext.ParameterDataCache.EnabledParameterCount);
        }
        // For each input of the convergence check, a pending new value wins over the current
        // field. Example: AutoStopType unchanged and ConvergenceCheckFrequency changed to 5 gives
        // the current auto stop type and 5.
        bool useNewValue_AutoStopType = propertyChanges.TryGetValue("AutoStopType", out temp);
        object autoStopType = useNewValue_AutoStopType ? temp : AutoStopType;
        bool useNewValue_ConvergenceCheckFrequency = propertyChanges.TryGetValue("ConvergenceCheckFrequency", out temp);
        object convergenceCheckFrequency = useNewValue_ConvergenceCheckFrequency ? temp : ConvergenceCheckFrequency;
        // The convergence-check reason is re-evaluated only when one of its two inputs changed.
        if (useNewValue_AutoStopType || useNewValue_ConvergenceCheckFrequency)
        {
          State.CheckCannotRunReasons(CannotRunReasons.COR_NotEnoughSamplesForConvCheck,
                                      autoStopType, this._dxContext.ParameterDataCache.EnabledInputCount, convergenceCheckFrequency);
        }
      }
      // Always called, also for an empty change set, after the checks above.
      base.ProcessMemberChanges(propertyChanges);
    }

    /// <summary>
    /// Returns at once when already disposed, so a second call does not unsubscribe again.
    /// </summary>
    public override void Dispose()
    {
      if (this._isdisposed)
        return;

      base.Dispose();
      this.DisconnectFromDesignPointSolveSettingsChanges();
    }

    /// <summary>
    /// After the base run completion, signals the three run outputs under a write lock on the
    /// owning container so listeners read fresh values.
    /// </summary>
    public override void ExecuteFinalizeRun(IFullContext context)
    {
      //lock the owning container for writes
      base.ExecuteFinalizeRun(context);
      using (this.Container.LockForWrites(context))
      {
        this.SignalPropertyChanges("SampleSetSize", "ConvergenceCheckFrequency", "Converged");
      }
    }

    /// <summary>
    /// Reads the stored properties under a container read lock, records each applicable member as a
    /// name/text pair, then writes the matching field into AdaptedObject.
    /// </summary>
    protected override void PushNewPropertiesValues(IFullContext context)
    {
      base.PushNewPropertiesValues(context);

      ReadOnlyDictionary<String, Object> dataContainerReferenceReadOnlyDictionary;
      // The read lock covers only the property fetch; the dictionary is used after the lock is
      // released.
      using ((context as IReadLockContainer).ContainerReadLock(this.GetDataReference().Container))
      {
        dataContainerReferenceReadOnlyDictionary = context.Project.GetProperties(this.GetDataReference());
      }
      // Rebuilt on every push; a null property value is stored as an empty string.
      _modelProperties = new List<Pair<string, string>>();
      // Only applicable members are pushed. Example: with AutoStopType at 0 the accuracy and
      // frequency settings are skipped and keep whatever AdaptedObject already holds.
      foreach (var item in GetApplicableMembers(dataContainerReferenceReadOnlyDictionary))
      {
        var v = dataContainerReferenceReadOnlyDictionary[item];
        _modelProperties.Add(new Pair<String, String>(item, v == null ? string.Empty : v.ToString()));
        // SampleSetSize and Converged have no case here; they are only recorded in
        // _modelProperties.
        switch (item)
        {
          case "RestartMode":
            // Booleans are passed to AdaptedObject as 1 or 0, and enums are passed as the enum
            // value.
            this.AdaptedObject.put_Setting("ID_RESTARTMODE", RestartMode ? 1 : 0);
            break;
          case "NumberSamples":
            AdaptedObject.put_Setting("ID_NUMBERSAMPLES", NumberSamples);
            break;
          case "AutoStopType":
            AdaptedObject.put_Setting("ID_EXECUTE_ALL_SIMULATIONS", AutoStopType);
            break;
          case "MeanValueAccuracy":
            AdaptedObject.put_Setting("ID_MEAN_VALUE_ACCURACY", MeanValueAccuracy);
            break;
          case "StandardDeviationAccuracy":
            AdaptedObject.put_Setting("ID_STANDARD_DEV_ACCURACY", StandardDeviationAccuracy);
            break;
          case "ConvergenceCheckFrequency":
            AdaptedObject.put_Setting("ID_CONVERGENCE_CHECK_FREQUENCY", ConvergenceCheckFrequency);
            break;
          case "LinearCorrelationType":
            AdaptedObject.put_Setting("ID_LINEAR_CORRELATION_TYPE", LinearCorrelationType);
            break;
          case "RelevanceThreshold":
            AdaptedObject.put_Setting("ID_RELEVANCE_THRESHOLD", RelevanceThreshold);
            break;
          case "CorrelationFiltering":
            AdaptedObject.put_Setting("ID_CORRELATIONFILTERING", CorrelationFiltering ? 1 : 0);
            break;
          case "R2ContributionFiltering":
            AdaptedObject.put_Setting("ID_R2CONTRIBUTIONTIONFILTERING", R2ContributionFiltering ? 1 : 0);
            break;
          case "MaximumNumberMajorInputs":
            AdaptedObject.put_Setting("ID_MAXNUMMAJORINPUTS", MaximumNumberMajorInputs);
            break;
        }

      }
    }

    /// <summary>
    /// Reverse of the push: every setting is read from AdaptedObject whether or not it is
    /// applicable, with integer flags turned into booleans.
    /// </summary>
    protected override void RetrievePropertiesValues()
    {
      base.RetrievePropertiesValues();

      LinearCorrelationType =
        (enumLinearCorrelationType)AdaptedObject.get_Setting("ID_LINEAR_CORRELATION_TYPE");
      NumberSamples = (int)AdaptedObject.get_Setting("ID_NUMBERSAMPLES");
      AutoStopType = (enumCorrelationAutoStopType)AdaptedObject.get_Setting("ID_EXECUTE_ALL_SIMULATIONS");
      MeanValueAccuracy = (double)AdaptedObject.get_Setting("ID_MEAN_VALUE_ACCURACY");
      StandardDeviationAccuracy =
        (double)AdaptedObject.get_Setting("ID_STANDARD_DEV_ACCURACY");
      ConvergenceCheckFrequency =
        (int)AdaptedObject.get_Setting("ID_CONVERGENCE_CHECK_FREQUENCY");
      SampleSetSize = (int)AdaptedObject.get_Setting("ID_SAMPLESETSIZE");
      // Only the value 1 counts as true; any other integer reads as false.
      RestartMode = ((int)AdaptedObject.get_Setting("ID_RESTARTMODE") == 1);
      RelevanceThreshold =
          (double)AdaptedObject.get_Setting("ID_RELEVANCE_THRESHOLD");
      CorrelationFiltering = ((int)AdaptedObject.get_Setting("ID_CORRELATIONFILTERING") == 1);
      R2ContributionFiltering = ((int)AdaptedObject.get_Setting("ID_R2CONTRIBUTIONTIONFILTERING") == 1);
      MaximumNumberMajorInputs = (int)AdaptedObject.get_Setting("ID_MAXNUMMAJORINPUTS");
    }

    /// <summary>
    /// Refreshes only the output member SampleSetSize, which is not writable.
    /// </summary>
    protected override void RetrieveReadOnlyPropertiesValues()
    {
      base.RetrieveReadOnlyPropertiesValues();
      SampleSetSize = (int)AdaptedObject.get_Setting("ID_SAMPLESETSIZE");
    }

    /// <summary>
    /// Copies all eleven writable settings from the dictionary. Each key must be present, since the
    /// indexer throws KeyNotFoundException, and each value must be boxed as the exact type cast to.
    /// </summary>
    public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<String, Object> properties)
    {
      base.SetWritableProperties(context, properties);
      NumberSamples = (Int32)properties["NumberSamples"];
      AutoStopType = (enumCorrelationAutoStopType)properties["AutoStopType"];
      MeanValueAccuracy = (Double)properties["MeanValueAccuracy"];
      StandardDeviationAccuracy = (Double)properties["StandardDeviationAccuracy"];
      ConvergenceCheckFrequency = (Int32)properties["ConvergenceCheckFrequency"];
      LinearCorrelationType = (enumLinearCorrelationType)properties["LinearCorrelationType"];
      RestartMode = (bool)properties["RestartMode"];
      RelevanceThreshold = (double)properties["RelevanceThreshold"];
      CorrelationFiltering = (Boolean)properties["CorrelationFiltering"];
      R2ContributionFiltering = (Boolean)properties["R2ContributionFiltering"];
      MaximumNumberMajorInputs = (Int32)properties["MaximumNumberMajorInputs"];
    }

    /// <summary>
    /// Active properties are the same list as the applicable members, so both depend on the
    /// AutoStopType entry in the data.
    /// </summary>
    protected override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
    {
      return GetApplicableMembers(data);
    }

    /// <summary>
    /// Finds or creates the five tables owned by this model, names them, marks them read-only and
    /// registers them as sheets. Only the correlation, determination and design points tables go
    /// into _mypresentationsheets.
    /// </summary>
    public override void SetupTables(IFullContext context)
    {
      var dataRef = this.GetDataReference();

      EvaluationContainer evalContainer = Addin.GetEvaluationContainerObject(context, dataRef);
      // Cleared first so a repeated setup does not add the same sheets twice.
      this._mypresentationsheets.Clear();

      // A table already present in the evaluation container is reused; otherwise it is created by
      // command, waiting for completion.
      var tableRef = Addin.GetParametricTable(context, dataRef, "CorrelationMatrix", evalContainer);
      if (null == tableRef)
        tableRef = CreateParametricTableCommand.InvokeAndWait(context, dataRef, "CorrelationMatrix");
      ParametricTableDataObject o1 = context.Project.TryBind<ParametricTableDataObject>(tableRef);
      o1.DisplayText = Melmedex.Core.Locale.Message.Format("Correlation Matrix (Linear)");
      o1.IsReadOnly = true;
      AddSheet(o1);

      // Third argument false is passed here and for the determination table; the design points
      // table uses the default form of the call.
      CreateParametricVariablesForParametricTable(context, tableRef, false);

        foreach (var variableInfo in Coerce.ToEnumerable(GetVariableInfoIter(o1)))
        {
            ParametricTableVariable ptv = variableInfo as ParametricTableVariable;    // retrieve the variable, parameter.

            // set no dimension type
            if (null != ptv)
                ptv.DataAreParameterValues = false;
        }

      // Refreshes values after the variables are defined so the matrix is read into the table.
      o1.TriggerRefreshPropertyValues(); // force read of correlation matrix values

      // Matrix tables are wrapped in PresentationSheetInfo; GetVariableInfoIter and
      // GetPrimaryVariableInfo unwrap these wrappers.
      var t1 = new PresentationSheetInfo(this, o1);
      _mypresentationsheets.Add(t1);

      // DETERMINATION MATRIX
      tableRef = Addin.GetParametricTable(context, dataRef, "DeterminationMatrix", evalContainer);
      if (null == tableRef)
        tableRef = CreateParametricTableCommand.InvokeAndWait(context, dataRef, "DeterminationMatrix");

      o1 = context.Project.TryBind<ParametricTableDataObject>(tableRef);
      o1.DisplayText = Melmedex.Core.Locale.Message.Format("Determination Matrix (Quadratic)");
      o1.IsReadOnly = true;
      AddSheet(o1);

      CreateParametricVariablesForParametricTable(context, tableRef, false);

        foreach (var variableInfo in Coerce.ToEnumerable(GetVariableInfoIter(o1)))
        {
            ParametricTableVariable ptv = variableInfo as ParametricTableVariable;    // retrieve the variable, parameter.

            // set no dimension type
            if (null != ptv)
                ptv.DataAreParameterValues = false;
        }

      o1.TriggerRefreshPropertyValues(); // force read of determination matrix values

      t1 = new PresentationSheetInfo(this, o1);
      _mypresentationsheets.Add(t1);

      // design points
      tableRef = Addin.GetParametricTable(context, dataRef, "DesignPoints", evalContainer);
      // Design points table: unlike the matrix tables it allows row promotion, has an update
      // order, and is added to the list unwrapped.
      if (null == tableRef)
        tableRef = CreateParametricTableCommand.InvokeAndWait(context, dataRef, "DesignPoints");
      o1 = context.Project.TryBind<ParametricTableDataObject>(tableRef);
      o1.DisplayText = Melmedex.Core.Locale.Message.Format("Design Points");
      o1.IsReadOnly = true;
      o1.AllowPromoteRow = true;
      o1.HasUpdateOrder = true;
      AddSheet(o1);
      CreateParametricVariablesForParametricTable(context, tableRef);
      o1.TriggerRefreshPropertyValues(); // force read of output parameters table
      _mypresentationsheets.Add(o1);

      // Major input parameters table, added as a sheet but not to _mypresentationsheets; its
      // columns are built by hand below.
      tableRef = Addin.GetParametricTable(context, dataRef, "MajorInputParametersTable", evalContainer);
      if (null == tableRef)
        tableRef = CreateParametricTableCommand.InvokeAndWait(context, dataRef, "MajorInputParametersTable");
      o1 = context.Project.TryBind<ParametricTableDataObject>(tableRef);
      o1.DisplayText = Melmedex.Core.Locale.Message.Format("Major Input Parameters");
      o1.IsReadOnly = true;
      {
        // Column indexes are handed out in order. Three fixed columns take 0 to 2; with both
        // filters on, R2 Contribution gets 3 and Correlation Value gets 4, and with only
        // correlation filtering on, Correlation Value gets 3.
        int vIndex = 0;

        ParametricTableVariable vMajorInputVariableVariable = new ParametricTableVariable(context, vIndex++, o1);
        vMajorInputVariableVariable.IsReadOnly = true;
        vMajorInputVariableVariable.Name = Melmedex.Core.Locale.Message.Format("Input Name");
        AddVariable(o1, vMajorInputVariableVariable);

        ParametricTableVariable vMajorInputRelevance = new ParametricTableVariable(context, vIndex++, o1);
        vMajorInputRelevance.IsReadOnly = true;
        vMajorInputRelevance.Name = Melmedex.Core.Locale.Message.Format("Relevance");
        AddVariable(o1, vMajorInputRelevance);

        ParametricTableVariable vMajorInputVariable = new ParametricTableVariable(context, vIndex++, o1);
        vMajorInputVariable.IsReadOnly = true;
        vMajorInputVariable.Name = Melmedex.Core.Locale.Message.Format("Output Name");
        AddVariable(o1, vMajorInputVariable);

        // Optional columns depend on the filter flags at setup time, so changing a flag changes
        // the columns only at the next setup.
        if (R2ContributionFiltering)
        {
          ParametricTableVariable vMajorInputOutputR2ContributionSensitivityValues = new ParametricTableVariable(context, vIndex++, o1);
          vMajorInputOutputR2ContributionSensitivityValues.IsReadOnly = true;
          vMajorInputOutputR2ContributionSensitivityValues.Name = Melmedex.Core.Locale.Message.Format("R2 Contribution");
          AddVariable(o1, vMajorInputOutputR2ContributionSensitivityValues);
        }

        // Added after the R2 column, so it takes the next free index.
        if (CorrelationFiltering)
        {
          ParametricTableVariable vMajorInputVariableOutputCorrelationSensitivityValues = new ParametricTableVariable(context, vIndex++, o1);
          vMajorInputVariableOutputCorrelationSensitivityValues.IsReadOnly = true;
          vMajorInputVariableOutputCorrelationSensitivityValues.Name = Melmedex.Core.Locale.Message.Format("Correlation Value");
          AddVariable(o1, vMajorInputVariableOutputCorrelationSensitivityValues);
        }
      }

      // Minor input parameters table, built with the same column layout and flag rules as the
      // major table.
      tableRef = Addin.GetParametricTable(context, dataRef, "MinorInputParametersTable", evalContainer);
      if (null == tableRef)
        tableRef = CreateParametricTableCommand.InvokeAndWait(context, dataRef, "MinorInputParametersTable");
      o1 = context.Project.TryBind<ParametricTableDataObject>(tableRef);
      o1.DisplayText = Melmedex.Core.Locale.Message.Format("Minor Input Parameters");
      o1.IsReadOnly = true;
      {
        int vIndex = 0;

        ParametricTableVariable vMinorInputVariableVariable = new ParametricTableVariable(context, vIndex++, o1) { IsReadOnly = true, Name = Melmedex.Core.Locale.Message.Format("Input Name") };
        AddVariable(o1, vMinorInputVariableVariable);

        ParametricTableVariable vMinorInputRelevance = new ParametricTableVariable(context, vIndex++, o1) { IsReadOnly = true, Name = Melmedex.Core.Locale.Message.Format("Relevance") };
        AddVariable(o1, vMinorInputRelevance);

        ParametricTableVariable vMinorInputVariable = new ParametricTableVariable(context, vIndex++, o1) { IsReadOnly = true, Name = Melmedex.Core.Locale.Message.Format("Output Name") };
        AddVariable(o1, vMinorInputVariable);

        if (R2ContributionFiltering)
        {
          ParametricTableVariable vMinorInputOutputR2ContributionSensitivityValues = new ParametricTableVariable(context, vIndex++, o1) { IsReadOnly = true, Name = Melmedex.Core.Locale.Message.Format("R2 Contribution") };
          AddVariable(o1, vMinorInputOutputR2ContributionSensitivityValues);
        }

        if (CorrelationFiltering)
        {
          ParametricTableVariable vMinorInputVariableOutputCorrelationSensitivityValues = new ParametricTableVariable(context, vIndex++, o1) { IsReadOnly = true, Name = Melmedex.Core.Locale.Message.Format("Correlation Value") };
          AddVariable(o1, vMinorInputVariableOutputCorrelationSensitivityValues);
        }
      }
    }

    /// <summary>
    /// Wrapped sheets are resolved through the sheet they wrap; other sheets go straight to the
    /// base class.
    /// </summary>
    public override IVariableInfo GetPrimaryVariableInfo(ISheetInfo sheet)
    {
      PresentationSheetInfo plskr = sheet as PresentationSheetInfo;
      if (null != plskr)
        return base.GetPrimaryVariableInfo(plskr.WrappedSheetInfo);
      else
        return base.GetPrimaryVariableInfo(sheet);
    }

    /// <summary>
    /// For a wrapped sheet, iterates the wrapper's own Variables; other sheets use the base
    /// iterator.
    /// </summary>
    public override IVariableInfoIter GetVariableInfoIter(ISheetInfo sheet)
    {
      PresentationSheetInfo plskr = sheet as PresentationSheetInfo;
      if (null != plskr)
        return new VariableInfoIter(plskr.Variables.GetEnumerator());
      else
        return base.GetVariableInfoIter(sheet);
    }

    /// <summary>
    /// Clears the presentation list along with the base tabular data so GetPresentationSheets
    /// returns nothing until the next SetupTables.
    /// </summary>
    public override void ClearTabularData()
    {
      base.ClearTabularData();
      this._mypresentationsheets.Clear();
    }

    /// <summary>
    /// Filters the stored sheets by name for the requested chart or table type. Any type not listed
    /// gets both matrix sheets, and the result is a lazy query over the list.
    /// </summary>
    public IEnumerable<ISheetInfo> GetPresentationSheets(string selectedEntityType)
    {
      // Example: "ParametricTable" yields only the sheet named "DesignPoints".
      if (selectedEntityType == "DeterminationMatrixChart")
        return _mypresentationsheets.Where(sheetInfo => sheetInfo.Name == "DeterminationMatrix");
      else if (selectedEntityType == "CorrelationMatrixChart")
        return _mypresentationsheets.Where(sheetInfo => sheetInfo.Name == "CorrelationMatrix");
      else if (selectedEntityType == "ParametricTable")
        return _mypresentationsheets.Where(sheetInfo => sheetInfo.Name == "DesignPoints");
      else
        return _mypresentationsheets.Where(sheetInfo => (sheetInfo.Name == "CorrelationMatrix") || (sheetInfo.Name == "DeterminationMatrix"));
    }

    /// <summary>
    /// Reacts to input parameter edits and derived parameter additions or deletions, then always
    /// passes the change to the base class.
    /// </summary>
    public override bool Refresh(IFullContext context, IDataChange change)
    {
      if (change is InputParameterPropertiesDataChange)
      {
        InputParameterPropertiesDataChange propChange = change as InputParameterPropertiesDataChange;
        // These property changes, or a constant value change on a disabled parameter, invalidate
        // results, so the system is cleaned for the changed properties.
        if (propChange.ModifiedProperties.Contains("Nature") ||
            propChange.ModifiedProperties.Contains("Enabled") ||
            propChange.ModifiedProperties.Contains("LowerBound") ||
            propChange.ModifiedProperties.Contains("UpperBound") ||
            (propChange.ModifiedProperties.Contains("ConstantValue") &&
             !propChange.InputParameter.Enabled))
        {
          CleanSystemCommand.InvokeAndWait(context, this.Container.ContainerReference,
                                           propChange.ModifiedProperties);
        }
        
        // Enabling or disabling inputs resets the major input limit: the maximum becomes the
        // enabled input count and the value becomes that count clamped to 1..20. Example: 25
        // inputs give 20, 7 give 7, 0 give 1.
        if (propChange.ModifiedProperties.Contains("Enabled"))
        {
          // We should limit this values...
          var enabledInputParams = this._dxContext.ParameterDataCache.EnabledInputCount;
          // Changes the shared type spec, so the new bounds apply to the spec as a whole, not only
          // to this instance's field.
          var spec = this.TypeSpec.GetMember("MaximumNumberMajorInputs") as IntegerSpec<int>;
          spec.Min = 1;
          spec.Max = enabledInputParams;
          // Math.Min caps at 20 and Math.Max raises 0 to 1, matching the original spec range.
          spec.Default = Math.Max(1, Math.Min(enabledInputParams, 20));
          this.MaximumNumberMajorInputs = (int)spec.Default;
        }
      }
      else if (change is AddedDerivedParameterDataChange)
      {
        // need update evaluation container...
        RefreshForAddedDerivedParameter(context, change as AddedDerivedParameterDataChange);

        // After a derived parameter is added, the evaluation container is set up again and its
        // parametric table results are refreshed before the update event is published and waited
        // on.
        DataReference dataRef = this.GetDataReference();
        EvaluationContainer evaluationContainer = Addin.GetEvaluationContainerObject(context, dataRef);
        evaluationContainer.Setup(context, dataRef);
        evaluationContainer.UpdateResultsByType(context, "ParametricTable", true);
        context.EventManager.PublishAndWait(new DXModelUpdatedEvent(dataRef, "NewParameterSet"));
      }
      else if (change is DeletedDerivedParameterDataChange)
      {
        // Deleted derived parameters only need the shared refresh helper.
        RefreshForDeletedDerivedParameter(context, change as DeletedDerivedParameterDataChange);
      }
      // Base refresh runs last for every change type, including ones handled above.
      return base.Refresh(context, change);
    }


    /// <summary>
    /// Watches the owning container for output parameter edits; only a change to IgnoreForFiltering
    /// affects this model.
    /// </summary>
    protected override void owningContainer_EntityModified(IDataContainer sender,
      TypeNamePair id, string[] propertyNames, string[] memberPaths,
      Dictionary<string, SpecUsage> propChangeUsages,
      Dictionary<string, SpecUsage> memberPathChangeUsages,
      bool isUnderlyingDataModified)
    {
      // Other entity types and other output parameter properties are ignored here.
      if (id.Type == "OutputParameter")
      {
        // Filtering inputs changed, so the model is marked edited, both the flag and the state are
        // signalled, and the state is re-checked against design point settings.
        if (propertyNames.Any(name => name == "IgnoreForFiltering"))
        {
          this.Edited = true;
          this.State.Set(ModelStateDetails.IsEdited);
          this.SignalPropertyChanges("Edited");
          this.SignalPropertyChangesForState_nolock();

          // Runs after the edited state is set and signalled.
          this.UpdateStateWithRespectToDesignPointSettings();
        }
      }
    }

    /// <summary>
    /// After the base handling, each parameter cache property that changed re-evaluates only the
    /// cannot-run reason that depends on it.
    /// </summary>
    protected override void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
    {
      base.RefreshState_OnParameterDataCacheChanged(sender, e);

      ParameterDataCache pdc = sender as ParameterDataCache;
      if (pdc != null)
      {
        Dictionary<String, object> properties = e.ChangedProperties;
        // Property names come from the lambdas, so the keys match the cache's own property names.
        string propHasDiscrete = PropertiesChangedEventArgs.GetPropertyName(() => pdc.HasDiscrete);
        // Example: a change only to EnabledInputCount skips the first three checks and re-runs
        // COR_NotEnoughSamplesForConvCheck with the current auto stop type and frequency.
        if (properties.ContainsKey(propHasDiscrete))
        {
          State.CheckCannotRunReasons(CannotRunReasons.COR_DoesNotSupportDiscrete, pdc.HasDiscrete);
        }
        string propHasContinuousWithManufacturableValues = PropertiesChangedEventArgs.GetPropertyName(() => pdc.HasContinuousWithManufacturableValues);
        if (properties.ContainsKey(propHasContinuousWithManufacturableValues))
        {
          State.CheckCannotRunReasons(CannotRunReasons.COR_DoesNotSupportUsability, pdc.HasContinuousWithManufacturableValues);
        }
        string propEnableParameterCount = PropertiesChangedEventArgs.GetPropertyName(() => pdc.EnabledParameterCount);
        if (properties.ContainsKey(propEnableParameterCount))
        {
          State.CheckCannotRunReasons(CannotRunReasons.COR_NotEnoughSamples, this.NumberSamples, pdc.EnabledParameterCount);
        }
        string propEnableInputCount = PropertiesChangedEventArgs.GetPropertyName(() => pdc.EnabledInputCount);
        if (properties.ContainsKey(propEnableInputCount))
        {
          State.CheckCannotRunReasons(CannotRunReasons.COR_NotEnoughSamplesForConvCheck, this.AutoStopType, pdc.EnabledInputCount, this.ConvergenceCheckFrequency);
        }
      }
    }

    /// <summary>
    /// On insertion all four cannot-run reasons are evaluated at once from the current cache, but
    /// only for a model that has a parent.
    /// </summary>
    public override void RefreshState_OnInsert()
    {
      base.RefreshState_OnInsert();

      // A model without a parent skips these checks.
      if (this.HasParent)
      {
        State.CheckCannotRunReasons(CannotRunReasons.COR_DoesNotSupportDiscrete, _dxContext.ParameterDataCache.HasDiscrete);
        State.CheckCannotRunReasons(CannotRunReasons.COR_DoesNotSupportUsability, _dxContext.ParameterDataCache.HasContinuousWithManufacturableValues);
        State.CheckCannotRunReasons(CannotRunReasons.COR_NotEnoughSamples, this.NumberSamples, _dxContext.ParameterDataCache.EnabledParameterCount);
        State.CheckCannotRunReasons(CannotRunReasons.COR_NotEnoughSamplesForConvCheck, this.AutoStopType, _dxContext.ParameterDataCache.EnabledInputCount, this.ConvergenceCheckFrequency);
      }
    }

    /// <summary>
    /// After the base class restores persisted data, subscribes to design point solve setting
    /// changes, which the name-based constructor does not do.
    /// </summary>
    public override void ProcessAugmentedPersistedData(
      ReadOnlyDictionary<string, object> dataPairs,
      IProtectedContext context)
    {
      base.ProcessAugmentedPersistedData(dataPairs, context);

      // Called after the base processing has finished.
      this.ConnectToDesignPointSolveSettingsChanges();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Builds a localized summary of the filtering setup from the two flags; the four branches
    /// cover each flag combination.
    /// </summary>
    public String Configuration()
    {
      string configuration = String.Empty;

      // With both flags off the message has no placeholder, so the maximum count is not shown.
      if (!CorrelationFiltering && !R2ContributionFiltering)
        configuration = Melmedex.Core.Locale.Message.Format("No filtering.", MaximumNumberMajorInputs);
      else if (CorrelationFiltering && R2ContributionFiltering)
        configuration = Melmedex.Core.Locale.Message.Format("Filtering on Correlation Value and R2 Contribution, with a maximum of {0} major input parameters",
                                                      MaximumNumberMajorInputs);
      else if (CorrelationFiltering && !R2ContributionFiltering)
        configuration = Melmedex.Core.Locale.Message.Format("Filtering on Correlation Value, with a maximum of {0} major input parameters",
                                                      MaximumNumberMajorInputs);
      else if (!CorrelationFiltering && R2ContributionFiltering)
        configuration = Melmedex.Core.Locale.Message.Format("Filtering on R2 Contribution, with a maximum of {0} major input parameters",
                                                      MaximumNumberMajorInputs);
      return configuration;
    }

    /// <summary>
    /// Copies the IgnoreForFiltering flag of each output parameter from another container, matched
    /// by name, into this model's container.
    /// </summary>
    public void DuplicateOutputSettings(IFullContext context, DataContainerReference fromContainer)
    {
      // Source properties are gathered under a read lock on the source container and then used
      // under the write lock on this container.
      Dictionary<String, ReadOnlyDictionary<String, Object>> outputParameterProperties = new Dictionary<String, ReadOnlyDictionary<String, Object>>();
      using (((IReadLockContainer)context).ContainerReadLock(fromContainer))
      {
        foreach (DataReference dref in
          context.Project.GetDataReferencesByType(fromContainer, "OutputParameter"))
        {
          outputParameterProperties[dref.Name] = context.Project.GetProperties(dref);
        }
      }
      {
        // One dictionary is reused, so each SetProperties call carries only IgnoreForFiltering.
        Dictionary<string, object> properties = new Dictionary<string, object>(4);
        using (((IWriteLockContainer)context).ContainerWriteLock(this.Container.ContainerReference))
        {
          foreach (DataReference dref in
            context.Project.GetDataReferencesByType(this.Container.ContainerReference, "OutputParameter"))
          {
            properties.Clear();
            // Each output parameter name here must also exist in the source container; the indexer
            // throws KeyNotFoundException otherwise.
            var outputParamProps = outputParameterProperties[dref.Name];
            properties["IgnoreForFiltering"] = outputParamProps["IgnoreForFiltering"];
            context.Project.SetProperties(dref, properties);
          }
        }
      }


    }

    /// <summary>
    /// Lazily yields member names in a fixed order. data must hold AutoStopType as a value that
    /// casts to int, and it is read only after the four core members are yielded.
    /// </summary>
    internal override IEnumerable<String> GetApplicableMembers(IDictionary<String, Object> data)
    {
      string[] coreModelMembers = new[] 
                                {
                                  "RestartMode",
                                  "LinearCorrelationType",
                                  "NumberSamples",
                                  "AutoStopType",
                                };
      foreach (var v in coreModelMembers)
        yield return v;

      // The value 1 is eEnableAutoStop. Example: 1 yields thirteen names, including the three
      // accuracy and frequency members and Converged; 0 yields nine.
      bool autoStopEnabled = (int)data["AutoStopType"] == 1;
      if (autoStopEnabled)
      {
        yield return "MeanValueAccuracy";
        yield return "StandardDeviationAccuracy";
        yield return "ConvergenceCheckFrequency";
      }
      // SampleSetSize is applicable in both modes; Converged follows only with auto stop.
      yield return "SampleSetSize";
      if (autoStopEnabled)
        yield return "Converged";
      yield return "RelevanceThreshold";

      // The filtering members always apply, whatever the auto stop setting.
      string[] relevanceMembers = new[] 
                                {
                                  "CorrelationFiltering",
                                  "R2ContributionFiltering",
                                  "MaximumNumberMajorInputs",
                                };
      foreach (var v in relevanceMembers)
        yield return v;
    }
    #endregion
  }
}
