/*
 * Defines data objects for a design-of-experiments model: a record for one selectable field, and
 * an abstract base for method objects tied to a DOEModelDataObject. The base keeps a reference to
 * its model object. On save it writes the model's ID into the persisted data; on load it binds the
 * model back from that ID and registers itself as the model state's method services. Property
 * edits on a method mark the owning model as edited and refresh its state. Most members are
 * virtual no-ops or empty defaults for derived methods to override, and AddUpdateData copies the
 * applicable properties into an accumulator under a per-update key.
 */
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands.Apip;
using Melmedex.DesignXplorer.MetaModelManager;
using System;
using System.Linq;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Utilities.Collections;
using static Melmedex.DesignXplorer.Commands.Addin;
using Melmedex.DesignXplorer.Commands;

namespace Melmedex.DesignXplorer.DataModel
{
    #region SelectableFieldDataObject

    /// <summary>
    /// Registered as a non-parameterizable, invisible entity under the "SelectableField" name,
    /// which EntityType below repeats.
    /// </summary>
    [DataEntity("SelectableField", IsParameterizable = false, Exposure = ExposureLevel.Invisible, Feature = "DesignXplorer.RomBuilder")]
    public class SelectableFieldDataObject : DataObject
    {
        /// <summary>
        /// Hides the base EntityType constant with the same string the DataEntity attribute uses.
        /// </summary>
        public new const string EntityType = "SelectableField";

        /// <summary>
        /// New fields start enabled through the spec default.
        /// </summary>
        [Spec(Label = "Enabled", Exposure = ExposureLevel.Invisible, Default = true)]
        public bool Enabled;

        [Spec(Label = "Field Name", Access = SpecAccess.Value, Exposure = ExposureLevel.Invisible)]
        public string FieldName;

        [Spec(Label = "Field Information", Access = SpecAccess.Both, Exposure = ExposureLevel.Hidden)]
        public FieldInformation FieldInfo;

        public SelectableFieldDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        { }

        /// <summary>
        /// FieldName is derived from fieldInfo through GetFieldName, so fieldInfo must be non-null
        /// here.
        /// </summary>
        public SelectableFieldDataObject(string name, DataObjectContainer owningContainer, FieldInformation fieldInfo)
            : base(name, owningContainer)
        {
            FieldInfo = fieldInfo;
            FieldName = fieldInfo.GetFieldName();
        }

        /// <summary>
        /// Takes the name, FieldInfo and FieldName from refDataObject but places the new object in
        /// the given container; Enabled is not taken from the reference object.
        /// </summary>
        public SelectableFieldDataObject(SelectableFieldDataObject refDataObject, DataObjectContainer owningContainer)
            : base(refDataObject.Name, owningContainer)
        {
            FieldInfo = refDataObject.FieldInfo;
            FieldName = refDataObject.FieldName;
        }

        public override int Version
        {
            get { return 1; }
        }
    }

    #endregion

    #region BaseDOEMethodDataObject

    // This class inherits from DataObject and implements IMethodStateServices.
    // The inheriting classes should inherit from either InputParameterMethodDataObject
    // (when method uses input parameters. i.e. uses parameter set) or MethodDataObject.
    [DataEntity]
    public abstract class BaseDOEMethodDataObject : DataObject, IMethodStateServices, 
        ISamplingMethodFeature, IMethodFeature
    {
        /// <summary>
        /// Stays null until set by the model constructor or by ProcessAugmentedPersistedData on
        /// load; HandlePropertyChanges returns early while it is null.
        /// </summary>
        protected DOEModelDataObject ModelObj;

        public abstract string MethodType { get; }

        protected BaseDOEMethodDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        protected BaseDOEMethodDataObject(DOEModelDataObject modelObj, string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            ModelObj = modelObj;
            // This is a virtual call made from the base constructor, so a derived override runs
            // before the derived constructor body.
            RetrievePropertiesValues(modelObj.AdaptedObject);
        }

        // AugmentPersistedData and ProcessAugmentedPersistedData work together to maintain the relationship 
        //   between the method data objects and the DOEModelDataObject.
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Expects ModelObj to be set; the stored ID is what ProcessAugmentedPersistedData
            // resolves through the "DOEModel" key.
            dataPairs.Add("DOEModel", ModelObj.AdaptedObject.ID);
        }

        public override void ProcessAugmentedPersistedData(
            ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Looks up the entity saved under the "DOEModel" key by AugmentPersistedData.
            DataReference dr = GetSourceEntity(context, Container.ContainerReference, "DOEModel");
            if (dr != null)
            {
                ModelObj = context.Project.Bind<DOEModelDataObject>(dr);
                //IntegrityCheck (from DataObjectContainer) ensures method has same name as doe method on load
                if (MethodType == ModelObj.MethodName)
                {
                    // Only the method whose type matches the model's current method name becomes
                    // the state's method services, so non-matching methods stay detached.
                    ModelObj.State.MethodStateServices = this;
                }
            }
        }

        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            if (ModelObj == null)
                return;

