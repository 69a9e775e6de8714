using System;
using System.Collections.Generic;
using System.ComponentModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.DataModel {

    /// <summary>
    /// A DataObject that wraps a IMaterial object.
    /// </summary>
    /// <remarks>
    /// <para>See DataObjects Readme.txt for additional information.</para>
    /// <para>Remember that <see cref="TypedAdapterDataObject{AdaptedType}.AdaptedObject"/> is the IMaterial.</para>
    /// </remarks>
    [DataEntity(EntityType, Exposure = ExposureLevel.None, JournalVariableName = "matl", IsPersistent = true)]
    public
    class MaterialDataObject : TypedAdapterDataObject<Melmedex.EngineeringData.Material.IMaterial> {
        public const string EntityType = "Material";


        protected static IMaterial NullMaterial;
#region "DataSpec Properties"
        [Spec(Default = "New Material", IsPersistent = false)]
        public string DisplayName;

        [Spec(Label = "Description", IsPersistent = false)]
        public string Description;

        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Hidden, IsPersistent = false)]
        public string NameInSource;

        [Spec(Access = SpecAccess.ReadOnly, IsPersistent = false, Label = "Source")]
        public string Source;

        private DataReference _sourceFileReference;
        [Spec(Access = SpecAccess.ReadOnly, IsPersistent = true, Label = "SourceFileReference")]
        public DataReference SourceFileReference {
            get { return _sourceFileReference; }
            set { _sourceFileReference = value; }
        }

        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Hidden, IsPersistent = false, DeprecatedAlias = "MaterialProperties")]
        public DataReferenceSet MaterialPropertyColl;

        [Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Hidden, IsPersistent = false, Label = "ID")]
        public uint ID {
            get { return AdaptedObject.ID; }
        }

