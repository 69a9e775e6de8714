/*
 * Removes the mix-max system, found through the MMS, Min-Max Search and DXMinMax markers, from an
 * older project's persisted storage. Visit acts only on the Storage root and runs VisitProject
 * when the handler's scope includes Project. VisitProject first scans the project's ReferenceCache
 * to collect references to remove and the cache keys of MinMaxSearchModel entries. It then walks
 * the Containers to strip those models from ParametricContext objects, clean .dxdb file
 * associations, delete Min-Max Search containers and their container-map entries, and purge the
 * collected references. The reference scan must come first because the container pass uses its
 * results.
 */
namespace Melmedex.DesignXplorer.Commands.MigrationHandlers
{
  using System;
  using System.Collections.Generic;
  using Melmedex.Core.DataModel;
  using Melmedex.Core.Persistence;
  using Melmedex.Core.Persistence.Migration;
  using Melmedex.Utilities;

  /// <summary>
  /// Handles MMS remove from trial case system
  /// </summary> 
  public class MixMaxSystemMigrationHandler : MigrationHandlerBase
  {
    #region Constructor 

    /// <summary>
    /// Constructs the MixMaxSystemMigrationHandler.
    /// </summary>
    public MixMaxSystemMigrationHandler(string name, string description, PersistenceScope scope)
      : base(name, description, scope)
    {
    }

    #endregion

    #region Interface implementation

    /// <summary>
    /// Visits an item in the persistence document and supports updating entities represented by the item
    /// and child items.
    /// </summary>
    /// <param name="writerObject">The storage object.</param>
    /// <param name="context">The context.</param>
    /// <returns>Returns true to continue visiting child items; false otherwise.</returns>
    public override bool Visit(IStorageObjectWriter writerObject, XmlStorageVisitorContext context)
    {
      // All work is done by reading sub-objects of the Storage root directly, so every node,
      // Storage included, returns false to keep the walker from descending.
      if (writerObject.Name != "Storage")
        return false;

      // Bitwise test on the handler's own scope; a handler built without the Project flag changes
      // nothing.
      if ((PersistenceScope & PersistenceScope.Project) == PersistenceScope.Project)
      {
        VisitProject(writerObject);
      }

      return false;
    }

    #endregion

