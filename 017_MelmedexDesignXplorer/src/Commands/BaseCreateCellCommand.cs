/*
 * Abstract command that builds a new DesignXplorer cell from scratch. Execute first creates a data
 * container of the subclass's DataContainerType. It then adds the common context objects and
 * builds the subclass's ModelType by reflection. Next it registers the container and an evaluation
 * container with the project and wires the model into the parametric context. Subclasses supply
 * the container type, metamodel nature and model type, and can opt into uncertainty. MMObj and
 * ContainerObj are shared state set inside Execute, and PostAddContainerToProject depends on them
 * already being assigned.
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
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.ParameterManager.Data;
using Melmedex.ProjectReporting.Commands;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Units;
using Melmedex.Utilities;
namespace Melmedex.DesignXplorer.Commands
{
public abstract class BaseCreateCellCommand: ICommand
{
    [Parameter]
    public string Name;
    
    [Parameter(IsOptional = true)]
    public DataReference System;

    [Parameter]
    public Output<DataContainerReference> CreatedContainer;
    
    /// <summary>
    /// Set in Execute from the reflected constructor; stays null if ModelType is null or the
    /// constructed object is not a ModelDataObject, and in that case every model wiring step in
    /// Execute is skipped.
    /// </summary>
    internal ModelDataObject MMObj;
    internal ModelContainer ContainerObj;

    protected abstract string DataContainerType { get; }
    protected abstract enumMetaModelNature Nature { get; }
    protected abstract Type ModelType { get; }

    /// <summary>
    /// Forwarded to AddCommonObjectsToSystemFirstContainer when the common objects are created;
    /// subclasses return true to enable uncertainty there.
    /// </summary>
    protected virtual bool AllowUncertainty
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Called as the last step of Execute, after the container has been added to the project, so
    /// ContainerObj.ContainerReference is valid for the write lock taken below.
    /// </summary>
    internal virtual void PostAddContainerToProject(IFullContext context)
    {
        ContainerObj.GetInputFilteredSystems(context);
        ContainerObj.GetOutputFilteredSystems(context);
        Addin.InitializeParameterSetDataBaseObserver();

        using (context.ContainerWriteLock(ContainerObj.ContainerReference))
        {

            // Add default DesignPointReportSettingEntity to the container
            DesignPointReportSettingEntity entity = new DesignPointReportSettingEntity("DesignPointReportSetting", ContainerObj);
            Dictionary<string, Dictionary<DataReference, Dictionary<string, string>>> allPaths =
                GetAllDesignPointReportImagePathsCommand.InvokeAndWait(context);
            entity.ReplaceReportImagePaths(allPaths);

        }
    }

    /// <summary>
    /// Only discrete input parameters are rebuilt: inputs that fail to bind or have another nature
    /// are skipped, so a container with no discrete inputs is left unchanged. The NoLock
    /// enumeration runs inside the write lock taken here.
    /// </summary>
    internal static void CreateDiscreteLevels(IFullContext context, ModelContainer container)
    {
        using (context.ContainerWriteLock(container.ContainerReference))
        {
            foreach (var inputParameterId in container.InputsFromContainerNoLock(context))
            {
                var inputParam = context.Project.TryBind<InputParameterDataObject>(inputParameterId);
                if (inputParam == null || inputParam.Nature != InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                {
                    continue;
                }
                inputParam.BuildDiscreteLevelEntitiesFromDiscreteContainer(context, false);
                inputParam.UpdateValues();
            }
        }
    }

    public void Execute(IFullContext context)
    {
        TraceWriter.WriteLine("***** " + ToString() + " " + Name);

        ContainerObj = Addin.CreateDXDataContainer(DataContainerType) as ModelContainer;
        ParametricContextDataObject parametricContextDataObject = null;

        if (ModelType != null) // should always be the case
        {
            // Create common objects - Design of Experiment and Parameter Set.
            string dxId;
            parametricContextDataObject =
                Addin.AddCommonObjectsToSystemFirstContainer(context, ContainerObj, false, AllowUncertainty,
                                                             out dxId);
            if (parametricContextDataObject == null)
            {
                throw new InvalidOperationException("Failed to create the DXContext object.");
            }

            // Create the metamodel
            IDXMetaModel metaModel = Addin.CreateNewMetaModel(Nature, dxId);

            // The constructor is looked up by exact signature (metamodel, the concrete container
            // type, two strings), non-public ones included; ModelType must declare such a
            // constructor, otherwise constructorInfo is null and the Invoke call fails.
            var constructorInfo = ModelType.GetConstructor(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance, null,
                new[] { typeof(IDXMetaModel), ContainerObj.GetType(), typeof(string), typeof(string) }, null);
            MMObj = constructorInfo.Invoke(new object[] { metaModel, ContainerObj, Name, dxId }) as ModelDataObject;
        }
        // From here the container has a project reference. The model is then registered with the
        // parametric context by its persistent id, its parent is resolved and the evaluation
        // container is set up against the model's reference.
        var containerReference = context.Project.AddContainer(ContainerObj, Name, "DesignXplorer_MagicKey");
        EvaluationContainer evalContainer = Addin.CreateEvaluationContainer(context, containerReference) as EvaluationContainer;
        if (MMObj != null)
        {
            var referenceId = MMObj.GetDataReference();
            var referenceIdPersistentId = context.Project.GetPersistentId(referenceId);
            parametricContextDataObject.AddModel(MMObj, referenceIdPersistentId);
            MMObj.RetrieveParent(context);
            evalContainer.Setup(context, referenceId);
            MMObj.RefreshState_OnInsert();
            DesignPointsDataTransferDataObject.CreateIfApplicable(context, MMObj, ContainerObj);
        }

        CreatedContainer.SetIfNotNull( containerReference);
        // Runs after CreatedContainer has been set; the duplicate command orders these two steps
        // the other way round.
        PostAddContainerToProject(context);
    }
}
}
