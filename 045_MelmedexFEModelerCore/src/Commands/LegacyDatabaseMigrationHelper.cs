using System;
using System.Collections.Generic;
using System.IO;
using Melviren.FEModeler.RemoteItf;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Utilities;
using Melmedex.WBDBMigrate.DataModel;
using Melmedex.WBDBMigrate.Parameters;
namespace Melmedex.FEModeler.Core.Commands
{
  /// <summary>
  /// This class handles what needs to be done by FEModeler when handling legacy databases.
  /// </summary>
  public static class LegacyDatabaseMigrationHelper
  {
    #region Private constants

    /// <summary>
    /// The name of the attribute in R11.0 parameters.
    /// </summary>
    private const string m_ParaMeshAttributeName = "ParaMesh Name";

    /// <summary>
    /// The name of the attribute for the R11.0 parameters.
    /// </summary>
    private const string m_FEDBOwnerAttributeName = "FEModel";

    /// <summary>
    /// The root to rename the R11.0 Paramesh Name if necessary.
    /// </summary>
    private const string m_ParaMeshNameRoot = "Mesh.Morpher.";

    /// <summary>
    /// The name of the non associated applet of an FE model in V13.0.
    /// </summary>
    private const string m_Orphaned = "Orphaned";

    #endregion Private constants

    #region Private variables

    /// <summary>
    /// The add-in name.
    /// </summary>
    private static string m_AddinName = "FEModeler";

    /// <summary>
    /// The list of parameters to feed to the FE model.
    /// </summary>
    private static List<ParameshParameter> m_Parameters = new List<ParameshParameter>();

    /// <summary>
    /// The count for the ParaMesh names that do not exist.
    /// </summary>
    private static int m_ParaMeshNameCount = 1;

    #endregion Private variables
    
    /// <summary>
    /// Handles the migration of FEModeler data of the R11.0 databases.
    /// </summary>
    /// <param name="wbdb"> Database being read.</param>
    public static void HandleFEDBMigration(WBDB wbdb, IProtectedContext commandContext)
    {
      if(wbdb == null)
      {
        return;
      }

      // The ParaMesh parameters must be collected before the .fedb import below, because every
      // ImportLegacyDatabase call receives m_Parameters.
      RetrieveParameshParameters(wbdb);

      WBProjectItems listFEDBProjectItems = Melmedex.WBDBMigrate.Addin.Manager.GetItemsByExtension(ref wbdb, ".fedb");

      // Check if .fedb were migrated -> no longer exist.
      int numberOfMigratedFEDB = MigrateFEDBs(wbdb, commandContext, listFEDBProjectItems);

      // Hack to know if the applet FEModeler has already been migrated
      // or if it will be migrated later OR is orphaned. Since Dynamic applet can have several patch, this case has been chosen.
      // Future might lead to handle other cases.
      bool bFEModelerIsNotGoingToBeMigrated = false;
      // A count mismatch means MigrateFEDBs skipped some .fedb items because their DSApplet parent
      // was not yet migrated.
      if (numberOfMigratedFEDB != listFEDBProjectItems.Count)
      {
        listFEDBProjectItems.Clear();
        // The list is read again after MigrateFEDBs rather than reusing the earlier one.
        listFEDBProjectItems = Melmedex.WBDBMigrate.Addin.Manager.GetItemsByExtension(ref wbdb, ".fedb");
        foreach (WBProjectItem item in listFEDBProjectItems)
        {
          WBProjectItem parentItem = Melmedex.WBDBMigrate.Addin.Manager.GetParent(ref wbdb, item);
          if (parentItem != null)
          {
            if (parentItem.AssociatedApplet == "DSApplet")
            {
              // At least one .fedb still waits on an unmigrated DSApplet parent, so this pass
              // stops and the mesh-file pass below is not run.
              bFEModelerIsNotGoingToBeMigrated = true;
              break;
            }
          }
        }
      }

      if(bFEModelerIsNotGoingToBeMigrated)
      {
        return;
      }

      listFEDBProjectItems.Clear();
      // A fresh list is read for the mesh-file pass that follows.
      listFEDBProjectItems = Melmedex.WBDBMigrate.Addin.Manager.GetItemsByExtension(ref wbdb, ".fedb");

      foreach (WBProjectItem item in listFEDBProjectItems)
      {
        // Only the three mesh-file applet types are turned into new systems; other items are left
        // untouched here.
        if(IsValidInput(item.AssociatedApplet))
        {
          WBFileList listFiles = Melmedex.WBDBMigrate.Addin.Manager.GetFiles(ref wbdb, item);
          DataReference newSystem = listFiles.Count == 1 ? CreateSystem(commandContext) : null;
          if(newSystem != null)
          {
            // The setup container is filled, and the item marked, only when exactly one file
            // belongs to the item.
            if(listFiles.Count == 1)
            {
              // fill FEM
              FillSetupContainer(commandContext, item, listFiles[0].Path, newSystem);

              // mark migration
              listFiles[0].MigrationInformation.IsMigrated = true;
              listFiles[0].MigrationInformation.AddinWhoMigrated = m_AddinName;
              WBExternalDataSet externalDataSet = Melmedex.WBDBMigrate.Addin.Manager.GetExternalData(ref wbdb, item, true);
              foreach (WBExternalData externalData in externalDataSet)
              {
                externalData.MigrationInformation.IsMigrated = true;
                externalData.MigrationInformation.AddinWhoMigrated = m_AddinName;
              }

              item.MigrationInformation.IsMigrated = true;
              item.MigrationInformation.AddinWhoMigrated = m_AddinName;
              // PostFEDBMigration later reads this system back as SystemsCreatedByAddin[0].
              item.MigrationInformation.SystemsCreatedByAddin.Add(newSystem);
            }
          }         
        }
      }
    }

