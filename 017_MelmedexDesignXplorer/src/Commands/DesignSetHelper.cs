/*
 * Converts parameter values between a DesignXplorer design set, where values are keyed by
 * parameter ID in an IParameterSetItf, and a project design point, where values are keyed by
 * DataReference. It also compares the two sides to decide whether they match. Each parameter is
 * mapped once through GetManagedParameter, which caches a LightParameter holding the project
 * reference plus the unit and quantity attributes; GetDisabledValues, GetInputValues,
 * UpdateDesignSet and CheckEnabledInputValues all go through that map. GetInputValues turns
 * design-set numbers into Quantity values. UpdateDesignSet copies design-point values back into
 * the design set, derives its solved and failed flags and failure text, and may relink a ROM
 * snapshot file. AreInputParameterValuesEqual and CheckEnabledInputValues decide whether a design
 * set matches a design point or needs new bounds or levels. Parameter-set access happens under the
 * shared Addin.Locker, and the disabled-value map is built once and kept.
 */
using Locale = Melmedex.Core.Locale;
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.IO;
using System.Linq;

using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Units;
using Melviren.ComponentSystem;
using Melmedex.ParameterManager;
using Melmedex.DesignXplorer.Commands.Apip;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.Utils;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.ACT.Core;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Holds per-model state: the context, the model reference, the parameter set resolved from the
    /// parametric context, and two lazily filled caches. A helper built without a usable context or
    /// model has no parameter set, so GetInputValues returns null and GetDisabledValues throws.
    /// </summary>
    public class DesignSetHelper
    {
        #region Private Fields

        /// <summary>
        /// Filled on the first call to GetDisabledValues and not rebuilt afterwards. It maps each
        /// disabled input's project parameter to a Quantity of its initial value.
        /// </summary>
        private Dictionary<DataReference, object> _disabledValues = null;
        /// <summary>
        /// Keyed by whatever object was passed to GetManagedParameter, either a string ID or an
        /// IParameterItf instance, so the two ways of reaching one parameter are stored as separate
        /// entries. Guarded by _locker.
        /// </summary>
        private readonly Dictionary<object, LightParameter<DataReference>> _mapUnmanaged2Managed = new Dictionary<object, LightParameter<DataReference>>();
        private readonly IParameterSetItf _parameterSet = null;
        private readonly IDXContext _dxcontext = null;
        private readonly DataReference _model = null;
        /// <summary>
        /// Guards only _mapUnmanaged2Managed; access to the parameter set elsewhere is serialized
        /// with Addin.Locker instead.
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// Set only by EnableParametersCache. When true, CheckEnabledInputValues reuses per-input
        /// property dictionaries instead of reading them from the project on every call.
        /// </summary>
        private bool _useParametersCache = false;
        /// <summary>
        /// Null until EnableParametersCache runs. Entries are removed only by ClearParametersCache,
        /// never automatically.
        /// </summary>
        private Dictionary<DataReference, ReadOnlyDictionary<string, object>> _parametersPropertiesCache = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Resolves the parameter set by taking the "ParametricContext" source entity of the
        /// model's container and binding it to IDXContext. If the context or model is null, or no
        /// such entity exists, _dxcontext and _parameterSet stay null.
        /// </summary>
        public DesignSetHelper(IQueryContext context, DataReference model)
        {
            // The 'as' cast leaves Context null when the given context is not an
            // IProtectedContext; GetInputValues then throws.
            Context = context as IProtectedContext;
            _model = model;

            if (context != null && model != null)
            {
                DataReference parametric = Addin.GetSourceEntity(context, model.Container, "ParametricContext");

                if (parametric != null)
                {
                    _dxcontext = context.Project.Bind<IDXContext>(parametric);
                    _parameterSet = _dxcontext.ParameterSet;
                }
            }

            // Read once at construction, so later changes to the feature state do not reach this
            // helper.
            SupportInterruptedParameterState = Features.Current.GetFeatureState("Framework.InterruptedParameterState").IsEnabled;
        }

        /// <summary>
        /// Takes an already bound DX context. It does not read the interrupted-state feature, so
        /// SupportInterruptedParameterState stays false unless set internally. _model also stays
        /// null, which makes CheckEnabledInputValues and FindExistingDesignSet throw.
        /// </summary>
        public DesignSetHelper(IDXContext context, IProtectedContext protectedContext)
        {
            Context = protectedContext;
            _dxcontext = context;
            // ParameterSet is read immediately, so a null context throws here.
            _parameterSet = _dxcontext.ParameterSet;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Settable after construction. All project reads and locks in this class go through it,
        /// and GetInputValues throws when it is null.
        /// </summary>
        public IProtectedContext Context { get; set; }

        /// <summary>
        /// Supports interrupted parameter state from 181
        /// </summary>
        public bool SupportInterruptedParameterState { get; internal set; } = false;

        #endregion

        #region Public Methods
        /// <summary>
        /// Enables the use of the properties cache. For use by client code only.
        /// </summary>
        public void EnableParametersCache()
        {
            // Calling this again keeps the existing dictionary, so entries cached earlier survive.
            _useParametersCache = true;

            if (_parametersPropertiesCache == null)
            {
                _parametersPropertiesCache = new Dictionary<DataReference, ReadOnlyDictionary<string, object>>();
            }
        }

        /// <summary>
        /// Clears the cache.
        /// </summary>
        public void ClearParametersCache()
        {
            // Does nothing when the cache was never enabled. Clearing empties the cache but leaves
            // caching switched on.
            if (_parametersPropertiesCache != null)
            {
                _parametersPropertiesCache.Clear();
            }
        }

        /// <summary>
        /// Uses double-checked locking on Addin.Locker. The unlocked null test skips the lock once
        /// the map exists, and the second test inside the lock returns a map that another thread
        /// built meanwhile. The local dictionary is assigned to _disabledValues only after it is
        /// fully filled, so readers never see a partial map.
        /// </summary>
        private Dictionary<DataReference, object> GetDisabledValues()
        {
            if (_disabledValues == null)
            {
                lock (Addin.Locker)
                {
                    if (_disabledValues != null)
                    {
                        return _disabledValues;
                    }

                    // parameter set may be null
                    if (_parameterSet == null)
                    {
                        // CheckDesignPointInputValues reaches this when there is no parameter set,
                        // and its catch block wraps the exception in a user-readable failure.
                        throw new NullReferenceException("_parameterSet");
                    }

                    Dictionary<DataReference, object> disabledValues = new Dictionary<DataReference, object>();

                    int count = _parameterSet.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        IParameterItf managedParameter = _parameterSet[i];
                        // Only inputs that are disabled count, and their initial value becomes a
                        // fixed constraint. That value is converted to double, so a disabled
                        // discrete input is stored as a numeric Quantity too.
                        if (managedParameter.IsInput() && managedParameter.IsDisabled())
                        {
                            double initialValue = Convert.ToDouble(managedParameter.GetParameterInitialValue());
                            LightParameter<DataReference> dsParameter = GetManagedParameter(managedParameter);
                            // For example, an initial value of 5 on a parameter whose WB2Units
                            // attribute is "mm" gives Quantity(5, "mm"), keyed by the project
                            // parameter reference.
                            Quantity quantity = new Quantity(initialValue, dsParameter.Unit);
                            disabledValues.Add(dsParameter.Parameter, quantity);
                        }
                    }

                    _disabledValues = disabledValues;
                }
            }

            return _disabledValues;
        }

        /// <summary>
        /// Inputs the values.
        /// </summary>
        /// <returns></returns>
        public Dictionary<DataReference, object> GetInputValues(IDesignSet designset)
        {
            // Checked before the parameter set so that a missing Context throws, even on a helper
            // that has no parameter set and would otherwise return null.
            if (Context == null)
            {
                throw new NullReferenceException("Context");
            }

            if (_parameterSet == null)
            {
                return null;
            }

            // The design set's input count is only the initial capacity; the dictionary grows as
            // disabled values are appended below.
            Dictionary<DataReference, object> rawInputs = new Dictionary<DataReference, object>(designset.InputCount);

            lock (Addin.Locker)
            {
                int count = this._parameterSet.Count;
                for (int i = 0; i < count; ++i)
                {
                    IParameterItf managedParameter = this._parameterSet[i];
                    // Only enabled, assignable parameters are read from the design set. Disabled
                    // inputs are added after the lock with their initial values from
                    // GetDisabledValues, so the result holds both kinds.
                    if (!managedParameter.Disabled && managedParameter.Access == ParameterAccess.eAssignable)
                    {
                        LightParameter<DataReference> dsParameter = GetManagedParameter(managedParameter);
                        // Parameters with no matching project parameter are skipped without any
                        // error.
                        if (dsParameter.Parameter != null)
                        {
                            object obj = designset.GetParameterValue(managedParameter.ID);
                            // Discrete values are stored as the raw design-set object. Continuous
                            // values must be boxed doubles, because the unboxing cast throws on
                            // any other type; they are then wrapped with the parameter's unit.
                            if (managedParameter.IsDiscrete())
                            {
                                rawInputs.Add(dsParameter.Parameter, obj);
                            }
                            else
                            {
                                double value = (double)obj;
                                rawInputs.Add(dsParameter.Parameter, new Quantity(value, dsParameter.Unit));
                            }
                        }
                    }
                }
            }

            // Add constraints
            foreach (var kvp in GetDisabledValues())
            {
                // The loop above skipped parameters flagged Disabled, so these entries supply the
                // fixed initial values for them. A key already present would make Add throw.
                rawInputs.Add(kvp.Key, kvp.Value);
            }

            return rawInputs;
        }

        /// <summary>
        /// Link the snapshot to the correct design point (unique) and put information into the <see cref="IDesignSet" />.
        /// Delete previous one if required.
        /// </summary>
        /// <param name="designPoint">The destination design point.</param>
        /// <param name="designSet">The design set to link as the snapshot.</param>
        /// <param name="isUpToDate">Whether the snapshot is up to date or not.</param>
        public void LinkRomSnapshot(DataReference designPoint, IDesignSet designSet, bool isUpToDate)
        {
            // Does nothing unless the model binds to a DOEModelDataObject flagged for ROM builder
            // use.
            DOEModelDataObject modelObject = this.Context.Project.TryBind<DOEModelDataObject>(_model);
            if (modelObject != null && modelObject.IsDOEforRomBuilder)
            {
                // Construct the path of the designSnapshotX.jdb        
                string dxsnappath = RomBuilderUtilities.GetSnapshotPath(this.Context, modelObject.Container.ContainerReference);
                // newSnapshotPath is where a snapshot for this design point is looked for. It is
                // used only in the branches that first check that the file exists.
                string newSnapshotName = RomBuilderUtilities.BuildDesignPointSnapshotFileName(this.Context, designPoint);
                string newSnapshotPath = Path.Combine(dxsnappath, newSnapshotName);

                DataReference viewerType = GetFileTypeQuery.InvokeAndWait(this.Context, "DesignXplorerSnapshotFileType");

                // There are three outcomes. A tagged set that is out of date loses its old file
                // registration and its tag. A tagged set that is up to date, with a new file
                // present, has the new file moved onto the old name, so the tag and registration
                // still point to it. An untagged, up-to-date set with a new file gets it under a
                // fresh name, which is then tagged, registered and associated.
                if (designSet.HasTag("SnapshotPath"))
                {
                    string oldSnapshotName = (string)designSet.GetTag("SnapshotPath");
                    string oldSnapshotPath = Path.Combine(dxsnappath, oldSnapshotName);
                    DataReference oldSnapshotReference = GetRegisteredFileQuery.InvokeAndWait(this.Context, oldSnapshotPath);
                    // The old file is detached from the container before being unregistered. The
                    // tag is removed even when no registered file was found for the old path.
                    if (!isUpToDate)
                    {
                        // delete the previous !                    
                        if (oldSnapshotReference != null)
                        {
                            DisassociateFileWithContainerCommand.InvokeAndWait(this.Context, oldSnapshotReference, modelObject.Container.ContainerReference);
                            UnregisterFileCommand.InvokeAndWait(this.Context, oldSnapshotReference, true, true);
                        }

                        designSet.RemoveTag("SnapshotPath");
                    }
                    else if (File.Exists(newSnapshotPath))
                    {
                        // File.Move fails when the destination exists, so the old file is deleted
                        // first. The registered reference for the old path is left as it is.
                        File.Delete(oldSnapshotPath);
                        File.Move(newSnapshotPath, oldSnapshotPath);
                    }
                }
                else
                {
                    if (isUpToDate && File.Exists(newSnapshotPath))
                    {                        
                        // A GUID-based name does not depend on the design point, unlike
                        // newSnapshotName. A later snapshot written under the per-design-point
                        // name therefore does not overwrite this file.
                        string newName = "ds" + Guid.NewGuid() +
                            "." + RomBuilderUtilities.GetSnapshotFileExt();
                        string dsPath = Path.Combine(dxsnappath, newName);                        
                        File.Move(newSnapshotPath, dsPath);

                        // Only the file name is stored in the tag. The folder is rebuilt from
                        // GetSnapshotPath each time the tag is read.
                        designSet.AddTag("SnapshotPath", newName);

                        DataReference dsReference = RegisterFileCommand.InvokeAndWait(this.Context, dsPath, null, viewerType);
                        AssociateFileWithContainerCommand.InvokeAndWait(this.Context, dsReference, modelObject.Container.ContainerReference);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the specified design point and design set with the appropriate properties.
        /// </summary>
        /// <param name="coreDesignPoint">The core design point.</param>
        /// <param name="designSet">The design set.</param>
        /// <param name="onlyOutputs">if set to <c>true</c> [only outputs].</param>
        /// <param name="updateState">State of the update. Whether this updated precise the fail event.</param>
        /// <returns></returns>
        public bool UpdateDesignSet(DataReference coreDesignPoint, IDesignSet designSet, bool onlyOutputs, bool updateState)
        {
            // An already solved design set is reported as up to date with no changes: no time
            // stamp, no snapshot linking and no tag update.
            if (designSet.IsSolved)
            {
                return true;
            }

            bool isDesignPointUpToDate = false;
            bool derivedOutputsSolved = true;

            ReadOnlyDictionary<string, object> properties = null;
            // Replaced by the design point's ParameterStatus entry when the point is alive. Values
            // read badly are marked MisbehavedOnRead in it below, and the failure messages near
            // the end are built from it.
            Dictionary<DataReference, DesignPointState> stateOfParametersNotSerializable = new Dictionary<DataReference, DesignPointState>();

            // For a design point that is not alive, nothing is read: isDesignPointUpToDate stays
            // false and derivedOutputsSolved stays true.
            if (coreDesignPoint.IsAlive)
            {
                try
                {
                    // Only the property fetch runs under the container read lock; the values are
                    // used after the lock is released.
                    using (this.Context.ContainerReadLock(coreDesignPoint.Container))
                    {
                        properties = Context.Project.GetProperties(coreDesignPoint);
                    }

                    // A null CurrentValues map is turned into an exception, which the catch below
                    // wraps in a user-readable failure.
                    var managedValues = (Dictionary<DataReference, object>)properties["CurrentValues"];
                    if (managedValues == null)
                    {
                        throw new InvalidOperationException();
                    }

                    // The design point's overall state sets the starting value of the up-to-date
                    // flag. Any parameter below whose value cannot be used clears it.
                    isDesignPointUpToDate = ((DesignPointState)properties["StateOfParameters"]) == DesignPointState.UpToDate;
                    stateOfParametersNotSerializable = (Dictionary<DataReference, DesignPointState>)properties["ParameterStatus"];

                    //
                    // update design set parameters
                    //
                    int count = this._parameterSet.Count;

                    lock (Addin.Locker)
                    {
                        for (int i = 0; i < count; ++i)
                        {
                            IParameterItf managedParameter = this._parameterSet[i];

                            if (managedParameter.Disabled)
                            {
                                continue;
                            }

                            // With onlyOutputs set, assignable inputs keep their design-set values
                            // and only the other parameters are refreshed.
                            if (onlyOutputs && managedParameter.Access == ParameterAccess.eAssignable)
                            {
                                continue;
                            }

                            LightParameter<DataReference> dsParameter = GetManagedParameter(managedParameter);

                            var dsParameterRef = dsParameter.Parameter;
                            if (dsParameterRef == null)
                            {
                                continue;
                            }

                            object valueToStore;
                            // Indexing throws if the project parameter is absent from
                            // CurrentValues or ParameterStatus, and the outer catch wraps that
                            // exception.
                            object value = managedValues[dsParameterRef];
                            // A value cannot be used when its parameter's status is not UpToDate,
                            // when it is null, or when it holds an Exception object.
                            if (stateOfParametersNotSerializable[dsParameterRef] != DesignPointState.UpToDate || value == null || value is Exception)
                            {
                                if (managedParameter.Access == ParameterAccess.eOutput)
                                {
                                    // Put a default value 
                                    //    -> avoid exception in DiscreteParameterSolution :: CreateOutputParameterResults
                                    //       Exception : "The given key was not present in the dictionary."
                                    designSet.SetParameterValue(managedParameter.ID, double.MaxValue);
                                }

                                isDesignPointUpToDate = false;
                                // Only an UpToDate status is changed, to MisbehavedOnRead, which
                                // happens when the value was null or an Exception. That makes the
                                // failure report below list the parameter. Other statuses are kept
                                // as they are.
                                if (stateOfParametersNotSerializable[dsParameterRef] == DesignPointState.UpToDate)
                                {
                                    stateOfParametersNotSerializable[dsParameterRef] = DesignPointState.MisbehavedOnRead;
                                }

                                // A derived parameter that cannot be read marks the design set's
                                // derived outputs as unsolved and failed.
                                if (managedParameter.IsDerived())
                                {
                                    derivedOutputsSolved = false;
                                }
                            }
                            else
                            {
                                // The value is written out as an invariant-culture string and
                                // parsed back, so numeric and text values go through the same
                                // parse.
                                Quantity quantity = Quantity.Parse(Convert.ToString(value, CultureInfo.InvariantCulture));

                                // An invalid parse is handled like an unusable value: outputs get
                                // the placeholder and the up-to-date flag is cleared. The status
                                // map is not changed, so this parameter is not named in the
                                // failure message.
                                if (!quantity.IsValid())
                                {
                                    if (managedParameter.Access == ParameterAccess.eOutput)
                                    {
                                        // Put a default value 
                                        //    -> avoid exception in DiscreteParameterSolution :: CreateOutputParameterResults
                                        //       Exception : "The given key was not present in the dictionary."
                                        designSet.SetParameterValue(managedParameter.ID, double.MaxValue);
                                    }

                                    isDesignPointUpToDate = false;

                                    if (managedParameter.IsDerived())
                                    {
                                        derivedOutputsSolved = false;
                                    }
                                }
                                else if (!managedParameter.IsInput() || !managedParameter.IsDiscrete())
                                {
                                    // This branch takes outputs of any kind and continuous inputs,
                                    // converting them to the design set's unit; discrete inputs go
                                    // to the else branch further down.
                                    double actualValue;
                                    try
                                    {
                                        actualValue = dsParameter.GetConvertedValue(quantity);
                                    }
                                    catch (Exception)
                                    {
                                        // retrieve old unit & quantityname attributes if existed
                                        string oldQuantityName = managedParameter.GetStringAttributeByName("WB2Quantity", string.Empty);

                                        // When conversion fails and the parameter has no
                                        // WB2Quantity attribute, it adopts the value's own unit.
                                        // WB2Units is set on this parameter and on the entry at
                                        // index i of UnmanagedParameterHelper.ManagedParameterSet,
                                        // and the raw value is stored unconverted. When a quantity
                                        // name exists, the error is rethrown and wrapped by the
                                        // outer catch.
                                        if (string.IsNullOrEmpty(oldQuantityName))
                                        {
                                            // AddOrChangeStringAttribute (PCon + E30 parameters)                                    
                                            managedParameter.AddOrChangeStringAttribute("WB2Units", "WB2Units", quantity.Unit);

                                            var param = UnmanagedParameterHelper.ManagedParameterSet[i];
                                            param.AddOrChangeStringAttribute("WB2Units", "WB2Units", quantity.Unit);

                                            // possible if AddOrChangeStringAttribute has failed
                                            actualValue = quantity.Value;
                                        }
                                        else
                                        {
                                            throw;
                                        }
                                    }

                                    designSet.SetParameterValue(managedParameter.ID, actualValue);

                                }
                                else
                                {
                                    int intActualValue;

                                    // A discrete input is stored as an int when its text parses as
                                    // one, so "3" becomes 3. Otherwise the original object, such
                                    // as a text level, is stored.
                                    if (int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out intActualValue))
                                    {
                                        designSet.SetParameterValue(managedParameter.ID, intActualValue);
                                    }
                                    else
                                    {
                                        designSet.SetParameterValue(managedParameter.ID, value);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Every failure while reading, including missing keys and conversion errors,
                    // reaches the caller as one user-readable message with the original exception
                    // inside.
                    throw new UserReadableFailureException(Locale.Message.Format("Failed to read the Design Point's parameter values."), ex);
                }
            }

            // These steps also run when the design point is not alive, so every unsolved design
            // set that did not throw gets a fresh time stamp and derived-output flags.
            designSet.TimeStamp = this._dxcontext.NextTimeStamp();
            designSet.DerivedOutputsSolved = derivedOutputsSolved;
            designSet.DerivedOutputsFailed = !derivedOutputsSolved;

            // Snapshot linking gets the computed up-to-date flag, so a point that is out of date
            // drops its snapshot tag.
            if (Features.Current.GetFeatureState("DesignXplorer.RomBuilder").IsEnabled)
            {
                this.LinkRomSnapshot(coreDesignPoint, designSet, isDesignPointUpToDate);
            }

            // The Interrupted tag is cleared here and added again below only if a parameter is
            // still in the unsuccessful-update state.
            designSet.RemoveTag("Interrupted");

            // An up-to-date set is marked solved and pushed into the session manager cache. When
            // usage data is collected, a counter is then reset to the cache size, and any error
            // there is only traced.
            if (isDesignPointUpToDate)
            {
                designSet.Failed = false;
                designSet.DirectOutputsSolved = true;

                // add dsn to sessionmanager session
                Addin.SessionManager.Push(_parameterSet, designSet);

                if (Context.ApipService.ShouldCollectData)
                {
                    try
                    {
                        Singleton<DataAccumulator>.Instance.ResetCounter(DataKeys.DesignSetCacheSize, Addin.SessionManager.DesignSetCacheCount);
                    }
                    catch (Exception ex)
                    {
                        TraceWriter.WriteLine("DesignXplorer APIP data collection failed: {0}", ex.Message);
                    }
                }
            }
            else if (updateState)
            {
                // A message is built unless a direct-output failure already set Failed with a
                // non-empty message. The checks run in order: failed states first, then
                // interrupted (only when supported), then out of date. Only the first two set
                // Failed.
                if (!designSet.Failed || designSet.FailureMessage.Length == 0)  // "designSet.Failed" will defined if the solve direct outputs has failed
                {
                    // These branches read stateOfParametersNotSerializable, which is empty when
                    // the design point was not alive.
                    if (stateOfParametersNotSerializable.Values.Any(v => v == DesignPointState.None || v == DesignPointState.OutOfDate || v == DesignPointState.MisbehavedOnRead))
                    {
                        // failure occurs
                        designSet.Failed = true;
                        // ParameterErrors maps parameters to messages; a parameter without an
                        // entry is listed by name only.
                        var errors = (Dictionary<DataReference, string>)properties["ParameterErrors"];
                        StringBuilder message = new StringBuilder();
                        // For P1 with error "bad mesh" and P2, the text is the header line, then "
                        // P1 (bad mesh), P2" once the trailing comma is trimmed, then any further
                        // errors on their own lines.
                        message.AppendLine(Locale.Message.Format("The following Parameter(s) have failed to update in the Design Point {0} :", coreDesignPoint.Name));

                        // The Any test above ensures at least one name is appended, so the
                        // one-character trim below always removes a trailing comma.
                        foreach (var parameterError in stateOfParametersNotSerializable.Where(kvp => kvp.Value == DesignPointState.None || kvp.Value == DesignPointState.OutOfDate || kvp.Value == DesignPointState.MisbehavedOnRead).Select(kvp => kvp.Key))
                        {
                            string parameterErrorMessage;
                            if (errors.TryGetValue(parameterError, out parameterErrorMessage))
                            {
                                message.AppendFormat(" {0} ({1}),", parameterError.Name, parameterErrorMessage);
                            }
                            else
                            {
                                message.AppendFormat(" {0},", parameterError.Name);
                            }
                        }

                        // remove last comma
                        message.Length = message.Length - 1;
                        message.AppendLine();

                        // Messages from ErrorsOnLastUpdate are appended one per line after the
                        // parameter list, whichever parameter they belong to.
                        var otherErrors = (Dictionary<DataReference, string>)properties["ErrorsOnLastUpdate"];

                        foreach (string otherError in otherErrors.Values)
                        {
                            message.AppendLine(otherError);
                        }

                        designSet.FailureMessage = message.ToString();
                    }
                    else if (this.SupportInterruptedParameterState && stateOfParametersNotSerializable.Values.Any(v => v == DesignPointState.UnSuccessfulUpdate))
                    {
                        // failure occurs
                        designSet.Failed = true;
                        // The Interrupted tag marks this failure as an interruption, as opposed to
                        // the failed update reported by the branch above.
                        designSet.AddTag("Interrupted", true);

                        // Unlike the failure message above, this header is not followed by a line
                        // break, so the parameter names continue on the same line.
                        StringBuilder message = new StringBuilder(Locale.Message.Format("The following Parameter(s) are in interrupted state in the Design Point {0} :", coreDesignPoint.Name));

                        foreach (var parameterError in stateOfParametersNotSerializable.Where(kvp => kvp.Value == DesignPointState.UnSuccessfulUpdate).Select(kvp => kvp.Key))
                        {
                            message.AppendFormat(" {0},", parameterError.Name);
                        }

                        // remove last comma
                        message.Length = message.Length - 1;
                        message.AppendLine();
                        designSet.FailureMessage = message.ToString();
                    }
                    else if (stateOfParametersNotSerializable.Values.Any(v => v == DesignPointState.NeedsUpdate))
                    {
                        // Parameters that need an update produce a message but do not set Failed,
                        // so the set's failed state stays as it was.
                        StringBuilder message = new StringBuilder(Locale.Message.Format("The following Parameter(s) are out-of-date in the Design Point {0} :", coreDesignPoint.Name));

                        foreach (var parameterError in stateOfParametersNotSerializable.Where(kvp => kvp.Value == DesignPointState.NeedsUpdate).Select(kvp => kvp.Key))
                        {
                            message.AppendFormat(" {0},", parameterError.Name);
                        }

                        // remove last comma
                        message.Length = message.Length - 1;
                        message.AppendLine();
                        designSet.FailureMessage = message.ToString();
                    }
                }
            }
            else
            {
                // Without updateState, no message is built. The Interrupted tag is still restored
                // when the feature is on and any parameter is in the unsuccessful-update state.
                if (this.SupportInterruptedParameterState && stateOfParametersNotSerializable.Values.Any(v => v == DesignPointState.UnSuccessfulUpdate))
                {
                    // failure occurs
                    designSet.AddTag("Interrupted", true);
                }
            }

            // True only when the design point was alive, its overall state was UpToDate and every
            // parameter read above was usable.
            return isDesignPointUpToDate;
        }

        /// <summary>
        /// Resolves and caches the LightParameter for either a string parameter ID, looked up in
        /// UnmanagedParameterHelper.ManagedParameterSet, or an IParameterItf passed directly. The
        /// project parameter is found with the NoLock variant, and every caller in this class calls
        /// this method while holding Addin.Locker. The unit and quantity come from the WB2Units and
        /// WB2Quantity attributes and are null when absent.
        /// </summary>
        internal LightParameter<DataReference> GetManagedParameter(object parameterID)
        {
            LightParameter<DataReference> lightParameter;

            lock (_locker)
            {
                if (!_mapUnmanaged2Managed.TryGetValue(parameterID, out lightParameter))
                {
                    IParameterItf parameter;
                    if (parameterID is string)
                    {
                        parameter = UnmanagedParameterHelper.ManagedParameterSet[parameterID];
                    }
                    else
                    {
                        parameter = parameterID as IParameterItf;
                    }

                    string dsUnits = parameter.GetStringAttributeByName("WB2Units", null);
                    string dsQuantityName = parameter.GetStringAttributeByName("WB2Quantity", null);
                    lightParameter = new LightParameter<DataReference>(Addin.GetProjectParameterFromIParameterItfNoLock(Context, parameter), dsUnits, dsQuantityName);
                    // The result is cached even when its Parameter is null, so a parameter with no
                    // match is not looked up again.
                    _mapUnmanaged2Managed.Add(parameterID, lightParameter);
                }
            }

            return lightParameter;
        }

        /// <summary>
        /// Are design sets equal.
        /// Checks all input parameters that edit effectivly their values (and not update process).
        /// System assumes that input parameter must never be undefined.
        /// </summary>
        /// <param name="referenceInputValues">The design set 1.</param>
        /// <param name="testedParameterValues">The design set 2.</param>
        /// <returns><c>true</c> if every reference input value is found with an equal value in the tested values.</returns>
        public static bool AreInputParameterValuesEqual(Dictionary<DataReference, object> referenceInputValues, Dictionary<DataReference, object> testedParameterValues)
        {
            // Null or empty on either side counts as not equal, so two empty maps never match.
            if (referenceInputValues == null || referenceInputValues.Count == 0 || testedParameterValues == null || testedParameterValues.Count == 0)
            {
                return false;
            }

            // Only keys of the reference map are checked and extra entries in the tested map are
            // ignored, so the test is one of containment.
            foreach (var referenceInputValue in referenceInputValues)
            {
                bool isFloatType = false;
                object referenceValue = referenceInputValue.Value;
                object testedValue;

                if (!testedParameterValues.TryGetValue(referenceInputValue.Key, out testedValue))
                {
                    return false;
                }

                // When the tested value is a float, a Quantity reference is narrowed to float
                // precision first. A double 0.1 and 0.1f then both compare as (double)0.1f and
                // count as equal.
                if (testedValue is float)
                {
                    isFloatType = true;
                }

                Quantity v1AsQuantity = referenceValue as Quantity;

                Quantity v1 = null;
                if (isFloatType && v1AsQuantity != null)
                {
                    v1 = new Quantity((double)((float)v1AsQuantity.Value), v1AsQuantity.Unit);
                }
                else
                {
                    v1 = referenceValue as Quantity;
                }

                Quantity v2 = testedValue as Quantity;

                IComparable c1, c2;

                // When exactly one side is a Quantity without a unit, the other side is converted
                // to a unitless Quantity so that two Quantities are compared. A Quantity with a
                // unit is compared against the raw other value.
                if (v1 != null && v2 == null)
                {
                    c1 = v1;

                    if (!v1.HasUnit)
                    {
                        Quantity quantityCounterpart = new Quantity(Convert.ToDouble(testedValue, CultureInfo.InvariantCulture), null);
                        c2 = quantityCounterpart;
                    }
                    else
                    {
                        c2 = testedValue as IComparable;
                    }
                }
                else if (v2 != null && v1 == null)
                {
                    c2 = v2;

                    if (!v2.HasUnit)
                    {
                        Quantity quantityCounterpart = new Quantity(Convert.ToDouble(referenceValue, CultureInfo.InvariantCulture), null);
                        c1 = quantityCounterpart;
                    }
                    else
                    {
                        c1 = referenceValue as IComparable;
                    }
                }
                else
                {
                    c1 = referenceValue as IComparable;
                    c2 = testedValue as IComparable;
                }

                // A CompareTo that throws, as IComparable does for mismatched types, falls back to
                // the comparison in AreValuesEqual.
                if (c1 != null && c2 != null)
                {
                    try
                    {
                        if (c1.CompareTo(c2) != 0)
                        {
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceWriter.WriteLine("DesignSetHelper.AreEqual: {0}", ex.ToString());

                        if (!AreValuesEqual(referenceValue, testedValue))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Reached when either side is null or not IComparable. AreValuesEqual then
                    // tries a numeric comparison and falls back to Equals.
                    if (isFloatType)
                    {
                        if (!AreValuesEqual((float)referenceValue, testedValue))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!AreValuesEqual(referenceValue, testedValue))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks that the design set in parameters as the same values as the 'designpoint'
        /// </summary>
        /// <param name="designPoint">The design point.</param>
        /// <param name="isContained">if set to <c>true</c> [is contained].</param>
        /// <param name="modifRequired">The modif required.</param>
        /// <returns></returns>
        public bool CheckDesignPointInputValues(DataReference designPoint, out bool isContained, out Dictionary<DataReference, Pair<string, object>> modifRequired)
        {
            using (var profileEntry = new HierarchicalProfileEntry(Context.ProfileId, "checkDesignPointInputValues"))
            {
                // A design point that is no longer alive is reported as containing the set, with
                // no changes needed.
                if (designPoint.IsAlive)
                {
                    try
                    {
                        Dictionary<DataReference, object> dpInputValues;

                        using (this.Context.ContainerReadLock(designPoint.Container))
                        {
                            dpInputValues = (Dictionary<DataReference, object>)Context.Project.GetProperty(designPoint, "CurrentValues");
                        }

                        // DISCOVERY_563
                        Dictionary<DataReference, object> disabledValues = GetDisabledValues();
                        // Disabled inputs act as fixed constraints. If the design point's values
                        // differ from their initial values, the point is rejected with an empty
                        // change list before enabled inputs are checked.
                        if (disabledValues.Count > 0 && !AreInputParameterValuesEqual(disabledValues, dpInputValues))
                        {
                            isContained = false;
                            modifRequired = new Dictionary<DataReference, Pair<string, object>>();
                            return false;
                        }

                        return CheckEnabledInputValues(dpInputValues, out isContained, out modifRequired);
                    }
                    catch (Exception ex)
                    {
                        // Any error is wrapped in a user-readable failure, including one thrown by
                        // GetDisabledValues when there is no parameter set.
                        throw new UserReadableFailureException(Locale.Message.Format("Failed to read the Design Point's parameter values."), ex);
                    }
                }
                else
                {
                    isContained = true;
                    modifRequired = new Dictionary<DataReference, Pair<string, object>>();
                    return true;
                }
            }
        }

        /// <summary>
        /// Checks each input of the model container against currentValues. isContained tells
        /// whether all enabled inputs fit their definitions, and modifRequired collects the bound
        /// or level changes that would make them fit. The return value is false for a null map, an
        /// unmapped parameter, or a non-integer value for an integer discrete input. It is true
        /// otherwise, including when a specification-type input falls out of bounds, in which case
        /// isContained is false and the change list is cleared.
        /// </summary>
        public bool CheckEnabledInputValues(Dictionary<DataReference, object> currentValues, out bool isContained, out Dictionary<DataReference, Pair<string, object>> modifRequired)
        {
            if (currentValues == null)
            {
                isContained = false;
                modifRequired = null;
                return false;
            }

            using (var profileEntry = new HierarchicalProfileEntry(Context.ProfileId, "checkEnabledInputValues"))
            {
                isContained = true;
                modifRequired = new Dictionary<DataReference, Pair<string, object>>();

                if (_model == null)
                {
                    throw new Exception("Model");
                }

                // Inputs are listed and their properties read under the model container's read
                // lock; Addin.Locker is taken separately around each call into the parameter set.
                using (this.Context.ContainerReadLock(_model.Container))
                {
                    var inputParameters = Addin.GetInputsFromContainerNoLock(this.Context, _model.Container);

                    foreach (DataReference input in inputParameters)
                    {
                        InputParameterDataObject inputParam = Context.Project.Bind<InputParameterDataObject>(input);
                        LightParameter<DataReference> ldsParameter;
                        lock (Addin.Locker)
                        {
                            ldsParameter = GetManagedParameter(inputParam.AdaptedObject);
                        }
                        if (ldsParameter.Parameter == null)
                        {
                            isContained = false;
                            return false;
                        }

                        ReadOnlyDictionary<string, object> properties;
                        // With caching on, each input's properties are fetched once and reused
                        // until ClearParametersCache runs, so project changes made in between are
                        // not seen.
                        if (_useParametersCache)
                        {
                            if (!this._parametersPropertiesCache.TryGetValue(input, out properties))
                            {
                                this._parametersPropertiesCache[input] = properties = ((ReadOnlyDictionary<string, object>)Context.Project.GetProperties(input));
                            }
                        }
                        else
                        {
                            properties = Context.Project.GetProperties(input);
                        }

                        bool enabled = (bool)properties["Enabled"];
                        if (enabled)
                        {
                            object inputValueFound;
                            // The value is looked up first under the mapped project parameter and
                            // then under the input's own reference. If neither exists it stays
                            // null, which Convert.ToString turns into an empty string.
                            if (!currentValues.TryGetValue(ldsParameter.Parameter, out inputValueFound))
                            {
                                currentValues.TryGetValue(input, out inputValueFound);
                            }

                            string inputValueString = Convert.ToString(inputValueFound, CultureInfo.InvariantCulture);

                            Quantity inputValueQty = Quantity.Parse(inputValueString);

                            InputParameterDataObject.enumParameterNature parameterNature = (InputParameterDataObject.enumParameterNature)properties["Nature"];
                            if (parameterNature != InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                            {
                                // Bounds come from the properties. For specification-type inputs
                                // they are replaced by the live bounds of the adapted parameter
                                // object.
                                double resultLowerBound = (double)properties["LowerBound"];
                                double resultUpperBound = (double)properties["UpperBound"];

                                enumSimulationType parameterType = (enumSimulationType)properties["Type"];
                                if (parameterType == enumSimulationType.eSimulationSpecification)
                                {
                                    lock (Addin.Locker)
                                    {
                                        inputParam.AdaptedObject.GetParameterBounds(out resultLowerBound, out resultUpperBound);
                                    }
                                }
                                // The value is converted to the input's own unit and quantity
                                // before the comparison. For example, with bounds [1, 10] a
                                // converted 12 on a non-specification input yields an UpperBound
                                // change of 12.
                                double convertedValue = inputValueQty.ConvertUnit((string)properties["Units"], (string)properties["QuantityName"]).Value;
                                // A value just outside a bound is treated as inside when
                                // UnitsManager.AreValuesVirtuallyEqual says it matches the bound.
                                if (convertedValue < resultLowerBound)
                                {
                                    if (!UnitsManager.AreValuesVirtuallyEqual(convertedValue, resultLowerBound))
                                    {
                                        if (parameterType == enumSimulationType.eSimulationSpecification)
                                        {
                                            isContained = false;
                                            modifRequired.Clear();
                                            return true;
                                        }
                                        else
                                        {
                                            isContained = false;
                                            // For inputs other than specifications, the new bound
                                            // needed is the value itself; the check goes on to the
                                            // remaining inputs.
                                            modifRequired.Add(input, new Pair<string, object>("LowerBound", convertedValue));
                                        }
                                    }
                                }
                                else if (convertedValue > resultUpperBound)
                                {
                                    if (!UnitsManager.AreValuesVirtuallyEqual(convertedValue, resultUpperBound))
                                    {
                                        if (parameterType == enumSimulationType.eSimulationSpecification)
                                        {
                                            isContained = false;
                                            modifRequired.Clear();
                                            return true;
                                        }
                                        else
                                        {
                                            isContained = false;
                                            modifRequired.Add(input, new Pair<string, object>("UpperBound", convertedValue));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // discrete value check :
                                // -> verify that the parameterValue is one the existing discrete
                                if (inputParam.DiscreteType == InputParameterDataObject.enumDiscreteType.eInteger)
                                {
                                    // Integer discrete inputs match levels by integer value, and
                                    // text that does not parse as an integer ends the check with
                                    // false and no changes. With levels 2, 4 and 6, "4" is
                                    // contained, while "5" adds a NewLevel change of "5".
                                    int integerValue;
                                    if (int.TryParse(inputValueString, out integerValue))
                                    {
                                        int index = inputParam.GetIndexOfLevel(integerValue);
                                        if (index == -1)
                                        {
                                            // level value as to be added to the discretes
                                            isContained = false;
                                            modifRequired.Add(input, new Pair<string, object>("NewLevel", inputValueString));
                                        }
                                    }
                                    else
                                    {
                                        isContained = false;
                                        modifRequired.Clear();
                                        return false;
                                    }
                                }
                                else
                                {
                                    // Other discrete inputs match levels by their string, and an
                                    // unknown string is requested as a new level.
                                    int level = inputParam.GetIndexOfLevel(inputValueString);
                                    if (level == -1)
                                    {
                                        // level value as to be added to the discretes
                                        isContained = false;
                                        modifRequired.Add(input, new Pair<string, object>("NewLevel", inputValueString));
                                    }
                                }
                            }
                        }
                    }
                }

                // Reaching this point means the check completed; isContained and modifRequired
                // tell whether changes are needed.
                return true;
            }
        }

        // DISCOVERY_217
        public bool LinkToDesignPoint(IQueryContext context, IDesignSet designSet, List<DataReference> designPointList)
        {
            // Returns false without linking when any argument or the global parameter-set observer
            // is null.
            if (designSet == null || designPointList == null || Addin.ParameterSetObserver == null)
            {
                return false;
            }

            // GetInputValues includes the values of disabled inputs, so a design point must match
            // those as well.
            Dictionary<DataReference, object> dsInputValues = GetInputValues(designSet);

            // DISCOVERY_344 : if the design set don't have any parameters, no links
            if (dsInputValues == null || dsInputValues.Count == 0)
            {
                return false;
            }

            // The static Parameters container stays read-locked for the whole search, and the
            // observer's NoLock methods run while this lock is held.
            using (var projectParameterLock = context.ContainerReadLock(context.Project.GetStaticContainer("Parameters")))
            {
                // Links to the first design point whose values contain all of the set's input
                // values, then stops; later matches are not considered.
                foreach (var dpReference in designPointList)
                {
                    var dpValues = Addin.ParameterSetObserver.GetInputValuesNoLock(context, dpReference);
                    if (AreInputParameterValuesEqual(dsInputValues, dpValues))
                    {
                        Addin.ParameterSetObserver.LinkNoLock(context, designSet, dpReference);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the same matching test as LinkToDesignPoint against one design point's values,
        /// without linking anything.
        /// </summary>
        public bool NeedLinkDp(IDesignSet designSet, Dictionary<DataReference, object> dpParameterValues)
        {
            if (designSet == null || dpParameterValues == null)
            {
                return false;
            }

            Dictionary<DataReference, object> dsInputValues = GetInputValues(designSet);

            if (dsInputValues == null || dsInputValues.Count == 0)
            {
                return false;
            }

            return AreInputParameterValuesEqual(dsInputValues, dpParameterValues);
        }

        /// <summary>
        /// Searches the model's design-points table for the first design set whose input values,
        /// disabled inputs included, all appear with equal values in dpParameterValues. Returns
        /// null when there is no table, when it does not bind, when it is empty, or when nothing
        /// matches.
        /// </summary>
        public IDesignSet FindExistingDesignSet(Dictionary<DataReference, object> dpParameterValues)
        {
            if (_model == null)
            {
                throw new NullReferenceException("_model");
            }

            using (var profileEntry = new HierarchicalProfileEntry(Context.ProfileId, "FindExistingDesignSet"))
            {
                EvaluationContainer dsContainerObject = Addin.GetEvaluationContainerObject(Context, _model);

                // NO NEED TO LOADED THE DESIGNSET !!--
                DataReference dataRef = Addin.GetDesignPointsTable(Context, _model, dsContainerObject);
                if (dataRef == null)
                {
                    return null;
                }

                IDXDataTable designSetsTable = this.Context.Project.TryBind<IDXDataTable>(dataRef);
                if (designSetsTable != null)
                {
                    // GetInputValues takes Addin.Locker again inside this lock; Monitor locks are
                    // reentrant on the same thread, so this does not block.
                    lock (Addin.Locker)
                    {
                        int dimRow = designSetsTable.DimRow;
                        // The table's initial object is enumerated as a list, and the foreach
                        // casts each element to IDesignSet.
                        IListCpp dps = (IListCpp)designSetsTable.InitialObject;
                        if (dps != null && dimRow > 0)
                        {
                            foreach (IDesignSet designSet in dps)
                            {
                                Dictionary<DataReference, object> designSetInputValues = GetInputValues(designSet);
                                if (AreInputParameterValuesEqual(designSetInputValues, dpParameterValues))
                                {
                                    return designSet;
                                }
                            }
                        }
                    }
                }

                return null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Compares numerically when both values convert to double, treating nearly equal numbers
        /// as equal through UnitsManager.AreValuesVirtuallyEqual. If either conversion throws, as
        /// for a non-numeric string, it falls back to a.Equals(b). For example, 3 and 3.0 are
        /// equal, while two strings such as "steel" are compared with Equals.
        /// </summary>
        private static bool AreValuesEqual(object a, object b)
        {
            double doubleA;
            double doubleB;

            try
            {
                doubleA = Convert.ToDouble(a);
                doubleB = Convert.ToDouble(b);
            }
            catch
            {
                return a.Equals(b);
            }

            return UnitsManager.AreValuesVirtuallyEqual(doubleA, doubleB);
        }

        #endregion
    }
}
