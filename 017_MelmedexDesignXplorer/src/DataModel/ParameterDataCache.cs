namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.DesignXplorer.API.Common;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using Melviren.ParameterManager.Unmanaged;

    /// <summary>
    /// This class serve as a cache that is refreshed when Parameters change. It contains information about the parameters
    /// i.e. how many are Input, Output etc... The main scope is to limit the access to DS.
    /// </summary>
    public class ParameterDataCache : PropertiesChanged<ParameterDataCache>, IDisposable
    {
        #region Locally cached attributes

        /// <summary>
        /// Keyed per input parameter: false when its lower and upper bounds are approximately
        /// equal.
        /// </summary>
        private readonly Dictionary<DataReference, bool> _isRangeValidByInput = new Dictionary<DataReference, bool>();
        /// <summary>
        /// Holds only parameters whose error message is non-empty.
        /// </summary>
        private readonly Dictionary<DataReference, string> _hasErrorMessage = new Dictionary<DataReference, string>();
        /// <summary>
        /// Only enabled continuous design variables using manufacturable values get an entry: true
        /// when they have fewer than two levels.
        /// </summary>
        private readonly Dictionary<DataReference, bool> _fewerThanTwoLevelsPerUsability = new Dictionary<DataReference, bool>();

        #endregion

        #region Private fields

        private bool _isDisposed;

        #region 'Parameter count' properties

        private int _enabledParamCount;
        private int _enabledInputCount;
        private int _enabledOutputCount;
        private int _enabledDirectOutputCount;
        private int _enabledDerivedCount;
        private int _disabledInputCount;
        private bool _hasDisabledInput;

        #endregion

        #region 'Input by type' properties

        private int _enabledDesignVariableCount;
        private int _enabledRandomVariableCount;
        private int _enabledContinuousCount;
        private int _enabledDiscreteCount;
        private int _enabledContinuousManufacturableCount;

        #endregion

        #region 'Parameter has' properties
                
        private bool _hasDesignVariable;
        private bool _hasRandomVariable;
        private bool _hasInput;
        private bool _hasOutput;
        private bool _hasDirectOutput;
        private bool _hasDerivedOutput;
        private bool _hasContinuous;
        private bool _hasDiscrete;
        private bool _hasUsability;
        private bool _hasDirectCustomOutput;

        #endregion

        #region State

        // Indicates if the use of the container (and as a consequence of the cache) has been suspended.
        private bool _isSuspended;

        // Indicates if the refresh has completed with success.
        private bool _isRefreshed;

        // Indicates the refresh is in process.
        private bool _isRefreshing;

        #endregion

        #endregion

        #region Private properties

        // A convenience property to access the DataContainer of the cache.
        private DataObjectContainer Container { get; set; }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets an integer indicating the number of enabled parameters in the system.
        /// </summary>
        public int EnabledParameterCount { get { this.CheckAndRefresh(); return this._enabledParamCount; } }

        /// <summary>
        /// Gets an integer indicating the number of enabled input parameters in the system.
        /// </summary>
        public int EnabledInputCount { get { this.CheckAndRefresh(); return this._enabledInputCount; } }

        /// <summary>
        /// Gets an integer indicating the number of enabled output parameters in the system.
        /// </summary>
        public int EnabledOutputCount { get { this.CheckAndRefresh(); return this._enabledOutputCount; } }

        /// <summary>
        /// Gets an integer indicating the number of enabled direct output parameters in the system.
        /// </summary>
        public int EnabledDirectOutputCount { get { this.CheckAndRefresh(); return this._enabledDirectOutputCount; } }

        /// <summary>
        /// Gets an integer indicating the number of enabled derived output parameters in the system.
        /// </summary>
        public int EnabledDerivedOutputCount { get { this.CheckAndRefresh(); return this._enabledDerivedCount; } }

        /// <summary>
        /// Gets an integer indicating the number of disabled input parameters in the system.
        /// </summary>
        public int DisabledInputCount { get { this.CheckAndRefresh(); return this._disabledInputCount; } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one disabled input parameter.
        /// </summary>
        public bool HasDisabledInput { get { this.CheckAndRefresh(); return _hasDisabledInput; } }

        /// <summary>
        /// Gets an integer indicating the number of enabled design variables in the system.
        /// </summary>
        public int EnabledDesignVariableCount { get { this.CheckAndRefresh(); return this._enabledDesignVariableCount; } }

        /// <summary>
        /// Gets an integer indicating the number of enabled random variables in the system.
        /// </summary>
        public int EnabledRandomVariableCount { get { this.CheckAndRefresh(); return this._enabledRandomVariableCount; } }

        /// <summary>
        /// Gets an integer indicating the number of enabled continuous parameters in the system.
        /// </summary>
        public int EnabledContinuousCount { get { this.CheckAndRefresh(); return this._enabledContinuousCount; } }

        /// <summary>
        /// Gets an integer indicating the number of enabled discrete parameters in the system.
        /// </summary>
        public int EnabledDiscreteCount { get { this.CheckAndRefresh(); return this._enabledDiscreteCount; } }

        /// <summary>
        /// Gets an integer indicating the number of enabled parameters (continuous with manufacturable not continuous values) in the system.
        /// </summary>
        public int EnabledUsabilityCount { get { this.CheckAndRefresh(); return this._enabledContinuousManufacturableCount; } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one design variable.
        /// </summary>
        public bool HasDesignVariable { get { this.CheckAndRefresh(); return this._hasDesignVariable; } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one random variable.
        /// </summary>
        public bool HasRandomVariable { get { this.CheckAndRefresh(); return this._hasRandomVariable; } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one input parameter.
        /// </summary>
        public bool HasInput { get { this.CheckAndRefresh(); return this._hasInput; } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one output parameter.
        /// </summary>
        public bool HasOutput { get { this.CheckAndRefresh(); return this._hasOutput; } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one direct output parameter.
        /// </summary>
        public bool HasDirectOutput { get { this.CheckAndRefresh(); return this._hasDirectOutput; } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one derived output parameter.
        /// </summary>
        public bool HasDerivedOutput { get { this.CheckAndRefresh(); return this._hasDerivedOutput; } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one continuous parameter.
        /// </summary>
        public bool HasContinuous { get { this.CheckAndRefresh(); return this._hasContinuous; } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one discrete parameter.
        /// </summary>
        public bool HasDiscrete { get { this.CheckAndRefresh(); return this._hasDiscrete; } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one continuous parameter with manufacturable values.
        /// </summary>
        public bool HasContinuousWithManufacturableValues { get { this.CheckAndRefresh(); return this._hasUsability; } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one PDS output parameter. Always false.
        /// </summary>
        public bool HasPDSOutput { get { return false; } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one direct custom output parameter.
        /// </summary>
        public bool HasDirectCustomOutput { get { this.CheckAndRefresh(); return this._hasDirectCustomOutput; } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one input parameter with invalid ranges.
        /// </summary>
        public bool HasInputWithInvalidRange { get { this.CheckAndRefresh(); return _isRangeValidByInput.Any(item => (item.Value == false)); } }

        /// <summary>
        /// Gets a boolean indicating whether the system contains at least one parameter with an error message.
        /// </summary>
        public bool HasParameterWithErrorMessage { get { this.CheckAndRefresh(); return _hasErrorMessage.Count > 0; } }

        /// <summary>
        /// Gets a boolean indicating if a manufacturable usability parameter has less than two levels.
        /// </summary>
        public bool HasUsabilityWithFewerThanTwoLevels { get { this.CheckAndRefresh(); return _fewerThanTwoLevelsPerUsability.Any(item => (item.Value == true)); } }

        /// <summary>
        /// Gets an indication of what state the cache is.
        /// </summary>
        public bool IsSuspended
        {
            get
            {
                return this._isSuspended;
            }

            internal set
            {
                _isSuspended = value;
            }
        }

        #endregion

        #region Constructor.
        
        /// <summary>
        /// Initializes an instance of the parameter data cache.
        /// </summary>
        /// <param name="container">The data containe to be used by this instance.</param>
        public ParameterDataCache(DataObjectContainer container)
        {
            // The base class snapshots typeof(ParameterDataCache) properties read from this
            // instance.
            this.PropertiesOwner = this;
            this.Container = container;
            this._isRefreshed = false;
            if (this.Container != null)
            {
                // The callbacks are attached before the first refresh, so no later container
                // change is missed.
                this.Container.EntitiesCreated += new EntitiesCreatedHandler(_container_EntitiesCreated);
                this.Container.EntitiesDeleted += new EntitiesDeletedHandler(_container_EntitiesDeleted);
                this.Container.EntityModified += new EntityModifiedHandler(_container_EntityModified);
                // A null context is passed. If any parameter is not yet loaded, _isRefreshed stays
                // false and the first property read retries.
                RefreshCache(null, "constructor");
            }
            // This runs after the first refresh, so IsSuspended is false from here on whatever the
            // refresh did.
            _isSuspended = false;
        }
        #endregion

        /// <summary>
        /// Callback for when a data object is modified.
        /// </summary>
        /// <param name="sender">The sending data container.</param>
        /// <param name="id">The id of the modified data object.</param>
        /// <param name="propertyNames">The changed properties.</param>
        /// <param name="memberPaths">The changed member paths.</param>
        /// <param name="propChangeUsages">The spec usages of the changed properties.</param>
        /// <param name="memberPathChangeUsages">The spec usages of the changed member paths.</param>
        /// <param name="isUnderlyingDataModified">Whether the underlying data was modified.</param>
        private void _container_EntityModified(IDataContainer sender, TypeNamePair id, string[] propertyNames, string[] memberPaths, Dictionary<string, SpecUsage> propChangeUsages, Dictionary<string, SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified)
        {
            // While suspended, edits are ignored entirely. Nothing marks them for a later refresh.
            if (this._isSuspended)
                return;

            bool needRefresh = false;

            if(id.Type == "InputParameter")
            {
                // These properties change which counter an input falls in, so only a full recount
                // keeps the counts consistent.
                needRefresh = propertyNames.Any(propName => (string.Equals(propName,"Enabled")
                || string.Equals(propName,"Nature")
                || string.Equals(propName,"Type" )
                || string.Equals(propName,"UseManufacturableValues" )
                || string.Equals(propName,"AllowUncertainty" )
                )
                );

                if (needRefresh == false)
                {
                    // A bound edit alters only range validity and the level flag. Those two
                    // entries are patched in place and the event is raised, without a full
                    // recount.
                    if (propertyNames.Any(propName => (string.Equals(propName,"LowerBound") || string.Equals(propName,"UpperBound"))))
                    {
                        // Only inputs already registered by a full refresh are updated, so a
                        // disabled or discrete input gets no entry here.
                        CheckInputRange(sender, id);
                        CheckNumberofLevels(sender, id);
                        // The snapshot was taken at the last full refresh, so the event carries
                        // only the summary values that differ from it.
                        FireEventIfPropertiesChanged(CurrentContext.AsQueryContext);
                    }
                    // check number of levels
                    else if (propertyNames.Any(propName => (string.Equals(propName, "NumberOfLevels"))))
                    {
                        CheckNumberofLevels(sender, id);
                        FireEventIfPropertiesChanged(CurrentContext.AsQueryContext);
                    }
                }
            }
            else if(id.Type == "OutputParameter")
            {
                // Switching between derived and direct moves an output from one counter to the
                // other.
                needRefresh = propertyNames.Contains("IsDerived");
            }
            if (needRefresh == true)
            {
                RefreshCache(CurrentContext.AsQueryContext, "EntityModified");
            }
        }

        /// <summary>
        /// Callback for when data objects are deleted.
        /// </summary>
        /// <param name="sender">The sending data container.</param>
        /// <param name="entities">The ids of all the deleted entities.</param>
        /// <param name="states">The state of the deleted entities.</param>
        private void _container_EntitiesDeleted(IDataContainer sender, IEnumerable<TypeNamePair> entities, Dictionary<TypeNamePair, Dictionary<string, object>> states)
        {
            if (this._isSuspended)
                return;

            // Both parameter kinds feed the counts. Deleting any other entity type leaves the
            // cache untouched.
            bool needRefresh = entities.Any(pair => (string.Equals(pair.Type, "InputParameter") || string.Equals(pair.Type, "OutputParameter")));

            if(needRefresh == true)
                RefreshCache(CurrentContext.AsQueryContext, "EntitiesDeleted");
        }

        /// <summary>
        /// Callback for when data objects are created.
        /// </summary>
        /// <param name="sender">The sending data container.</param>
        /// <param name="entities">The ids of all the created entities.</param>
        private void _container_EntitiesCreated(IDataContainer sender, IEnumerable<TypeNamePair> entities)
        {
            if (this._isSuspended)
                return;

            bool needRefresh = entities.Any(pair => (string.Equals(pair.Type, "InputParameter") || string.Equals(pair.Type, "OutputParameter")));
            if(needRefresh == true)
                RefreshCache(CurrentContext.AsQueryContext, "EntitiesCreated");
        }

        #region Other methods (private, internal)
        
        /// <summary>
        /// Refreshes the cache. It is responsible to detect changes in 
        /// properties that are part of the ParameterDataCache.
        /// </summary>
        internal void RefreshCache(IQueryContext context, string reason)
        {
            // While this flag is set, CheckAndRefresh returns at once. The snapshot, ToString and
            // the trace all call the public getters, and this keeps them from recursing into
            // another refresh.
            _isRefreshing = true;
            try
            {

            // The snapshot is taken before the fields are reset, so that the comparison after
            // recomputing sees the old values.
            StorePropertiesSnapshot();

            // Reset all cached properties.
            _enabledParamCount = 0;
            _enabledInputCount = 0;
            _enabledOutputCount = 0;
            _enabledDirectOutputCount = 0;
            _enabledDerivedCount = 0;
            _disabledInputCount = 0;
            _hasDisabledInput = false;

            _enabledDesignVariableCount = 0;
            _enabledRandomVariableCount = 0;
            _enabledContinuousCount = 0;
            _enabledDiscreteCount = 0;
            _enabledContinuousManufacturableCount = 0;

            _hasDesignVariable = false;
            _hasRandomVariable = false;
            _hasInput = false;
            _hasOutput = false;
            _hasDirectOutput = false;
            _hasDerivedOutput = false;
            _hasContinuous = false;
            _hasDiscrete = false;
            _hasUsability = false;
            _hasDirectCustomOutput = false;

            _isRangeValidByInput.Clear();
            _hasErrorMessage.Clear();
            _fewerThanTwoLevelsPerUsability.Clear();
            
            if(this.Container != null)
            {
                #region Compute properties for Input parameters
                // Set optimistically. Any unloaded parameter or failed reference lookup clears it,
                // and the event is then skipped.
                _isRefreshed = true;
                var parameters = this.Container.GetDataObjectsByType<InputParameterDataObject>();
                foreach (InputParameterDataObject parameter in parameters)
                {
                    if (!parameter.IsLoaded)
                    {
                        this._isRefreshed = false;
                        // The remaining inputs and all outputs are skipped. The counts are partial
                        // until a later refresh succeeds.
                        break;
                    }

                    ReadOnlyDictionary<string, object> map = parameter.GetProperties();

                    bool enabled = (bool)map["Enabled"];

                    if (enabled)
                    {
                        this._enabledParamCount++;
                        this._enabledInputCount++;
                        this._hasInput = true;

                        // Anything other than SimTypeDV is counted as a random variable.
                        enumSimulationType type = (enumSimulationType)map["Type"];
                        InputParameterDataObject.enumParameterNature nature = (InputParameterDataObject.enumParameterNature)map["Nature"];

                        if (type == enumSimulationType.SimTypeDV)
                        {
                            this._enabledDesignVariableCount++;
                            this._hasDesignVariable = true;

                            switch (nature)
                            {
                                case InputParameterDataObject.enumParameterNature.eNatureContinuous:
                                    if ((bool)map["UseManufacturableValues"])
                                    {
                                        this._enabledContinuousManufacturableCount++;
                                        this._hasUsability = true;
                                        // Read only when manufacturable values are in use, for
                                        // example 1 level gives true and 3 levels give false.
                                        int numberOfLevels = (int)map["NumberOfLevels"];
                                        try
                                        {
                                            this._fewerThanTwoLevelsPerUsability.Add(parameter.GetDataReference(), numberOfLevels < 2);
                                        }
                                        catch (InvalidOperationException)
                                        {
                                            // Unlike the range lookup further down, this failure
                                            // does not stop the loop. Counting continues, but the
                                            // event is suppressed.
                                            this._isRefreshed = false;
                                        }
                                    }
                                    else
                                    {
                                        this._enabledContinuousCount++;
                                        this._hasContinuous = true;
                                    }
                                    break;

                                case InputParameterDataObject.enumParameterNature.eNatureDiscrete:
                                    this._enabledDiscreteCount++;
                                    this._hasDiscrete = true;
                                    break;
                            }
                        }
                        else
                        {
                            this._enabledRandomVariableCount++;
                            this._hasRandomVariable = true;
                        }

                        // The range is checked for every enabled continuous input, whether it is a
                        // design or a random variable, and whatever its manufacturable setting.
                        if (nature == InputParameterDataObject.enumParameterNature.eNatureContinuous)
                        {
                            double lowerBound = (double)map["LowerBound"];
                            double upperBound = (double)map["UpperBound"];
                            try
                            {
                                // Example: bounds 100 and 100.000000001 differ by 1e-9, and the
                                // tolerance is 100 × 1e-10 = 1e-8, so the range is marked invalid.
                                _isRangeValidByInput.Add(parameter.GetDataReference(), !ApproximatelyEqual(lowerBound, upperBound, 0.0000000001));
                            }
                            catch (InvalidOperationException)
                            {
                                this._isRefreshed = false;
                                // This break leaves the whole input loop, so later inputs are not
                                // counted.
                                break;
                            }
                        }
                    }
                    else
                    {
                        _disabledInputCount++;
                        _hasDisabledInput = true;
                    }

                    // Error messages.
                    string message = string.Empty;
                    // Access to the unmanaged parameter is serialized through the shared Addin
                    // lock.
                    lock (Addin.Locker)
                    {
                        // Error messages are collected for disabled inputs as well.
                        message = UnmanagedParameterHelper.GetStringAttributeByName(parameter.AdaptedObject, "ParameterErrorMessage", "ParameterErrorMessage");
                    }
                    if (!string.IsNullOrEmpty(message))
                    {
                        _hasErrorMessage.Add(parameter.GetDataReference(), message);
                    }
                }
                #endregion

                #region Compute properties for Output parameters
                // Outputs are counted only if every input was loaded and no reference lookup
                // failed.
                if(_isRefreshed)
                {
                    var paramters = Container.GetDataObjectsByType<OutputParameterDataObject>();
                    foreach (OutputParameterDataObject parameter in paramters)
                    {
                        if (!parameter.IsLoaded)
                        {
                            this._isRefreshed = false;
                            break;
                        }

                        // Outputs have no enabled flag here, so every loaded output counts as
                        // enabled.
                        this._enabledParamCount++;
                        this._enabledOutputCount++;
                        this._hasOutput = true;

                        if (parameter.IsDerived)
                        {
                            this._enabledDerivedCount++;
                            this._hasDerivedOutput = true;
                        }
                        else
                        {
                            this._enabledDirectOutputCount++;
                            this._hasDirectOutput = true;

                            if (parameter.IsDirectCustom)
                                _hasDirectCustomOutput = true;
                        }

                        // Error messages
                        string message = string.Empty;
                        lock (Addin.Locker)
                        {
                            message = UnmanagedParameterHelper.GetStringAttributeByName(parameter.AdaptedObject, "ParameterErrorMessage", "ParameterErrorMessage");
                        }
                        if (!string.IsNullOrEmpty(message))
                        {
                            _hasErrorMessage.Add(parameter.GetDataReference(), message);
                        }
                    }
                }
                #endregion
            }

            // The event is raised only after a complete refresh. A failed one leaves the snapshot
            // taken above as the baseline.
            if(this._isRefreshed)
                this.FireEventIfPropertiesChanged(context);

            // Tracing comes before clearing _isRefreshing, so ToString reads the fields without
            // triggering another refresh.
            this.WriteTrace(reason);
            }
            catch
            {
                _isRefreshed = false;
                throw;
            }
            finally
            {
                _isRefreshing = false;
            }
        }

        /// <summary>
        /// Wrties the trace for the refresh operation.
        /// </summary>
        /// <param name="reason">The reason for the cache refreshing</param>
        private void WriteTrace(string reason)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            sb.AppendLine("@@  Refresh ParamDataCache with reason: " + reason);
            if (_isRefreshed)
            {
                sb.Append(ToString()); 
            }
            else
            {
                sb.AppendLine("@@ Refresh has failed");
            }
            sb.AppendLine("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");

            TraceWriter.Write(sb.ToString());
        }

        /// <summary>
        /// Checks whether the cache is refreshed. If not, it performs a refresh.
        /// Throws if the cache still could not be refreshed.
        /// </summary>
        private void CheckAndRefresh()
        {
            // A re-entrant read during a refresh returns whatever the fields hold at that moment.
            if(_isRefreshing)
                return;

            if(!_isRefreshed)
                this.RefreshCache(CurrentContext.AsQueryContext, "get property");

            // This throws only when a refresh attempted from this call or an earlier one still
            // could not load every parameter.
            if (!_isRefreshed)
                throw new Exception("Can't refresh the state of the Parameter Data Cache.");
        }

        /// <summary>
        /// Check whether two double values are to be considered approximately equal within a certain height-relative epsilon.
        /// </summary>
        /// <param name="a">A number.</param>
        /// <param name="b">Another number.</param>
        /// <param name="epsilon">The epsilon to use to compare a and b.</param>
        /// <returns>A boolean indicating if a and b are equal within epsilon.</returns>
        /// <see href="http://stackoverflow.com/questions/3749808/relative-difference-between-two-floating-point-numbers"/>
        private static bool ApproximatelyEqual(double a, double b, double epsilon)
        {
            // The tolerance is relative to the larger magnitude, for example 1000 versus
            // 1000.0000001 gives a diff of 1e-7, which is within 1000 × 1e-10 = 1e-7, so they
            // count as equal.
            double absA = System.Math.Abs(a);
            double absB = System.Math.Abs(b);
            double diff = System.Math.Abs(a - b);

            // Shortcut, handles infinities
            if (diff < 1e-16) 
                return true;

            // This catches exactly one infinite value. Two equal infinities give a NaN diff, and
            // every test then fails, so the result is false.
            if (diff > double.MaxValue) 
                return false;

            if (absB > absA)
                return diff <= absB * epsilon;
            else
                return diff <= absA * epsilon;
        }

        /// <summary>
        /// Checks whether or not an input parameter is constant and updates the state of the cached _isRangeValidByInput instance.
        /// </summary>
        /// <param name="sender">The data container triggering the check.</param>
        /// <param name="id">The id of the data object to check.</param>
        private void CheckInputRange(IDataContainer sender, TypeNamePair id)
        {
            // The sender must be a DataObjectContainer, otherwise container is null and the next
            // line throws.
            DataObjectContainer container = sender as DataObjectContainer;
            ReadOnlyDictionary<string, object> properties = container.GetProperties(id);
            double lowerBound = (double)properties["LowerBound"];
            double upperBound = (double)properties["UpperBound"];
            DataReference reference = container.GetDataObject(id).GetDataReference();
            if (_isRangeValidByInput.ContainsKey(reference))
            {
                _isRangeValidByInput[reference] = !ApproximatelyEqual(lowerBound, upperBound, 0.0000000001);
            }
        }

        private void CheckNumberofLevels(IDataContainer sender, TypeNamePair id)
        {
            DataObjectContainer container = sender as DataObjectContainer;
            ReadOnlyDictionary<string, object> properties = container.GetProperties(id);
            int numberOfLevels = (int)properties["NumberOfLevels"];
            // Only inputs already registered by a full refresh are updated. Levels never add new
            // entries here.
            if (_fewerThanTwoLevelsPerUsability.ContainsKey(container.GetDataObject(id).GetDataReference()))
            {
                _fewerThanTwoLevelsPerUsability[container.GetDataObject(id).GetDataReference()] = numberOfLevels < 2;
            }
        }


        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            // Repeated calls do nothing.
            if (this._isDisposed)
            {
                return;   
            }

            try
            {
                // release managed resources

                if (this.Container != null)
                {
                    // A new delegate over the same instance method compares equal, so this removes
                    // the handler attached in the constructor.
                    this.Container.EntitiesCreated -= new EntitiesCreatedHandler(this._container_EntitiesCreated);
                    this.Container.EntitiesDeleted -= new EntitiesDeletedHandler(this._container_EntitiesDeleted);
                    this.Container.EntityModified -= new EntityModifiedHandler(this._container_EntityModified);
                    // With no container, a later refresh finds nothing to count and leaves the
                    // flags as they are.
                    this.Container = null;
                }
            }
            catch (Exception exc)
            {
                // Failures are only traced. The object is still marked disposed in the finally
                // block.
                TraceWriter.WriteLine("Exception catched when trying to dispose parameter data cache : {0}.", exc.ToString());
            }
            finally
            {
                // This is set even when unsubscribing failed, so a second Dispose will not retry
                // it.
                this._isDisposed = true;
            }
        }

        #endregion
    }
}
