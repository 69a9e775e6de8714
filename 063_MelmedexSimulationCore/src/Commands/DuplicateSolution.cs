/*
 * Duplicates a simulation solution container and returns the new one through CreatedContainer.
 * ExecuteCommand first calls CreateOperation, which compares the requested physics type with the
 * source system's. If they differ, it creates a new solution container and then prunes setup
 * transfer connections that the new template cannot accept. Otherwise HandleDuplicate delegates to
 * one of three duplicate-operation classes. Addin.StaticHelper carries shared state: the duplicate
 * type set here when CanDestroySourceData is true, and InBatchModelReplaceWithOperation, which is
 * cleared whenever the command throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.CommandUtilities;

namespace Melmedex.Simulation.Core.Commands
{
  [Command("DuplicateSolution", Namespace = "Mechanical", Exposure = ExposureLevel.Internal)]
  public class DuplicateSolution : CommandHelper
  {
    [Parameter]
    public string Name;

    [Parameter]
    public DataContainerReference Container;

    /// <summary>
    /// Optional map of upstream containers; only its first value is read, and only on the
    /// create-new-container path.
    /// </summary>
    [Parameter]
    public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

    /// <summary>
    /// When true, the duplicate type is set to ReplaceWith, and HandleDuplicate picks the replace
    /// operation ahead of any other choice.
    /// </summary>
    [Parameter]
    public bool CanDestroySourceData;

    /// <summary>
    /// This class sets it directly only in CreateNewSolutionContainer; the duplicate operations
    /// receive this command instance.
    /// </summary>
    [Parameter(IsReturnValue = true)]
    public Output<DataContainerReference> CreatedContainer;

    /// <summary>
    /// Read for the physics type in CreateOperation and for the first "SystemName" value used to
    /// find the matching template.
    /// </summary>
    [Parameter]
    public SystemPropertyDictionary AllSystemProperties;

    public override void ExecuteCommand(IFullContext context)
    {
      try
      {
        if (CanDestroySourceData)
        {
          // Used for HeaderData.PreservesConnections
          Addin.StaticHelper.SetDuplicateType(context, DuplicateType.ReplaceWith);
        }

        // A true result means a new container was already created in place of a duplicate, so
        // HandleDuplicate must not run as well.
        if (CreateOperation(context))
        {
          CleanupInvalidOutgoingConnections(context);

          return;
        }
        HandleDuplicate(context);
      }
      catch (Exception)
      {
        // Clears the batch replace flag so it does not stay set after a failed command; the bare
        // throw keeps the original stack trace.
        Addin.StaticHelper.InBatchModelReplaceWithOperation = false;
        throw;
      }
    }

    public override void ValidateArguments(IFullContext context)
    {
      string type = context.Project.GetContainerType(Container);

      // An exact, case-sensitive string match, so any other container type is rejected before
      // execution.
      if (!type.Equals("Melmedex.Simulation.Core.Addin:SimulationSolution"))
      {
        throw new InvalidOperationException(
          Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
      }
    }

    /// <summary>
    /// Finds the solution component of this command's system, looks up the template component of
    /// the new system, and deletes transfer connections from setups to that solution whenever the
    /// new template reports it cannot take "SimulationSolutionDataInternal" data.
    /// </summary>
    public void CleanupInvalidOutgoingConnections(IFullContext context)
    {
      string systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, Container);

      var item = GetSystemForUniqueSystemDirectoryNameQuery.InvokeAndWait(context, systemID);
      var itemRefs = item.GetProperty<List<DataReference>>(context, "Components");
      DataReference targetItem = null;
      DataContainerReference targetContainer = null;
      // Takes the first component whose container is a solution; if none exists, there is nothing
      // to clean up.
      foreach (var itemRef in itemRefs)
      {
        var container = itemRef.GetProperty<DataContainerReference>(context, "DataContainer");
        if (context.Project.GetContainerType(container) ==
            "Melmedex.Simulation.Core.Addin:SimulationSolution")
        {
          targetItem = itemRef;
          targetContainer = container;
          break;
        }
      }

      if (targetItem == null)
      {
        return;
      }

      var physicsContainer=context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
      IEnumerable<DataReference> templates;
      using (((IReadLockContainer) context).ContainerReadLock(physicsContainer))
      {
        templates = context.Project.GetDataReferencesByType(physicsContainer, "Template");
      }

      List<string> newSystemNames = null;
      AllSystemProperties.TryGetValue("SystemName", out newSystemNames);
      DataReference newTemplate = null;
      DataReference newTemplateRef = null;
      foreach (var template in templates)
      {
        var attributes = template.GetProperty<Dictionary<string, string>>(context, "Attributes");
        string systemName = null;
        attributes.TryGetValue("SystemName", out systemName);
        // Only the first SystemName entry is compared; templates without a SystemName attribute
        // are skipped.
        if (systemName == null || systemName != newSystemNames[0])
        {
          continue;
        }

        newTemplate = template;
        var systemComponents =
          template.GetProperty<List<List<DataReference>>>(context, "Components");
        // Searches the matched template's component groups for the first reference named with the
        // solution-cell prefix; the break at the end of the outer loop stops after the first
        // matching template, found or not.
        foreach (var systemComponent in systemComponents)
        {
          foreach (var componentRef in systemComponent)
          {
            if (componentRef.Name.StartsWith("SimulationSolutionCellTemplate"))
            {
              newTemplateRef = componentRef;
              break;
            }
          }

          if (newTemplateRef != null)
          {
            break;
          }
        }

        break;
      }

      if (newTemplateRef == null)
      {
        return;
      }

      List<DataReference> transferConnectionsToRemove = new List<DataReference>();
      IEnumerable<DataReference> systems;

      using (((IReadLockContainer) context).ContainerReadLock(physicsContainer))
      {
        systems = context.Project.GetDataReferencesByType(physicsContainer, "Component");
      }

      // Collects each setup component whose incoming solution-data sources include the target
      // container; a setup listed several times is added once per match.
      foreach (var system in systems)
      {
        var dataContainer =
          system.GetProperty<DataContainerReference>(context, "DataContainer");
        if (dataContainer == null ||
            context.Project.GetContainerType(dataContainer) !=
            "Melmedex.Simulation.Core.Addin:SimulationSetup")
        {
          continue;
        }

        var incomingTransferConnections =
          GetSourcesForContainerQuery.InvokeAndWait(context, dataContainer);
        List<DataContainerReference> incomingTargetContainers = null;
        incomingTransferConnections.TryGetValue("SimulationSolutionDataInternal",
          out incomingTargetContainers);
        if (incomingTargetContainers == null)
        {
          continue;
        }

        foreach (var incomingTargetContainerRef in incomingTargetContainers)
        {
          // Reference comparison via ==, unless DataContainerReference overloads it.
          if (incomingTargetContainerRef == targetContainer)
          {
            transferConnectionsToRemove.Add(system);
          }
        }
      }

      if (transferConnectionsToRemove.Count == 0)
      {
        return;
      }

      // Converts single-valued attributes to single-element lists for SystemPropertyDictionary,
      // e.g. {"PhysicsType":"X"} becomes {"PhysicsType":["X"]}; the setup's system attributes are
      // converted the same way below.
      Dictionary<string, string> newItemAttributes =
        newTemplate.GetProperty<Dictionary<string, string>>(context, "Attributes");
      Dictionary<string, List<string>> newItemAttributesTemp =
        new Dictionary<string, List<string>>();
      foreach (var newItemAttributePair in newItemAttributes)
      {
        newItemAttributesTemp.Add(newItemAttributePair.Key,
          new List<string>(new[] { newItemAttributePair.Value }));
      }

      foreach (var transferConnectionToRemove in transferConnectionsToRemove)
      {
        DataReference currentSystem =
          GetSystemForComponentQuery.InvokeAndWait(context, transferConnectionToRemove);
        Dictionary<string, string> currentSystemAttributes =
          currentSystem.GetProperty<Dictionary<string, string>>(context, "Attributes");
        Dictionary<string, List<string>> currentSystemAttributesTemp =
          new Dictionary<string, List<string>>();
        foreach (var currentSystemAttribute in currentSystemAttributes)
        {
          currentSystemAttributesTemp.Add(currentSystemAttribute.Key,
            new List<string>(new[] { currentSystemAttribute.Value }));
        }

        var sourceTemplate =
          transferConnectionToRemove.GetProperty<DataReference>(context, "Template");
        // Asks whether the new template can use transfer data from the setup's template for the
        // single solution-data type; if the returned collection lacks that type, the connection is
        // deleted.
        var canTransfer = SetupCanUseTransferDataInvoker.InvokeAndWait(context, newTemplateRef,
          sourceTemplate, "",
          new SystemPropertyDictionary(newItemAttributesTemp),
          new SystemPropertyDictionary(currentSystemAttributesTemp),
          ListOperations.Create("SimulationSolutionDataInternal"), new List<DataReference>());
        if (!canTransfer.Contains("SimulationSolutionDataInternal"))
        {
          DeleteTransferConnectionCommand.InvokeAndWait(context, targetItem, transferConnectionToRemove);
        }
      }
    }

    private void HandleDuplicate(IFullContext context)
    {
      IDuplicateOperation duplicateOperation = null;
      // CanDestroySourceData takes priority; otherwise the static duplicate type picks model
      // duplication, and any other value falls back to duplicating from the setup.
      if (CanDestroySourceData)
      {
        duplicateOperation = new DuplicateSolutionForReplaceFromModel(this, context);
      }
      else if (Addin.StaticHelper._DuplicateType == DuplicateType.DuplicateModel)
      {
        duplicateOperation = new DuplicateSolutionForDuplicateFromModel(this, context);
      }
      else
      {
        duplicateOperation = new DuplicateSolutionForDuplicateFromSetup(this, context);
      }

      duplicateOperation.Duplicate();
    }

    private bool CreateOperation(IFullContext context)
    {
      // Special case: when srcContainer and physics do not match we need to create a coupling
      // rather than duplicating the existing physics setup system

      var physicsType = Addin.GetPhysicsType(AllSystemProperties);
      var systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(
        context, Container);
      var srcAttributes =
        systemRef.GetProperty<Dictionary<string, string>>(context, "Attributes");
      // For example, physics type "A" against source attribute "B" creates a new container instead
      // of a duplicate; the indexer throws KeyNotFoundException if the source has no "PhysicsType"
      // attribute.
      if (physicsType != srcAttributes["PhysicsType"])
      {
        CreateNewSolutionContainer(context);
        return true;
      }

      return false;
    }

    private void CreateNewSolutionContainer(IFullContext context)
    {
      DataReference upstreamEntity = null;
      // The upstream entity stays null when the map is null or empty; otherwise it is the system
      // owning the first mapped value.
      if (UpstreamContainerMap != null && UpstreamContainerMap.Values.Count > 0)
      {
        upstreamEntity = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(
          context, ListOperations.First(UpstreamContainerMap.Values));
      }

      Output<DataContainerReference> output = new Output<DataContainerReference>();

      CreateSolutionContainerInvoker.InvokeAndWait(context, Name, upstreamEntity, output,
        AllSystemProperties);
      // The invoker fills the local output, which is then passed on to the command's return
      // parameter.
      CreatedContainer.SetIfNotNull(output.Get());
    }
  }
}
