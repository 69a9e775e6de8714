/*
 * Adapts an IMixture to the data-model property system. Property lookups read straight from the
 * adapted mixture, and property changes write DisplayName and Description back to it. When the
 * adapted object is a MixtureClass, the constructor and ReassignMixture subscribe to its
 * DataModified event, and the handler turns each notification into a property or affiliated-entity
 * change signal, gated by SignalAdaptedObjectModification. Dispose and PrepareForDeletion detach
 * that handler. The beingDeleted flag, set by PrepareForDeletion and cleared when a container is
 * set again, makes MaterialList lookups return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Mixture;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>
    /// Holds data in an EngineeringData.Mixture
    /// </summary>
    [DataEntity("Mixture", Exposure = ExposureLevel.Advanced, JournalVariableName = "mixture")]
    public class MixtureDataObject : TypedAdapterDataObject<IMixture>
    {
        public const string EntityType = "Mixture";
        /// <summary>
        /// Passed as the adapted object by the name-only constructor; ReassignMixture only fills in
        /// a real mixture while the object is not loaded.
        /// </summary>
        protected static IMixture NullMixture;

        /// <summary>
        /// None of these spec fields is persisted; their values are served by DoPropertyLookup from
        /// the adapted mixture on each request.
        /// </summary>
        [Spec(Default = "New Mixture", IsPersistent = false)]
        public string DisplayName;

        [Spec(Label = "Description", IsPersistent = false)]
        public string Description;

        [Spec(Access = SpecAccess.ReadOnly, IsPersistent = false, Exposure = ExposureLevel.Basic)]
        public string NameInSource;

        [Spec(Label = "Source", Access = SpecAccess.ReadOnly, IsPersistent = false)]
        public string Source;

        /// <summary>
        /// Rebuilt on every lookup from the mixture's materials that have a data reference;
        /// materials without one are left out of the set.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly, IsPersistent = false, Exposure = ExposureLevel.Basic)]
        public DataReferenceSet MaterialList;

        private bool _suppressed;
        /// <summary>
        /// Only a real change of value raises a property-change signal; assigning the current value
        /// does nothing.
        /// </summary>
        public bool Suppressed
        {
            get { return _suppressed; }
            set
            {
                if (_suppressed != value)
                {
                    _suppressed = value;
                    SignalPropertyChanges();
                }
            }
        }

        /// <summary>
        /// Gates MixtureDataObject_DataModified; DoPropertyChange forces it true for the duration
        /// of a change and then puts the caller's value back.
        /// </summary>
        protected bool _signalAdaptedObjectModification = true;

        /// <summary>
        /// Private container for saving container across dispose/load.
        /// </summary>
        private DataObjectContainer _temporaryContainerStorage;

        /// <summary>
        /// Set by PrepareForDeletion and cleared by SetContainerInternally, so an object placed
        /// back into a container answers MaterialList lookups normally again.
        /// </summary>
        protected bool beingDeleted;

        /// <summary>
        /// Keeps the cleanup in Dispose(bool) from running a second time.
        /// </summary>
        private bool _disposed;

        #region Unique ID

        /// <summary>
        /// CLR ID of this MixtureDataObject.
        /// </summary>
        [Spec(Label = "ID", Access = SpecAccess.ReadOnly, IsPersistent = false, Exposure = ExposureLevel.Basic)]
        public uint ID
        {
            get
            {
                // Read through AdaptedObject on every access, so it follows a mixture supplied
                // later by ReassignMixture.
                return AdaptedObject.ID;
            }
        }

        #endregion

        /// <summary>
        /// Construction by name
        /// </summary>
        public MixtureDataObject(String name, DataObjectContainer owningContainer)
            : base(NullMixture, name, owningContainer, false, true)
        {
            // Kept so DoPropertyChange can check the type of, and rename the entry in, the
            // container this object was created in.
            _temporaryContainerStorage = owningContainer;
        }

        /// <summary>
        /// Construction from existing adapted object
        /// </summary>
        public MixtureDataObject(IMixture mixture, DataObjectContainer owningContainer)
            : base(mixture, mixture.DisplayName, owningContainer, false, true)
        {
            _temporaryContainerStorage = owningContainer;
            // Registers this object with the add-in before the change handler is attached.
            Addin.AddDataReference(this);

            // Only a MixtureClass raises DataModified here; any other IMixture is adapted without
            // change notification.
            if (mixture is MixtureClass)
                ((mixture as MixtureClass) as EDBaseClass).DataModified += MixtureDataObject_DataModified;
        }

        public override void Dispose()
        {
            // Own cleanup runs first, while the adapted object can still be read, and base.Dispose
            // runs last.
            Dispose(true);
            GC.SuppressFinalize(this);
            base.Dispose();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                bool adaptedObjectAlive = false;
                // Reading IsLoaded or AdaptedObject can throw once the adapted mixture is gone;
                // the exception is traced and the unsubscribe is skipped.
                try
                {
                    // Cleanup is only done when the adapted object is a MixtureClass.
                    adaptedObjectAlive = IsLoaded && AdaptedObject is MixtureClass;
                }
                catch (System.Exception)
                {
                    TraceWrapper.WriteLine("\n MixtureDataObject::Dispose\tDEAD AdaptedObject\t");
                }
                if (adaptedObjectAlive)
                {
                    // Mixtures are not kept in the material table (AddDataReference passes them
                    // over), and a mixture's ID can equal a material's, so none is removed there.
                    (AdaptedObject as MixtureClass as EDBaseClass).DataModified -= this.MixtureDataObject_DataModified;
                }
            }
            // Set even when the cleanup was skipped, so a later call does nothing.
            _disposed = true;
        }

        public bool SignalAdaptedObjectModification
        {
            get
            {
                return _signalAdaptedObjectModification;
            }
            set
            {
                _signalAdaptedObjectModification = value;
            }
        }

        /// <summary>
        /// Picks the narrowest signal it can: a child change whose source is an IMaterial with a
        /// known data reference is reported as a read-only change of that material's entity, and
        /// every other case signals all property changes. A change made inside a registered
        /// material of this mixture therefore updates only that material's reference.
        /// </summary>
        private void MixtureDataObject_DataModified(object sender, DataModifiedEventArgs args)
        {
            if (_signalAdaptedObjectModification)
            {
                if (args.CausedByChildModification)
                {
                    if (args.OriginalSource is IMaterial)
                    {
                        // A null reference means the material is not registered with the add-in,
                        // so the code falls back to signalling all property changes.
                        DataReference materialReference = Addin.GetPropertyDataReference((args.OriginalSource as IMaterial).ID);
                        if (materialReference != null)
                            SignalAffiliatedEntityChange(materialReference, SpecUsage.ReadOnly);
                        else
                            SignalPropertyChanges();
                    }
                    else
                        SignalPropertyChanges();
                }
                else
                    SignalPropertyChanges();
            }
        }

        public void PrepareForDeletion(DataObjectContainer container)
        {
            // Set before the unsubscribe so lookups made during deletion already return null for
            // MaterialList.
            beingDeleted = true;
            // If the adapted object is not a MixtureClass the cast gives null, the unsubscribe
            // throws, and the exception is swallowed, so this call does not fail.
            try
            {
                (AdaptedObject as MixtureClass as EDBaseClass).DataModified -= MixtureDataObject_DataModified;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Only fills an object that has no adapted mixture; a loaded object or a null argument
        /// leaves everything unchanged.
        /// </summary>
        public void ReassignMixture(IMixture mixture)
        {
            // if not a Null -> return
            if (IsLoaded || mixture == null)
                return;

            RestoreAdaptedObject(mixture);

            if (mixture is MixtureClass)
                ((mixture as MixtureClass) as EDBaseClass).DataModified += MixtureDataObject_DataModified;

            // Registration follows RestoreAdaptedObject, so the mixture is already in place when
            // the add-in records this object.
            Addin.AddDataReference(this);
            SignalPropertyChanges();
        }

        protected override void SetContainerInternally(DataObjectContainer container)
        {
            // Returning to a container ends the deletion state.
            beingDeleted = false;
            base.SetContainerInternally(container);
        }

        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            switch (propertyName)
            {
                case "DisplayName":
                    propertyValue = AdaptedObject.DisplayName;
                    break;
                case "Description":
                    propertyValue = AdaptedObject.Description;
                    break;
                case "NameInSource":
                    propertyValue = AdaptedObject.NameInSource;
                    break;
                case "Source":
                    propertyValue = AdaptedObject.Source;
                    break;
                case "MaterialList":
                    if (beingDeleted)// Delete Object workaround - UI asks for all property values before deleting object
                    {
                        propertyValue = null;
                        break;
                    }

                    var refList = new List<DataReference>();
                    // For example, a mixture with three materials of which two are registered
                    // yields a set of two references.
                    foreach (IMaterial mat in AdaptedObject.MaterialList)
                    {
                        var matRef = Addin.GetMaterialDataReference(mat);
                        if (matRef != null)
                            refList.Add(matRef);
                    }
                    propertyValue = new DataReferenceSet(refList);
                    break;
                default:
                    // Any other name goes to the base lookup, whose result is returned unchanged.
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }
            return true;
        }

        protected override bool DoPropertyChange(string propertyName, object propertyValue)
        {
            // The caller's flag is saved and forced true so changes below are signalled; the
            // normal exit and the duplicate-name throw both restore it.
            bool invokeAdaptedModified = SignalAdaptedObjectModification;
            SignalAdaptedObjectModification = true;
            switch (propertyName)
            {
                case "DisplayName":
                    string name = (string)propertyValue;
                    // Null, empty or unchanged names are ignored, and the call still reports
                    // success.
                    if (!String.IsNullOrEmpty(name) && name != AdaptedObject.DisplayName)
                    {
                        if (Container != null)
                        {
                            // Names must be unique among the mixtures in the same container;
                            // renaming to a name another mixture already shows throws instead of
                            // changing anything.
                            foreach (MixtureDataObject mdo in Container.GetDataObjectsByType<MixtureDataObject>())
                            {
                                if (mdo != this && mdo.DisplayName == name)
                                {
                                    SignalAdaptedObjectModification = invokeAdaptedModified;
                                    throw (new Exception(Locale.MaterialAlreadyExists(name)));
                                }
                            }
                        }

                        // The adapted mixture is renamed before the container entry, so the
                        // container rename sees the new name.
                        AdaptedObject.DisplayName = name;
                        if (_temporaryContainerStorage != null)
                        {
                            // If mixture librarty manager has 'use engineering data naming' set to 'appear in engineering data', 
                            // the name in source is also changed
                            if (_temporaryContainerStorage.GetTypeString().Contains("Library"))
                                AdaptedObject.NameInSource = name;
                            // Keeps the container's key for this object in step with its new
                            // display name.
                            _temporaryContainerStorage.RenameDataObject(this, name);
                        }
                    }
                    break;
                case "Description":
                    AdaptedObject.Description = (string)propertyValue;
                    break;
            }
            SignalAdaptedObjectModification = invokeAdaptedModified;
            return true;
        }
    }
}
