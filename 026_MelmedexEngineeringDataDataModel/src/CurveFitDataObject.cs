/*
 * Wraps a tabular curve-fit source and its data reference as a data-model entity, and turns the
 * source's edits into data-model change signals. When the source is a MaterialPropertyClass, the
 * constructor subscribes to its DataModified event, and Dispose, shutdown and PrepareForDeletion
 * remove that subscription. SignalAdaptedObjectModification can pause the forwarding. Deleting
 * through PrepareForDeletion also deletes the material property data object bound to CurveFitData.
 */
using System;
using Melviren.TabularData;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.DataProvider;

namespace Melmedex.EngineeringData.DataModel
{
    [DataEntity(EntityType, Exposure = ExposureLevel.All, JournalVariableName = "curveFit")]
    public class CurveFitDataObject : DataObject, IDisposable
    {
        #region Member Variables
        public const string EntityType = "CurveFit";

        [Spec(Label = "DependentPropertyColl", IsPersistent = false, DeprecatedAlias = "DependentProperties")] //the Label Remains unchanged (written to file). Deprecated alias maintained for backward compatibility when reading files.
        public DataReferenceSet DependentPropertyColl;
        
        [Spec(IsPersistent = false)]
        public DataReference CurveFitData;

        [Spec(IsPersistent = false, Default = "SI")]
        public string UnitSystemWhenSolved;

        protected ITabularData _curveFitData;
        private bool _disposed = false;
        #endregion
        #region Initialization and Cleanup
        public CurveFitDataObject(DataReference drCurveFitData, ITabularData curveFitData, DataObjectContainer owningContainer)
            : base(owningContainer)
        {
            // Only MaterialPropertyClass sources are subscribed. Any other ITabularData source is
            // stored without a handler, so its edits raise no signals here.
            if (curveFitData is MaterialPropertyClass)
            {
                (curveFitData as MaterialPropertyClass).DataModified += CurveFitDataObject_DataModified;   // Subscribe the data Modified on this class
            }
            _curveFitData = curveFitData;
            CurveFitData = drCurveFitData;
            DependentPropertyColl = new DataReferenceSet();
        }
        ~CurveFitDataObject()
        {
            Dispose(false);
        }
        public override void ShutdownDataObject()
        {
            base.ShutdownDataObject();

            Dispose();
        }

        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The unsubscribe runs whatever the disposing flag is. _disposed turns every call after
        /// the first into a no-op, so ShutdownDataObject, Dispose and the finalizer can all reach
        /// this safely.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (_curveFitData is MaterialPropertyClass)
                {
                    (_curveFitData as MaterialPropertyClass).DataModified -= CurveFitDataObject_DataModified;    // UnSubscribe previously subscribed
                }
            }
            _disposed = true;
        }
        #endregion

        #region EventHandling Methods

        /// <summary>
        /// Starts true, so source edits are forwarded until a caller turns this off.
        /// </summary>
        protected bool _signalAdaptedObjectModification = true;

        /// <summary>
        /// Picks the kind of signal to send. A child edit whose source is an IMaterialProperty with
        /// a known data reference is reported as an affiliated-entity change that affects
        /// calculated output. Every other case falls back to SignalPropertyChanges, including a
        /// child edit with no reference, a non-property source, or a direct edit. Nothing is sent
        /// while the flag is false.
        /// </summary>
        private void CurveFitDataObject_DataModified(object sender, DataModifiedEventArgs args)
        {
            if (_signalAdaptedObjectModification)
            {
                if (args.CausedByChildModification)
                {
                    if (args.OriginalSource is IMaterialProperty)
                    {
                        DataReference childDataReferenceRaw = Addin.GetPropertyDataReference((args.OriginalSource as IMaterialProperty).ID);
                        if (childDataReferenceRaw != null)
                        {
                            SignalAffiliatedEntityChange(childDataReferenceRaw, SpecUsage.AffectsCalculatedOutput);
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
        #endregion
        #region Public methods

        public void PrepareForDeletion(DataObjectContainer container)
        {
            if (_curveFitData is MaterialPropertyClass)
            {
                (_curveFitData as MaterialPropertyClass).DataModified -= CurveFitDataObject_DataModified; // UnSubscribe the data Modified on this class
            }

            // Make sure we don't leave any orphans behind.
            if (CurveFitData != null && CurveFitData.IsAlive)
            {
                MaterialPropertyDataObject propertyData = container.Project.TryBind<MaterialPropertyDataObject>(CurveFitData);
                if (propertyData != null)
                {
                    // The bound property gets its own PrepareForDeletion call before the container
                    // deletes it.
                    propertyData.PrepareForDeletion(container);
                    container.DeleteDataObject(propertyData);
                }
            }
        }

        /// <summary>
        /// While this is false, the handler returns at once, so edits to the source raise no
        /// signals.
        /// </summary>
        public bool SignalAdaptedObjectModification
        {
            get { return _signalAdaptedObjectModification; }
            set { _signalAdaptedObjectModification = value; }
        }
        #endregion
    }
}