	private bool VisitProject(IStorageObjectWriter obj)
    {
      List<object> mmsModelKeysToDelete = new List<object>();
      // Reset on every call so that references found in an earlier project are not deleted again.
      m_refsToDelete = new Dictionary<object, PersistenceScope>();

      var projectResult = obj.TryReadSubObjectForWrites("Project");
      if (projectResult.Success)
      {
        // A project newer than version 2.0 is left completely untouched, containers included,
        // because this returns before the container pass.
        if (projectResult.ResultObject.Version > new Version(2, 0))
          return false;

        //     <m:SubObject name="ReferenceCache">
        //         <m:Value name="ReferenceList" value="1:DXVision.dxvcontainer/CCFCBE6A-0D86-4BEF-A037-EE8D86076C11:DXMinMax/&#xD;&#xA;2:DXVision.dxvcontainer/6E23ABC3-0ADD-437E-9214-A318D772DE9B:MMS/&#xD;&#xA;3:DXVision.dxvcontainer/MMS:Min-Max Search/&#xD;&#xA;4:DXVision.dxvcontainer/MMS:Min-Max Search:Min-Max Search:ParametricContext:ParametricContextDataObject/&#xD;&#xA;5:DXVision.dxvcontainer/MMS:Min-Max Search:Mixture Models/&#xD;&#xA;6:DXVision.dxvcontainer/MMS:Min-Max Search:MinMaxSearchModel 1/7290D53B-5037-4582-9C31-FEA214623A45:MinMax2/&#xD;&#xA;7:DXVision.dxvcontainer/MMS:Min-Max Search:MinMaxSearchModel 1/Aggregation/" />
        MethodResult<IStorageObjectReader> referenceCache = projectResult.ResultObject.TryReadSubObject("ReferenceCache");
        if (referenceCache.Success)
        {
          var referencesResult = referenceCache.ResultObject.TryReadString("ReferenceList");
          // A missing or empty ReferenceList leaves both collections empty. The container pass
          // still runs, but it then removes only Min-Max Search containers and .dxdb associations.
          if (referencesResult.Success && !string.IsNullOrEmpty(referencesResult.ResultObject))
          {
            System.Collections.IDictionary references = ProjectPersistDataHelper.ConvertStringToDictionary(referencesResult.ResultObject);
            foreach (System.Collections.DictionaryEntry de in references)
            {
              string refString = de.Value.ToString();
              // Matching is a case-sensitive substring test on each reference string; the
              // dictionary key is what gets stored for later removal.
              if(refString.Contains(":MMS") || refString.Contains(":Min-Max Search") || refString.Contains(":DXMinMax"))
              {
                // References under Schematic or ReportDataContainer paths are not queued for cache
                // deletion, but the model check below still applies to them.
                if(!refString.Contains("/Schematic/") && !refString.Contains("/ReportDataContainer/"))
                {
                  m_refsToDelete.Add(de.Key, PersistenceScope.Project | PersistenceScope.Report);
                }

                // If this is a model, remove it and the parametric context, too...
                //
                if(de.Value.ToString().Contains("MinMaxSearchModel"))
                {
                  // These keys are later compared with the values in each ParametricContext's
                  // MetaModelsMap.
                  mmsModelKeysToDelete.Add(de.Key);
                }
              }
            }
          }
        }
      }

      MethodResult<IStorageObjectWriter> containersResult = obj.TryReadSubObjectForWrites("Containers");
      if (containersResult.Success)
      {
        List<string> minMaxSearchFlags = new List<string>();

        foreach (var container in containersResult.ResultObject.Objects)
        {
          if (container.Name != "Container")
            continue;
          // Containers newer than 2.0 are skipped one by one, even inside a project that passed
          // the version check.
          if (container.Version > new Version(2, 0))
            continue;

          // The FileContainer is handled here and then skips the rest of the loop through the
          // continue below.
          if (container.SubName == "FileContainer") // this is the dx db - look through the member data of all the files in this for removed references
          {
            foreach (var fileObject in container.Objects)
            {
		          var memberResult = fileObject.TryReadString("member-data");
              if (memberResult.Success && !string.IsNullOrEmpty(memberResult.ResultObject))
              {
                System.Collections.IDictionary memberDict = ProjectPersistDataHelper.ConvertStringToDictionary(memberResult.ResultObject);
                if(memberDict.Contains("DisplayText"))
                {
                  string name = memberDict["DisplayText"] as string;
                  // A file counts as a .dxdb file only by its DisplayText suffix; other files keep
                  // their member-data.
                  if(name.EndsWith(".dxdb") && memberDict.Contains("ContainerAssociations"))
                  {
                    object assocsObj = memberDict["ContainerAssociations"];
                    if (assocsObj != null)
                    {
                      string assocs = assocsObj as string;
                      System.Collections.IList containerAssociations = ProjectPersistDataHelper.ConvertStringToList(assocs);
                      // An empty association list is not rewritten.
                      if (containerAssociations.Count > 0)
                      {
                        // Matching ids are collected first and removed afterwards, because
                        // removing from the list while enumerating it would break the foreach.
                        // Example: associations [A, X Min-Max Search, B] become [A, B].
                        List<object> idsToDelete = new List<object>();
                        foreach (object id in containerAssociations)
                        {
                          string idAsString = id as string;
                          if (idAsString.Contains("Min-Max Search"))
                            idsToDelete.Add(id);
                        }

                        foreach (object id in idsToDelete)
                          containerAssociations.Remove(id);

                        assocs = ProjectPersistDataHelper.ConvertListToString(containerAssociations);
                        memberDict["ContainerAssociations"] = assocs;

                        string udMemberData = ProjectPersistDataHelper.ConvertDictionaryToString(memberDict);
                        fileObject.WriteString("member-data", udMemberData);
                      }
                    }
                  }
                }
              }
            }
            continue;
          }

          // Only containers whose SubName mentions one of these four names have their
          // ParametricContext objects cleaned; all other containers are left as they are.
          if (!container.SubName.Contains("Design of Experiment") 
            && !container.SubName.Contains("Optimization") 
            && !container.SubName.Contains("Correlation") 
            && !container.SubName.Contains("Min-Max Search"))
            continue;

          // Min-Max Search containers are cleaned like the others first and then deleted after
          // this loop.
          if (container.SubName.Contains("Min-Max Search"))
            minMaxSearchFlags.Add(container.SubName);

          foreach (var containerObject in container.Objects)
          {
            if (containerObject.Name != "Object")
              continue;
            if (!containerObject.SubName.Contains("ParametricContext"))
              continue;

            {
              var userDataResult = containerObject.TryReadSubObjectForWrites("custom-data");
              if (userDataResult.Success)
              {
                // MetaModelsMap holds named values whose text is compared with the collected
                // reference-cache keys. Example: if key 6 was collected as a MinMaxSearchModel
                // reference and the map holds a value named M1 with text 6, M1 is collected for
                // deletion.
                var modelKeyResult = userDataResult.ResultObject.TryReadSubObjectForWrites("MetaModelsMap");
                if (modelKeyResult.Success)
                {
                  List<string> modelKeys = new List<string>();
                  foreach (var modelKeyItem in modelKeyResult.ResultObject.Values)
                  {
                    foreach (var mmsModelKey in mmsModelKeysToDelete)
                    {
                      if (mmsModelKey.ToString() == modelKeyItem.Value.ToString())
                      {
                        modelKeys.Add(modelKeyItem.Name);
                        break;
                      }
                    }
                  }
 
                  // ReadString has no success flag, so every MetaModelsMap is expected to carry
                  // value-keys. Each collected name is dropped both as a value and as a key of
                  // this dictionary, which keeps the two in step.
                  string referencedModelsString = modelKeyResult.ResultObject.ReadString("value-keys");
                  var referencedModels = ProjectPersistDataHelper.ConvertStringToDictionary(referencedModelsString);
                  foreach (var key in modelKeys)
                  {
                    modelKeyResult.ResultObject.DeleteValue(key);
                    referencedModels.Remove(key);
                  }

                  modelKeyResult.ResultObject.WriteString("value-keys", ProjectPersistDataHelper.ConvertDictionaryToString(referencedModels));
                }
              }
            }
          }
        }

        // Entries are removed using the same SubName text that is used to delete the Container
        // sub-object.
        var containerMapString = containersResult.ResultObject.ReadString("container-map");
        var containerMap = ProjectPersistDataHelper.ConvertStringToDictionary(containerMapString);
        // delete the Min-Max Search containers from the project and from the container map
        foreach (var flag in minMaxSearchFlags)
        {
          containersResult.ResultObject.DeleteSubObject("Container", flag);
          containerMap.Remove(flag);
        }

        // The map is rewritten even when no container was removed.
        containersResult.ResultObject.WriteString("container-map", ProjectPersistDataHelper.ConvertDictionaryToString(containerMap));

        // find any schematic entries referencing these deleted references and remove them
        MigrationManager.RemoveDataContainerReferenceFromSchematic(minMaxSearchFlags);

        // For all references that are marked for deletion, early out if not correct scope, then delete them.
        foreach (var removeRef in m_refsToDelete)
        {
          PersistenceScope scope = removeRef.Value;
          // Entries whose scope value has its lowest bit clear are skipped; every entry queued
          // above carries Project | Report.
          if (((int)scope & 0x01) != 1)
            continue;

          string key = removeRef.Key.ToString();

          PersistentDataId id = new PersistentDataId(key);
          try
          {
            // A reference already absent from the cache raises KeyNotFoundException, which is
            // ignored so the remaining references are still processed.
            MigrationManager.DeleteDataReferenceFromDataReferenceCache(id);
          }
          catch (System.Collections.Generic.KeyNotFoundException)
          {
          }
        }

        // Every path of VisitProject returns false.
        return false;
      }

      return false;
    }

    /// <summary>
    /// Shared between the two passes of VisitProject: filled during the reference scan and consumed
    /// at the end. VisitProject replaces the initial instance on each call.
    /// </summary>
    Dictionary<object, PersistenceScope> m_refsToDelete = new Dictionary<object, PersistenceScope>();
  }
}
