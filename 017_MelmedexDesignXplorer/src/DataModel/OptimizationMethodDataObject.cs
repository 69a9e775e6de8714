/*
 * Keeps one optimization method's settings in the data model and mirrors them to an external
 * optimizer, which it reaches through Addin.ExtensionMediator using SimEntityId as the key. While
 * _simOptimizer is set, reads of most properties go to the extension and writes are forwarded to
 * it before the base object stores them. When no optimizer is linked, the object falls back to
 * stored values and cached strings, and marks the affected members read-only. Saving writes the
 * id, the method type, the member list and the cached texts; loading restores them, binds the
 * owning OptimizationModelDataObject and, for the model's current method only, links the optimizer
 * and runs InitUserOptimizer. The same object judges the model's cannot-run reasons against the
 * optimizer's limits and feeds the convergence chart. The chart methods read
 * _convergenceDescription, which only CreateConvergenceChart assigns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.ComponentSystem;
using Melmedex.ACT.Core.SimData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.DesignXplorer.API.Optimization;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using ExtensionMediator = Melmedex.DesignXplorer.Commands.ExtensionMediator;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Provides access to the properties of the OptimizationMethod data model object. Further, methods from the
    /// <see cref="IMethodFeature"/> are available.
    /// </summary>
    [DataEntity("OptimizationMethod", ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:Optimization",
      IsParameterizable = false, Exposure = default(ExposureLevel))]
    public class OptimizationMethodDataObject : DynamicDataObject, IOptimizationMethodFeature, IMethodFeature,
      IMethodStateServices, IDisposable, IMonitoringChartData, IMemberApplicabilityHandler
    {
        #region Accessors

        /// <summary>
        /// Same literal as the entity name given in the DataEntity attribute above.
        /// </summary>
        public const string EntityType = "OptimizationMethod";
        /// <summary>
        /// Member name that holds the DataReference of this method's convergence chart.
        /// GetPropertyValue, CreateConvergenceChart and GetConvergenceChart all look the chart up
        /// by this key.
        /// </summary>
        public const string CONVERGENCECHART = "ConvergenceChart";

        /// <summary>
        /// The Ids used for the Extension
        /// </summary>
        public int SimEntityId { get; private set; }

        /// <summary>
        /// The type name used to convert this into a spec and get the properties.
        /// </summary>
        public string MethodType { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance using the given type specification.
        /// </summary>
        /// <param name="typeSpec">The type specification of this data object instance.</param>
        /// <param name="name">The name of this data object instance.</param>
        /// <param name="container">The owner container</param>
        public OptimizationMethodDataObject(DataEntitySpec typeSpec, string name,
          DataObjectContainer container)
            : base(typeSpec, name, container)
        {
        }

        /// <summary>
        /// Creates an instance using the given type specification.
        /// </summary>
        /// <param name="typeSpec">The type specification of this data object instance.</param>
        /// <param name="name">The name of this data object instance.</param>
        /// <param name="container">The owner container</param>
        public OptimizationMethodDataObject(DataEntitySpec typeSpec, string name,
          OptimizationModelDataObject modelObj, DataObjectContainer container, int simEntitytId, string type)
            : base(typeSpec, name, container, true, false)
        {
            // The id, the type and the model are stored before the try block, so they are kept
            // even if linking to the extension throws below.
            this.SimEntityId = simEntitytId;
            this.MethodType = type;
            this._modelObj = modelObj;

            // Any failure while contacting the extension is only traced, so construction still
            // succeeds. _simOptimizer may then be null or set, depending on where the failure
            // happened.
            try
            {
                // With an id of zero or less no optimizer is looked up, so _simOptimizer stays
                // null and every optimizer-backed member of this class falls back to stored
                // values.
                if (this.SimEntityId > 0)
                {
                    this._simOptimizer = Addin.ExtensionMediator.GetOptimizer(this.SimEntityId);
                    this.AddExtensionReference();

                    // Pushes every current value except DisplayText to the new extension entity,
                    // so the optimizer starts from the same settings as this object. DisplayText
                    // is kept local in every such loop in this class.
                    foreach (KeyValuePair<string, object> kp in this.GetPropertyValues())
                    {
                        if (kp.Key != "DisplayText")
                        {
                            Addin.ExtensionMediator.SetPropertyValue(this.SimEntityId, kp.Key, kp.Value);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                TraceWriter.WriteLine(exc.ToString());
            }
        }

        #endregion

        #region DynamicDataObject Members

        /// <summary>
        /// Builds the member list in GetProperties order. DisplayText is never included and LogFile
        /// always is. Every other member is included only when the extension reports it visible for
        /// SimEntityId, and then only if its spec is not Advanced or advancedUser is true. Example:
        /// a visible member with Advanced exposure is listed for GetApplicableMembers(true) and
        /// left out for GetApplicableMembers(false).
        /// </summary>
        public string[] GetApplicableMembers(bool advancedUser)
        {
            List<string> applicableMembers = new List<string>();
            foreach (KeyValuePair<string, object> kp in this.GetProperties())
            {
                if (kp.Key != "DisplayText")
                {
                    if (kp.Key == "LogFile")
                    {
                        applicableMembers.Add(kp.Key);
                    }
                    else if (Addin.ExtensionMediator.IsVisibleProperty(this.SimEntityId, kp.Key))
                    {
                        DataSpec spec = this.TypeSpec.GetMember(kp.Key);
                        if (spec.Exposure != ExposureLevel.Advanced || advancedUser)
                        {
                            applicableMembers.Add(kp.Key);
                        }
                    }
                }
            }

            return applicableMembers.ToArray();
        }

        #endregion

        #region Extension Interaction

        /// <summary>
        /// Signal to the DX engine the optimization method is referenced in the GUI.
        /// </summary>
        public void AddExtensionReference()
        {
            // Does nothing while unlinked. Together with RemoveExtensionReference it keeps a
            // reference from the optimizer's extension to this object for as long as this object
            // is the model's active method.
            if (this._simOptimizer != null)
            {
                Addin.ExtensionMediator.AddExtensionReference(this._simOptimizer.Extension, this);
            }
        }

        /// <summary>
        /// Signal to the DX engine the optimization method is no longer referenced in the GUI.
        /// </summary>
        public void RemoveExtensionReference()
        {
            // Counterpart of AddExtensionReference. Refresh calls it when the optimizer disappears
            // and Dispose calls it on release, and both skip it when _simOptimizer is null.
            if (this._simOptimizer != null)
            {
                Addin.ExtensionMediator.RemoveExtensionReference(this._simOptimizer.Extension, this);
            }
        }

        /// <summary>
        /// Augments the persisted data with contextual information.
        /// </summary>
        /// <param name="dataPairs"></param>
        /// <param name="context">A protected context.</param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The id and method type are always written. ProcessAugmentedPersistedData reads them
            // back with casts to int and string, and it uses MethodType to decide whether this
            // object is the model's active method.
            dataPairs.Add("SimEntityId", this.SimEntityId);

            dataPairs.Add("MethodType", this.MethodType);

            string applicableMembers = string.Empty;
            // While linked, the list is recomputed with advancedUser set to true, so the saved
            // list covers every visible member whatever the user's preference. Because
            // _applicableMembers now holds that full list, the refresh flag is raised so
            // GetApplicableMembersToDisplay rebuilds it for the real preference on its next call.
            if (this._simOptimizer != null)
            {
                this._applicableMembers = this.GetApplicableMembers(true);
                this._refreshApplicableMembers = true;
            }
            // Joins the names with '|', for example ["A","B","C"] becomes "A|B|C". A separator is
            // added only once the accumulated string is non-empty, so the first name gets none.
            if (this._applicableMembers != null)
            {
                foreach (string member in this._applicableMembers)
                {
                    if (!string.IsNullOrEmpty(applicableMembers))
                    {
                        applicableMembers += "|";
                    }

                    applicableMembers += member;
                }
            }
            // An empty list writes no key at all. On load, the missing key leaves
            // _applicableMembers untouched rather than setting it to an empty array.
            if (!string.IsNullOrEmpty(applicableMembers))
            {
                dataPairs.Add("ApplicableMembers", applicableMembers);
            }

            // LogFile, Caption, Description, Configuration and Status each refresh their cache
            // from the optimizer when it is linked, so the values saved here are what the
            // optimizer reports now. Empty values are left out, and loading turns a missing key
            // back into an empty string.
            string logfile = this.LogFile();
            if (!string.IsNullOrEmpty(logfile))
            {
                dataPairs.Add("LogFile", logfile);
            }

            string caption = this.Caption();
            if (!string.IsNullOrEmpty(caption))
            {
                dataPairs.Add("Caption", caption);
            }

            string desc = this.Description();
            if (!string.IsNullOrEmpty(desc))
            {
                dataPairs.Add("Description", desc);
            }

            string config = this.Configuration();
            if (!string.IsNullOrEmpty(config))
            {
                dataPairs.Add("Configuration", config);
            }

            string status = this.Status();
            if (!string.IsNullOrEmpty(status))
            {
                dataPairs.Add("Status", status);
            }
        }

        /// <summary>
        /// Processes persisted data using contextual information.
        /// </summary>
        /// <param name="dataPairs">A read-only dictionary that contains the persisted data pairs.</param>
        /// <param name="context">The context to use to process the persisted data.</param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs,
          IProtectedContext context)
        {
            object val;

            // The cast expects the boxed int written by AugmentPersistedData. The id is passed to
            // the application context's UpdateMaxId before LoadMethod tries to resolve it below.
            if (dataPairs.TryGetValue("SimEntityId", out val))
            {
                this.SimEntityId = (int)val;
                Addin.ExtensionMediator.ApplicationContext.UpdateMaxId(this.SimEntityId);
            }

            // Reverses the '|' join, so "A|B|C" becomes three names. Setting the refresh and
            // preference flags to false makes this saved list the display list as it stands.
            // GetApplicableMembersToDisplay only rebuilds it when an optimizer is linked.
            if (dataPairs.TryGetValue("ApplicableMembers", out val))
            {
                string applicableMemberNames = (string)val;
                this._applicableMembers = applicableMemberNames.Split(new char[] { '|' });
                this._refreshApplicableMembers = false;
                this._advancedUser = false;
            }

            // If the extension can resolve the saved id, the member list is marked stale so it is
            // rebuilt from live visibility. If it cannot, each saved member's spec becomes
            // read-only, so the values loaded from the file are still shown but can no longer be
            // edited.
            this._simOptimizer = Addin.ExtensionMediator.LoadMethod(this.SimEntityId);
            if (this._simOptimizer != null)
            {
                this._refreshApplicableMembers = true;
            }
            else if (this._applicableMembers != null)
            {
                foreach (string member in this._applicableMembers)
                {
                    DataSpec spec = this.TypeSpec.GetMember(member);
                    if (spec != null)
                    {
                        spec.Access = SpecAccess.ReadOnly;
                    }
                }
            }

            // Each cached string is reset before its key is read, so a key missing from the saved
            // data clears any earlier value instead of keeping it.
            this._logFile = string.Empty;
            if (dataPairs.TryGetValue("LogFile", out val))
            {
                this._logFile = (string)val;
            }

            this._caption = string.Empty;
            if (dataPairs.TryGetValue("Caption", out val))
            {
                this._caption = (string)val;
            }

            this._description = string.Empty;
            if (dataPairs.TryGetValue("Description", out val))
            {
                this._description = (string)val;
            }

            this._configuration = string.Empty;
            if (dataPairs.TryGetValue("Configuration", out val))
            {
                this._configuration = (string)val;
            }

            this._status = string.Empty;
            if (dataPairs.TryGetValue("Status", out val))
            {
                this._status = (string)val;
            }

            // Everything below needs the owning model. It is found as the container's
            // "OptimizationModel" source entity and bound through the project. If no model
            // reference is found, the method type and the link to the model both stay unset.
            DataReference modelRef = Addin.GetSourceEntity(context, this.Container.ContainerReference, "OptimizationModel");
            if (modelRef != null)
            {
                this._modelObj = context.Project.Bind<OptimizationModelDataObject>(modelRef);

                if (dataPairs.TryGetValue("MethodType", out val))
                {
                    this.MethodType = (string)val;
                }
                else
                {
                    // for old project, for direct optimization
                    this.MethodType = this._modelObj.MethodName;
                }

                // Only the method whose type equals the model's current MethodName takes over. It
                // adds its extension reference, installs itself as the model state's
                // MethodStateServices, and refreshes the optimizer's counts through
                // InitUserOptimizer(false). It then checks only OPT_NoOptimizer, which needs no
                // data array. Other methods in the same container stay passive.
                if (this.MethodType == this._modelObj.MethodName)
                {
                    this.AddExtensionReference();

                    this._modelObj.State.MethodStateServices = (IMethodStateServices)this;
                    this.InitUserOptimizer(false);
                    this._modelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_NoOptimizer, null);
                }
            }
        }

        /// <summary>
        /// Sets the properties defined in the given dictionary of property names and their respective values.
        /// The names in the dictionary are property names defined in this <see cref="DataSpec"/> and the values can
        /// be of any raw type, that is "int", "double" or "string", for instance.
        ///
        /// @note The object will not be updated if "PersistentOnly" is set to true and a value does not belong to a
        /// persistent member, regardless of "IPhysicsDataObject" policy.
        /// @note Immutable and unowned data objects can not be updated with this function, since their properties are
        /// read-only.
        /// </summary>
        /// <remarks>
        /// This is widely used when instantiating a <see cref="DataSpec"/> in the
        /// <see cref="DataObject.OnCreateFromDataSpecArgsImpl"/> to setup default values. But this can also be done at
        /// any time this instance is writable. For example:
        /// <example>
        /// <code>
        ///     IDictionary fooValuePair = new Dictionary() {{ "Foo", "C" },{ "Bar", 0 }};
        ///     dataObject.SetPropertiesFiltered(fooValuePair);
        /// </code>
        /// </example>
        /// </remarks>
        /// <param name="props">A dictionary of property names and their respective values.</param>
        /// <param name="PersistentOnly">True to update only the persistent properties of this object;
        /// otherwise, false.</param>
        protected override void SetPropertiesFiltered(IDictionary<string, object> props, bool PersistentOnly)
        {
            // Each key is sent to the extension before base.SetPropertiesFiltered stores it, but
            // only when linked. The finally block makes the base store run even if the extension
            // throws; the exception still propagates after that. DisplayText is assigned locally.
            // Every other key marks the cached member list stale, so the next display request asks
            // again which members are visible.
            try
            {
                if (this.SimEntityId > 0 && this._simOptimizer != null)
                {
                    foreach (KeyValuePair<string, object> kp in props)
                    {
                        if (kp.Key == "DisplayText")
                        {
                            this.DisplayText = (string)kp.Value;
                        }
                        else
                        {
                            Addin.ExtensionMediator.SetPropertyValue(this.SimEntityId, kp.Key, kp.Value);
                            this._refreshApplicableMembers = true;
                        }
                    }
                }
            }
            finally
            {
                base.SetPropertiesFiltered(props, PersistentOnly);
            }
        }

        /// <summary>
        /// Returns the value to the property with the given name.
        /// </summary>
        /// <remarks>
        /// Only used when flag "useDefaultFunctionality" is true, otherwise
        /// the "get" is performed directly from this object (ie. not through the <see cref="DataSpec" />).
        /// </remarks>
        /// <param name="name">The member/property name.</param>
        /// <returns>The value for the designated property name.</returns>
        protected override object GetPropertyValue(string name)
        {
            // Lookup order matters. DisplayText is local and LogFile goes through the edited-flag
            // check in LogFile(). The chart reference comes from the base object, with any
            // exception mapped to null, for example before a chart was ever stored. Every other
            // name is read from the extension while linked; if that call fails or nothing is
            // linked, the base object's stored value is returned.
            if (name == "DisplayText")
            {
                return this.DisplayText;
            }
            else if (name == "LogFile")
            {
                return this.LogFile();
            }
            else if (name == OptimizationMethodDataObject.CONVERGENCECHART)
            {
                try
                {
                    return base.GetPropertyValue(name);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
            {
                try
                {
                    if (this.SimEntityId > 0 && this._simOptimizer != null)
                    {
                        return Addin.ExtensionMediator.GetPropertyValue(this.SimEntityId, name);
                    }
                }
                catch
                {
                }

                return base.GetPropertyValue(name);
            }
        }

        /// <summary>
        /// Handles the changes to the properties of this object.
        /// </summary>
        /// <remarks>
        /// This function must not report any changes through "NotifyPropertiesChanged" because
        /// that is already done via the caller "NotifyPropertyChanged".
        /// </remarks>
        /// <param name="propertyChanges">Contains the names of the members/properties that
        /// have changed and their respective new values.</param>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            // Without a bound model there is no state to update, so the changes are ignored.
            if (this._modelObj == null)
            {
                return;
            }

            // The optimizer's own consistency check is repeated on every change. It passes an
            // empty array because the OPT_InconsistentSettings case never reads data.
            this._modelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentSettings, new object[0]);
            foreach (KeyValuePair<string, object> kp in propertyChanges)
            {
                DataSpec spec = this.TypeSpec.GetMember(kp.Key);

                // The first change to a member that is neither read-only nor a result marks the
                // model edited and updates its design point state. The loop then stops, since one
                // such change is enough. Changes that only touch read-only or result members leave
                // the model's edited flag alone.
                if (spec.Access != SpecAccess.ReadOnly && spec.Usage != SpecUsage.Result)
                {
                    // Signal the project editor there is work to save                   
                    this._modelObj.Edited = true;
                    this._modelObj.State.Set(ModelStateDetails.IsEdited);

                    this._modelObj.UpdateStateWithRespectToDesignPointSettings();

                    break;
                }
            }

            // The optimizer is told its properties changed, and RefreshSpec then pulls any min/max
            // bounds that now differ from the optimizer's properties.
            if (this._simOptimizer != null)
            {
                this._simOptimizer.MethodPropertiesEdited();

                this.RefreshSpec();
            }

            this._modelObj.SignalPropertyChangesForState_nolock();
        }

        /// <summary>
        /// Caption, Description, Configuration and Status all follow the same pattern. While linked
        /// they refresh their cached field from the optimizer; otherwise they return the last
        /// cached value, which is the one loaded from saved data or read on an earlier call.
        /// </summary>
        public string Caption()
        {
            if (this._simOptimizer != null)
            {
                this._caption = this._simOptimizer.Caption;
            }

            return this._caption;
        }

        public string Description()
        {
            if (this._simOptimizer != null)
            {
                this._description = this._simOptimizer.Description();
            }

            return this._description;
        }

        public string Configuration()
        {
            if (this._simOptimizer != null)
            {
                this._configuration = this._simOptimizer.Configuration();
            }

            return this._configuration;
        }

        public string Status()
        {
            if (this._simOptimizer != null)
            {
                this._status = this._simOptimizer.Status();
            }

            return this._status;
        }

        #endregion

        #region IStateUpdate Members

        /// <summary>
        /// RefreshState_OnInsert is only called on insert.  It allows the object state to be refreshed after
        /// the data model tree entry has been added and prior to the HandlePropertyChange mechanism being enabled.
        /// Override this method if you need to set DataModelTreeEntry state values prior to the
        /// HandlePropertyChange mechanism being enabled.
        /// </summary>
        public void RefreshState_OnInsert()
        {
        }

        #endregion

        #region IMethodFeature Members

        /// <summary>
        /// Reconciles this object with the extension in either direction. When linked, it checks
        /// that the optimizer still exists and unlinks if not. When unlinked, it tries to create a
        /// fresh optimizer for the model's method name.
        /// </summary>
        public void Refresh(bool updateFromSpec)
        {
            if (this._simOptimizer != null)
            {
                // A successful lookup changes nothing here. Only a null result, meaning the
                // extension no longer knows this id, starts the unlinking below.
                SimOptimizer definition = Addin.ExtensionMediator.GetOptimizer(this._simOptimizer.Id);

                // Please note that "this._simOptimizer" might have been replaced by the push/pull mechanism
                if (definition == null)
                {
                    // The extension reference is only held by the model's active method, so only
                    // that method drops it.
                    if (this._modelObj.Method == this.GetDataReference())
                    {
                        this.RemoveExtensionReference();
                    }

                    this._simOptimizer = null;

                    // Unlinked members get a null default and read-only access, so stale optimizer
                    // defaults are neither shown as defaults nor editable.
                    if (this._applicableMembers != null)
                    {
                        foreach (string member in this._applicableMembers)
                        {
                            DataSpec spec = this.TypeSpec.GetMember(member);
                            if (spec != null)
                            {
                                spec.Default = null;
                                spec.Access = SpecAccess.ReadOnly;
                            }
                        }
                    }

                    this._refreshApplicableMembers = false;
                    // Only the active method updates the model state, which then reports the
                    // missing optimizer through OPT_NoOptimizer.
                    if (this._modelObj.Method == this.GetDataReference())
                    {
                        this._modelObj.State.CheckCannotRunReasons(CannotRunReasons.OPT_NoOptimizer, null);
                        this._modelObj.SignalPropertyChangesForState_nolock();
                    }
                }
            }
            else
            {
                // The definition is looked up by the model's MethodName, not by this object's
                // MethodType. If the extension has no such optimizer, the object stays unlinked
                // and nothing changes.
                var modelDef = Addin.ExtensionMediator.OptimizerDefinition(this._modelObj.MethodName);
                if (modelDef == null)
                {
                    return;
                }

                // Creates a new extension method. Its id replaces SimEntityId, and the spec
                // returned with it is used below to decide which members become editable again.
                Pair<int, DataEntitySpec> pair = Addin.ExtensionMediator.CreateMethod(this._modelObj.MethodName);
                this.SimEntityId = pair.First;
                this._simOptimizer = Addin.ExtensionMediator.GetOptimizer(this.SimEntityId);
                if (this._modelObj.Method == this.GetDataReference())
                {
                    this.AddExtensionReference();
                }

                // Copy Property Value and Display status to newly created optimizer
                foreach (KeyValuePair<string, object> entry in this.GetPropertyValues())
                {
                    if (entry.Key != "DisplayText")
                    {
                        TypeSpec modelSpec = this.TypeSpec;
                        DataSpec member = modelSpec.GetMember(entry.Key);
                        if (member != null)
                        {
                            TypeSpec typeSpec = pair.Second;
                            DataSpec memberSpec = typeSpec.GetMember(entry.Key);

                            if (memberSpec.Access != SpecAccess.ReadOnly)
                            {
                                member.Access = memberSpec.Access;
                                member.Default = memberSpec.Default;
                                Addin.ExtensionMediator.SetPropertyValue(this.SimEntityId, entry.Key, entry.Value);
                            }
                        }
                    }
                }

                // Only the model's active method runs the full initialization, including the sweep
                // over every cannot-run reason.
                if (this._modelObj.Method == this.GetDataReference())
                {
                    this.InitUserOptimizer(true);
                }

                this._refreshApplicableMembers = true;
            }
        }

        /// <summary>
        /// No permutation count depends on this method, so there is nothing to refresh.
        /// </summary>
        public void RefreshNumberOfPermutations(IQueryContext context)
        {
            // Nothing to do
        }

        /// <summary>
        /// Parameter cache changes reach this object through RefreshAfterParameterEdited instead,
        /// so this handler stays empty.
        /// </summary>
        public void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
            // Nothing to do
        }

        /// <summary>
        /// Reads back, from the session's optimization engine, the current setting of each
        /// applicable member that is read-only in this spec. LogFile is skipped. Non-null values go
        /// to the extension and are collected, and a failure on one member only skips that member.
        /// The collected values, plus a non-empty log file, are stored with
        /// base.SetPropertiesFiltered under a write lock. That bypasses the override, so the values
        /// are not sent to the extension a second time. Finally the optimizer's OnRelease is
        /// called.
        /// </summary>
        public void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
            IDXContext dxContext = Addin.SessionManager.Item(this._modelObj.DXContextName);
            IOptimizationMethod optimizer = dxContext.OptimizationEngineManager.Optimizer;

            IDictionary<string, object> settings = new Dictionary<string, object>();
            if (optimizer != null)
            {
                foreach (string name in this.GetApplicableMembers(true))
                {
                    if (name == "LogFile")
                    {
                        continue;
                    }

                    DataSpec member = this.TypeSpec.GetMember(name);
                    if (member.Access == SpecAccess.ReadOnly)
                    {
                        try
                        {
                            object value = optimizer.get_Setting(name);
                            if (value != null)
                            {
                                Addin.ExtensionMediator.SetPropertyValue(this.SimEntityId, name, value);
                                settings.Add(name, value);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            string logfile = this.LogFile();
            if (!string.IsNullOrEmpty(logfile))
            {
                settings.Add("LogFile", logfile);
            }

            // With nothing collected, no write lock is taken and no values are stored.
            if (settings.Count > 0)
            {
                IFullContext writeContext = CurrentContext.AsWriteContext;
                using (this.Container.LockForWrites(writeContext))
                {
                    base.SetPropertiesFiltered(settings, false);
                }
            }

            if (this._simOptimizer != null)
            {
                this._simOptimizer.OnRelease();
            }
        }

        public void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {
            // Nothing to do
        }

        /// <summary>
        /// Keeps only keys whose spec is writable, then goes through this class's override, so the
        /// kept values are also forwarded to the extension. Every key must name a member of the
        /// type spec.
        /// </summary>
        public void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
            IDictionary<string, object> settings = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> kp in properties)
            {
                var spec = this.TypeSpec.GetMember(kp.Key);
                if (spec.Access != SpecAccess.ReadOnly)
                {
                    settings.Add(kp);
                }
            }

            using (context.ContainerWriteLock(this.GetDataReference().Container))
            {
                this.SetPropertiesFiltered(settings, false);
            }
        }

        /// <summary>
        /// Collects the applicable members that are read-only, which are the ones
        /// RetrievePropertiesValues refreshes, and signals them as changed so observers read them
        /// again. No lock is taken when there are none.
        /// </summary>
        public void FinalizeRun(IFullContext context)
        {
            List<string> names = new List<string>();
            foreach (string name in this.GetApplicableMembers(true))
            {
                DataSpec member = this.TypeSpec.GetMember(name);
                if (member.Access == SpecAccess.ReadOnly)
                {
                    names.Add(name);
                }
            }

            if (names.Count > 0)
            {
                using (this.Container.LockForWrites(context))
                {
                    this.SignalPropertyChanges(names.ToArray());
                }
            }
        }

        /// <summary>
        /// The data argument is not consulted. The result is always the full list, with Advanced
        /// members included.
        /// </summary>
        public IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            return this.GetApplicableMembers(true);
        }

        /// <summary>
        /// HasStartingPoint and the three capability queries below all answer false while unlinked
        /// and otherwise return the optimizer's own flag. The cannot-run checks for starting points
        /// rely on HasStartingPoint.
        /// </summary>
        public bool HasStartingPoint()
        {
            if (this._simOptimizer == null)
            {
                return false;
            }

            return this._simOptimizer.StartingPointRequired;
        }

        public bool HasImportanceOnObjective()
        {
            if (this._simOptimizer == null)
            {
                return false;
            }

            return this._simOptimizer.ObjectiveImportance;
        }

        public bool HasImportanceOnConstraint()
        {
            if (this._simOptimizer == null)
            {
                return false;
            }

            return this._simOptimizer.ConstraintImportance;
        }

        public bool HasConstraintHandling()
        {
            if (this._simOptimizer == null)
            {
                return false;
            }

            return this._simOptimizer.ConstraintHandling;
        }

        /// <summary>
        /// Only the exact, case-sensitive string "byPoint" gives ByPoint; any other value,
        /// including null or "ByPoint", gives ByIteration. Without an optimizer the answer is
        /// ByPoint.
        /// </summary>
        public HistoryChartDataObject.XAxisDescription HistoryChartDescriptionOnXAxis()
        {
            if (this._simOptimizer == null)
            {
                return HistoryChartDataObject.XAxisDescription.ByPoint;
            }

            if (this._simOptimizer.HistoryChartXAxisType != "byPoint")
            {
                return HistoryChartDataObject.XAxisDescription.ByIteration;
            }
            return HistoryChartDataObject.XAxisDescription.ByPoint;
        }

        /// <summary>
        /// Each call wraps the current optimizer in a new ExternalOptimizerDefinition. The result
        /// is null while unlinked.
        /// </summary>
        public BaseOptimizerDefinition GetOptimizerDefinition()
        {
            if (this._simOptimizer != null)
            {
                return new ExternalOptimizerDefinition(this._simOptimizer);
            }

            return null;
        }

        /// <summary>
        /// Sends the writable applicable members, except DisplayText, to the model's adapted object
        /// as the "ID_UserMethodSettings" setting group, and sends SimEntityId as "ID_MethodID".
        /// Option members store a string array, of which only element 0 is sent: {"Fast","Slow"} is
        /// sent as "Fast". The log file cache is then replaced with whatever the model's
        /// InitLogFile returns for the optimizer's log file.
        /// </summary>
        public virtual void PushNewProperties(IFullContext context, List<Pair<string, string>> modelProperties)
        {
            string[] applicableMembers = this.GetApplicableMembers(true);

            IDXSettings properties = new DXSettings();
            foreach (KeyValuePair<string, object> kp in this.GetProperties())
            {
                // The applicable list is computed once before the loop. Contains is a linear LINQ
                // scan over that array for each property.
                if (applicableMembers.Contains(kp.Key))
                {
                    if (kp.Key != "DisplayText")
                    {
                        DataSpec member = this.TypeSpec.GetMember(kp.Key);
                        if (member.Access != SpecAccess.ReadOnly)
                        {
                            if (member is OptionSpec)
                            {
                                string optionName = ((string[])kp.Value)[0];
                                properties.put_Setting(kp.Key, optionName);
                            }
                            else
                            {
                                properties.put_Setting(kp.Key, kp.Value);
                            }
                        }
                    }
                }
            }

            this._modelObj.AdaptedObject.put_Setting("ID_UserMethodSettings", properties);
            this._modelObj.AdaptedObject.put_Setting("ID_MethodID", this.SimEntityId);

            // Update the LogFile
            this._logFile = this._modelObj.InitLogFile(context, this._simOptimizer.LogFile);
        }

        public void AddUpdateData(IQueryContext context, Commands.Apip.DataAccumulator dataAccumulator)
        {
            // Nothing to do
        }

        /// <summary>
        /// Duplication needs a linked optimizer, and methodname must be one of the extension's
        /// registered optimizer names.
        /// </summary>
        public bool CanDuplicate(string methodname)
        {
            return this._simOptimizer != null && Addin.ExtensionMediator.OptimizerNames.Contains(methodname);
        }

        /// <summary>
        /// The checker is passed as object; anything that is not a GoalSetChecker is silently
        /// ignored. The refresh also needs a linked optimizer with a user entity, a bound model,
        /// and an application entity that is a DXOptimizer. The goal counts and kind flags are
        /// copied onto that definition first. Then the container's custom objective and constraint
        /// objects for this MethodType are refreshed, the optimizer is notified, and the spec
        /// ranges are re-read.
        /// </summary>
        public void RefreshAfterGoalEdited(object checker)
        {
            if (checker == null)
            {
                return;
            }

            GoalSetChecker goalChecker = checker as GoalSetChecker;
            if (goalChecker == null)
            {
                return;
            }

            if (this._simOptimizer == null || this._simOptimizer.UserEntity == null || this._modelObj == null)
            {
                return;
            }

            Commands.DXOptimizer definition = this._simOptimizer.ApplicationEntity as Commands.DXOptimizer;
            if (definition == null)
            {
                return;
            }

            definition.NumberOfObjectivesDefined = goalChecker.NumObjectives;
            definition.NumberOfConstraintsDefined = goalChecker.NumConstraints;
            definition.NumberOfObjectivesDefinedOnInputs = goalChecker.NumObjectivesOnInputs;
            definition.NumberOfConstraintsDefinedOnInputs = goalChecker.NumConstraintsOnInputs;
            definition.MinimizeObjectiveDefined = goalChecker.HasMinimizeObjective;
            definition.MaximizeObjectiveDefined = goalChecker.HasMaximizeObjective;
            definition.SeekObjectiveDefined = goalChecker.HasSeekObjective;
            definition.LessThanConstraintDefined = goalChecker.HasLessThanConstraint;
            definition.GreaterThanConstraintDefined = goalChecker.HasGreaterThanConstraint;
            definition.EqualToConstraintDefined = goalChecker.HasEqualToConstraint;
            definition.InsideBoundsConstraintDefined = goalChecker.HasInsideBoundsConstraint;

            // The objects are filtered by MethodType, so custom objects that belong to other
            // methods in the same container are not touched. ToList takes a snapshot before
            // refreshing.
            System.Collections.ObjectModel.ReadOnlyCollection<CustomObjectivePropertiesDataObject> objs =
              this.Container.GetDataObjectsByType<CustomObjectivePropertiesDataObject>();
            List<CustomObjectivePropertiesDataObject> customObjs =
              (from customObj in objs where customObj.MethodType == this.MethodType select customObj).ToList();

            foreach (CustomObjectivePropertiesDataObject obj in customObjs)
            {
                obj.RefreshAfterObjectiveEdited();
            }

            System.Collections.ObjectModel.ReadOnlyCollection<CustomConstraintPropertiesDataObject> constrs =
              this.Container.GetDataObjectsByType<CustomConstraintPropertiesDataObject>();
            List<CustomConstraintPropertiesDataObject> customConstrs =
              (from customObj in constrs where customObj.MethodType == this.MethodType select customObj).ToList();
            foreach (CustomConstraintPropertiesDataObject obj in customConstrs)
            {
                obj.RefreshAfterConstraintEdited();
            }

            this._simOptimizer.ObjectivesOrConstraintsEdited();
            this.RefreshSpec();
        }

        /// <summary>
        /// Copies the enabled parameter counts onto the DXOptimizer definition. Continuous inputs
        /// map to double, usability inputs to double-list, and discrete inputs to integer-list
        /// parameters. The same-method custom parameter objects are then refreshed, the optimizer
        /// is notified, and the ranges are re-read.
        /// </summary>
        public void RefreshAfterParameterEdited()
        {
            if (this._simOptimizer == null || this._simOptimizer.UserEntity == null || this._modelObj == null)
            {
                return;
            }

            Commands.DXOptimizer definition = this._simOptimizer.ApplicationEntity as Commands.DXOptimizer;
            if (definition == null)
            {
                return;
            }

            ParameterDataCache dataCache = this._modelObj.ParametricContext.ParameterDataCache;
            definition.NumberOfInputParametersDefined = dataCache.EnabledInputCount;
            definition.NumberOfDoubleParametersDefined = dataCache.EnabledContinuousCount;
            definition.NumberOfDoubleListParametersDefined = dataCache.EnabledUsabilityCount;
            definition.NumberOfIntegerListParametersDefined = dataCache.EnabledDiscreteCount;

            System.Collections.ObjectModel.ReadOnlyCollection<CustomParameterPropertiesDataObject> objs =
              this.Container.GetDataObjectsByType<CustomParameterPropertiesDataObject>();
            List<CustomParameterPropertiesDataObject> customObjs =
              (from customObj in objs where customObj.MethodType == this.MethodType select customObj).ToList();

            foreach (CustomParameterPropertiesDataObject obj in customObjs)
            {
                obj.RefreshAfterParameterEdited();
            }

            this._simOptimizer.InputParametersEdited();
            this.RefreshSpec();
        }

        /// <summary>
        /// A null cache is ignored. The definition's flag becomes true when the container has at
        /// least one enabled parameter relationship.
        /// </summary>
        public void RefreshAfterParameterRelationshipEdited(ParameterRelationshipDataCache cache)
        {
            if (cache == null)
            {
                return;
            }

            if (this._simOptimizer == null || this._simOptimizer.UserEntity == null || this._modelObj == null)
            {
                return;
            }

            Commands.DXOptimizer definition = this._simOptimizer.ApplicationEntity as Commands.DXOptimizer;
            if (definition == null)
            {
                return;
            }

            definition.ParameterRelationshipsDefined = cache.HasEnabledParameterRelationship(this.Container);

            this._simOptimizer.ParameterRelationshipsEdited();
            this.RefreshSpec();
        }

        /// <summary>
        /// Rebuilds the convergence chart. An existing chart is first announced as deleted, then
        /// deleted, and the stored reference is cleared under a write lock. A new chart is created
        /// only if the optimizer provides convergence data and a description that is an
        /// IConvergenceDescription. Otherwise the method returns with the old chart gone and no
        /// replacement.
        /// </summary>
        public void CreateConvergenceChart(IFullContext context, EvaluationContainer evalContainer)
        {
            DataReference chartRef = this.GetProperty(OptimizationMethodDataObject.CONVERGENCECHART) as DataReference;
            if (chartRef != null)
            {
                context.EventManager.PublishAndWait(new DXConvergenceChartChangedEvent(chartRef, "DeleteChart",
                  this._modelObj.GetDataReference()));
                Commands.DeleteChartCommand.InvokeAndWait(context, this._modelObj.GetDataReference(),
                  new DataReference[] { chartRef });
                using (this.Container.LockForWrites(context))
                {
                    this.SetProperty(OptimizationMethodDataObject.CONVERGENCECHART, null);
                }
            }

            if (this._simOptimizer != null && this._simOptimizer.ConvergenceData)
            {
                // This is the only place _convergenceDescription is assigned. Every
                // IMonitoringChartData method below reads it, so they rely on this having run with
                // a description available.
                this._convergenceDescription = this._simOptimizer.ConvergenceDescription() as IConvergenceDescription;
                if (this._convergenceDescription == null)
                {
                    return;
                }

                // The reference is stored before UpdateChartCommand runs, so the chart can find
                // its data source through this method's CONVERGENCECHART member. The create event
                // is published only after the data is initialized.
                chartRef = Commands.CreateMonitoringChartCommand.InvokeAndWait(context, this._modelObj.GetDataReference(),
                  null, enumChartType.ctConvergence, this.GetDataReference());
                using (this.Container.LockForWrites(context))
                {
                    this.SetProperty(OptimizationMethodDataObject.CONVERGENCECHART, chartRef);
                }

                // Init datas
                Commands.UpdateChartCommand.InvokeAndWait(context, chartRef, null, false);

                context.EventManager.PublishAndWait(new DXConvergenceChartChangedEvent(chartRef, "CreateChart",
                  this._modelObj.GetDataReference()));
            }
        }

        /// <summary>
        /// Returns null when no chart has been stored or when the stored value is not a
        /// DataReference.
        /// </summary>
        public DataReference GetConvergenceChart()
        {
            return this.GetProperty(OptimizationMethodDataObject.CONVERGENCECHART) as DataReference;
        }

        #endregion

        #region IMonitoringChartData Members

        /// <summary>
        /// Sends the total curve count and the indices of the curves that support feasibility to
        /// the model's adapted object. It needs _convergenceDescription to be set.
        /// </summary>
        public void Init()
        {
            this._modelObj.AdaptedObject.put_Curve_Setting(this.GetNbCurves(), this.GetIdxFeasibility());
        }

        /// <summary>
        /// Reads the output list and the feasibility list for one curve back from the model's
        /// adapted object and returns them as a pair.
        /// </summary>
        public Pair<Melviren.ComponentSystem.IListCpp, Melviren.ComponentSystem.IListCpp> GetData(
          IQueryContext context, int idxCurve)
        {
            Melviren.ComponentSystem.IListCpp output;
            Melviren.ComponentSystem.IListCpp idxFeasibility;
            this._modelObj.AdaptedObject.get_Curve_Setting(idxCurve, out output, out idxFeasibility);
            return new Pair<Melviren.ComponentSystem.IListCpp, Melviren.ComponentSystem.IListCpp>(output, idxFeasibility);
        }

        public string GetLabel(int idxCurve)
        {
            return this._convergenceDescription.get_CurveLabel(idxCurve);
        }

        public string GetGroupLabel(int idxGroup)
        {
            return this._convergenceDescription.get_GroupLabel(idxGroup);
        }

        /// <summary>
        /// Adds up the curve counts of all groups: groups holding 2 and 3 curves give 5. With zero
        /// groups the result is 0.
        /// </summary>
        public int GetNbCurves()
        {
            int nbGroup = this.GetNbGroup();
            int nbCurve = 0;
            for (int i = 0; i < nbGroup; i++)
            {
                nbCurve += this.GetNbCurvesInCurrentGroup(i);
            }

            return nbCurve;
        }

        public int GetNbGroup()
        {
            return this._convergenceDescription.NumberOfGroups;
        }

        public Melviren.ComponentSystem.IListCpp GetIdxFeasibility()
        {
            Melviren.ComponentSystem.IListCpp idxFeasibilityCurve =
              this._convergenceDescription.IndexOfCurvesSupportingFeasibility;
            return idxFeasibilityCurve;
        }

        public int GetNbCurvesInCurrentGroup(int idxGroup)
        {
            return this._convergenceDescription.get_NumberOfCurves(idxGroup);
        }

        /// <summary>
        /// The description has one unit and one quantity for all curves, so idxCurve and context
        /// are not used here or in GetQuantity.
        /// </summary>
        public string GetUnit(IQueryContext context, int idxCurve)
        {
            return this._convergenceDescription.Unit;
        }

        public string GetQuantity(IQueryContext context, int idxCurve)
        {
            return this._convergenceDescription.Quantity;
        }

        public enumCurveType GetCurveType(int idxCurve)
        {
            return this._convergenceDescription.get_CurveType(idxCurve);
        }

        /// <summary>
        /// Any axis other than X or Y returns null.
        /// </summary>
        public string GetAxisLabel(Commands.ChartAxes chartAxes)
        {
            switch (chartAxes)
            {
                case Commands.ChartAxes.XAxis:
                    return this._convergenceDescription.XAxisLabel;

                case Commands.ChartAxes.YAxis:
                    return this._convergenceDescription.YAxisLabel;
            }

            return null;
        }

        /// <summary>
        /// Every curve is treated as non-constant. The method is virtual, so a derived class can
        /// change that.
        /// </summary>
        public virtual bool IsConstantCurve(int idxCurve)
        {
            return false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A second call does nothing. The flag is set in finally, so even if removing the
        /// reference or the method throws, the object counts as disposed and removal is not tried
        /// again. Only objects with a positive id own an extension method to remove.
        /// </summary>
        public void Dispose()
        {
            if (this._isdisposed)
            {
                return;
            }

            try
            {
                if (this.SimEntityId > 0)
                {
                    this.RemoveExtensionReference();
                    Addin.ExtensionMediator.RemoveMethod(this.SimEntityId);
                }
            }
            finally
            {
                this._isdisposed = true;
            }
        }

        /// <summary>
        /// Returns every CannotRunReason that should be checked.
        /// </summary>
        /// <returns>Every CannotRunReason that should be checked.</returns>
        public IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
            // The reasons are yielded lazily, 32 in all, in a fixed order. InitUserOptimizer
            // checks each of them against the model state. A reason added to CheckCannotRunReasons
            // is only swept if it is also listed here.
            yield return CannotRunReasons.OPT_DoesNotSupportContinuousValues;
            yield return CannotRunReasons.OPT_DoesNotSupportDiscreteValues;
            yield return CannotRunReasons.OPT_DoesNotSupportManufacturableValues;
            yield return CannotRunReasons.OPT_DoesNotSupportDiscreteOrManufacturableValues;
            yield return CannotRunReasons.ParameterRelationshipNotSupported;
            yield return CannotRunReasons.OPT_TooManyInputs;
            yield return CannotRunReasons.OPT_TooManyContinuousInputs;
            yield return CannotRunReasons.OPT_TooManyUsabilityInputs;
            yield return CannotRunReasons.OPT_TooManyDiscreteInputs;
            yield return CannotRunReasons.OPT_NoGoal;
            yield return CannotRunReasons.OPT_NoConstraint;
            yield return CannotRunReasons.OPT_NoGoalOrConstraint;
            yield return CannotRunReasons.OPT_NotEnoughGoals;
            yield return CannotRunReasons.OPT_NotEnoughConstraints;
            yield return CannotRunReasons.OPT_TooManyGoalsDefined;
            yield return CannotRunReasons.OPT_TooManyConstraints;
            yield return CannotRunReasons.OPT_InitialValueOutOfRange;
            yield return CannotRunReasons.OPT_InitialValueInfeasible;
            yield return CannotRunReasons.OPT_InitialValueOutOfConstraints;
            yield return CannotRunReasons.OPT_NoOptimizer;
            yield return CannotRunReasons.OPT_InconsistentSettings;
            yield return CannotRunReasons.OPT_MininimizeObjectiveNotSupported;
            yield return CannotRunReasons.OPT_MaxinimizeObjectiveNotSupported;
            yield return CannotRunReasons.OPT_SeekObjectiveNotSupported;
            yield return CannotRunReasons.OPT_ObjectiveOnInputNotSupported;
            yield return CannotRunReasons.OPT_LessThanConstraintNotSupported;
            yield return CannotRunReasons.OPT_GreaterThanConstraintNotSupported;
            yield return CannotRunReasons.OPT_EqualToConstraintNotSupported;
            yield return CannotRunReasons.OPT_InsideBoundsConstraintNotSupported;
            yield return CannotRunReasons.OPT_ConstraintOnInputNotSupported;
            yield return CannotRunReasons.OPT_DoesNotSupportGridValues;
            yield return CannotRunReasons.OPT_StartingPointOutsideGrid;
        }

        /// <summary>
        /// Checks a CannotRunReason and determines whether the reason applies or not.
        /// </summary>
        /// <param name="reason">The <see cref="CannotRunReasons">CannotRunReason</see> to check.</param>
        /// <param name="data">Contains additional necessary information to verify <paramref name="reason"/>.</param>
        /// <param name="cannotRun">True if reason applies; otherwise, false.</param>
        /// <returns>True if reason was checked; otherwise, false if reason does not apply to
        /// this method or if additional information is missing to check reason.</returns>
        public bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            // The data array has a fixed layout: index 0 holds the ParameterDataCache, index 1 the
            // GoalSetChecker and index 2 the ParameterRelationshipDataCache, as InitUserOptimizer
            // builds it. OPT_NoOptimizer and OPT_InconsistentSettings never read data, which is
            // why callers pass null or an empty array for them. The starting-point reasons read
            // data only when a starting point is required.
            cannotRun = false;

            switch (reason)
            {
                // The only check that needs no data: the model cannot run whenever no optimizer is
                // linked.
                case CannotRunReasons.OPT_NoOptimizer:
                    cannotRun = (this._simOptimizer == null);

                    return true;

                // Unlinked, any continuous parameter blocks the run. Linked, it blocks only when
                // the optimizer allows zero double parameters. Example: continuous parameters
                // present with a maximum of 0 sets cannotRun; with a maximum of 5 it does not.
                case CannotRunReasons.OPT_DoesNotSupportContinuousValues:
                    ParameterDataCache dataCache0 = (ParameterDataCache)data[0];
                    cannotRun = dataCache0.HasContinuous;
                    if (this._simOptimizer != null)
                    {
                        cannotRun &= (this._simOptimizer.MaximumNumberOfDoubleParameters == 0);
                    }

                    return true;

                case CannotRunReasons.OPT_DoesNotSupportDiscreteValues:
                    ParameterDataCache dataCache1 = (ParameterDataCache)data[0];
                    cannotRun = dataCache1.HasDiscrete;
                    if (this._simOptimizer != null)
                    {
                        cannotRun &= (this._simOptimizer.MaximumNumberOfIntegerListParameters == 0);
                    }

                    return true;

                case CannotRunReasons.OPT_DoesNotSupportManufacturableValues:
                    ParameterDataCache dataCache2 = (ParameterDataCache)data[0];
                    cannotRun = dataCache2.HasContinuousWithManufacturableValues;
                    if (this._simOptimizer != null)
                    {
                        cannotRun &= (this._simOptimizer.MaximumNumberOfDoubleListParameters == 0);
                    }

                    return true;

                // Unlinked, either kind of parameter blocks the run. Linked, each kind is tested
                // against its own maximum. Example: discrete inputs present with an integer-list
                // maximum of 3, and manufacturable inputs present with a double-list maximum of 0,
                // sets cannotRun through the second clause.
                case CannotRunReasons.OPT_DoesNotSupportDiscreteOrManufacturableValues:
                    ParameterDataCache dataCache3 = (ParameterDataCache)data[0];
                    cannotRun = dataCache3.HasDiscrete || dataCache3.HasContinuousWithManufacturableValues;
                    if (this._simOptimizer != null)
                    {
                        cannotRun = (dataCache3.HasDiscrete && this._simOptimizer.MaximumNumberOfIntegerListParameters ==
                          0) || (dataCache3.HasContinuousWithManufacturableValues &&
                          this._simOptimizer.MaximumNumberOfDoubleListParameters == 0);
                    }

                    return true;

                // Unlinked, the limit is one input. Linked, cannotRun is set only when the count
                // is strictly above the optimizer's maximum: 4 enabled inputs against a maximum of
                // 3 block the run, 3 do not. The three per-kind limits below follow the same rule.
                case CannotRunReasons.OPT_TooManyInputs:
                    ParameterDataCache dataCache4 = (ParameterDataCache)data[0];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = (dataCache4.EnabledInputCount > 1);
                    }
                    else
                    {
                        cannotRun = (dataCache4.EnabledInputCount > this._simOptimizer.MaximumNumberOfInputParameters);
                    }

                    return true;

                case CannotRunReasons.OPT_TooManyContinuousInputs:
                    ParameterDataCache dataCache5 = (ParameterDataCache)data[0];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = (dataCache5.EnabledContinuousCount > 1);
                    }
                    else
                    {
                        cannotRun = (dataCache5.EnabledContinuousCount >
                          this._simOptimizer.MaximumNumberOfDoubleParameters);
                    }

                    return true;

                case CannotRunReasons.OPT_TooManyUsabilityInputs:
                    ParameterDataCache dataCache6 = (ParameterDataCache)data[0];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = (dataCache6.EnabledUsabilityCount > 1);
                    }
                    else
                    {
                        cannotRun = (dataCache6.EnabledUsabilityCount >
                          this._simOptimizer.MaximumNumberOfDoubleListParameters);
                    }

                    return true;

                case CannotRunReasons.OPT_TooManyDiscreteInputs:
                    ParameterDataCache dataCache7 = (ParameterDataCache)data[0];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = (dataCache7.EnabledDiscreteCount > 1);
                    }
                    else
                    {
                        cannotRun = (dataCache7.EnabledDiscreteCount >
                          this._simOptimizer.MaximumNumberOfIntegerListParameters);
                    }

                    return true;

                // Unlinked, zero objectives block the run. Linked, they block it only when the
                // optimizer requires at least one objective. OPT_NoConstraint applies the same
                // rule to constraints.
                case CannotRunReasons.OPT_NoGoal:
                    GoalSetChecker checker0 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = (checker0.NumObjectives == 0);
                    }
                    else
                    {
                        cannotRun = (checker0.NumObjectives == 0 && this._simOptimizer.MinimumNumberOfObjectives > 0);
                    }

                    return true;

                case CannotRunReasons.OPT_NoConstraint:
                    GoalSetChecker checker1 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = (checker1.NumConstraints == 0);
                    }
                    else
                    {
                        cannotRun = (checker1.NumConstraints == 0 && this._simOptimizer.MinimumNumberOfConstraints > 0);
                    }

                    return true;

                // Linked, this reason applies only when both minimums are exactly 1 and there are
                // neither objectives nor constraints. Example: minimums of 1 objective and 0
                // constraints with nothing defined leaves this reason false, but OPT_NoGoal
                // reports true.
                case CannotRunReasons.OPT_NoGoalOrConstraint:
                    GoalSetChecker checker2 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = (checker2.NumObjectives == 0 && checker2.NumConstraints == 0);
                    }
                    else
                    {
                        cannotRun = (checker2.NumObjectives == 0 && checker2.NumConstraints == 0 &&
                          this._simOptimizer.MinimumNumberOfObjectives == 1 &&
                          this._simOptimizer.MinimumNumberOfConstraints == 1);
                    }

                    return true;

                // Unlinked, more than one objective is too many. Linked, the limit is the
                // optimizer's maximum: 3 objectives against a maximum of 2 set cannotRun.
                case CannotRunReasons.OPT_TooManyGoalsDefined:
                    GoalSetChecker checker3 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = (checker3.NumObjectives > 1);
                    }
                    else
                    {
                        cannotRun = (checker3.NumObjectives > this._simOptimizer.MaximumNumberOfObjectives);
                    }

                    return true;

                case CannotRunReasons.OPT_TooManyConstraints:
                    GoalSetChecker checker4 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = (checker4.NumConstraints > 1);
                    }
                    else
                    {
                        cannotRun = (checker4.NumConstraints > this._simOptimizer.MaximumNumberOfConstraints);
                    }

                    return true;

                // Linked, a count below the minimum fails: 1 objective against a minimum of 2 sets
                // cannotRun. Unlinked, this reduces to the zero test of OPT_NoGoal.
                case CannotRunReasons.OPT_NotEnoughGoals:
                    GoalSetChecker checker5 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = (checker5.NumObjectives == 0);
                    }
                    else
                    {
                        cannotRun = (checker5.NumObjectives < this._simOptimizer.MinimumNumberOfObjectives);
                    }

                    return true;

                case CannotRunReasons.OPT_NotEnoughConstraints:
                    GoalSetChecker checker6 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = (checker6.NumConstraints == 0);
                    }
                    else
                    {
                        cannotRun = (checker6.NumConstraints < this._simOptimizer.MinimumNumberOfConstraints);
                    }

                    return true;

                // When no starting point is required, which includes the unlinked case, the reason
                // counts as checked and passing, and data is not read. The infeasible,
                // out-of-constraints and outside-grid checks below start the same way.
                case CannotRunReasons.OPT_InitialValueOutOfRange:
                    if (this.HasStartingPoint() == false)
                    {
                        return true;
                    }

                    GoalSetChecker checker7 = (GoalSetChecker)data[1];
                    cannotRun = (checker7.NumInitialValueOutOfRange > 0);
                    return true;

                case CannotRunReasons.OPT_InitialValueInfeasible:
                    if (this.HasStartingPoint() == false)
                    {
                        return true;
                    }

                    ParameterRelationshipDataCache relationshipCache0 = (ParameterRelationshipDataCache)data[2];
                    cannotRun = relationshipCache0.HasInfeasibleStartingPoint(this.Container);
                    return true;

                case CannotRunReasons.OPT_InitialValueOutOfConstraints:
                    if (this.HasStartingPoint() == false)
                    {
                        return true;
                    }

                    GoalSetChecker checker8 = (GoalSetChecker)data[1];
                    cannotRun = (checker8.NumInitialValueOutOfConstraints > 0);
                    return true;

                // Unlinked, this reason passes; that state is reported through OPT_NoOptimizer
                // instead. Linked, the optimizer's own CanRun decides.
                case CannotRunReasons.OPT_InconsistentSettings:
                    if (this._simOptimizer == null)
                    {
                        return true;
                    }

                    cannotRun = !this._simOptimizer.CanRun();

                    return true;

                // This case and the objective, constraint, grid and relationship cases below share
                // one pattern. Unlinked, the presence of the feature alone blocks the run. Linked,
                // it blocks only when the optimizer does not support that feature.
                case CannotRunReasons.OPT_MininimizeObjectiveNotSupported:
                    GoalSetChecker checker9 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = checker9.HasMinimizeObjective;
                    }
                    else
                    {
                        cannotRun = checker9.HasMinimizeObjective && !this._simOptimizer.MinimizeObjective;
                    }

                    return true;

                case CannotRunReasons.OPT_MaxinimizeObjectiveNotSupported:
                    GoalSetChecker checker10 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = checker10.HasMaximizeObjective;
                    }
                    else
                    {
                        cannotRun = checker10.HasMaximizeObjective && !this._simOptimizer.MaximizeObjective;
                    }

                    return true;

                case CannotRunReasons.OPT_SeekObjectiveNotSupported:
                    GoalSetChecker checker11 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = checker11.HasSeekObjective;
                    }
                    else
                    {
                        cannotRun = checker11.HasSeekObjective && !this._simOptimizer.SeekObjective;
                    }

                    return true;

                case CannotRunReasons.OPT_ObjectiveOnInputNotSupported:
                    GoalSetChecker checker12 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = checker12.NumObjectivesOnInputs > 0;
                    }
                    else
                    {
                        cannotRun = checker12.NumObjectivesOnInputs > 0 &&
                          !this._simOptimizer.ObjectiveOnInputParameter;
                    }

                    return true;

                case CannotRunReasons.OPT_LessThanConstraintNotSupported:
                    GoalSetChecker checker13 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = checker13.HasLessThanConstraint;
                    }
                    else
                    {
                        cannotRun = checker13.HasLessThanConstraint && !this._simOptimizer.LessThanConstraint;
                    }

                    return true;

                case CannotRunReasons.OPT_GreaterThanConstraintNotSupported:
                    GoalSetChecker checker14 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = checker14.HasGreaterThanConstraint;
                    }
                    else
                    {
                        cannotRun = checker14.HasGreaterThanConstraint && !this._simOptimizer.GreaterThanConstraint;
                    }

                    return true;

                case CannotRunReasons.OPT_EqualToConstraintNotSupported:
                    GoalSetChecker checker15 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = checker15.HasEqualToConstraint;
                    }
                    else
                    {
                        cannotRun = checker15.HasEqualToConstraint && !this._simOptimizer.EqualToConstraint;
                    }

                    return true;

                case CannotRunReasons.OPT_InsideBoundsConstraintNotSupported:
                    GoalSetChecker checker16 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = checker16.HasInsideBoundsConstraint;
                    }
                    else
                    {
                        cannotRun = checker16.HasInsideBoundsConstraint && !this._simOptimizer.InsideBoundsConstraint;
                    }

                    return true;

                case CannotRunReasons.OPT_ConstraintOnInputNotSupported:
                    GoalSetChecker checker17 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = checker17.NumConstraintsOnInputs > 0;
                    }
                    else
                    {
                        cannotRun = checker17.NumConstraintsOnInputs > 0 &&
                          !this._simOptimizer.ConstraintOnInputParameter;
                    }

                    return true;

                case CannotRunReasons.OPT_DoesNotSupportGridValues:
                    GoalSetChecker checker22 = (GoalSetChecker)data[1];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = checker22.GridIntervalOnInput;
                    }
                    else
                    {
                        cannotRun = checker22.GridIntervalOnInput && !this._simOptimizer.GridIntervalOnInputParameter;
                    }

                    return true;

                case CannotRunReasons.ParameterRelationshipNotSupported:
                    ParameterRelationshipDataCache relationshipCache1 = (ParameterRelationshipDataCache)data[2];
                    if (this._simOptimizer == null)
                    {
                        cannotRun = relationshipCache1.HasEnabledParameterRelationship(this.Container);
                    }
                    else
                    {
                        cannotRun = relationshipCache1.HasEnabledParameterRelationship(this.Container) &&
                          !this._simOptimizer.ParameterRelationship;
                    }

                    return true;

                case CannotRunReasons.OPT_StartingPointOutsideGrid:
                    if (this.HasStartingPoint() == false)
                    {
                        return true;
                    }

                    GoalSetChecker checker23 = (GoalSetChecker)data[1];
                    cannotRun = checker23.HasStartingPointOutsideGrid;
                    return true;
            }

            // A reason not handled above returns false, meaning this method does not check it, and
            // cannotRun stays false.
            return false;
        }

        /// <summary>
        /// Returns an ID to the context sensitive help topic pertaining to the
        /// given cannot run reasons.
        /// </summary>
        /// <param name="reasons">The cannot run reasons to retrieve the quick help ID for.</param>
        /// <returns>The ID to the context sensitive help topic if any; otherwise,
        /// <see cref="String.Empty"/>.</returns>
        public string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
            // Returns the ID for the first reason in the sequence that has a mapping, so the order
            // of reasons decides which topic is shown. Reasons without a case are skipped, and an
            // empty sequence returns String.Empty. The discrete-values and
            // discrete-or-manufacturable reasons return the same ID.
            foreach (CannotRunReasons reason in reasons)
            {
                switch (reason)
                {
                    case CannotRunReasons.OPT_NoOptimizer:
                        return "wb2qh_DXOPT_nooptimizer";

                    case CannotRunReasons.OPT_DoesNotSupportContinuousValues:
                        return "wb2qh_DXOPT_nocont";

                    case CannotRunReasons.OPT_DoesNotSupportDiscreteOrManufacturableValues:
                        return "wb2qh_DXOPTnlpqlrt";

                    case CannotRunReasons.OPT_DoesNotSupportDiscreteValues:
                        return "wb2qh_DXOPTnlpqlrt";

                    case CannotRunReasons.OPT_DoesNotSupportManufacturableValues:
                        return "wb2qh_DXOPT_nomanuf";

                    case CannotRunReasons.OPT_TooManyInputs:
                        return "wb2qh_DXOPT_tooinputs";

                    case CannotRunReasons.OPT_TooManyContinuousInputs:
                        return "wb2qh_DXOPT_toocont";

                    case CannotRunReasons.OPT_TooManyUsabilityInputs:
                        return "wb2qh_DXOPT_toomanuf";

                    case CannotRunReasons.OPT_TooManyDiscreteInputs:
                        return "wb2qh_DXOPT_toodisc";

                    case CannotRunReasons.OPT_ObjectiveOnInputNotSupported:
                        return "wb2qh_DXOPT_ObjInpNotSup";

                    case CannotRunReasons.OPT_ConstraintOnInputNotSupported:
                        return "wb2qh_DXOPT_ConstrInpNotSup";

                    case CannotRunReasons.OPT_MininimizeObjectiveNotSupported:
                        return "wb2qh_DXOPT_MinObjNotSup";

                    case CannotRunReasons.OPT_MaxinimizeObjectiveNotSupported:
                        return "wb2qh_DXOPT_MaxObjNotSup";

                    case CannotRunReasons.OPT_SeekObjectiveNotSupported:
                        return "wb2qh_DXOPT_SeekObjNotSup";

                    case CannotRunReasons.OPT_LessThanConstraintNotSupported:
                        return "wb2qh_DXOPT_LessThanConstrNotSup";

                    case CannotRunReasons.OPT_GreaterThanConstraintNotSupported:
                        return "wb2qh_DXOPT_GreterThanConstrNotSup";

                    case CannotRunReasons.OPT_EqualToConstraintNotSupported:
                        return "wb2qh_DXOPT_EqualConstrNotSup";

                    case CannotRunReasons.OPT_InsideBoundsConstraintNotSupported:
                        return "wb2qh_DXOPT_BetweenConstrNotSup";

                    // The ID depends on the optimizer's limits. A maximum of 1 objective wins
                    // first, even if the minimum is also 1. Otherwise a minimum of 1 picks the
                    // second ID, and anything else, including the unlinked case, uses the
                    // not-enough-goals ID. Example: maximum 3 and minimum 1 gives the second ID.
                    case CannotRunReasons.OPT_NoGoal:
                        if (this._simOptimizer != null && this._simOptimizer.MaximumNumberOfObjectives == 1)
                        {
                            return "wb2qh_DXOPT_nogoalforsoo";
                        }
                        if (this._simOptimizer != null && this._simOptimizer.MinimumNumberOfObjectives == 1)
                        {
                            return "wb2qh_DXOPT_nogoalformoo";
                        }

                        return "wb2qh_DXOPT_notenoughgoals";

                    case CannotRunReasons.OPT_NotEnoughGoals:
                        return "wb2qh_DXOPT_notenoughgoals";

                    case CannotRunReasons.OPT_NoGoalOrConstraint:
                        return "wb2qh_DXOPT_nogoalnoconstraint";


                    case CannotRunReasons.OPT_NotEnoughConstraints:
                        return "wb2qh_DXOPT_notenoughconstr";

                    // A linked optimizer allowing only one objective gets its own topic; every
                    // other case, including unlinked, uses the general one.
                    case CannotRunReasons.OPT_TooManyGoalsDefined:
                        if (this._simOptimizer != null && this._simOptimizer.MaximumNumberOfObjectives == 1)
                        {
                            return "wb2qh_DXOPT_toomanygoalsforsoo";
                        }

                        return "wb2qh_DXOPT_toomanygoals";

                    case CannotRunReasons.OPT_TooManyConstraints:
                        return "wb2qh_DXOPT_toomanyconstr";

                    case CannotRunReasons.OPT_InitialValueOutOfRange:
                        return "wb2qh_DXOPT_startingptoutofrange";

                    case CannotRunReasons.OPT_InitialValueInfeasible:
                        return "wb2qh_DXOPT_startingptinfeasible";

                    case CannotRunReasons.OPT_InitialValueOutOfConstraints:
                        return "wb2qh_DXOPT_startingptvsconstraints";

                    case CannotRunReasons.ParameterRelationshipNotSupported:
                        return "wb2qh_DXOPT_ParamRelNotSup";

                    // A non-empty quick help string supplied by the optimizer takes precedence
                    // over the generic inconsistent-settings ID.
                    case CannotRunReasons.OPT_InconsistentSettings:
                        if (this._simOptimizer != null)
                        {
                            string quickHelp = this._simOptimizer.QuickHelp();
                            if (!string.IsNullOrEmpty(quickHelp))
                            {
                                return quickHelp;
                            }
                        }

                        return "wb2qh_DXOPT_incsettings";

                    case CannotRunReasons.OPT_DoesNotSupportGridValues:
                        return "wb2qh_DXOPT_NoSupportOfGridValue";

                    case CannotRunReasons.OPT_StartingPointOutsideGrid:
                        return "wb2qh_DXOPT_StartingValueOutsideGrid";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The advanced-options preference is cast straight to bool. While linked, the list is
        /// rebuilt when it is marked stale, when it is missing, or when the preference differs from
        /// the one it was built for; flipping the preference from false to true therefore adds the
        /// Advanced members. While unlinked, the cached list is returned as it is, which may be the
        /// saved list or null.
        /// </summary>
        public string[] GetApplicableMembersToDisplay(IQueryContext context)
        {
            bool advancedUser =
              (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_ShowAdvancedOptions");

            if (this._simOptimizer != null)
            {
                if (this._refreshApplicableMembers == true || this._applicableMembers == null ||
                  advancedUser != this._advancedUser)
                {
                    this._applicableMembers = this.GetApplicableMembers(advancedUser);
                    this._refreshApplicableMembers = false;
                    this._advancedUser = advancedUser;
                }
            }

            return this._applicableMembers;
        }

        /// <summary>
        /// Refreshes range information because it can change depending based on the property of the SimProperty. This is
        /// required because the property can depend on the parameters (e.g. CenterPointsDefined depends on the number of
        /// input parameters).
        /// </summary>
        private void RefreshSpec()
        {
            // For each property that has a SimProperty of the same name, integer and real specs
            // take the "min" and "max" attributes whose strings parse with TryParse. A bound is
            // written only when it was unset or differs: an attribute min of "2" against a current
            // Min of 1 sets Min to 2. Missing or unparseable attributes leave the bound as it was.
            // Afterwards the member list is marked stale.
            if (this._simOptimizer == null)
            {
                return;
            }
            foreach (KeyValuePair<string, object> prop in this.GetProperties())
            {
                // Find is a linear search of AllProperties for each property. Properties unknown
                // to the optimizer keep their spec untouched.
                SimProperty newProp = this._simOptimizer.AllProperties.Find(sp => sp.Name == prop.Key);
                if (newProp == null)
                {
                    continue;
                }
                DataSpec attribute = TypeSpec.GetMember(prop.Key);
                IntegerSpec<int> intAttr = attribute as IntegerSpec<int>;
                if (intAttr != null)
                {
                    int newMin;
                    int newMax;

                    if (newProp.Attributes.Contains("min") && int.TryParse(newProp.Attributes["min"].ToString(), out newMin))
                    {
                        if (intAttr.Min == null || (int)intAttr.Min != newMin)
                        {
                            intAttr.Min = newMin;
                        }
                    }

                    if (newProp.Attributes.Contains("max") && int.TryParse(newProp.Attributes["max"].ToString(), out newMax))
                    {
                        if (intAttr.Max == null || (int)intAttr.Max != newMax)
                        {
                            intAttr.Max = newMax;
                        }
                    }
                }
                else
                {
                    RealSpec<double> doubleAttr = attribute as RealSpec<double>;
                    if (doubleAttr != null)
                    {
                        double newMin;
                        double newMax;

                        if (newProp.Attributes.Contains("min") && 
                            double.TryParse(newProp.Attributes["min"].ToString(), out newMin))
                        {
                            if (doubleAttr.Min == null || (double)doubleAttr.Min != newMin)
                            {
                                doubleAttr.Min = newMin;
                            }
                        }

                        if (newProp.Attributes.Contains("max") && 
                            double.TryParse(newProp.Attributes["max"].ToString(), out newMax))
                        {
                            if (doubleAttr.Max == null || (double)doubleAttr.Max != newMax)
                            {
                                doubleAttr.Max = newMax;
                            }
                        }
                    }
                }
            }
            this._refreshApplicableMembers = true;
        }

        /// <summary>
        /// Needs a linked optimizer whose application entity is a DXOptimizer. It marks the
        /// definition as direct optimization when the model has no parent. It then refreshes
        /// parameter counts, goals and relationships in that order, building a GoalSetChecker from
        /// the model's "ID_GoalSet" setting. When checkCannotRunReasons is true, every reason is
        /// then checked with a data array in the layout CheckCannotRunReasons expects, and the
        /// state change is signalled once at the end.
        /// </summary>
        private void InitUserOptimizer(bool checkCannotRunReasons)
        {
            if (this._simOptimizer == null)
            {
                return;
            }

            Commands.DXOptimizer definition = this._simOptimizer.ApplicationEntity as Commands.DXOptimizer;
            if (definition == null)
            {
                return;
            }

            definition.IsDirectOptimization = !this._modelObj.HasParent;

            this.RefreshAfterParameterEdited();
            IDXSettings goalSetConfiguration = (IDXSettings)this._modelObj.AdaptedObject.get_Setting("ID_GoalSet");
            GoalSetChecker goalChecker = new GoalSetChecker(goalSetConfiguration, this.GetDataReference());
            this.RefreshAfterGoalEdited(goalChecker);
            this.RefreshAfterParameterRelationshipEdited(this._modelObj.ParametricContext.ParameterRelationshipDataCache);

            if (checkCannotRunReasons)
            {
                foreach (CannotRunReasons reason in this.CannotRunReasonsToCheck())
                {
                    this._modelObj.State.CheckCannotRunReasons(reason, new object[]
                    {
                        this._modelObj.ParametricContext.ParameterDataCache, goalChecker,
                        this._modelObj.ParametricContext.ParameterRelationshipDataCache
                    });
                }

                this._modelObj.SignalPropertyChangesForState_nolock();
            }
        }

        /// <summary>
        /// An empty cache gives an empty result. Otherwise the stored path is returned only when
        /// the model's "ID_OptimizationLogFileEdited" setting is true, and an empty string is
        /// returned when there is no model. Example: _logFile "run.log" with the flag false gives
        /// "".
        /// </summary>
        private string LogFile()
        {
            if (string.IsNullOrEmpty(this._logFile))
            {
                return string.Empty;
            }

            if (this._modelObj != null)
            {
                bool edited = (bool)this._modelObj.AdaptedObject.get_Setting("ID_OptimizationLogFileEdited");
                if (edited == true)
                {
                    return this._logFile;
                }
            }

            return string.Empty;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Set by Dispose so that releasing the extension method happens at most once.
        /// </summary>
        private bool _isdisposed = false;
        /// <summary>
        /// Shared member cache. It may hold the full advanced list, from saving or loading, or the
        /// display list built for _advancedUser. _refreshApplicableMembers says whether it can be
        /// reused.
        /// </summary>
        private string[] _applicableMembers;
        /// <summary>
        /// The preference the cached list was last built for. A mismatch with the current
        /// preference triggers a rebuild while linked.
        /// </summary>
        private bool _advancedUser;
        /// <summary>
        /// Set by the second constructor or bound during loading. It stays null for objects built
        /// with the first constructor until a load binds it.
        /// </summary>
        private OptimizationModelDataObject _modelObj;
        /// <summary>
        /// Last known log file path, filled from saved data or by PushNewProperties. LogFile()
        /// still checks the model's edited flag before exposing it.
        /// </summary>
        private string _logFile = string.Empty;
        /// <summary>
        /// Caption, description, configuration and status caches let these values be saved and
        /// shown after the optimizer is gone. Each accessor overwrites its cache while linked.
        /// </summary>
        private string _caption = string.Empty;
        private string _description = string.Empty;
        private string _configuration = string.Empty;
        private string _status = string.Empty;

        /// <summary>
        /// Null means unlinked. Every optimizer-backed member tests it, and Refresh both clears and
        /// re-creates it.
        /// </summary>
        private SimOptimizer _simOptimizer = null;
        /// <summary>
        /// Assigned only by CreateConvergenceChart. Every IMonitoringChartData member reads it.
        /// </summary>
        private IConvergenceDescription _convergenceDescription = null;

        /// <summary>
        /// Starts true so the first display request builds the list. Property writes, spec
        /// refreshes and relinking raise it, and GetApplicableMembersToDisplay clears it after a
        /// rebuild.
        /// </summary>
        bool _refreshApplicableMembers = true;

        #endregion Fields 
    }
}
