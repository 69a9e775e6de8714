/*
 * Adapts an IVariableTable into the data model so that its variables, collections and flags can be
 * read and written as specifications. The constructor asks the subclass factory
 * CreateNewVariableDataObject for a child data object per variable, links each child to this
 * object, refreshes values, registers this object with Addin and subscribes to the table's
 * DataModified event. Reads go through DoPropertyLookup, which pulls values from the adapted table
 * and turns variables into DataReferences through Addin; writes go through DoPropertyChange. The
 * beingDeleted flag, set by PrepareForDeletion and cleared by SetContainerInternally, silences
 * change signals and collection lookups, and Dispose removes the Addin registrations once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>
    /// Base implementation for the variable table data object. Performs steps requires to
    /// be a DataObject and links to the variable table entries.
    /// </summary>
    [DataEntity("VariableTableData")]
    public abstract class VariableTableDataObject : TypedAdapterDataObject<IVariableTable>
    {
        #region Specifications

        #region Engineering data partners

        /// <summary>
        /// Lookups of this name are answered by DoPropertyLookup from the adapted table's
        /// Description; DoPropertyChange accepts an assignment to it and returns true without
        /// writing anything.
        /// </summary>
        [Spec(Label = "Description", IsPersistent = false)]
        public string Description;

        /// <summary>
        /// Read-only; DoPropertyLookup returns the adapted table's IsValid value, not this field.
        /// </summary>
        [Spec(Label = "IsValid", Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Always, IsPersistent = false)]
        public bool IsValid;

        /// <summary>
        /// Gets the type name of the adapted variable.
        /// </summary>
        [Spec(IsPersistent = false)]
        public string TypeName;

        /// <summary>
        /// Read from and written to AdaptedObject.Behavior through DoPropertyLookup and
        /// DoPropertyChange; a write casts the value to string.
        /// </summary>
        [Spec(Label = "Behavior", Default = "", IsPersistent = false)]
        public string Behavior;

        /// <summary>
        /// Maps to the adapted table's DefinitionMethod in both lookup and change; the deprecated
        /// alias lets the older name DefinitionMethod still resolve here.
        /// </summary>
        [Spec(Label = "Definition", Default = "", IsPersistent = false, DeprecatedAlias = "DefinitionMethod")]
        public string Definition;

        /// <summary>
        /// Read-only; served from AdaptedObject.IsUnderDefined by DoPropertyLookup.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Always, IsPersistent = false)]
        public bool IsUnderDefined;

        /// <summary>
        /// Read-only; served from AdaptedObject.RowsCount by DoPropertyLookup.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly, IsPersistent = false)]
        public int RowsCount;

        /// <summary>
        /// Rebuilt on every lookup from the table's Variables, dropping any variable Addin has no
        /// DataReference for; null while the object is being deleted.
        /// </summary>
        [Spec(Label = "VariableColl", Access = SpecAccess.ReadOnly, IsPersistent = false, DeprecatedAlias = "Variables")]
        public DataReferenceSet VariableColl;

        /// <summary>
        /// Rebuilt on every lookup from the table's Independents in the same way as VariableColl;
        /// null while being deleted.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly, IsPersistent = false, DeprecatedAlias = "Independents")]
        public DataReferenceSet IndependentColl;

        /// <summary>
        /// Rebuilt on every lookup from the table's Dependents in the same way as VariableColl;
        /// null while being deleted.
        /// </summary>
        [Spec(Label = "DependentColl", Access = SpecAccess.ReadOnly, IsPersistent = false, DeprecatedAlias = "Dependents")]
        public DataReferenceSet DependentColl;

        /// <summary>
        /// Resolved on lookup to the Addin reference of the table's primary independent variable,
        /// or null when there is none, it cannot be read, or the object is being deleted.
        /// </summary>
        [Spec(Label = "PrimaryIndependent", Access = SpecAccess.ReadOnly, IsPersistent = false)]
        public DataReference PrimaryIndependent;
        #endregion

        #region Workbench

        /// <summary>
        /// Gets the ID of the adapted variable.
        /// </summary>
        [Spec(Label = "ID", Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Always, IsPersistent = false)]
        public uint ID
        {
            get
            {
                // Passes straight through to the adapted table; Dispose uses this same ID as the
                // key for its Addin lookups and removals.
                return this.AdaptedObject.ID;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the adapted variable is suppressed.
        /// </summary>
        public bool Suppressed
        {
            get
            {
                return this.AdaptedObject.Suppressed;
            }
            set
            {
                // Only a real change writes the flag and raises a DataModified event named
                // Suppressed, so assigning the current value again raises nothing.
                if (AdaptedObject.Suppressed != value)
                {
                    AdaptedObject.Suppressed = value;
                    (AdaptedObject as EDBaseClass).OnDataModified(new DataModifiedEventArgs("Suppressed", null, false));
                }
            }
        }

        #endregion Workbench

        #endregion Specifications
        #region Implementation

        /// <summary>
        /// Holds the container passed to the constructor.
        /// </summary>
        private DataObjectContainer _temporaryContainerStorage;

        /// <summary>
        /// Set by PrepareForDeletion and cleared by SetContainerInternally; while true, the
        /// DataModified handler sends no signals and reference-valued lookups return null.
        /// </summary>
        protected bool beingDeleted;

        /// <summary>
        /// Makes the Addin cleanup in Dispose(bool) run at most once.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the VariableTableDataObject class.
        /// </summary>
        /// <param name="propertyData">The property data for this data object.</param>
        /// <param name="name">The name of this data instance.</param>
        /// <param name="owningContainer">The container for the adapted property data.</param>
        /// <param name="assignDefaults">Indicates whether to assign the default behavior when
        /// constructing property data.</param>
        /// <param name="isPersistent">Indicates whether the adapted property data should be
        /// persistent.</param>
        public VariableTableDataObject(IVariableTable propertyData, string name,
            DataObjectContainer owningContainer, bool assignDefaults,
            bool isPersistent)
            : base(propertyData, name, owningContainer, false, isPersistent)
        {
            // A lookup of CanParameterize returns the adapted table's value, so this field is not
            // what clients read through DoPropertyLookup.
            CanParameterize = true;

            // Change signalling starts enabled; DoPropertyChange forces it on temporarily and
            // restores the caller's setting afterwards.
            _signalAdaptedObjectModification = true;

            
            this._temporaryContainerStorage = owningContainer;


            // For a null object (null here, or a sentinel a subclass recognises) no children are
            // created, nothing is registered and no event is hooked; ReassignVariableTable can
            // supply a table later.
            if (!IsNullObject(propertyData))
            {
                var temp = propertyData.Variables;

                //register all variables as children

                foreach(IDataVariable workbenchChildVariable in ((VariableTable)propertyData).AllVariables)
                {
                    // A subclass may return null here for a variable it does not adapt; such a
                    // variable is skipped.
                    VariableDataObject Curr = CreateNewVariableDataObject(workbenchChildVariable, owningContainer);
                    // Each child the factory returns gets a parent relation from its own reference
                    // to this object's reference; a null from the factory leaves that variable
                    // without a child or relation.
                    if (Curr != null)
                        Addin.AddParentRelation(Curr.GetDataReference(), this.GetDataReference());
                }
                
                // Runs after all child data objects and parent relations have been created.
                this.RefreshPropertyValues();

                // Registers this object with Addin; the DataModified subscription below exists
                // only when the table is the concrete VariableTable class that declares the event.
                Addin.AddDataReference(this);
                if (propertyData is VariableTable)
                {
                    ((propertyData) as VariableTable).DataModified += new EDBaseClass.DataModifiedHandler(VariableTableDataObject_DataModified);
                }
            }
        }

        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Always, IsPersistent = false)]
        public bool CanParameterize;

        /// <summary>
        /// Creates a new VariableDataObject of a type dependent on the validation method.
        /// </summary>
        /// <param name="variable">The underlying variable data for which a DataObject is needed.
        /// </param>
        /// <param name="owningContainer">The DataObjectContainer that should own the newly cre-
        /// ated VariableDataObject.</param>
        /// <returns>The new VariableDataObject.</returns>
        protected abstract VariableDataObject CreateNewVariableDataObject(IDataVariable variable,
            DataObjectContainer owningContainer);

        #region Overrides

        /// <summary>
        /// Removes all references to this DataObject from the framework data structures.
        /// </summary>
        public override void ShutdownDataObject()
        {
            // The base shutdown runs first, then Dispose removes this object's Addin registrations
            // and unhooks the event.
            base.ShutdownDataObject();

            Dispose();
        }

        /// <summary>
        /// Dispose the variable table data object.
        /// </summary>
        public override void Dispose()
        {
            // Cleans up through Dispose(true), then suppresses finalization and lets the base
            // class dispose its own state.
            Dispose(true);
            GC.SuppressFinalize(this);
            base.Dispose();
        }

        /// <summary> 
        /// Dispose the variable table data object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Cleanup happens only while the object is loaded and not yet disposed; _disposed is
            // set either way, so a Dispose made while not loaded also skips any later cleanup.
            if (!_disposed && IsLoaded)
            {
                // The reference is found by the adapted table's ID; if Addin has none, the three
                // removals below are skipped and only the event is unhooked.
                DataReference currentDataReference = Addin.GetPropertyDataDataReference(AdaptedObject.ID);

                if (currentDataReference != null)
                {
                    // Each of the three removals is attempted regardless of the others, and a
                    // failure is only written to the trace rather than thrown.
                    if (!Addin.RemoveParentRelation(currentDataReference))
                    {
                        TraceWrapper.WriteLine("\nVariableTableDataObject::Dispose\tUnable to remove parent relationship for VariableTable:\t" + currentDataReference.DataIdentifier);
                    }

                    if (!Addin.RemovePropertyDataDataReference(AdaptedObject.ID))
                    {
                        TraceWrapper.WriteLine("\nVariableTableDataObject::Dispose\tUnable to remove VariableTable:\t" + this.AdaptedObject.ID);
                    }

                    if (!Addin.RemoveFieldVariableReference(currentDataReference))
                    {
                        TraceWrapper.WriteLine("\nVariableDataObject::Dispose\tUnable to remove FieldVariableReference:\t" + AdaptedObject.ID);
                    }
                }
                
                // Unhooking does not depend on a reference having been found above.
                if (AdaptedObject is VariableTable)
                {
                    (AdaptedObject as VariableTable).DataModified -= VariableTableDataObject_DataModified;
                }
            }

            _disposed = true;
        }

        /// <summary>
        /// Checks whether a instance of the property data should be created.
        /// </summary>
        protected virtual bool IsNullObject(IVariableTable propertyData)
        {
            // The base rule treats only null as a null object; a subclass can add its own sentinel
            // by overriding.
            return (propertyData == null);
        }

        /// <summary>
        /// Assigns the adapted property data and then restore the DataObject's status.
        /// </summary>
        /// <param name="variableTable">The new property data.</param>
        public void ReassignVariableTable(IVariableTable variableTable)
        {
            // Does nothing when already loaded or when given null, so it can only attach a table
            // to an object that is not loaded.
            if (IsLoaded || variableTable == null)
            {
                return;
            }

            // The handler is hooked before RestoreAdaptedObject runs; unlike the constructor, no
            // child variable data objects are created here.
            if (variableTable is VariableTable)
            {
                (variableTable as VariableTable).DataModified += VariableTableDataObject_DataModified;
            }

            RestoreAdaptedObject(variableTable);

            // Registers this object with Addin, as the constructor does for a non-null table.
            Addin.AddDataReference(this);
        }

        /// <summary>
        /// Accessor for the private member _signalAdaptedObjectModification
        /// </summary>
        public bool SignalAdaptedObjectModification
        {
            get { return _signalAdaptedObjectModification; }
            set { _signalAdaptedObjectModification = value; }
        }
        /// <summary>
        /// Backing flag checked by the DataModified handler; when false, table changes produce no
        /// notifications.
        /// </summary>
        protected bool _signalAdaptedObjectModification;
        /// <summary>
		/// Intercepts DataModified events being passed up from the workbench units and signals changes on the collection specifications.
		/// </summary>
        void VariableTableDataObject_DataModified(object sender, DataModifiedEventArgs args)
        {
            // send property notifications so clients know to refresh

            if (_signalAdaptedObjectModification && !beingDeleted)
            {
                // A change reported by a child variable that Addin knows is signalled against that
                // variable's reference; any other change, including one from an unregistered
                // variable or from a non-variable source, signals this object's properties
                // instead.
                if (args.CausedByChildModification)
                {
                    if (args.OriginalSource is IDataVariable)
                    {
                        DataReference dataRef = Addin.GetVariableDataReference(args.OriginalSource as IDataVariable);

                        if (dataRef != null)
                        {
                            SignalAffiliatedEntityChange(dataRef, SpecUsage.Default);
                        }
                        else
                        {
                            SignalPropertyChanges();
                        }
                    }
                    else
                    {
                        SignalPropertyChanges();
                    }
                }
                else
                {
                    SignalPropertyChanges();
                }
            }
        }
        /// <summary>
        /// Marks the object as being deleted, unhooks its event and deletes the material variable
        /// data objects for its variables from the given container.
        /// </summary>
        public virtual void PrepareForDeletion(DataObjectContainer container)
        {
            beingDeleted = true;

            // If the adapted object is not a VariableTable the cast gives null and the resulting
            // exception is swallowed, so deletion carries on.
            try
            {
                (AdaptedObject as VariableTable).DataModified -= VariableTableDataObject_DataModified;
            }
            catch (Exception)
            {
            }

            // For each variable with an Addin reference, the container entry of the same name is
            // asked to prepare for deletion first and then deleted, so each child clears its own
            // links before it is removed.
            foreach (IDataVariable adaptedVariable in this.AdaptedObject.Variables)
            {
                DataReference adaptedVariableDataReference = Addin.GetVariableDataReference(adaptedVariable);
                if (adaptedVariableDataReference != null)
                {
                    MaterialVariableDataObject subVariableDataObject = container.GetDataObject<MaterialVariableDataObject>(adaptedVariableDataReference.Name);
                    if (subVariableDataObject != null)
                    {
                        subVariableDataObject.PrepareForDeletion(container);
                        container.DeleteDataObject(subVariableDataObject);
                    }
                }
            }

            // Material property data also holds options variables, and these are prepared and
            // deleted in the same way as the main variables.
            MaterialPropertyDataClass MaterialPropDataObjDataObject = AdaptedObject as MaterialPropertyDataClass;
            if (MaterialPropDataObjDataObject != null)
            {
                foreach (IDataVariable adaptedVariable in ((VariableTable)MaterialPropDataObjDataObject).OptionsVariables)
                {
                    DataReference adaptedVariableDataReference = Addin.GetVariableDataReference(adaptedVariable);
                    if (adaptedVariableDataReference != null)
                    {
                        MaterialVariableDataObject subVariableDataObject = container.GetDataObject<MaterialVariableDataObject>(adaptedVariableDataReference.Name);
                        if (subVariableDataObject != null)
                        {
                            subVariableDataObject.PrepareForDeletion(container);
                            container.DeleteDataObject(subVariableDataObject);
                        }
                    }
                }
            }
        }

        protected override void SetContainerInternally(DataObjectContainer container)
        {
            // Placing the object in a container clears the deletion flag, which turns signalling
            // and reference lookups back on.
            beingDeleted = false;
            base.SetContainerInternally(container);
        }

        /// <summary>
        /// Performs special lookup of data defined by this object that may not be in standard data object properties.
        /// </summary>
        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            // Returns true for every name handled here and hands any other name to the base
            // lookup.
            switch (propertyName)
            {
                case "Behavior":
                    propertyValue = this.AdaptedObject.Behavior;
                    break;
                case "Definition":
                    propertyValue = this.AdaptedObject.DefinitionMethod;
                    break;
                case "Description":
                    propertyValue = this.AdaptedObject.Description;
                    break;
                case "CanParameterize":
                    propertyValue = this.AdaptedObject.CanParameterize;
                    break;
                case "IsValid":
                    propertyValue = this.AdaptedObject.IsValid;
                    break;
                case "TypeName":
                    propertyValue = this.AdaptedObject.TypeName;
                    break;
                case "IsUnderDefined":
                    propertyValue = AdaptedObject.IsUnderDefined;
                    break;
                case "RowsCount":
                    propertyValue = AdaptedObject.RowsCount;
                    break;
                case "PrimaryIndependent":
                    // While deleting, reference-valued properties return null instead of
                    // consulting Addin.
                    if (beingDeleted)
                    {
                        propertyValue = null;
                        break;
                    }

                    IDataVariable primaryIndependent = AdaptedObject.PrimaryIndependent;
                    if (primaryIndependent == null)
                    {
                        propertyValue = null;
                        break;
                    }
                    
                    // Reading the ID probes the variable; if that throws, the primary independent
                    // is treated as absent and null is returned.
                    try
                    {
                        uint temp = primaryIndependent.ID;
                    }
                    catch
                    {
                        propertyValue = null;
                        break;
                    }
                    

                    // A variable that Addin has no reference for also yields null.
                    DataReference independentVariable = Addin.GetVariableDataReference(primaryIndependent);
                    if (independentVariable != null)
                    {
                        propertyValue = independentVariable;
                    }
                    else
                    {
                        propertyValue = null;
                    }
                    break;
                case "VariableColl":
                    if (beingDeleted)
                    {
                        propertyValue = null;
                        break;
                    }

                    // Example: with three variables of which one has no Addin reference, the
                    // resulting set holds two references in the table's order.
                    List<DataReference> variableRefs = new List<DataReference>();
                    foreach (IDataVariable var in this.AdaptedObject.Variables)
                    {
                        DataReference variableRef = Addin.GetVariableDataReference(var);
                        if (variableRef != null)
                        {
                            variableRefs.Add(variableRef);
                        }
                    }

                    propertyValue = new DataReferenceSet(variableRefs);
                    break;
                case "IndependentColl":
                    if (beingDeleted)
                    {
                        propertyValue = null;
                        break;
                    }

                    List<DataReference> indepRefs = new List<DataReference>();
                    foreach (IDataVariable indep in this.AdaptedObject.Independents)
                    {
                        DataReference indepRef = Addin.GetVariableDataReference(indep);
                        if (indepRef != null)
                        {
                            indepRefs.Add(indepRef);
                        }
                    }

                    propertyValue = new DataReferenceSet(indepRefs);
                    break;
                case "DependentColl":
                    if (beingDeleted)
                    {
                        propertyValue = null;
                        break;
                    }

                    List<DataReference> depRefs = new List<DataReference>();
                    foreach (IDataVariable dep in this.AdaptedObject.Dependents)
                    {
                        DataReference depRef = Addin.GetVariableDataReference(dep);
                        if (depRef != null)
                        {
                            depRefs.Add(depRef);
                        }
                    }

                    propertyValue = new DataReferenceSet(depRefs);
                    break;
                default:
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }

            return true;
        }


        /// <summary>
        /// Performs special assignment of values to properties defined by this entity.
        /// </summary>
        protected override bool DoPropertyChange(string propertyName, object propertyValue)
        {
            // Signalling is forced on for the duration of a write so that changes made by the
            // setters below raise notifications, then the caller's setting is restored on both
            // exit paths.
            bool oldValue = SignalAdaptedObjectModification;
            SignalAdaptedObjectModification = true;

            switch (propertyName)
            {
                // An assignment to Description is accepted and reported as handled without
                // changing the adapted table.
                case "Description":
                    break;
                case "Behavior":
                    this.AdaptedObject.Behavior = (string)propertyValue;
                    break;
                case "Definition":
                    this.AdaptedObject.DefinitionMethod = (string)propertyValue;
                    break;
                case "TypeName":
                    this.AdaptedObject.TypeName = (string)propertyValue;
                    break;
                default:
                    // The caller's setting is restored before delegating, so the base change runs
                    // with signalling as it was before this call.
                    SignalAdaptedObjectModification = oldValue;
                    return base.DoPropertyChange(propertyName, propertyValue);
            }

            SignalAdaptedObjectModification = oldValue;
            return true;
        }

        #endregion Overrides
        #endregion Implementation
    }
}
