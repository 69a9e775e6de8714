/*
 * Abstract command that copies an existing DesignXplorer cell into a new one. Execute creates a
 * container of the same type as Container and duplicates the common context objects from it. It
 * then builds a fresh model of the subclass's ModelType by reflection. When the original container
 * loaded, its writable properties and not-synchronized state are copied onto that model. The new
 * container and an evaluation container are then added to the project and the model is wired in as
 * in cell creation. PostAddContainerToProject then copies the evaluation-container objects over
 * from the original cell.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Units;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
namespace Melmedex.DesignXplorer.Commands
{
    public abstract class BaseDuplicateCellCommand : ICommand
    {
        [Parameter]
        public string Name;

        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        [Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<DataContainerReference> CreatedContainer;

        internal ModelDataObject MMObj;
        internal ModelContainer NewContainerObj;

        protected abstract enumMetaModelNature Nature { get; }
        protected abstract Type ModelType { get; }
        protected virtual bool AllowUncertainty
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Evaluation objects are only copied when a model was built. originalEvaluationContainer
        /// holds the new cell's evaluation container, found by NewContainerObj.Name; objects are
        /// copied into it from the original's evaluation container, found by Container.Name.
        /// </summary>
        internal virtual void PostAddContainerToProject(IFullContext context)
        {
            NewContainerObj.GetInputFilteredSystems(context);
            NewContainerObj.GetOutputFilteredSystems(context);

            if (MMObj != null)
            {
                DataContainerReference originalContainerReference = Addin.GetEvaluationContainerReference(context, Container.Name);
                EvaluationContainer originalEvaluationContainer = Addin.GetEvaluationContainerObject(context, NewContainerObj.Name);
                originalEvaluationContainer.DuplicateObjectsFromContainer(context, originalContainerReference);
            }
        }

        public void Execute(IFullContext context)
        {
            // The new container takes the original's container type. If the addin cannot produce a
            // ModelContainer for that type, the command returns without adding anything to the
            // project and CreatedContainer is left unset.
            string dataContainerType = context.Project.GetContainerType(Container);
            NewContainerObj = Addin.CreateDXDataContainer(dataContainerType) as ModelContainer;

            if (NewContainerObj == null)
            {
                return;
            }

            ParametricContextDataObject parametricContextDataObject = null;

            if (ModelType != null) // should always be the case
            {
                // Create common objects - Design of Experiment and Parameter Set.
                string dxId;
                // Here the common objects and dxId come from duplicating Container's objects
                // rather than being created afresh as in cell creation.
                parametricContextDataObject = Addin.DuplicateCommonObjectsFromContainer(context, NewContainerObj, Container, false, AllowUncertainty, out dxId);

                // Create the model
                IDXMetaModel metaModel = Addin.CreateNewMetaModel(Nature, dxId);

                // Same reflective lookup as creation: ModelType must declare a constructor taking
                // the metamodel, the concrete container type and two strings, which receive Name
                // and dxId.
                var constructorInfo =
                    ModelType.GetConstructor(
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance,
                        null,
                        new[] { typeof(IDXMetaModel), NewContainerObj.GetType(), typeof(string), typeof(string) }, null);
                MMObj = constructorInfo.Invoke(new object[] { metaModel, NewContainerObj, Name, dxId }) as ModelDataObject;

                // Copy over all the properties from original candidate
                ModelContainer originalContainerObj = context.Project.GetContainerObject(Container, "DesignXplorer_MagicKey") as ModelContainer;

                // Property copying is skipped when the original container object is missing or
                // failed to load; the new model then keeps whatever its constructor set.
                if (originalContainerObj != null && !originalContainerObj.FailedToLoad)
                {
                    DataReference originalReferenceId = Addin.GetMetaModelFromContainer(context, Container);
                    ModelDataObject orginalMMobj = context.Project.Bind<ModelDataObject>(originalReferenceId);

                    ReadOnlyDictionary<string, object> originalProperties;
                    // The original properties are read under the original container's read lock
                    // and applied to the new model after the lock is released.
                    using (context.ContainerReadLock(Container))
                    {
                        originalProperties = context.Project.GetProperties(originalReferenceId);
                    }
                    // Setting the writable properties
                    MMObj.SetWritableProperties(context, originalProperties);

                    // Set the model as "Not synchronized with parameter set" if the orginal one was too
                    if (orginalMMobj.State.IsTrue(ModelStateDetails.IsNotSynchronizedWithParameterSet))
                    {
                        // NB State here is MMObj.State, ie the new one
                        MMObj.State.Set(ModelStateDetails.IsNotSynchronizedWithParameterSet);
                    }
                }
            }

            // Wiring mirrors cell creation: the model is registered by persistent id, its parent
            // is resolved, the evaluation container is set up on its reference, its state is
            // refreshed and a design points transfer is created if applicable.
            var containerReference = context.Project.AddContainer(NewContainerObj, Name, "DesignXplorer_MagicKey");
            EvaluationContainer evalContainer = Addin.CreateEvaluationContainer(context, containerReference) as EvaluationContainer;
            if (MMObj != null)
            {
                var referenceId = MMObj.GetDataReference();
                var referenceIdPersistentId = context.Project.GetPersistentId(referenceId);
                parametricContextDataObject.AddModel(MMObj, referenceIdPersistentId);
                MMObj.RetrieveParent(context);

                evalContainer.Setup(context, referenceId);

                MMObj.RefreshState_OnInsert();
                DesignPointsDataTransferDataObject.CreateIfApplicable(context, MMObj, NewContainerObj);
            }

            // Runs before CreatedContainer is set, so the evaluation objects are already copied
            // when the output is filled.
            PostAddContainerToProject(context);

            CreatedContainer.SetIfNotNull( containerReference);
        }
    }
}