            foreach (var change in propertyChanges)
            {
                var member = TypeSpec.GetMember(change.Key);

                // Only a change to a member that is neither value-only nor display-usage counts as
                // a user edit; the first such change marks the model edited and stops the scan.
                if (member.Access != SpecAccess.Value && member.Usage != SpecUsage.Display)
                {
                    ModelObj.Edited = true;
                    ModelObj.State.Set(ModelStateDetails.IsEdited);
                    ModelObj.UpdateStateWithRespectToDesignPointSettings();
                    break;
                }
            }
            // Runs whether or not an edit was found, so display or value-only changes still signal
            // the model state.
            ModelObj.SignalPropertyChangesForState_nolock();
        }

        public virtual void RetrievePropertiesValuesFromDictionary(ReadOnlyDictionary<string, object> allModelProperties)
        { }

        public virtual string Caption()
        {
            return string.Empty;
        }

        public virtual string Description()
        {
            return string.Empty;
        }

        public virtual string Configuration()
        {
            return string.Empty;
        }

        public virtual string Status()
        {
            return string.Empty;
        }

        public virtual void RefreshState_OnInsert()
        { }

        public virtual void Refresh(bool updateFromSpec)
        {
        }


        public virtual void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
        }

        public virtual void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
        }

        public virtual void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {
        }

        public virtual void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
        }

        public virtual void FinalizeRun(IFullContext context)
        {
            // this should be overrided in the derived class to update the metamodel object in model object
        }

        public virtual IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            return new string[0];
        }

        public virtual IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            return new string[0];
        }

        public virtual void PushNewProperties(IFullContext context, List<Pair<string, string>> modelProperties)
        {
            // Methods that support adding or using model properties
            // must override this method to do so.
        }

        /// <summary>
        /// Appends data from this method data object to the data of the specified APIP command.
        /// </summary>
        public void AddUpdateData(IQueryContext context, DataAccumulator dataAccumulator)
        {
            // Each update gets its own key level, e.g. UpdateCounter 3 builds a DesignXplorer key
            // from "Update" and "3", under which every property key is nested.
            string updateLevel = DataKeys.BuildDesignXplorerKey("Update", dataAccumulator.UpdateCounter.ToString());
            // append data of method
            ReadOnlyDictionary<string, object> data = null;

            // The read lock covers only the property fetch; the loop below works on the returned
            // dictionary after the lock is released.
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                data = context.Project.GetProperties(GetDataReference());
            }
            // The base GetApplicableMembers yields nothing, so only derived methods that override
            // it contribute data; each name must exist as a key in data.
            foreach (string propName in GetApplicableMembers(data))
                dataAccumulator.AddData(DataKeys.BuildKey(updateLevel, propName), data[propName], true);
        }

        public virtual bool CanDuplicate(string methodname)
        {
            return true;
        }

        public virtual void RefreshAfterParameterEdited()
        { }

        public virtual BaseSamplingDefinition GetSamplingDefinition()
        {
            return null;
        }

        public virtual bool HasCustomTable()
        {
            return false;
        }

        // some methods can allow user to preview the model.
        // Therefore, the virutal method is defined here. The inheriting class can override this method if needed.
        public virtual bool CanPreview(ReadOnlyDictionary<string, object> modelprops)
        {
            // determine whether parameter set is out of sync by looking at updated state of the parameter set
            bool parSetOutOfSync = ModelObj.ParametricContext.ParameterSetIsOutOfDate;
            // modelprops must hold a bool under "Edited" and an enumMMSolveStatus under
            // "SolveStatus", or the casts throw.
            bool cannotPreview = (bool)modelprops["Edited"] || parSetOutOfSync;

            enumMMSolveStatus status = (enumMMSolveStatus)modelprops["SolveStatus"];
            // Preview is allowed for an unsolved model or one that is stale; e.g. a solved model
            // that is not edited and whose parameter set is current returns false.
            if (status == enumMMSolveStatus.NONE || cannotPreview)
                return true;
            else
                return false;
        }

        public virtual IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
            // By default there are no reasons to check, so callers get an empty sequence.
            yield break;
        }

        public virtual bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            // The base reports that it did not handle the reason and leaves cannotRun false.
            cannotRun = false;

            // nothing to check for a method object
            return false;
        }

        public virtual string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
            // An empty id means the base supplies no quick-help topic for the reasons.
            return string.Empty;
        }

    }
}
#endregion