#endregion


        // Not persisted currently, but can be.
        private bool _suppressed = false;
        /// <summary>
        /// Indicates whether to suppress the output for this material.
        /// </summary>
        public bool Suppressed {
            get { return _suppressed; }
            set {
                if (_suppressed != value) {
                    _suppressed = value;
                    SignalPropertyChanges();
                }
            }
        }


        private DataObjectContainer _temporaryContainerStorage = null;

        protected bool beingDeleted;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="owningContainer"></param>
        public MaterialDataObject(string name, DataObjectContainer owningContainer) : base(MaterialDataObject.NullMaterial, name, owningContainer, false, true) {
            // Kept so DisplayName edits can rename the object in this container and detect a
            // Library container.
            this._temporaryContainerStorage = owningContainer;
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="material"></param>
        /// <param name="owningContainer"></param>
        public MaterialDataObject(IMaterial material, DataObjectContainer owningContainer)
            : base(material, material.DisplayName, owningContainer, false, true) {

            // Stored before the property wrappers and Addin entry are created, so renames raised
            // during setup find the container.
            this._temporaryContainerStorage = owningContainer;

            foreach (IMaterialProperty property in material.MaterialProperties) {
                // Each property wrapper goes in the same owning container as the material, which
                // PrepareForDeletion later searches.
                var propertyDataObject = new MaterialPropertyDataObject(property, owningContainer);

                //Now set a property-level ParentReference so they are hooked together in the DM as well.
                Addin.AddParentRelation(propertyDataObject.GetDataReference(), this.GetDataReference());
            }

            //can't just hook up the DataReferenceSet, must do this so it rebuilt after the DM is serialized and recreated
            this.RefreshPropertyValues();

            //store the DataReference in the Addin
            Addin.AddDataReference(this);

            // Only MaterialClass raises DataModified; other IMaterial kinds are wrapped without
            // change notification.
            if (material is MaterialClass) {
                (material as MaterialClass).DataModified += MaterialDataObject_DataModified;
            }
        }


        public override void ShutdownDataObject() {
            base.ShutdownDataObject();
            // Runs after base shutdown; Dispose reads AdaptedObject.ID, so the adapted object must
            // still be reachable at this point.
            Dispose();
        }



        #region IDisposable Members

        public override void Dispose() {
            this.Dispose(true);
            // Dispose(true) ran first, so the finalizer is suppressed only after the Addin entries
            // are released.
            System.GC.SuppressFinalize(this);
            base.Dispose();
        }

        #endregion

        #region IDisposable Members


        private bool _disposed = false;

        protected
        virtual void Dispose(bool disposing) {
            // Disposal runs at most once and only while loaded, so a second Dispose or one after
            // unloading leaves the Addin maps and the event hookup alone.
            if (!_disposed && this.IsLoaded) {
                DataReference dataRef = Addin.GetMaterialDataReference(this.AdaptedObject.ID);
                // A failed removal is only traced, never thrown, so disposal always reaches the
                // unsubscribe and sets _disposed.
                if (dataRef != null && !Addin.RemoveMaterialDataReference(this.AdaptedObject.ID)) {
                    Melmedex.EngineeringData.Core.TraceWrapper.WriteLine("\nMaterialDataObject::Dispose\tUnable to remove Material:\t" + this.AdaptedObject.ID);
                }
                // This removal uses the reference read before the material entry was removed
                // above, so it still works after that removal.
                if (dataRef != null && !Addin.RemoveFieldVariableReference(dataRef)) {
                    Melmedex.EngineeringData.Core.TraceWrapper.WriteLine("\nVariableDataObject::Dispose\tUnable to remove FieldVariableReference:\t" + this.AdaptedObject.ID);
                }

                if (this.AdaptedObject is MaterialClass) {
                    (this.AdaptedObject as MaterialClass).DataModified -= MaterialDataObject_DataModified;
                }
            }

            // Set even when the object was not loaded, so a later Dispose does nothing even if the
            // object loads again.
            _disposed = true;
        }

        #endregion


        /// <summary>
        /// For any immediate/live DataObjects, this will get called when the DataReference to the object is retrieved, to ensure the data is up to date.
        /// </summary>
        public void RefreshPropertyValues() {
            base.RefreshPropertyValues();
        }



        /// <summary>
        /// Reassigns the underlying core object.
        /// </summary>
        /// <param name="material"></param>
        /// <remarks>we don't need to touch the DataReferences because our data objects are spec
        /// bound via the container.WrapDataObject mechanism so the DB is already updated to the new core object.</remarks>
        public void ReassignMaterial(IMaterial material) {
            //if this is being reassigned then don't.
            if (this.IsLoaded || material == null)
                return;

            // hooking up listeners
            if (material is MaterialClass) {
                (material as MaterialClass).DataModified += new MaterialClass.DataModifiedHandler(MaterialDataObject_DataModified);
            }

            //reassign
            this.RestoreAdaptedObject(material);

            //add back in the DR
            Addin.AddDataReference(this);
            //sync them up
            this.SignalPropertyChanges();

        }

        /// <summary>
        /// While false, DataModified events from the adapted material raise no property-change
        /// signals here.
        /// </summary>
        protected bool _signalAdaptedObjectModification = true;
        public bool SignalAdaptedObjectModification {
            get { return _signalAdaptedObjectModification; }
            set { _signalAdaptedObjectModification = value; }
        }

        private void MaterialDataObject_DataModified(object sender, EngineeringData.Core.DataModifiedEventArgs args) {
            if (this._signalAdaptedObjectModification) {
                // A child edit to a property with a registered DataReference signals only that
                // property; any other change refreshes the whole material.
                if (args.CausedByChildModification) {
                    if (args.OriginalSource is IMaterialProperty) {
                        //propagate an immediate edit to the Variable's DM onto the DataModelObject after it was edited, with everyone alive

                        //Fired from the DB when properties are set on variables that live in the dm, in other words,
                        //  when someone is editing a variable using View > DataModel Tree
                        DataReference dr = Addin.GetPropertyDataReference((args.OriginalSource as IMaterialProperty).ID);
                        if (dr != null) {
                            SignalAffiliatedEntityChange(dr, SpecUsage.ReadWrite);
                        }
                        else {
                            SignalPropertyChanges();
                        }
                    }
                    else {
                        SignalPropertyChanges();
                    }
                }
                else {
                    SignalPropertyChanges();
                }
            }
        }

        public void PrepareForDeletion(DataObjectContainer container) {
            // Set first so a MaterialPropertyColl lookup during deletion returns null instead of
            // references to properties being removed.
            this.beingDeleted = true;

            try {
                (this.AdaptedObject as MaterialClass).DataModified -= new MaterialClass.DataModifiedHandler(MaterialDataObject_DataModified);
            }
            catch (Exception) {
                //may not be listening
            }


            //need to free up the material properties too!
            foreach (IMaterialProperty property in this.AdaptedObject.MaterialProperties) {
                DataReference dr = Addin.GetPropertyDataReference(property);
                // Every property must have a registered DataReference; a missing one stops
                // deletion partway, after earlier properties were already deleted.
                if (dr == null)
                    throw new KeyNotFoundException(Locale.PropertyIDNotFound);
                MaterialPropertyDataObject dataObject = container.GetDataObject<MaterialPropertyDataObject>(dr.Name);
                // A property not found by name in this container is skipped without error.
                if (dataObject != null) {
                    dataObject.PrepareForDeletion(container);
                    container.DeleteDataObject(dataObject);
                }
            }
        }

        protected
        override void SetContainerInternally(DataObjectContainer container) {
            // Re-adding to a container clears the deletion flag so the property collection is
            // listed again.
            this.beingDeleted = false;
            base.SetContainerInternally(container);
        }

        protected
        override bool DoPropertyLookup(string propertyName, out object propertyValue) {
            switch (propertyName) {
                case "DisplayName":
                    propertyValue = this.AdaptedObject.DisplayName;
                    break;
                case "Description":
                    propertyValue = this.AdaptedObject.Description;
                    break;
                case "NameInSource":
                    propertyValue = this.AdaptedObject.NameInSource;
                    break;
                case "Source":
                    propertyValue = this.AdaptedObject.Source;
                    break;
                case "SourceFileReference":
                    propertyValue = _sourceFileReference;
                    break;
                case "MaterialPropertyColl":
                    // During deletion the collection lookup gives null rather than an empty set.
                    if (this.beingDeleted) {
                        propertyValue = null;
                    }
                    else {
                        List<DataReference> drSet = new List<DataReference>();
                        foreach (IMaterialProperty property in this.AdaptedObject.MaterialProperties) {
                            DataReference dr = Addin.GetPropertyDataReference(property);
                            // Properties with no registered DataReference are left out of the set,
                            // so it may hold fewer entries than MaterialProperties.
                            if (dr != null) {
                                drSet.Add(dr);
                            }
                        }

                        propertyValue = new DataReferenceSet(drSet);
                    }

                    break;

                default:
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }
            return true;
        }

        protected override bool DoPropertyChange(string propertyName, object propertyValue) {

            // Signalling is forced on during the edit so the adapted object's change reaches
            // listeners; every path restores the earlier value.
            bool oldValue = this.SignalAdaptedObjectModification;
            this.SignalAdaptedObjectModification = true;

            switch (propertyName) {
                case "DisplayName":
                    string newValue = (string)propertyValue;
                    // Null, empty or unchanged names are ignored and no rename happens.
                    if (!string.IsNullOrEmpty(newValue) && newValue != this.AdaptedObject.DisplayName) {
                        // With no container, uniqueness is not checked and the name is applied
                        // directly.
                        if (this.Container != null) {
                            //this check is only valid in the project container environment, must not generate an exception
                            //  in the MatDB, and add as necessary to keep them in synch
                            foreach (MaterialDataObject material in this.Container.GetDataObjectsByType<MaterialDataObject>()) {
                                // Names must be unique among materials in the container; the flag
                                // is restored before throwing so a rejected rename leaves
                                // signalling as it was.
                                if (material != this && material.DisplayName == newValue) {
                                    this.SignalAdaptedObjectModification = oldValue;
                                    throw new Exception(Locale.MaterialAlreadyExists(newValue));
                                }
                            }
                        }

                        this.AdaptedObject.DisplayName = newValue;
                        if (this._temporaryContainerStorage != null) {
                            // In a container whose type string contains "Library", the source name
                            // follows the display name, keeping both in step.
                            if (this._temporaryContainerStorage.GetTypeString().Contains("Library")) {
                                this.AdaptedObject.NameInSource = newValue;
                            }
                            this._temporaryContainerStorage.RenameDataObject(this, newValue);
                        }
                    }

                    break;
                case "Description":
                    this.AdaptedObject.Description = (string)propertyValue;
                    break;
                case "SourceFileReference":
                    _sourceFileReference = (propertyValue as DataReference);
                    break;
                default:
                    this.SignalAdaptedObjectModification = oldValue;
                    return base.DoPropertyChange(propertyName, propertyValue);
            }
            //returns back to original state
            this.SignalAdaptedObjectModification = oldValue;
            return true;
        }
    }
}
