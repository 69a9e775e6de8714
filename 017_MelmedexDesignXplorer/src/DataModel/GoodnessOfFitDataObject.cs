/*
 * Maintains three read-only goodness-of-fit tables and a scatter chart for the meta-model in
 * Model, and exposes the tables as sheets of tabular data. The three tables cover learning points,
 * verification points and cross-validation on learning points. SetupTables creates or rebinds the
 * tables and gives each a name column plus one column per output that is neither derived nor a PDS
 * output. Update runs one shared evaluation object once per table and refreshes the chart. The
 * _mysheets map of sheets to columns is shared by the tabular-data members, Delete and Dispose,
 * and data events about the tables recompute AdvancedGoodnessOfFitAvailable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using Melviren.TabularData;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Framework;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melviren.ParameterManager;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities.FormatWriter;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The filter class named here returns an empty member list from GetApplicableMembers for any
    /// object, and the entity is neither parameterizable nor exposed.
    /// </summary>
    [DataEntity(EntityType, Label = "Goodness Of Fit", MemberApplicabilityHandler = typeof(NoDisplayTextPropFilter), IsParameterizable = false, Exposure = ExposureLevel.None)]
    public class GoodnessOfFitDataObject : IUpdatableEntityDataObjectImpl, IDXTabularData, ITabularData, IEventObserver, IDisposable
    {
        /// <summary>
        /// Used as the entity type name, as the type passed when each table is created, and as the
        /// tabular-data Description.
        /// </summary>
        public const string EntityType = "GoodnessOfFit";

        #region Private datamembers
        /// <summary>
        /// Maps each registered table sheet to its ordered columns; the first column added is the
        /// header "Name" column, which GetPrimaryVariableInfo returns. Dispose sets this map to
        /// null, which is why most tabular-data members guard against null.
        /// </summary>
        Dictionary<ISheetInfo, List<IVariableInfo>> _mysheets = new Dictionary<ISheetInfo, List<IVariableInfo>>();
        /// <summary>
        /// Makes Dispose idempotent; the second and later calls return at once.
        /// </summary>
        private bool _isdisposed;
        #endregion // Private datamembers

        #region Persisted properties
        /// <summary>
        /// Reference to the meta-model these tables describe; its container is used for read locks
        /// and as the source of the output parameters that become table columns.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public DataReference Model;

        /// <summary>
        /// Keys are references to input parameters and values their level values;
        /// GetDiscreteExpressionsAsDXSettings converts them to level indices and ExportData prints
        /// them as a comment line.
        /// </summary>
        [Spec(Exposure = ExposureLevel.None)]
        public Dictionary<DataReference, object> DiscreteExpressions;

        /// <summary>
        /// Learning-point table; SetupTables creates it when null, Update writes to it through the
        /// BasicGOF evaluation, and Delete removes it while it is alive.
        /// </summary>
        [Spec(Default = null, Exposure = ExposureLevel.Internal)]
        public DataReference GOFTable;

        /// <summary>
        /// Chart that Update creates when this reference is null and refreshes after the three
        /// evaluations; Delete removes it while it is alive.
        /// </summary>
        [Spec(Default = null, Exposure = ExposureLevel.Internal)]
        public DataReference ScatterChart;

        /// <summary>
        /// True only when the model's fitting type is NonRegressive; both Update and Receive set
        /// it, and Receive first resets it to false whenever the learning-point table's up-to-date
        /// state changes.
        /// </summary>
        [Spec(Default = false, Exposure = ExposureLevel.Internal)]
        public bool AdvancedGoodnessOfFitAvailable;

        /// <summary>
        /// Verification-point table, filled by the VPGOF evaluation in Update.
        /// </summary>
        [Spec(Default = null, Exposure = ExposureLevel.Internal)]
        public DataReference VPGOFTable;

        /// <summary>
        /// Cross-validation table, filled by the CVGOF evaluation in Update.
        /// </summary>
        [Spec(Default = null, Exposure = ExposureLevel.Internal)]
        public DataReference CVGOFTable;
        #endregion // Persisted properties

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Persisted name</param>
        /// <param name="container">Project data container for this object</param>
        public GoodnessOfFitDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
            // Subscribes to parametric-table data events; Receive keeps only EntityModified events
            // about this object's three tables, and Dispose removes the subscription.
            EventManager.FrameworkInstance.SubscribeData(this, "ParametricTable", (string)null, null);
        }

        /// <summary>
        /// Set while a v1 object still needs the recomputation triggered by
        /// ProcessAugmentedPersistedData; Update clears it after a full run.
        /// </summary>
        private bool _stillAtPreviousVersion = false;
        /// <summary>
        /// Reports the persisted version while an upgrade is still pending, and 2 otherwise, so the
        /// object keeps its old version until Update has recomputed the tables.
        /// </summary>
        public override int Version
        {
            get
            {
                // Support upgrade from v1
                if (_stillAtPreviousVersion)
                {
                    return PersistedVersion;
                }
                return 2;
            }
        }

        public override void ProcessAugmentedPersistedData(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs,
            IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);

            // Only v1 objects are inspected. A v1 object whose model uses least squares and
            // finished solving is marked out of date, so its tables are recomputed on the next
            // update. Any other model state, or a model that does not bind, leaves the object as
            // loaded.
            if (PersistedVersion < 2)
            {
                // In v1 when we had a GoodnessOfFit for the MSO on a LeastSquares Methods
                // We need to recompute with upgrate for save as completed projects
                ResponseSurfaceModelDataObject model =
                    context.Project.TryBind<ResponseSurfaceModelDataObject>(Model);

                if (model != null)
                {
                    enumMMSolveStatus status = model.SolveStatus;
                    enumFittingType type = model.FittingType;
                    enumMMSolveStatus expected = enumMMSolveStatus.Update_Completed;
                    if (type == enumFittingType.LeastSquares &&
                        status == expected)
                    {
                        IsUpToDate = false;
                        _stillAtPreviousVersion = true;
                    }
                }
            }
        }

        /// <summary>
        /// Update Table Content
        /// </summary>
        /// <param name="context"></param>
        public void Update(IFullContext context)
        {
            // Any exception puts the object into the OutOfDateWithError state, is traced, and is
            // rethrown so the caller still sees the failure.
            try
            {
                // Clear error message
                ClearErrorMessage();

                // Get an Evaluation Object
                EvaluationContainer groupEO = Addin.GetEvaluationContainerObject(context, this.Model);

                // Retrieve the table target, use it to get datas
                IDXMetaModel metamodel
                    = context.Project.TryBind<IDXMetaModel>(this.Model);
                if (metamodel == null)
                {
                    // When the model does not bind as a meta-model, nothing is evaluated and
                    // IsUpToDate is left as it was.
                    return;
                }

                // Get the MM solve status, it must be updated
                enumMMSolveStatus status = metamodel.SolveStatus;
                enumMetaModelNature metaModelNature = metamodel.Nature;

                if (ScatterChart == null)
                {
                    // The chart is created before the model nature and solve status are checked,
                    // so even a model whose tables are not computed gets a chart.
                    CreateGoodnessOfFitChartCommand.InvokeAndWait(context, this.GetDataReference(),
                        this.DisplayText, enumChartType.GoodnessOfFit);
                }

                // Only Response Surface has a goodness of fit table
                if (metaModelNature == enumMetaModelNature.eResponseSurface)
                {
                    // The tables are computed only after a completed solve or one that ended with
                    // an error. Any other status, or a missing evaluation container, returns
                    // without error and without marking the object up to date.
                    if (status == enumMMSolveStatus.Update_Completed ||
                        status == enumMMSolveStatus.DownToDate_with_error)
                    {
                        if (groupEO != null)
                        {
                            // Goodness of fit at learning points works for all fitting types
                            // Basic Goodness of fit, only one evaluator
                            DXEvaluationDataObject basicGoodnessOfFitEvalObj = Addin.GetEvaluationObject(
                                context, Model, "MainEvaluation");

                            // A single evaluation object is reused for all three runs; it is
                            // cleared before each configuration so results from the previous run
                            // do not carry over.
                            basicGoodnessOfFitEvalObj.Clear();

                            // The input stays this object's reference for all three runs; only the
                            // evaluation type and the output table change between them.
                            Dictionary<string, object> evalProperties = new Dictionary<string, object>(4);
                            evalProperties[DXEvaluator.CPropertyReturnType] = enumEvaluatorReturnType.Tabular;
                            evalProperties["EvaluationType"] = enumEvaluatorAddlFlag.BasicGOF;
                            evalProperties[DXEvaluator.CPropertyInputData] = this.GetDataReference();
                            evalProperties[DXEvaluator.CPropertyOutputData] = this.GOFTable;

                            // The write lock on the evaluation object's container is held only
                            // while its properties are set, and is released before the evaluation
                            // runs.
                            using (context.ContainerWriteLock(basicGoodnessOfFitEvalObj.Container.ContainerReference))
                            {
                                context.Project.SetProperties(
                                    basicGoodnessOfFitEvalObj.GetDataReference(),
                                    evalProperties);
                            }

                            RunEvaluationCommand.InvokeAndWait(context, basicGoodnessOfFitEvalObj.GetDataReference());

                            basicGoodnessOfFitEvalObj.Clear();

                            // VP Goodness of Fit, only one evaluator
                            evalProperties["EvaluationType"] = enumEvaluatorAddlFlag.VPGOF;
                            evalProperties[DXEvaluator.CPropertyOutputData] = this.VPGOFTable;

                            using (context.ContainerWriteLock(basicGoodnessOfFitEvalObj.Container.ContainerReference))
                            {
                                context.Project.SetProperties(
                                    basicGoodnessOfFitEvalObj.GetDataReference(),
                                    evalProperties);
                            }

                            RunEvaluationCommand.InvokeAndWait(context, basicGoodnessOfFitEvalObj.GetDataReference());
                            basicGoodnessOfFitEvalObj.Clear();

                            // Cross-Validation Goodness of Fit, only one evaluator
                            evalProperties["EvaluationType"] = enumEvaluatorAddlFlag.CVGOF;
                            evalProperties[DXEvaluator.CPropertyOutputData] = this.CVGOFTable;

                            using (context.ContainerWriteLock(basicGoodnessOfFitEvalObj.Container.ContainerReference))
                            {
                                context.Project.SetProperties(
                                    basicGoodnessOfFitEvalObj.GetDataReference(),
                                    evalProperties);
                            }

                            RunEvaluationCommand.InvokeAndWait(context, basicGoodnessOfFitEvalObj.GetDataReference());

                            // Update plot
                            if (ScatterChart.IsAlive)
                            {
                                Addin.UpdateResults(context, ScatterChart, null, true);
                            }

                            // The fitting type is read under a read lock on the model container;
                            // only the NonRegressive type enables the advanced goodness of fit.
                            using (context.ContainerReadLock(Model.Container))
                            {
                                enumFittingType type = (enumFittingType)context.Project.GetProperty(Model, ResponseSurfaceModelDataObject.PropertyFittingType);

                                AdvancedGoodnessOfFitAvailable = (type == enumFittingType.NonRegressive);
                            }

                            // It's up to date
                            IsUpToDate = true;
                            // The object reaches this point only after all three evaluations ran,
                            // so a pending v1 upgrade is complete and Version reports 2 again.
                            _stillAtPreviousVersion = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.SetErrorState(UpdatableEntityState.OutOfDateWithError, e);
                TraceWriter.WriteLine(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Managed by CommandContext
        /// </summary>
        /// <param name="context"></param>
        public void Delete(IFullContext context)
        {
            // Each owned table and the chart are deleted only when they are set and still alive,
            // so entities that were already removed are skipped.
            if (GOFTable != null && GOFTable.IsAlive)
            {
                DeleteParametricTableCommand.InvokeAndWait(context, Model, new DataReference[] { GOFTable });
            }

            if (VPGOFTable != null && VPGOFTable.IsAlive)
            {
                DeleteParametricTableCommand.InvokeAndWait(context, Model, new DataReference[] { VPGOFTable });
            }

            if (CVGOFTable != null && CVGOFTable.IsAlive)
            {
                DeleteParametricTableCommand.InvokeAndWait(context, Model, new DataReference[] { CVGOFTable });
            }

            if (ScatterChart != null && ScatterChart.IsAlive)
            {
                DeleteChartCommand.InvokeAndWait(context, Model, new DataReference[] { ScatterChart });
            }

            // The in-memory sheet map is emptied after the entities are deleted, so no sheet still
            // points at a deleted table.
            ClearTabularData();
        }

        #region Utility functions
        /// <summary>
        /// Create the IDXSettings from discrete Parameters saved in this GoodnessOfFit
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public IDXSettings GetDiscreteExpressionsAsDXSettings(IQueryContext context)
        {
            IDXSettings dxSettings = new DXSettings();
            InputParameterDataObject iParam;

            // Entries whose key no longer binds to an input parameter, or whose parameter is not
            // discrete, are skipped and add no setting.
            foreach (var pair in this.DiscreteExpressions)
            {
                iParam = context.Project.TryBind<InputParameterDataObject>(pair.Key);

                if (iParam != null)
                {
                    if (iParam.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                    {
                        // Each setting is keyed by the parameter ID and holds, as a double, the
                        // index that GetIndexOfLevel returns for the stored level value.
                        dxSettings.put_Setting(iParam.ID, (double)iParam.GetIndexOfLevel(pair.Value));
                    }
                }
            }

            return dxSettings;
        }

        /// <summary>
        /// The same steps run for each of the three tables. A missing reference is created through
        /// a command, and the bound table is made read-only with fixed rows and given its title.
        /// The table is then registered as a sheet of this object, its columns are rebuilt when
        /// needed, and a property refresh is triggered. Existing references are reused, so a
        /// repeated call keeps the tables and only rechecks their columns.
        /// </summary>
        public void SetupTables(IFullContext context)
        {
            if (GOFTable == null)
            {
                this.GOFTable = CreateParametricTableCommand.InvokeAndWait(context, this.Model, EntityType);
            }

            ParametricTableDataObject newTableObject = context.Project.TryBind<ParametricTableDataObject>(this.GOFTable);
            newTableObject.IsReadOnly = true;
            newTableObject.AllowAddNewRow = false;
            newTableObject.AllowRemoveRow = false;
            newTableObject.DisplayText = Message.Format("Goodness Of Fit for Learning Points");

            this.AddSheet(newTableObject);
            CreateParametricVariablesForParametricTable(context, GOFTable);
            newTableObject.TriggerRefreshPropertyValues();

            if (VPGOFTable == null)
            {
                this.VPGOFTable = CreateParametricTableCommand.InvokeAndWait(context, this.Model, EntityType);
            }

            ParametricTableDataObject verifTableObject = context.Project.TryBind<ParametricTableDataObject>(this.VPGOFTable);
            verifTableObject.IsReadOnly = true;
            verifTableObject.AllowAddNewRow = false;
            verifTableObject.AllowRemoveRow = false;
            verifTableObject.DisplayText = Message.Format("Goodness Of Fit for Verification Points");

            this.AddSheet(verifTableObject);
            CreateParametricVariablesForParametricTable(context, VPGOFTable);
            verifTableObject.TriggerRefreshPropertyValues();

            if (CVGOFTable == null)
            {
                this.CVGOFTable = CreateParametricTableCommand.InvokeAndWait(context, this.Model, EntityType);
            }

            ParametricTableDataObject CVTableObject = context.Project.TryBind<ParametricTableDataObject>(this.CVGOFTable);
            CVTableObject.IsReadOnly = true;
            CVTableObject.AllowAddNewRow = false;
            CVTableObject.AllowRemoveRow = false;
            CVTableObject.DisplayText = Message.Format("Goodness Of Fit for Cross-Validation on Learning Points");

            this.AddSheet(CVTableObject);
            CreateParametricVariablesForParametricTable(context, CVGOFTable);
            CVTableObject.TriggerRefreshPropertyValues();
        }

        private void CreateParametricVariablesForParametricTable(
            IFullContext context, DataReference table)
        {
            ParametricTableDataObject paraTable = context.Project.TryBind<ParametricTableDataObject>(table);
            List<DataReference> outparams = new List<DataReference>();
            // Both the container read lock and the Addin.Locker lock are held while the outputs
            // are listed, because the NoLock variant is called here.
            using (context.ContainerReadLock(Model.Container))
            lock (Addin.Locker)
            {
                foreach (DataReference dr in Addin.GetOutputsFromContainerNoLock(context, this.Model.Container))
                {
                    IParameterItf currentOutput = context.Project.Bind<IParameterItf>(dr);
                    // Derived outputs and PDS outputs are excluded, so only the remaining outputs
                    // become columns.
                    if (!UnmanagedParameterHelper.IsDerived(currentOutput) &&
                        !UnmanagedParameterHelper.IsPDSOutput(currentOutput))
                    {
                        outparams.Add(dr);
                    }
                }
            }

            // The expected column count is one header column plus one per output. For example,
            // with 3 outputs a table that already has 4 columns is left unchanged, and any other
            // non-zero count causes the columns to be rebuilt.
            int totalVariables = GetVariableCount(paraTable);
            //Each column then each sample per column (+1 sample for qualifier row)
            if (outparams.Count() == 0)
            {
                //nothing to check only cleaning needs to be done
                if (totalVariables > 0)
                {
                    // With no outputs, existing columns are cleared and the method returns, so no
                    // header column is added either.
                    this.ClearSheetVariables();
                }
                return;
            }
            else if (totalVariables == outparams.Count() + 1)
            {
                return;
            }
            else
            {
                if (totalVariables > 0)
                {
                    this.ClearSheetVariables();
                }
            }
            // The header column is added first, so it becomes the primary variable that
            // GetPrimaryVariableInfo reports.
            ParametricTableHeaderVariable outputs
                = new ParametricTableHeaderVariable(Message.Format("Name"), paraTable);
            this.AddVariable(paraTable, outputs);
            int nbSamples = 0;
            foreach (DataReference prm in outparams)
            {
                // Adding column inforrmation
                ParametricTableVariable var
                    = new ParametricTableVariable(context, nbSamples++, paraTable, prm);
                // Marks the column as not holding parameter values.
                var.DataAreParameterValues = false;
                this.AddVariable(paraTable, var);
            }
        }

        /// <summary>
        /// Maps a coefficient of determination to a rating from -3 to 3, with each threshold
        /// inclusive at its upper bound. For example, 0.8 gives -3, 0.92 gives 0, 0.97 gives 1, and
        /// 0.995 gives 3.
        /// </summary>
        public static int CalculateCoefDetRating(double val)
        {
            if (val <= 0.8)
                return -3;
            if (val <= 0.85)
                return -2;
            if (val <= 0.9)
                return -1;
            if (val <= 0.94)
                return 0;
            if (val <= 0.97)
                return 1;
            if (val <= 0.99)
                return 2;
            return 3;
        }

        /// <summary>
        /// Maps a maximum relative residual in percent to a rating from 3 down to -3, with each
        /// threshold inclusive, so a smaller residual gets a higher rating. For example, 1.0 gives
        /// 3, 3.5 gives 1, 10.0 gives 0, and 30 gives -3.
        /// </summary>
        public static int CalculateMaxRelResRating(double percentVal)
        {
            if (percentVal <= 1.0)
                return 3;
            if (percentVal <= 2.0)
                return 2;
            if (percentVal <= 5.0)
                return 1;
            if (percentVal <= 10.0)
                return 0;
            if (percentVal <= 15.0)
                return -1;
            if (percentVal <= 25.0)
                return -2;
            return -3;
        }
        #endregion

        #region IDXTabularData implementation
        public string Description
        {
            get { return GoodnessOfFitDataObject.EntityType; }
        }

        /// <summary>
        /// Returns the first column of the sheet, which is the "Name" header column added by
        /// CreateParametricVariablesForParametricTable, or null when the sheet has no columns or
        /// the object is disposed.
        /// </summary>
        public IVariableInfo GetPrimaryVariableInfo(ISheetInfo sheet)
        {
            if (_mysheets == null)
                return null;
            if (_mysheets[sheet].Count == 0)
                return null;
            return _mysheets[sheet][0];
        }

        public ISheetInfoIter GetSheetInfoIter()
        {
            if (this._mysheets == null)
                return null;
            // Iterates over the registered sheets in dictionary order.
            return new SheetInfoIter(_mysheets.Keys.GetEnumerator());
        }

        public IVariableDataIter GetVariableDataIter(ISheetInfo sheet, IVariableInfo variable)
        {
            // The values come from the variable's own iterator; the sheet argument is not
            // consulted.
            return (variable as IDXVariableInfo).GetValueIterator();
        }

        /// <summary>
        /// Returns null for a disposed object or for a sheet that was never added, rather than an
        /// empty iterator.
        /// </summary>
        public IVariableInfoIter GetVariableInfoIter(ISheetInfo sheet)
        {
            if (_mysheets == null)
                return null;

            List<IVariableInfo> ivars;
            if (_mysheets.TryGetValue(sheet, out ivars) == false)
                return null;

            return new VariableInfoIter(ivars.GetEnumerator());
        }

        /// <summary>
        /// This object provides no qualifiers.
        /// </summary>
        public IQualifierIter QualifierList
        {
            get { return null; }
        }

        public int SheetCount
        {
            get { return _mysheets == null ? 0 : this._mysheets.Count; }
        }

        /// <summary>
        /// Null sheets and sheets already present are ignored. A new sheet starts with no columns
        /// and, if it is an IDXSheetInfo, records this object's reference as its provider.
        /// </summary>
        public void AddSheet(ISheetInfo sheet)
        {
            if (sheet != null && !_mysheets.ContainsKey(sheet))
            {
                _mysheets.Add(sheet, new List<IVariableInfo>());
                IDXSheetInfo idxSheet = sheet as IDXSheetInfo;
                if (idxSheet != null)
                    idxSheet.Provider = GetDataReference();
            }
        }

        /// <summary>
        /// Registers the sheet if needed, so a column can be added without a prior AddSheet call; a
        /// column already present is not added twice.
        /// </summary>
        public void AddVariable(ISheetInfo sheet, IVariableInfo var)
        {
            if (sheet != null && var != null)
            {
                this.AddSheet(sheet);
                if (_mysheets[sheet].Contains(var) == false)
                    _mysheets[sheet].Add(var);
            }
        }

        /// <summary>
        /// Empties the column list of every sheet but keeps the sheets registered.
        /// </summary>
        public void ClearSheetVariables()
        {
            if (_mysheets != null)
            {
                foreach (var pair in _mysheets)
                    pair.Value.Clear();
            }
        }

        /// <summary>
        /// Removes both the columns and the sheets; Delete and Dispose call this.
        /// </summary>
        public void ClearTabularData()
        {
            if (_mysheets != null)
            {
                ClearSheetVariables();
                _mysheets.Clear();
            }
        }

        /// <summary>
        /// Returns 0 for a null sheet or one that is not registered.
        /// </summary>
        public int GetVariableCount(ISheetInfo sheet)
        {
            List<IVariableInfo> ivars = null;
            if (sheet != null)
            {
                if (_mysheets.TryGetValue(sheet, out ivars))
                    return ivars.Count;
            }
            return 0;
        }
        #endregion // IDXTabularData implementation

        #region Events
        public void Receive(IEvent eventInfo)
        {
            StandardDataEvent evtObj = eventInfo as StandardDataEvent;

            // Only EntityModified data events are handled, and the first data entity decides which
            // table the event is about.
            if (evtObj != null && evtObj.Name == DXEvents.EntityModified)
            {
                if (evtObj.GetDataEntities()[0] == GOFTable)
                {
                    // Browse properties to update value or list property
                    ReadOnlyCollection<string> propsName = (ReadOnlyCollection<string>)evtObj.GetData(StandardDataEvent.DATA_PROPERTIES);

                    // Runs only when the table's up-to-date state is among the modified
                    // properties. The flag is reset first, so it stays false unless the table is
                    // up to date and the model's fitting type is NonRegressive.
                    if (propsName.Contains(PropertyIsUpToDate))
                    {
                        AdvancedGoodnessOfFitAvailable = false;

                        IProtectedContext writeContext = (IProtectedContext)evtObj.GetData(StandardDataEvent.DATA_COMMANDCONTEXT);

                        // Without a command context there is no project to read, so the flag stays
                        // false.
                        if (writeContext == null)
                        {
                            // Read properties can be called during a save as process for example
                            // OR during a read context because of an individual test
                            return;
                        }

                        if (GOFTable.IsAlive)
                        {
                            using (writeContext.ContainerReadLock(GOFTable.Container))
                            {
                                // A table that is not up to date leaves the flag false.
                                if (!(bool)writeContext.Project.GetProperty(GOFTable, PropertyIsUpToDate))
                                {
                                    return;
                                }
                            }

                            using (writeContext.ContainerReadLock(this.Model.Container))
                            {
                                enumFittingType type = (enumFittingType)writeContext.Project.GetProperty(this.Model, ResponseSurfaceModelDataObject.PropertyFittingType);

                                AdvancedGoodnessOfFitAvailable = (type == enumFittingType.NonRegressive);
                            }
                        }
                    }
                }
                else if (evtObj.GetDataEntities()[0] == VPGOFTable)
                {
                    RefreshTableProperties(evtObj, VPGOFTable);
                }
                else if (evtObj.GetDataEntities()[0] == CVGOFTable)
                {
                    RefreshTableProperties(evtObj, CVGOFTable);
                }
            }
        }

        /// <summary>
        /// Handles the VP and CV tables. When their up-to-date state changes and a command context
        /// is present, the table's properties are read under a read lock on the table's container,
        /// provided the table is still alive.
        /// </summary>
        private void RefreshTableProperties(StandardDataEvent dataEvt, DataReference tableRef)
        {
            ReadOnlyCollection<string> propsName = (ReadOnlyCollection<string>)dataEvt.GetData(StandardDataEvent.DATA_PROPERTIES);

            if (propsName.Contains(PropertyIsUpToDate))
            {
                IProtectedContext writeContext = (IProtectedContext)dataEvt.GetData(StandardDataEvent.DATA_COMMANDCONTEXT);

                if (writeContext == null)
                {
                    // Read properties can be called during a save as process for example
                    // OR during a read context because of an individual test
                    return;
                }

                if (tableRef.IsAlive)
                {
                    using (writeContext.ContainerReadLock(tableRef.Container))
                    {
                        writeContext.Project.GetProperties(tableRef);
                    }
                }
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Removes the event subscription made in the constructor, clears and drops the sheet map,
        /// and sets _isdisposed so that later calls return at once.
        /// </summary>
        public void Dispose()
        {
            if (_isdisposed)
                return;
            if (EventManager.FrameworkInstance.IsObserverSubscribed(this))
            {
                EventManager.FrameworkInstance.Unsubscribe(this);
            }
            ClearTabularData();
            // After this, the null-guarded tabular-data members return null or 0.
            _mysheets = null;
            _isdisposed = true;
        }
        #endregion // IDisposable Members

        /// <summary>
        /// Builds export lines. An optional comment line lists the discrete parameter values,
        /// followed by a header of column names and then one line per non-null table row. A comment
        /// line with the response name is inserted whenever the response name changes from one row
        /// to the next.
        /// </summary>
        public List<LineFields> ExportData(IQueryContext context)
        {
            List<LineFields> lines = new List<LineFields>();

            if(DiscreteExpressions.Any())
            {
                string line = "# " + Message.Format("Discrete parameter values:");
                foreach (var pair in DiscreteExpressions)
                {
                    // All pairs are appended to one string with no separator after the label. For
                    // example, pairs A=1 and B=2 produce the formatted label followed by "A = 1,B
                    // = 2,".
                    line += pair.Key.DataIdentifier.Name + " = " + pair.Value.ToString()+",";
                }

                LineFields lineData = new LineFields(line);
                lines.Add(lineData);
            }

            // The first entry of the returned list is the header row of name and reference pairs,
            // and only the names are exported; the remaining entries are data rows.
            List<object> trl = GoodnessOfFitTableHelper.GetTableRowsList(context, this, false);
            List<object> header = trl[0] as List<object>;
            LineFields varNames = new LineFields(); 

            using (context.ContainerReadLock(this.Model.Container))
            {
                //Write the variable names
                varNames.AddRange(header.Cast<Pair<string, DataReference>>().Select(col => col.First));
            }
            lines.Add(varNames);
            // Starts empty, so the first row with a response name always gets a comment line.
            string currentResponseName = string.Empty;
            int nbrows = trl.Count;
            // Starts at index 1, after the header row.
            for (int r = 1; r < nbrows; r++)
            {
                //the row data
                List<object> row = trl[r] as List<object>;
                if (row != null)
                {
                    LineFields rowdata = new LineFields();

                    foreach (object foo in row)
                    {
                        // A cell is either a pair of strings, holding the response name and a text
                        // value, or a pair of a double and a nullable int, of which only the
                        // double is exported.
                        Pair<string, string> twoStringsRow = foo as Pair<string, string>;
                        Pair<double, int?> datarow = foo as Pair<double, int?>;

                    if (twoStringsRow != null)
                    {
                        //Add the comment/variable name linefield if it changed 
                        if (!twoStringsRow.First.Equals(currentResponseName))
                        {
                                currentResponseName = twoStringsRow.First;
                                LineFields commentLine = new LineFields();
                                commentLine.Add("# " + twoStringsRow.First);
                                lines.Add(commentLine);
                        }
                        rowdata.Add(twoStringsRow.Second);
                    }

                    else if (datarow != (Pair<double, int?>)null)
                    {
                        rowdata.Add(datarow.First);
                    }
                }

                    lines.Add(rowdata);
                }

                
            }
            return lines;

        }
    }

    #region Utility class to remove displaytext from member filter in properties list
    /// <summary>
    /// Named as the member-applicability handler in the entity's DataEntity attribute.
    /// </summary>
    public static class NoDisplayTextPropFilter
    {
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj,
            Dictionary<string, object> data, IQueryContext context)
        {
            // An empty array means no members are reported as applicable, whatever the type spec,
            // object or context passed in.
            return new string[] { };
        }
    }
    #endregion
}
