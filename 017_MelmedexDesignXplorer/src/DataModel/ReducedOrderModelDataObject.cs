/*
 * Wraps a reduced-order metamodel from a DesignXplorer session as a project data entity. On save
 * it records the metamodel ID, a class version and the model state. On load it finds the session
 * context by name, or imports it from the referenced file, then looks up the metamodel, reattaches
 * it and resumes the state. If the object is still not loaded afterwards, the owning container is
 * told. Disposing the entity also removes its session context.
 */
using System;
using System.Collections.Generic;

using Melmedex.DesignXplorer.Utils;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Registered under the ROModel entity type; journals refer to it as "romodel", and it cannot
    /// be parameterized.
    /// </summary>
    [DataEntity(EntityType, MemberApplicabilityHandler = typeof(ModelDataObjectMemberApplicabilityHandler), IsParameterizable = false, JournalVariableName = "romodel", Exposure = ExposureLevel.Advanced)]
    public class ReducedOrderModelDataObject : ModelDataObject
    {
        public const string EntityType = "ROModel";
        [Spec(Label = "Response Surface Type", Access = SpecAccess.InternalReadOnly, Group = "Meta Model", OptionLabels = new[] { "Standard Response Surface - Full 2nd Order Polynomials", "Kriging", "Non-Parametric Regression","Neural Network","Sparse Grid" }, Exposure = ExposureLevel.None)]
        public enumFittingType FittingType;
        [Spec(Access = SpecAccess.InternalReadOnly, Exposure = ExposureLevel.Data)]
        public DataReference FileReference;

        public ReducedOrderModelDataObject(string name, Melmedex.Core.DataModel.DataObjects.DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        public ReducedOrderModelDataObject(IDXMetaModel metamodel, Melmedex.Core.DataModel.DataObjects.DataObjectContainer owningContainer, string name, string dxcontextname)
            : base(metamodel, name, dxcontextname, owningContainer)
        {
            State.Unset(ModelStateDetails.IsNotSolved);
        }

        /// <summary>
        /// Reports the fitting type straight from the metamodel's ID_MetaModelType setting, not
        /// from the FittingType field; other names fall through to the base lookup.
        /// </summary>
        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            switch (propertyName)
            {
                case "FittingType":
                    propertyValue = this.AdaptedObject.Setting["ID_MetaModelType"];
                    return true;
                case "FileReference":
                    propertyValue = FileReference;
                    return true;
            }
            return base.DoPropertyLookup(propertyName, out propertyValue);
        }

        public override void Dispose()
        {
            // Repeated Dispose calls return here, so the session context is removed only once.
            if (_isdisposed)
            {
                return;
            }

            base.Dispose();
            // Runs after base disposal and drops the session context registered under this
            // object's context name.
            Commands.Addin.SessionManager.Remove(DXContextName);
        }

        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            dataPairs.Add("DXMetaModelID", AdaptedObject.ID);

            // Load reads ModelState only when this version is at least 1.
            dataPairs.Add("ModelDataObjectClassVersion", 1);
               
            if (State != null)
            {
                dataPairs.Add("ModelState", State.SaveToDictionary());
            }
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            //1.- Obtain metamodel

            object modelID;
            // Without a stored metamodel ID nothing is restored, and only the loaded check below
            // runs.
            if (dataPairs.TryGetValue("DXMetaModelID", out modelID))
            {
                //obtain metamodel and reassign the context reference in this ModelDataObject
                IDXContext dxContext = null;
                try
                {
                    // A COMException from the lookup is swallowed, which leaves dxContext null and
                    // sends control to the import branch.
                    dxContext = Commands.Addin.SessionManager.Item(DXContextName);
                }
                catch (System.Runtime.InteropServices.COMException){}

                //2.- DesignXplorer solution does not exist in Workbench yet, try to import
                if (dxContext == null)
                {
                    // The read lock on the container that owns FileReference covers the read of
                    // its Location property used for the import.
                    using (context.ContainerReadLock(FileReference.Container))
                    {
                        string dxFileLocation = (string)context.Project.GetProperty(FileReference, "Location");
                        dxContext = Commands.Addin.SessionManager.Import(dxFileLocation);
                    }
                }

                //3.- Obtain the proper metamodel
                string actualID = (string)modelID;
                // The manager is kept in _MMMgr, and the stored ID string selects the metamodel
                // that gets reattached.
                _MMMgr = dxContext.MetaModelManager;
                IDXMetaModel mm = _MMMgr.MetaModel[actualID];
                RestoreAdaptedObject(mm);

                // Stays null when the version key is missing or below 1, so ResumeFromDictionary
                // receives null in those cases.
                Dictionary<string, object> statePersistedData = null;
                object stateValue;
                if (dataPairs.TryGetValue("ModelDataObjectClassVersion", out stateValue))
                {
                    int modelDataObjectClassVersion = (int)stateValue;
                    if (modelDataObjectClassVersion >= 1 && dataPairs.TryGetValue("ModelState", out stateValue))
                    {
                        statePersistedData = (Dictionary<string, object>)stateValue;
                    }
                }

                State.ResumeFromDictionary(statePersistedData, mm.Nature);
            }

            //4.- Mark the object as failing to load if the metamodel could not be restored
            if (!IsLoaded)
            {
                // Reached both when no metamodel ID was stored and when restoring did not leave
                // the object loaded.
                ModelContainer parentContainer = Container as ModelContainer;
                parentContainer.RecordEntityFailingToLoad(GetDataReference());
            }
        }

        internal override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            // Whatever data is passed in, FittingType is the only member reported as applicable.
            yield return "FittingType";
        }
    }
}
