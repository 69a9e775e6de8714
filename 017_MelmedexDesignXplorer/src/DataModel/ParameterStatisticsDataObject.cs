/*
 * Computes the distribution statistics of one parameter of a six-sigma metamodel and maintains two
 * companion parametric tables that convert between quantiles and probabilities in each direction.
 * SetupTables creates or reuses the tables and registers their three columns in the sheet map.
 * Update then copies the statistics from the solved model, bounds the editable columns with the
 * computed ranges, and runs the shared evaluation object once per table. The tabular-data members
 * read that sheet map and expose only the table selected by TableType. Delete and Dispose empty
 * the map, and Dispose also leaves it null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melviren.TabularData;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.DesignXplorer.Commands;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Static bridge named in the DataEntity attribute below, so the data-spec framework can ask
    /// which members apply from a property dictionary alone, without an instance.
    /// </summary>
    public static class ParameterStatisticsDataObjectMemberApplicabilityHandler
    {
        /// <summary>
        /// Ignores the type spec, object and context; the answer depends only on the IsUpToDate
        /// entry of data, which must be present.
        /// </summary>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, Object obj, 
            Dictionary<String, Object> data, IQueryContext context)
        {
            return ParameterStatisticsDataObject.GetApplicableMembers(data).ToArray<string>();
        }
    }


    /// <summary>
    /// Represents the statistics of a parameter 
    /// </summary>
    [Melmedex.Core.DataSpecs.DataEntity(EntityType, Exposure = ExposureLevel.Output,
        MemberApplicabilityHandler = typeof(ParameterStatisticsDataObjectMemberApplicabilityHandler),
        IsParameterizable = false)]
    public class ParameterStatisticsDataObject : IUpdatableEntityDataObjectImpl, IDXTabularData, ITabularData, IDisposable
    {
        /// <summary>
        /// Shared by the DataEntity attribute and the Description property.
        /// </summary>
        public const string EntityType = "ParameterStatistics";        

        private bool _isdisposed;

        [Melmedex.Core.DataSpecs.Spec(Exposure = ExposureLevel.Output)]
        public DataReference Parameter;
        [Melmedex.Core.DataSpecs.Spec(Exposure = ExposureLevel.Input)]
        public DataReference Model;
        /// <summary>
        /// Chooses which of the two tables GetSheetInfoIter exposes; any value other than these two
        /// exposes no sheet.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Label = "Probability Table", Group = "Statistics", Default = enumSixSigmaTableTypes.ProbabilityTable,
           Exposure = ExposureLevel.Output)]
        public enumSixSigmaTableTypes TableType;
        /// <summary>
        /// The statistic fields below are read-only outputs filled only by Update, all read at this
        /// parameter's position in the model's statistics; the min/max pairs also become column
        /// bounds through SetCustomSpec.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Mean", Group = "Statistics",
           Exposure = ExposureLevel.Output, ExpressionAllowed=false)]
        public Double Mean;
        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Standard Deviation", Group = "Statistics",
           Exposure = ExposureLevel.Output, ExpressionAllowed=false)]
        public Double StandardDeviation;
        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Skewness", Group = "Statistics",
           Exposure = ExposureLevel.Output, ExpressionAllowed=false)]
        public Double Skewness;
        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Kurtosis", Group = "Statistics",
           Exposure = ExposureLevel.Output, ExpressionAllowed=false)]
        public Double Kurtosis;
        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Shannon Entropy (Complexity)", Group = "Statistics",
           Exposure = ExposureLevel.Output, ExpressionAllowed=false)]
        public Double Entropy;
        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Signal-Noise Ratio (Smaller is Better)", Group = "Statistics",
           Exposure = ExposureLevel.Output, ExpressionAllowed=false)]
        public Double SignalNoiseSmall;
        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Signal-Noise Ratio (Nominal is Best)", Group = "Statistics",
           Exposure = ExposureLevel.Output, ExpressionAllowed=false)]
        public Double SignalNoiseNominal;
        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Signal-Noise Ratio (Larger is Better)", Group = "Statistics",
           Exposure = ExposureLevel.Output, ExpressionAllowed=false)]
        public Double SignalNoiseLarge;

        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Sigma Minimum", Group = "Statistics",
            Exposure = ExposureLevel.Output, ExpressionAllowed = false)]
        public Double SigmaMinimum;
        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Sigma Maximum", Group = "Statistics",
            Exposure = ExposureLevel.Output, ExpressionAllowed = false)]
        public Double SigmaMaximum;
        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Quantile Minimum", Group = "Statistics",
            Exposure = ExposureLevel.Output, ExpressionAllowed = false)]
        public Double QuantileMinimum;
        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Quantile Maximum", Group = "Statistics",
            Exposure = ExposureLevel.Output, ExpressionAllowed = false)]
        public Double QuantileMaximum;
        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Probability Minimum", Group = "Statistics",
            Exposure = ExposureLevel.Output, ExpressionAllowed = false)]
        public Double ProbabilityMinimum;
        [Melmedex.Core.DataSpecs.Spec(Access = SpecAccess.ReadOnly, Label = "Probability Maximum", Group = "Statistics",
            Exposure = ExposureLevel.Output, ExpressionAllowed = false)]
        public Double ProbabilityMaximum;   


        /// <summary>
        /// Table whose first column holds quantile values of the parameter; the X-to-Y evaluation
        /// fills probability and sigma level from them. SetupTables creates it when null.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Default = null, Exposure = ExposureLevel.Output)]
        public DataReference ProbabilityTable;

        /// <summary>
        /// Table whose first two columns hold probability and sigma level; the Y-to-X evaluation
        /// fills the parameter's quantile in the third.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Default = null, Exposure = ExposureLevel.Output)]
        public DataReference InvProbabilityTable;

        /// <summary>
        /// Chart tied to this parameter: Update sets the chart's Parameter property to this
        /// object's Parameter on each run, and Delete removes it when it is still alive.
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec(Default = null, Exposure = ExposureLevel.Output)]
        public DataReference StatisticsChart;

        /// <summary>
        /// Maps each registered table to its columns in insertion order; Update relies on that
        /// order (index 0, and index 1 in the inverse table) to find the columns to bound. Dispose
        /// sets it to null.
        /// </summary>
        Dictionary<ISheetInfo, List<IVariableInfo>> _mysheets = new Dictionary<ISheetInfo, List<IVariableInfo>>();


        public ParameterStatisticsDataObject(String name, DataObjectContainer container)
            : base(name, container)
        {
        }

        /// <summary>
        /// Recomputes everything unless already up to date. Each failed precondition (model missing
        /// or unloaded, not a six-sigma analysis, not solved, evaluation container not ready,
        /// parameter disabled or unbound) returns quietly and leaves IsUpToDate false, so a later
        /// call tries again; only exceptions set the error state.
        /// </summary>
        public void Update(IFullContext context)
        {
            if (IsUpToDate)
                return;

            try
            {
                // Cleared first so a stale error from an earlier failed run does not outlive a
                // successful one.
                ClearErrorMessage();

                //Model                
                SixSigmaModelDataObject model = context.Project.TryBind<SixSigmaModelDataObject>(Model);
                if (model == null || !model.IsLoaded)
                    return;

                //check MM Status        
                EvaluationContainer evalcontainer = Addin.GetEvaluationContainerObject(context, Model);
                enumMMSolveStatus status = model.AdaptedObject.SolveStatus;
                enumMetaModelNature mmnature = model.AdaptedObject.Nature;

                if (mmnature != enumMetaModelNature.mmnSixSigmaAnalysis)
                    return;

                if (status != enumMMSolveStatus.mmsSolved)
                    return;

                if (evalcontainer == null || !evalcontainer.IsInitializedForEvaluation)
                    return;

                // One evaluation object serves both table evaluations below; it is cleared before
                // reuse.
                DXEvaluationDataObject dxeval = Addin.GetEvaluationObject(context, Model, "MainEvaluation");
                dxeval.Clear();
                
                //Parameter
                InputParameterDataObject ipdo = context.Project.TryBind<InputParameterDataObject>(Parameter);
                // Only an input parameter can be disabled here; other parameter kinds bind to null
                // at this step and go on.
                if (ipdo != null && ipdo.Enabled == false)
                    return;
                DXParameterDataObject parameter = context.Project.TryBind<DXParameterDataObject>(Parameter);
                if (parameter == null)
                    return;

                using (context.ContainerWriteLock(StatisticsChart.Container))
                {
                    context.Project.SetProperty(StatisticsChart, "Parameter", Parameter);
                }
            
                //outputParameterID
                int outputParameterID = 0;
                // Walks the model's parameter set to turn the parameter ID into its zero-based
                // position, which the statistics accessors take. Example: if the parameter is
                // third, the first two items each add one and the third breaks with 2. If no ID
                // matches, the loop runs out and the counter equals the number of items visited.
                // The whole First/Next walk runs under Addin.Locker.
                lock (Addin.Locker)
                {
                    DXParameterSetHelper param = new DXParameterSetHelper();
                    param.ParameterSet = model.AdaptedObject.ParameterSet;
                    IParameterItf paramLight = param.First(256);
                    while (paramLight != null)
                    {
                        if (paramLight.ID == parameter.ID)
                            break;
                        else
                            paramLight = param.Next();
                        outputParameterID++;
                    }
                }
                // All fourteen values below come from this one statistics object at the same
                // position; Entropy is read from the Shannon accessor and the quantile range from
                // the plain Min and Max accessors.
                IDXStatistics stats = model.GetStatisticsInUnits(context);
                Mean = stats.get_Mean(outputParameterID);
                StandardDeviation = stats.get_StandardDeviation(outputParameterID);
                Skewness = stats.get_Skewness(outputParameterID);
                Kurtosis = stats.get_Kurtosis(outputParameterID);
                Entropy = stats.get_ShannonAbs(outputParameterID);
                SignalNoiseSmall = stats.get_SNSmall(outputParameterID);
                SignalNoiseNominal = stats.get_SNNominal(outputParameterID);
                SignalNoiseLarge = stats.get_SNLarge(outputParameterID);

                SigmaMinimum = stats.get_SigmaMin(outputParameterID);
                SigmaMaximum = stats.get_SigmaMax(outputParameterID);
                QuantileMinimum = stats.get_Min(outputParameterID);
                QuantileMaximum = stats.get_Max(outputParameterID);
                ProbabilityMinimum = stats.get_ProbabilityMin(outputParameterID);
                ProbabilityMaximum = stats.get_ProbabilityMax(outputParameterID);

                // The column lookups assume SetupTables has already registered each bound table in
                // _mysheets; an unregistered table makes the indexer throw, which lands in the
                // catch below. Columns of an unbound table stay null, and SetCustomSpec skips
                // them.
                ParametricTableVariable varParam = null;
                ParametricTableVariable varProba = null;
                ParametricTableVariable varSigma = null;
                var tableRef1 = context.Project.TryBind<ParametricTableDataObject>(ProbabilityTable);
                if (tableRef1 != null)
                {
                    varParam = _mysheets[tableRef1][0] as ParametricTableVariable;
                }
                var tableRef2 = context.Project.TryBind<ParametricTableDataObject>(InvProbabilityTable);
                if (tableRef2 != null)
                {
                    varProba = _mysheets[tableRef2][0] as ParametricTableVariable;
                    varSigma = _mysheets[tableRef2][1] as ParametricTableVariable;
                }
                SetCustomSpec(varParam, varProba, varSigma);

                //Evaluation : Probability Table
                Dictionary<string, object> props = new Dictionary<string, object>();
                // The same dictionary drives both evaluations; only EvaluationType and InputData
                // change between them, so OutputParameterID and ReturnType carry over.
                // OutputParameterID receives the parameter ID, not the position computed above.
                props.Add("OutputParameterID", parameter.ID);
                props.Add("ReturnType", enumEvaluatorReturnType.enumModelRespOnSampleData);
                props.Add("EvaluationType", enumEvaluatorAddlFlag.enumSixSigmaSpecifyXGetY);
                props.Add("InputData", ProbabilityTable);
                // Properties are written under the evaluation container's write lock; the
                // evaluation starts after that lock is released, and InvokeAndWait blocks until it
                // finishes.
                using (context.ContainerWriteLock(dxeval.Container.ContainerReference))
                {
                    context.Project.SetProperties(dxeval.GetDataReference(), props);
                }
                // First pass: X is given and Y computed, reading its input rows from
                // ProbabilityTable.
                RunEvaluationCommand.InvokeAndWait(context, dxeval.GetDataReference());

                //Evaluation : InvProbability Table
                props["EvaluationType"] = enumEvaluatorAddlFlag.enumSixSigmaSpecifyYGetX;
                // Second pass reverses the direction and reads its input rows from the inverse
                // table.
                props["InputData"] = InvProbabilityTable;
                using (context.ContainerWriteLock(dxeval.Container.ContainerReference))
                {
                    context.Project.SetProperties(dxeval.GetDataReference(), props);
                }
                RunEvaluationCommand.InvokeAndWait(context, dxeval.GetDataReference());


                // Set before signaling, so listeners that re-read properties, including through
                // GetApplicableMembers, see the statistics members as applicable.
                IsUpToDate = true;
                using (Container.LockForWrites(context))
                {
                    SignalPropertyChanges("IsUpToDate", "Mean", "StandardDeviation", "Skewness", "Kurtosis", "Entropy", 
                        "SignalNoiseSmall", "SignalNoiseNominal", "SignalNoiseLarge", "SigmaMinimum", "SigmaMaximum", "QuantileMinimum", "QuantileMaximum",
                        "ProbabilityMinimum", "ProbabilityMaximum");
                }
            }
            catch (Exception ex)
            {
                // Marks the object out of date with the error, traces it, and rethrows so the
                // caller still sees the failure.
                SetErrorState(UpdatableEntityState.OutOfDateWithError, ex);
                Melmedex.Utilities.TraceWriter.WriteLine(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Removes the owned tables and chart through commands, then drops their column
        /// registrations. Only references that are still alive are passed on, so a table or chart
        /// that is already gone is not deleted again.
        /// </summary>
        public void Delete(IProtectedContext context)
        {
            List<DataReference> tableRefs = new List<DataReference>(2);
            if (ProbabilityTable.IsAlive)
                tableRefs.Add(ProbabilityTable);
            if (InvProbabilityTable.IsAlive)
                tableRefs.Add(InvProbabilityTable);

            DeleteParametricTableCommand.InvokeAndWait(context, Model, tableRefs);
            if (StatisticsChart.IsAlive)
            {
                DeleteChartCommand.InvokeAndWait(context, Model, new DataReference[] { StatisticsChart });
            }
            ClearTabularData();
        }

        /// <summary>
        /// Creates the two tables on first use, otherwise reuses the stored references, and
        /// relabels them each time. Columns are added only when a table does not already have
        /// exactly three registered, so a repeat call on a configured object adds nothing;
        /// AddVariable also skips any column already listed. Does nothing when Parameter does not
        /// bind to a DX parameter.
        /// </summary>
        public void SetupTables(IFullContext context, String name)
        {
            DXParameterDataObject dxparam = context.Project.TryBind<DXParameterDataObject>(Parameter);
            if (dxparam == null)
            {
                Melmedex.Utilities.TraceWriter.WriteLine("Invalid DataReference Parameter '{0}",
                    Parameter != null ? Parameter.ToString() : "null");
                return;
            }

            //ProbabilityTable
            if (ProbabilityTable == null)
            {
                // The table name joins the caller's prefix, a fixed infix and the parameter name,
                // e.g. "Stats" + "ProbaTable" + "P1" gives "StatsProbaTableP1".
                ProbabilityTable = CreateParametricTableCommand.InvokeAndWait(context, Model, name + "ProbaTable" +
                    dxparam.Name);
            }
            ParametricTableDataObject probaTable = context.Project.TryBind<ParametricTableDataObject>(ProbabilityTable);
            probaTable.DisplayText = Message.Format("Quantile-Percentile Probability Table") +
                ":" + dxparam.DisplayText;            
            probaTable.AllowAddNewRow = true;
            probaTable.AllowRemoveRow = true;           
            ParametricTableVariable probaVar0 = null;
            if (GetVariableCount(probaTable) != 3)
            {
                // Column 0 is the parameter itself and the only editable input; columns 1 and 2
                // are read-only results of the X-to-Y evaluation. The order matters because Update
                // takes index 0 as the quantile column.
                probaVar0 = new ParametricTableVariable(context, 0, probaTable, Parameter);
                probaVar0.IsReadOnly = false;                
                probaVar0.Dependent = false;                
                AddVariable(probaTable, probaVar0);
                var probaVar1 = new ParametricTableVariable(context, 1, probaTable, null);
                probaVar1.IsReadOnly = true;
                probaVar1.Name = Message.Format("Probability");                
                AddVariable(probaTable, probaVar1);
                var probaVar2 = new ParametricTableVariable(context, 2, probaTable, null);
                probaVar2.IsReadOnly = true;
                probaVar2.Name = Message.Format("Sigma Level");
                AddVariable(probaTable, probaVar2);

            }
            probaTable.TriggerRefreshPropertyValues();

            //InvProbability            
            if (InvProbabilityTable == null)
            {
                InvProbabilityTable = CreateParametricTableCommand.InvokeAndWait(context, Model, name + "InvProbaTable" +
                    dxparam.Name);
            }
            ParametricTableDataObject invprobaTable = context.Project.TryBind<ParametricTableDataObject>(InvProbabilityTable);
            invprobaTable.DisplayText = Message.Format("Percentile-Quantile Probability Table") +
                ":" + dxparam.DisplayText;                        
            invprobaTable.AllowAddNewRow = true;
            invprobaTable.AllowRemoveRow = true;
            ParametricTableVariable invprobVar0 = null;
            ParametricTableVariable invprobVar1 = null;
            if (GetVariableCount(invprobaTable) != 3)
            {
                // The order is reversed here: probability and sigma level at indices 0 and 1 are
                // editable inputs, and the parameter at index 2 is the read-only result; Update
                // bounds indices 0 and 1.
                invprobVar0 = new ParametricTableVariable(context, 0, invprobaTable, null);
                invprobVar0.IsReadOnly = false;                
                invprobVar0.Dependent = false;
                invprobVar0.Name = Message.Format("Probability");                
                AddVariable(invprobaTable, invprobVar0);
                invprobVar1 = new ParametricTableVariable(context, 1, invprobaTable, null);
                invprobVar1.IsReadOnly = false;
                invprobVar1.Name = Message.Format("Sigma Level");
                AddVariable(invprobaTable, invprobVar1);
                var invprobVar2 = new ParametricTableVariable(context, 2, invprobaTable, Parameter);
                invprobVar2.IsReadOnly = true;
                AddVariable(invprobaTable, invprobVar2);

            }
            invprobaTable.TriggerRefreshPropertyValues();
            // Bounds are applied only when statistics exist. The variables stay null when a table
            // already had three columns, and SetCustomSpec skips null ones.
            if(IsUpToDate)
                SetCustomSpec(probaVar0, invprobVar0, invprobVar1);
        }

        /// <summary>
        /// Limits each non-null column to a range computed by Update: the quantile column to
        /// QuantileMinimum..QuantileMaximum, probability to the probability range and sigma level
        /// to the sigma range. A null argument leaves that column's existing spec as it is.
        /// </summary>
        public void SetCustomSpec(ParametricTableVariable varParam, ParametricTableVariable varProba, ParametricTableVariable varSigma)
        {            
            if (varParam != null)
            {
                varParam.CustomSpec = new RealSpec<double>
                {
                    Min = QuantileMinimum,
                    Max = QuantileMaximum
                };
            } 
            if (varProba != null)
            {
                varProba.CustomSpec = new RealSpec<double>
                {
                    Min = ProbabilityMinimum,
                    Max = ProbabilityMaximum
                };
            }
            if (varSigma != null)
            {
                varSigma.CustomSpec = new RealSpec<double>
                {
                    Min = SigmaMinimum,
                    Max = SigmaMaximum
                };
            }
        }

        /// <summary>
        /// Returns name/value display pairs for the applicable members, or an empty list while out
        /// of date. Only null and Double values are reported, so TableType, an enum, is applicable
        /// but never appears. The properties are copied under a read lock and formatted after it is
        /// released.
        /// </summary>
        public List<Pair<String, String>> GetActivePropertiesCurrentValues(IQueryContext context)
        {
            List<Pair<String, String>> result = new List<Pair<string, string>>();
            if (IsUpToDate)
            {
                ReadOnlyDictionary<String, Object> props;

                using (context.ContainerReadLock(GetDataReference().Container))
                {
                    props = context.Project.GetProperties(GetDataReference());
                }
                foreach (String member in GetApplicableMembers(props))
                {
                    Object o = props[member];
                    if (o == null)
                        result.Add(new Pair<string, string>(member, string.Empty));
                    else if (o is Double)
                    {
                        result.Add(new Pair<string, string>(member, Addin.GetDisplayString((Double)o)));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Always yields TableType; the fourteen statistics follow only when the IsUpToDate entry
        /// is true. That entry must exist and be a Boolean. Because this is an iterator, the check
        /// runs only when the sequence is enumerated.
        /// </summary>
        static internal IEnumerable<string> GetApplicableMembers(IDictionary<String, Object> data)
        {
            yield return "TableType";
            if ((Boolean)data["IsUpToDate"])
            {
                yield return "Mean";
                yield return "StandardDeviation";
                yield return "Skewness";
                yield return "Kurtosis";
                yield return "Entropy";
                yield return "SignalNoiseSmall";
                yield return "SignalNoiseNominal";
                yield return "SignalNoiseLarge";
                yield return "SigmaMinimum";
                yield return "SigmaMaximum";
                yield return "QuantileMinimum";
                yield return "QuantileMaximum";
                yield return "ProbabilityMinimum";
                yield return "ProbabilityMaximum";
            }
        }

        #region  IDXTabularData Members

        public String Description
        {
            get { return EntityType; }
        }

        /// <summary>
        /// Returns the first registered column: the parameter column in the probability table and
        /// the probability column in the inverse table. The sheet must be registered, or the
        /// indexer throws.
        /// </summary>
        public IVariableInfo GetPrimaryVariableInfo(ISheetInfo sheet)
        {
            if (_mysheets[sheet].Count == 0)
                return null;
            return _mysheets[sheet][0] as IVariableInfo;
        }

        /// <summary>
        /// Exposes at most one sheet, the registered table whose reference matches the choice in
        /// TableType. Keys that are not DataObjects are skipped. With no match an empty iterator is
        /// returned, so SheetCount is always 0 or 1.
        /// </summary>
        public ISheetInfoIter GetSheetInfoIter()
        {
            foreach (var shet in _mysheets.Keys)
            {
                var dataobject = shet as DataObject;
                if (dataobject != null)
                {
                    if ((dataobject.GetDataReference() == ProbabilityTable && TableType == enumSixSigmaTableTypes.ProbabilityTable) ||
                        (dataobject.GetDataReference() == InvProbabilityTable && TableType == enumSixSigmaTableTypes.InverseProbabilityTable))
                    return new SheetInfoIter(new List<ISheetInfo> { shet }.GetEnumerator());
                }
            }          
            return new SheetInfoIter(new List<ISheetInfo>().GetEnumerator());
        }

        /// <summary>
        /// Delegates to the column itself, which is expected to implement IDXVariableInfo.
        /// </summary>
        public IVariableDataIter GetVariableDataIter(ISheetInfo sheet, IVariableInfo variable)
        {
            return (variable as IDXVariableInfo).GetValueIterator();
        }

        /// <summary>
        /// Unlike GetPrimaryVariableInfo, returns null for an unregistered sheet instead of
        /// throwing.
        /// </summary>
        public IVariableInfoIter GetVariableInfoIter(ISheetInfo sheet)
        {
            List<IVariableInfo> varlist;
            if (_mysheets.TryGetValue(sheet, out varlist))
                return new VariableInfoIter(varlist.GetEnumerator());
            else
                return null;
        }

        public IQualifierIter QualifierList
        {
            get { return null; }
        }

        public int SheetCount
        {
            // Builds a new iterator on each read, so the count follows the current TableType.
            get { return GetSheetInfoIter().ToEnumerable().Count(); }
        }

        /// <summary>
        /// Null and already-registered sheets are ignored, so an existing column list is never
        /// replaced. A sheet that is an IDXSheetInfo gets this object as its provider.
        /// </summary>
        public void AddSheet(ISheetInfo sheet)
        {
            if (sheet != null && !_mysheets.ContainsKey(sheet))
            {
                _mysheets.Add(sheet, new List<IVariableInfo>());
                var dxsheetInfo = sheet as IDXSheetInfo;
                if (dxsheetInfo != null)
                    dxsheetInfo.Provider = GetDataReference();
            }
        }

        /// <summary>
        /// Registers the sheet if needed, then appends the column unless that column is already
        /// listed; its position in the list is the column index that Update relies on.
        /// </summary>
        public void AddVariable(ISheetInfo sheet, IVariableInfo var)
        {
            if (sheet != null && var != null)
            {
                AddSheet(sheet);
                if (!_mysheets[sheet].Contains(var))
                    _mysheets[sheet].Add(var);
            }
        }

        /// <summary>
        /// Empties every column list but keeps the sheets registered, so GetVariableCount then
        /// reports 0 for each of them.
        /// </summary>
        public void ClearSheetVariables()
        {
            if (_mysheets == null)
                return;

            foreach (KeyValuePair<ISheetInfo, List<IVariableInfo>> kvp in _mysheets)
            {
                kvp.Value.Clear();
            }
        }

        /// <summary>
        /// Also unregisters every sheet; afterwards GetSheetInfoIter yields nothing, and the
        /// indexer lookups in Update and GetPrimaryVariableInfo throw until SetupTables registers
        /// the tables again.
        /// </summary>
        public void ClearTabularData()
        {
            if (_mysheets == null)
                return;

            ClearSheetVariables();
            _mysheets.Clear();
        }

        /// <summary>
        /// Returns 0 for a null or unregistered sheet, which makes SetupTables add that table's
        /// columns again.
        /// </summary>
        public int GetVariableCount(ISheetInfo sheet)
        {
            List<IVariableInfo> varlist;
            if (sheet != null && _mysheets.TryGetValue(sheet, out varlist))
                return varlist.Count;

            return 0;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// A second call returns at once. After the first call _mysheets is null, so
        /// ClearSheetVariables and ClearTabularData return without doing anything.
        /// </summary>
        public void Dispose()
        {
            if (_isdisposed)
                return;

            ClearTabularData();
            _mysheets = null;

            _isdisposed = true;
        }

        #endregion
    }

}
