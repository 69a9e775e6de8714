/*
 * Clones an AQWA solution cell. Execute creates a new analysis cell named Name, then replicates
 * every data object from Container into it, with UpstreamContainerMap redirecting upstream links.
 * It then copies the saved and current state from the source AqwaSolution entity to the clone and
 * gives the clone fresh model and stable hashes. The clone's OldStableHash keeps the source's hash
 * as a link back to it. DuplicateParameters rebuilds the source container's input and output
 * parameters on the matching entities of a new container.
 */
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.AQWA.Commands {
  [Command(Namespace = "AQWA", Exposure = ExposureLevel.Internal)]
  public partial class CloneSolution : ICommand {
    [Parameter] public string Name;
    [Parameter] public DataContainerReference Container;
    [Parameter] public System.Collections.Generic.Dictionary <Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap;
    [Parameter(IsOptional = true)] public Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer;
    public void Execute(Melmedex.Core.Commands.IFullContext context) {
      // New Solution
      Output<DataContainerReference> createdContainerOutput = new Output<DataContainerReference>();
      // Blocks until the new cell exists; createdContainerOutput then holds its container
      // reference, which every later step relies on.
      Melmedex.AQWA.Commands.CreateAnalysisCellInvoker.InvokeAndWait(context, Name, createdContainerOutput);
      // CreatedContainer is optional, so the new reference is passed back only when the caller
      // supplied an output slot.
      if (createdContainerOutput != null && CreatedContainer != null)
        CreatedContainer.Set(createdContainerOutput.Get());

      DataSourceHelper helper = new DataSourceHelper(context);

      // Source and target are fetched with the same key and cast to DataObjectContainer so the
      // replicator can copy between them.
      DataObjectContainer targetDataObjectContainer = (DataObjectContainer) context.Project.GetContainerObject(createdContainerOutput.Get(), AQWACommandsStringConstants.MagicKey);
      DataObjectContainer sourceDataObjectContainer = (DataObjectContainer) context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey);
      DataObjectReplicator replicator = new StandardDataObjectReplicator(sourceDataObjectContainer, targetDataObjectContainer, context.Project);
      // The replicated objects use UpstreamContainerMap to re-point references, so the clone's
      // upstream links follow the map rather than the source's own links.
      replicator.LockAndReplicateAll(context, UpstreamContainerMap);

      DataContainerReference createdContainer = createdContainerOutput.Get();

      if (createdContainerOutput != null) {
        // Set Addin State Props
        DataReference srcAQWA = helper.GetEntity(sourceDataObjectContainer.ContainerReference, "AqwaSolution");
        DataReference targetAQWA = helper.GetEntity(targetDataObjectContainer.ContainerReference, "AqwaSolution");

        // Both states default to UpToDate and are read from the entities only when the map holds
        // more than one entry, e.g. a single mapped upstream keeps the clone UpToDate.
        State sourceSavedState = State.UpToDate;
        State targetState = State.UpToDate;
        if (UpstreamContainerMap.Count > 1) {
          sourceSavedState = context.GetProperty<State>(srcAQWA, "SavedState");
          targetState = context.GetProperty<State>(targetAQWA, "State");
        }

        // OldStableHash is preferred so that a chain of clones records the earliest hash; if it is
        // null or empty the source's current StableHash is used instead.
        string existingDyntemModelHash = context.GetProperty<string>(srcAQWA, "OldStableHash");
        if (string.IsNullOrEmpty(existingDyntemModelHash))
          existingDyntemModelHash = context.GetProperty<string>(srcAQWA, "StableHash");

        string newDyntemModelHash, newStableHash;

        newDyntemModelHash = System.Guid.NewGuid().ToString();
        // The stable hash is the GUID's first 8 characters plus "Solution", e.g. "3f2a9c1b-..."
        // gives "3f2a9c1bSolution".
        newStableHash = System.Guid.NewGuid().ToString().Substring(0, 8) + "Solution";

        // All addin properties are written only when the clone has an AqwaSolution entity;
        // otherwise the clone keeps whatever replication produced.
        if (targetAQWA != null) {
          context.SetProperty<string>(targetAQWA, "ModelHash", newDyntemModelHash);
          context.SetProperty<string>(targetAQWA, "OldStableHash", existingDyntemModelHash);
          context.SetProperty<string>(targetAQWA, "StableHash", newStableHash);

          context.SetProperty<State>(targetAQWA, "State", targetState);
          context.SetProperty<State>(targetAQWA, "SavedState", sourceSavedState);

          // Runs after the states are written, so cell-state adjustment sees the clone's final
          // State and SavedState.
          CoreAddin.AdjustDuplicateCellState(context, this.Container, createdContainer);

          // We need to encode this information (result state) somewhere that the ProjectSchematic can see it...
          StateHelper.SetResultState(context, sourceSavedState, targetDataObjectContainer.ContainerReference);
        }
      }      
    }

    /// <summary>
    /// For each parameter of sourceContainer, this finds the same-named APDLParameterData entity in
    /// newContainer and creates an input or output parameter there with the original id and name.
    /// </summary>
    public void DuplicateParameters(IFullContext context, DataContainerReference sourceContainer, DataContainerReference newContainer) {
      DataReferenceSet parameters = GetParametersForContainerQuery.InvokeAndWait(context, sourceContainer);
      ParameterizedEntityPropertiesCollection properties;
      
      foreach (DataReference parameter in parameters) {
        properties = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, parameter, sourceContainer);

        bool isOutput = context.GetProperty<bool>(parameter, "IsOutput");        
        
        foreach (var pair in properties) {          
          // Only the first id in each property's value list is carried over.
          var parameterId = pair.Value[0];

          DataReference newBlackBox = null;
          // The read lock is held only while searching newContainer and is released before the
          // parameter commands run.
          using (context.ContainerReadLock(newContainer)) {
            foreach (var box in context.Project.GetDataReferencesByType(newContainer, "APDLParameterData")) {
              // Entities are matched on BaseName, and the first match wins; if none matches,
              // newBlackBox stays null and is passed on as is.
              if (box.BaseName == pair.Key.BaseName) {
                newBlackBox = box;
                break;
              }
            }
          }
          string paramName = parameter.Name;
          
          // IsOutput is read once per parameter, so every property of that parameter becomes the
          // same kind of parameter.
          if (isOutput)
            CreateOutputParameterCommand.InvokeAndWait(context, paramName, newBlackBox, parameterId);
          else
            CreateInputParameterCommand.InvokeAndWait(context, paramName, newBlackBox, parameterId);
         
        }
      }
    }
  }
  
}
