/*
 * Registers a newly created AQWA analysis with the addin connection. It reads ResultType, the
 * stable and copied-from hashes, and the coordinate from the setup container's AqwaSetup entity.
 * It also collects stable hashes from the downstream results and solution containers. The analysis
 * is added either as a diffraction or as a response, and it is given the setup container's addin
 * working directory. The method then pushes the solution coordinate, if one is known, and signals
 * outputs on both containers.
 */
using System.Collections.Generic;
using Melmedex.AQWA.Commands;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.ProjectSchematic;
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.Addins.Infrastructure.StaticHelpers;


namespace Melmedex.AQWA.Commands {
  internal static class CreateAnalysisHelper {

    internal static void CreateNewAnalysis(IFullContext context, CoreAddin.AddinConnectionManager addinConnectionManager, DataContainerReference setupContainer, DataContainerReference solutionContainer, DataContainerReference resultsContainer) {
      DataSourceHelper helper = new DataSourceHelper(context);
      DataReference setupAQWA = helper.GetEntity(setupContainer, "AqwaSetup");

      string resultType = context.GetProperty<string>(setupAQWA, "ResultType");
      string ws = context.GetProperty<string>(setupAQWA, "StableHash");
      string copiedFrom = context.GetProperty<string>(setupAQWA, "CopiedFromHash");
      string coordinate = context.GetProperty<string>(setupAQWA, "coordinate");

      // "??" If the solution is still not available.
      // "" No upstream container.
      List<DataContainerReference> sourceTransferContainers = ContainerHelper.GetDownstreamReferencingAQWAContainers(context, setupAQWA.Container, resultsContainer);
      List<DataContainerReference> sourceSolutionContainers = ContainerHelper.GetDownstreamReferencingAQWAContainers(context, setupAQWA.Container, solutionContainer);
      // These stay "??" unless the matching container below is found and its hash read.
      string tsHash = "??"; // TransferStage
      string ssHash = "??"; // SolutionStage

      
      // Only the first downstream container of each kind is used.
      DataContainerReference sourceTransferContainer = sourceTransferContainers[0];
      DataContainerReference sourceSolutionContainer = sourceSolutionContainers[0];


      if (sourceTransferContainer != null) {
        DataReference sourceAqwa = helper.GetEntity(sourceTransferContainer, "AqwaResults");
        tsHash = context.GetProperty<string>(sourceAqwa, "StableHash");
      }

      if (sourceSolutionContainer != null) {
        DataReference sourceAqwa = helper.GetEntity(sourceSolutionContainer, "AqwaSolution");
        ssHash = context.GetProperty<string>(sourceAqwa, "StableHash");
      }

      // Set Optional AQWA AddIn Connection State...
      if (resultType.Equals("Hydrodynamic Diffraction")) {
        addinConnectionManager._melvirenHelper.WB2AddAnalysis("Hydrodynamic Diffraction", ws, ssHash, tsHash, coordinate, copiedFrom);

        string setupContainerId = CoreAddin.GetSystemIDForContainer(context, setupContainer);
        string workingDir = context.Project.FileManager.GetActiveAddinDirectoryPath(setupContainerId, "AQW");

        addinConnectionManager._melvirenHelper.WB2SetAnalysisDir(ws, workingDir);
      }
      else {
        // A response analysis is registered only when an upstream transfer hash exists, and it is
        // also given that hash.
        string transferHash = ContainerHelper.GetUpstreamTransferContainerHash(context, setupContainer, solutionContainer);

        if (!transferHash.Equals("")) {
          addinConnectionManager._melvirenHelper.WB2AddAnalysis("Hydrodynamic Response", ws, ssHash, tsHash, coordinate, copiedFrom);
          addinConnectionManager._melvirenHelper.WB2PutTHUpstreamHash(ws, transferHash);

          string setupContainerId = CoreAddin.GetSystemIDForContainer(context, setupContainer);
          string workingDir = context.Project.FileManager.GetActiveAddinDirectoryPath(setupContainerId, "AQW");

          addinConnectionManager._melvirenHelper.WB2SetAnalysisDir(ws, workingDir);
        }
      }

      // Always 1 here; it is passed to SetSolutionCoordinate unchanged.
      int applyCoordinate = 1;

      if (sourceSolutionContainer != null) {
        DataReference solutionAQWA = helper.GetEntity(sourceSolutionContainer, "AqwaSolution");
        string solutionCoordinate = context.GetProperty<string>(solutionAQWA, "coordinate");

        // The placeholder "??" means no coordinate is set yet, so nothing is applied.
        if (!solutionCoordinate.Equals("??"))
          SetSolutionCoordinate.InvokeAndWait(context, sourceSolutionContainer, applyCoordinate, solutionCoordinate);
      }

      // Both setup and solution containers are signalled, so both report generated outputs after
      // the analysis is registered.
      StateHelper.SignalOutputsGeneratedOnInternalTypes(context, setupContainer);
      StateHelper.SignalOutputsGeneratedOnInternalTypes(context, solutionContainer);
    }
  }

}