    /// <summary>
    /// Handles the post migration tasks of FEModeler's legacy databases.
    /// </summary>
    /// <param name="wbdb"> Database being read.</param>
    public static void PostFEDBMigration(WBDB wbdb, IProtectedContext commandContext)
    {
      // Caveat: we suppose that all .fedb belong to FEModeler.
      if (wbdb == null)
      {
        return;
      }

      WBProjectItems listFEDBProjectItems = Melmedex.WBDBMigrate.Addin.Manager.GetItems(ref wbdb, "FE Model"); // only "FE Model" are created in R11.0.
      foreach (WBProjectItem item in listFEDBProjectItems)
      {
        // Only items marked migrated with a Succeeded status are linked, so
        // SystemsCreatedByAddin[0] is expected to hold the FE system.
        if (item.MigrationInformation.IsMigrated && item.MigrationInformation.Status == MigrationStatus.Succeeded)
        {
          WBProjectItem parentItem = Melmedex.WBDBMigrate.Addin.Manager.GetParent(ref wbdb, item);
          if (parentItem != null)
          {
            if (parentItem.AssociatedApplet == "DSApplet")
            {
              WBProjectItems childrenItems = Melmedex.WBDBMigrate.Addin.Manager.GetChildren(ref wbdb, parentItem);
              // The link is made only when the FE model is the single child of its DSApplet
              // parent; any other layout gives a warning instead.
              if (childrenItems.Count == 1 && childrenItems[0].AssociatedApplet == "FEModeler")
              {
                DataReference setupSystem = item.MigrationInformation.SystemsCreatedByAddin[0];

                DataContainerReference feSetupContainerRef = Addin.GetContainerFromSystemAndType("Melmedex.FEModeler.Core.Addin:FEMSetup", commandContext, setupSystem);
                DataReference feSetup = ListOperations.First(Addin.GetFEMObject(commandContext, feSetupContainerRef, "FEMSetup"));
                DataReference feSetupCell = ProjectSchematicHelper.GetProjectSchematicCell(commandContext, feSetup.Container);

                // The parent's first created system is taken as the analysis system that owns the
                // mechanical model.
                DataReference dsSystem = parentItem.MigrationInformation.SystemsCreatedByAddin[0];
                DataSourceHelper dataSourceHelper = new DataSourceHelper(commandContext);
                DataContainerReference simContainer = Addin.GetContainerFromSystemAndType("Melmedex.Simulation.Core.Addin:SimulationModel", commandContext, dsSystem);
                // If no Simulation model container exists, the Meshing model container is tried as
                // a fallback.
                if (simContainer == null)
                {
                  simContainer = Addin.GetContainerFromSystemAndType("Melmedex.Meshing.Core.Addin:SimulationModel", commandContext, dsSystem);
                }
                DataReference meSource = dataSourceHelper.GetEntity(simContainer, "MechanicalModel");

                DataReference meSourceCell = ProjectSchematicHelper.GetProjectSchematicCell(commandContext, meSource.Container);

                // This makes the mechanical model cell the source of the FE setup cell.
                AddSourceToComponentCommand.InvokeAndWait(commandContext, meSourceCell, feSetupCell);

                // Each signal is raised under its own write lock, with the refresh signalled
                // before outputs are generated.
                using ((commandContext as IFullContext).ContainerWriteLock(feSetupContainerRef))
                {
                  (commandContext as IFullContext).Project.SignalRefreshed(feSetupContainerRef);
                }
                using ((commandContext as IFullContext).ContainerWriteLock(feSetupContainerRef))
                {
                  (commandContext as IFullContext).Project.SignalOutputsGenerated(feSetupContainerRef);
                }

                DataReference feModel = Addin.GetFEMInternalModel(commandContext as IFullContext, feSetupContainerRef);

                // The user file is flagged as already imported for the linked model.
                DataModelHelper.SetProperty<ImportationStatus>(commandContext as IFullContext, feModel, "UserFileImported", ImportationStatus.Imported);
              }
              else
              {
                ErrorHelper.PublishWarningMessage(Message.Format("We couldn't retrieve from which Environment was issued the FE Model. Therefore, no link has been created between the FE Model and its parent.")); 
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Creates a new system.
    /// </summary>
    /// <param name="commandContext"> The command context.</param>
    /// <returns></returns>
    private static DataReference CreateSystem(IProtectedContext commandContext)
    {
      DataContainerReference schematicContainerRef = commandContext.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
      if(schematicContainerRef == null)
      {
        // A missing schematic container throws instead of returning null.
        throw new InvalidOperationException("The Schematic Container should not be null");
      }

      String templateName = "Finite Element Model";

      DataReference systemTemplate = null;
      IEnumerable<DataReference> enumerableOfSystemTemplates = ProjectSchematicHelper.GetDataReferencesByType(commandContext, schematicContainerRef, "Template");
      // The first template whose name matches exactly is used.
      foreach(DataReference dr in enumerableOfSystemTemplates)
      {
        if(dr.Name == templateName)
        {
          systemTemplate = dr;
          break;
        }
      }

      if(systemTemplate == null)
      {
        throw new InvalidOperationException("The FE Modeler Template should not be null");
      }

      DataReference newSystem = CreateSystemFromTemplateCommand.InvokeAndWait(commandContext, systemTemplate, templateName);
      return newSystem;
    }

    /// <summary>
    /// Fills the Setup Container of a new system.
    /// </summary>
    /// <param name="commandContext"> The command context.</param>
    /// <param name="item"> The item in the database.</param>
    /// <param name="dbFilePath"> The file path.</param>
    /// <param name="newSystem"> The new system.</param>
    private static void FillSetupContainer(IProtectedContext commandContext, WBProjectItem item, string dbFilePath, DataReference newSystem)
    {
      DataContainerReference femSetupContainer = Addin.GetContainerFromSystemAndType("Melmedex.FEModeler.Core.Addin:FEMSetup", commandContext, newSystem);
      // An applet type outside these three cases adds no mesh file; IsValidInput limits callers to
      // the same three.
      switch (item.AssociatedApplet)
      {
        case "ABAQUS_INPUT_FILE":
          AddMeshFileInvoker.InvokeAndWait(commandContext, femSetupContainer,
                                           dbFilePath, ModelType.Abaqus, false, false);
          break;
        case "MELMEDEX_CDWRITE_FILE":
          AddMeshFileInvoker.InvokeAndWait(commandContext, femSetupContainer,
                                           dbFilePath, ModelType.MechAPDLCDB, false, false);
          break;
        case "NASTRAN_BULK_DATA_FILE":
          AddMeshFileInvoker.InvokeAndWait(commandContext, femSetupContainer,
                                           dbFilePath, ModelType.Nastran, false, false);
          break;
      }
    }

    /// <summary>
    /// Determines if the input is a valid input type to migrate.
    /// </summary>
    /// <param name="type"> Type of the input.</param>
    /// <returns> whether the input is a valid input type.</returns>
    private static bool IsValidInput(string type)
    {
      // This list must stay in step with the cases in FillSetupContainer.
      if(type == "ABAQUS_INPUT_FILE" ||
         type == "MELMEDEX_CDWRITE_FILE" ||
         type == "NASTRAN_BULK_DATA_FILE")
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Migrates the .fedb files.
    /// </summary>
    /// <param name="wbdb"> Database read.</param>
    /// <param name="commandContext"> command context.</param>
    /// <param name="items"> List of .fedb items.</param>
    /// <returns> the number of migrated FE Models.</returns>
    private static int MigrateFEDBs(WBDB wbdb, IProtectedContext commandContext, WBProjectItems items)
    {
      int numberOfMigratedFEDB = 0;

      foreach (WBProjectItem item in items)  // .fedb
      {
        WBProjectItem parentItem = Melmedex.WBDBMigrate.Addin.Manager.GetParent(ref wbdb, item);
        // An item is handled when it has no parent, its parent is not a DSApplet, or its parent is
        // already migrated. Otherwise it is skipped and not counted, which triggers the recheck in
        // HandleFEDBMigration.
        if (parentItem == null || parentItem.AssociatedApplet != "DSApplet" || parentItem.MigrationInformation.IsMigrated == true) // since DSApplet re-used in R11 but not used in R10, it must have been migrated to V13.
        {
          WBFileList listFiles = Melmedex.WBDBMigrate.Addin.Manager.GetFiles(ref wbdb, item, true);
          foreach (WBFile file in listFiles)  // .fedb
          {
            string feFilePath = file.Path;
            // Only files ending in .fedb are imported; other files of the item are left untouched.
            if (feFilePath.EndsWith(".fedb"))
            {
              if (!File.Exists(feFilePath))
              {
                // A missing file only sets the status; the file is still marked migrated below.
                item.MigrationInformation.Status = MigrationStatus.RequestedFileNotFound;
              }
              else
              {
                try
                {
                  // The path stays empty when there is no DSApplet parent or it has no .dsdb file.
                  string dsFilePath = string.Empty;
                  if(parentItem != null && parentItem.AssociatedApplet=="DSApplet")
                  {
                    WBFileList parentListFiles = Melmedex.WBDBMigrate.Addin.Manager.GetFiles(ref wbdb, parentItem, false);
                    // The extension comparison is case-sensitive, and the first match is taken.
                    WBFile dsFile = parentListFiles.Find(f => Path.GetExtension(f.Path) == ".dsdb");
                    if(dsFile != null)
                    {
                      dsFilePath = dsFile.Path;
                    }
                  }
                  DataReference newSystem = ImportLegacyDatabaseInvoker.InvokeAndWait(commandContext, feFilePath, m_Parameters, dsFilePath);                                
                  item.MigrationInformation.SystemsCreatedByAddin.Add(newSystem);
                }
                catch (Exception)
                {
                  // Any import exception is recorded as UnknownFailure, and the loop goes on to
                  // the next file.
                  item.MigrationInformation.Status = MigrationStatus.UnknownFailure;
                }
              }

              // Generic .fedb -> no .dsdb associated.
              file.MigrationInformation.IsMigrated = true;
              file.MigrationInformation.AddinWhoMigrated = m_AddinName;
              // The file takes the item's status as it stands after this file was processed.
              file.MigrationInformation.Status = item.MigrationInformation.Status;
            }
          }

          // Generic case: DSApplet but not possessing a FE model.
          if (item.MigrationInformation.Status == MigrationStatus.Succeeded && !item.MigrationInformation.IsMigrated && parentItem != null && parentItem.AssociatedApplet != "DSApplet")
          {
            parentItem.MigrationInformation.IsMigrated = true;
            parentItem.MigrationInformation.AddinWhoMigrated = m_AddinName;

            WBFileList listParentFiles = Melmedex.WBDBMigrate.Addin.Manager.GetFiles(ref wbdb, parentItem, true);
            foreach (WBFile parentFiles in listParentFiles)
            {
              parentFiles.MigrationInformation.IsMigrated = true;
              parentFiles.MigrationInformation.AddinWhoMigrated = m_AddinName;
            }
            WBExternalDataSet parentExternalDataSet = Melmedex.WBDBMigrate.Addin.Manager.GetExternalData(ref wbdb, parentItem, true);
            foreach (WBExternalData parentExternalData in parentExternalDataSet)
            {
              parentExternalData.MigrationInformation.IsMigrated = true;
              parentExternalData.MigrationInformation.AddinWhoMigrated = m_AddinName;
            }
          }

          WBExternalDataSet externalDataSet = Melmedex.WBDBMigrate.Addin.Manager.GetExternalData(ref wbdb, item, true);
          foreach (WBExternalData externalData in externalDataSet)
          {
            externalData.MigrationInformation.IsMigrated = true;
            externalData.MigrationInformation.AddinWhoMigrated = m_AddinName;
            externalData.MigrationInformation.Status = item.MigrationInformation.Status;
          }

          // The item is marked migrated and counted whatever its status, including failures.
          item.MigrationInformation.IsMigrated = true;
          numberOfMigratedFEDB++;
        }
      }

      return numberOfMigratedFEDB;
    }

    /// <summary>
    /// Retrieves the ParaMesh parameters of the R11.0 database and stores them
    /// in the list of parameters to feed to the FE model.
    /// </summary>
    /// <param name="wbdb"> Database being read.</param>
    private static void RetrieveParameshParameters(WBDB wbdb)
    {
      // The counter restarts for each database, so generated names begin again at Mesh.Morpher.1.
      m_ParaMeshNameCount = 1;
      m_Parameters = new List<ParameshParameter>();

      IEnumerable<ParameterR11> parameters = wbdb.ParameterMigration.GetParametersByAttributeName(m_ParaMeshAttributeName);
      foreach (ParameterR11 parameter in parameters)
      {
        ParameshParameter pmParameter = new ParameshParameter();
        pmParameter.Id = parameter.Id;

        double currentValue = 0;
        try
        {
          // <CurrentValue Type="GeometryLength">
          //  <![CDATA[5.85 [m]]]>
          // </CurrentValue>
          string strCurrentValue = parameter.XmlNode.SelectNodes("ValueContainer/CurrentValue").Item(0).InnerText;
          // A missing node or an unparsable text falls back to 0.0.
          currentValue = double.Parse(strCurrentValue.Trim().Split(' ')[0]);
        }
        catch(Exception e)
        {
          Console.WriteLine("FEM: the Current Value of a R11 parameter could not be retrieved or parsed.\n"+e.ToString());
          currentValue = 0.0;
        }
        pmParameter.CurrentValue = currentValue;

        double referenceValue = 0;
        try
        {
          // <InitialValue Type="GeometryLength">
          //  <![CDATA[5.85 [m]]]>
          // </InitialValue>
          string strReferenceValue = parameter.XmlNode.SelectNodes("ValueContainer/InitialValue").Item(0).InnerText;
          // A missing node or an unparsable text falls back to 0.0.
          referenceValue = double.Parse(strReferenceValue.Trim().Split(' ')[0]);
        }
        catch(Exception e)
        {
          Console.WriteLine("FEM: the Reference Value of a R11 parameter could not be retrieved or parsed.\n" + e.ToString());
          referenceValue = 0.0;
        }
        pmParameter.ReferenceValue = referenceValue;

        string paramesh = String.Empty;
        try
        {
          // <Attribute Name="ParaMesh Name" Value="Mesh.Morpher.1" />
          bool hasAttribute = parameter.TryGetAttributeValue(m_ParaMeshAttributeName, ref paramesh);
          if (!hasAttribute)
          {
            // The counter advances only for generated names. For example, if the first two
            // parameters lack the attribute, they become Mesh.Morpher.1 and Mesh.Morpher.2.
            paramesh = m_ParaMeshNameRoot.ToString();
            paramesh += m_ParaMeshNameCount.ToString();
            ++m_ParaMeshNameCount;
          }
        }
        catch(Exception e)
        {
          Console.WriteLine("FEM: the Paramesh Name of a R11 parameter could not be retrieved.\n" + e.ToString());
          // A failed lookup also receives a generated name and advances the same counter.
          paramesh = m_ParaMeshNameRoot.ToString();
          paramesh += m_ParaMeshNameCount.ToString();
          ++m_ParaMeshNameCount;
        }
        pmParameter.ParaMeshName = paramesh;

        // The list is static and is refilled for each database.
        m_Parameters.Add(pmParameter);  
      }
    }
  }
}
