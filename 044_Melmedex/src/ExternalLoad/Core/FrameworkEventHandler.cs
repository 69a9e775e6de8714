/*
 * Subscribes to project-wide framework events and keeps the external load and external model setup
 * containers in step with changes to their files. On project replace and file relink it refreshes
 * the data object icon of each setup container. On file repair it walks each setup's file data and
 * signals an up-to-date setup as modified when its file now has a different name. On entity
 * modification it either gives an external model file property a new id or marks external load
 * file data dirty.
 */
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Core.Commands;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.ExternalModel.Core;
using Melmedex.ExternalModel.Core.DataModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using static Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper;
using static Melmedex.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper;
using static Melmedex.ExternalLoad.Common.CommonHelper;
using static Melmedex.ExternalLoad.Core.Commands.UpdateSetup;

namespace Melmedex.ExternalLoad.Core
{
  /// <summary>
  /// Framework event handler
  /// </summary>
  internal class FrameworkEventHandler
  {
    /// <summary>
    /// Register framework event listener callbacks.
    /// </summary>
    public void SetupEvents()
    {
      // Handlers subscribe to the shared singleton instance, so they run for every event of these
      // kinds raised through it.
      FrameworkEvents events = FrameworkEvents.Instance;
      events.ProjectReplaced += FrameworkEvents_ProjectReplaced;
      events.FilesRelinked += FrameworkEvents_FilesRelinked;
      events.FilesRepaired += FrameworkEvents_FilesRepaired;
      events.EntityModified += FrameworkEvents_EntityModified;
    }

    /// <summary>
    /// The file data is matched by path through two hops: its "File" property points to a data
    /// object whose "Location" holds the path. A match signals the setup only when the file name
    /// changed and the setup cell is UpToDate. For example, a repair from folder1/loads.csv to
    /// folder2/loads.csv keeps the name and leaves the setup alone, while a repair to
    /// folder2/loads_v2.csv marks it modified.
    /// </summary>
    private static void ReMapRepairedFiles(IEnumerable<DataReference> fileDataReferences, FrameworkEventArgs e, string newFilePath, string oldFilePath, DataContainerReference setupContainer)
    {
      foreach (var fileDataReference in fileDataReferences)
      {
        var fileDataPropertyRef = GetProperty<DataReference>(e.Context, fileDataReference, "File");
        string filePath = GetProperty<string>(e.Context, fileDataPropertyRef, "Location");
        if (filePath == newFilePath)
        {
          var repairedFileInfo = new FileInfo(newFilePath);
          var oldFileInfo = new FileInfo(oldFilePath);
          if (repairedFileInfo.Name != oldFileInfo.Name && Addin.GetCellState(e.Context, setupContainer) == ProjectSchematic.State.UpToDate)
          {
            // The setup container's write lock is held only for the SignalModified call and is
            // released when the using statement ends.
            using (e.Context.ContainerWriteLock(setupContainer))
              e.Context.Project.SignalModified(setupContainer);
          }
        }
      }
    }


    /// <summary>
    /// Returns true only when the changed properties include "Sliver" and the file's FormatType is
    /// one of the formats in TranslateType. A null list or any other property change yields false.
    /// </summary>
    private static bool ModifiesOutput(IQueryContext context, DataReference fileDataPropertyRef, ReadOnlyCollection<string> modifiedProperties)
    {
      if (modifiedProperties != null && modifiedProperties.Contains("Sliver"))
      {
        var formatEnum = GetProperty<FormatType>(context, fileDataPropertyRef, "FormatType");
        return TranslateType.Contains(formatEnum);
      }

      return false;
    }

    private void FrameworkEvents_ProjectReplaced(object sender, FrameworkEventArgs e)
    {
      // Both setup kinds are refreshed, each through its own helper. No affected-file list is
      // passed here, unlike on relink.
      var containers = e.Context.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup");
      foreach (var container in containers)
      {
        ExternalDataHelper.UpdateSetupDataObjectIcon(e.Context, container, null);
      }

      containers = e.Context.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup");
      foreach (var container in containers)
      {
        ExternalModelHelper.UpdateSetupDataObjectIcon(e.Context, container, null);
      }
    }

    private void FrameworkEvents_FilesRelinked(object sender, FrameworkEventArgs e)
    {
      var containers = e.Context.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup");
      // The "as" cast leaves affectedFiles null when the event carries no array under
      // "AffectedFiles", and that null is passed on to the helpers.
      var affectedFiles = e.EventInformation.GetData("AffectedFiles") as DataReference[];
      foreach (var container in containers)
      {
        ExternalDataHelper.UpdateSetupDataObjectIcon(e.Context, container, affectedFiles);
      }

      containers = e.Context.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup");
      affectedFiles = e.EventInformation.GetData("AffectedFiles") as DataReference[];
      foreach (var container in containers)
      {
        ExternalModelHelper.UpdateSetupDataObjectIcon(e.Context, container, affectedFiles);
      }
    }

    private void FrameworkEvents_FilesRepaired(object sender, FrameworkEventArgs e)
    {
      var fileDataReferences = e.EventInformation.GetData("AffectedFiles") as DataReference[];

      // Both arrays must be present; otherwise the repair event is ignored.
      if (fileDataReferences != null)
      {
        var oldFilePaths = e.EventInformation.GetData("OldFilePaths") as string[];
        if (oldFilePaths != null)
        {
          var size = fileDataReferences.Length;
          // The arrays are paired by index: oldFilePaths[i] is the previous path of
          // fileDataReferences[i]. The loop reads oldFilePaths at every index of the affected-file
          // array.
          for (var i = 0; i < size; i++)
          {
            var dataReferenceFile = fileDataReferences.GetValue(i) as DataReference;

            var oldFilePath = oldFilePaths.GetValue(i) as string;
            if (oldFilePath != null)
            {
              // The repaired file's current Location is the new path that ReMapRepairedFiles
              // compares with the path of each setup's file data.
              var filePath = GetProperty<string>(e.Context, dataReferenceFile, "Location");
              // Every external load setup is searched, because any of them may reference the
              // repaired file.
              var setupExternalloadContainers = e.Context.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup");
              foreach (var setupContainer in setupExternalloadContainers)
              {

                var fileDataReferences1 = GetDataReferencesByType(e.Context, setupContainer, "ExternalLoadFileData");
                ReMapRepairedFiles(fileDataReferences1, e, filePath, oldFilePath, setupContainer);
              }


              // The same search is repeated for external model setups, which hold their files as
              // ExternalModelFileData.
              var setupExternalModelContainers = e.Context.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup");
              foreach (var setupContainer in setupExternalModelContainers)
              {
                var fileDataReferences2 = GetDataReferencesByType(e.Context, setupContainer, "ExternalModelFileData");
                ReMapRepairedFiles(fileDataReferences2, e, filePath, oldFilePath, setupContainer);
              }

            }
          }
        }
      }
    }

    /// <summary>
    /// Only two entity types are handled; any other type, or an event with no entity, is ignored.
    /// </summary>
    private void FrameworkEvents_EntityModified(object sender, FrameworkEventArgs e)
    {
      //Entity that has been modified
      var entity = e.EventInformation.GetData("Entity") as DataReference;
      if (entity == null)
        return;

      if (entity.Type == "ExternalModelFileData")
      {
        //check whether "File" property received the event
        var properties = e.EventInformation.GetData("Properties") as ReadOnlyCollection<string>;
        // Only a change to the File property counts. It gives the linked
        // ExternalModelFileDataProperty a new id, and nothing happens when the file data has no
        // property reference or the property cannot be bound.
        if (properties != null && properties.Contains("File"))
        {
          //Get reference to ExternalModelFileData 
          var fileData = e.Context.Project.TryBind<ExternalModelFileData>(entity);
          //FileDataProperty of FileData
          var fileDataProperty =
            fileData.FileDataProperty == null
            ? null
            : e.Context.Project.TryBind<ExternalModelFileDataProperty>(fileData.FileDataProperty);
          if (fileDataProperty != null)
          {
            //The file is changed, set ExternalModelFileDataProperty Id to new 
            fileDataProperty.GenerateAndAssignNewId();
          }
        }
      }
      else if (entity.Type == "ExternalLoadFileDataProperty")
      {
        var properties = e.EventInformation.GetData("Properties") as ReadOnlyCollection<string>;

        // The change is made on the property entity, so GetExternalFileData looks up the related
        // file data. That file data is flagged dirty only if it is found and still alive.
        if (ModifiesOutput(e.Context, entity, properties))
        {
          var dataReferenceExternalLoadFileData = GetExternalFileData(entity);
          if (dataReferenceExternalLoadFileData != null && dataReferenceExternalLoadFileData.IsAlive)
          {
            ExternalDataHelper.SetFileDataDirtyFlag(e.Context, dataReferenceExternalLoadFileData);
          }
        }
      }
    }
  }
}
