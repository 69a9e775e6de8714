using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melviren.Meshing.RemoteItf;
using Melmedex.WBDBMigrate.Commands;
using System.CodeDom.Compiler;
using Melmedex.Utilities;
using System.IO;

namespace Melmedex.Meshing.Core.Commands
{
  /// <summary>
  /// <para>Imports legacy Meshing editor files or CFX mesh files to the Meshing editor from an existing .cmdb file.</para>
  /// 
  /// </summary>
  [Command("ImportLegacyDatabase", Namespace = "Meshing", Exposure = ExposureLevel.Internal)]
  public class ImportLegacyDatabase : CommandHelper
  {
    /// <summary>
    /// The file path to the legacy database to be imported.
    /// </summary>
    [Parameter(SpecType = typeof(FilePathSpec))]
    public string FilePath;

    /// <summary>
    /// The data references created by the import process.
    /// </summary>
    [Parameter(IsReturnValue = true, ReturnValueVariableName = "legacyDatabase")]
    public Output<DataReference> LegacyDatabaseDataReferenceOutput;

    /// <summary>
    /// The array consisting of datareferences of all master systems corresponding to the imported legacy database file in cell, system order
    /// </summary>
    List<DataReference> LegacyDatabaseMasterReferenceList;

    /// <summary>
    /// The array consisting of datareferences of all slave systems corresponding to the imported legacy database file in cell, system order
    /// </summary>        
    List<DataReference> LegacyDatabaseSlaveReferenceList;

    static List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> _processedContainers;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;

    private const int kUnstrMechModelCellType = 1;

    /// <summary>
    /// execute the command when user invokes it
    /// </summary>
    /// <param name="context"></param>
    public override void ExecuteCommand(IFullContext context)
    {
      if (_processedContainers != null)
      {
        _processedContainers = new List<DataContainerReference>(); //make sure the processed container is cleaned when user invokes this command at beginning of each command invocation
      }
      LegacyDatabaseMasterReferenceList = new List<DataReference>();
      LegacyDatabaseSlaveReferenceList = new List<DataReference>();
      string project_file_path = this.FilePath;
      Output<object> output = new Output<object>();

      string fileExtension = System.IO.Path.GetExtension(project_file_path).ToLower();
      bool bMeshFileEnabled = false;
      bool bSaveMeshFileIndependentOfCMDB = false;

      if (fileExtension.CompareTo(".cmdb") == 0 ||
        fileExtension.CompareTo(".meshdat") == 0 ||
        fileExtension.CompareTo(".mshdb") == 0 /*for supporting database files*/)
      {
        bMeshFileEnabled = true;
      }
      else
      {
        throw new UserReadableFailureException("This file should be imported by Simulation add-in");
      }

      if (File.Exists(project_file_path + ".acmo"))
      {
        bSaveMeshFileIndependentOfCMDB = true;
      }

      List<string> ids = new List<string>();
      if (bMeshFileEnabled)
        ids.Add("10070");

      MeshingProcessStarter starter = new MeshingProcessStarter(MeshingStartMode.BatchMode, ids);
      MeshingProcessConnection connection = starter.StartWithoutApplicationToAddinEvents();

      UpdateGlobalPreferences(context, connection.melvirenHelper, bSaveMeshFileIndependentOfCMDB);

      if (!connection.melvirenHelper.MechanicalEditorHasLicense())
      {
        connection.AddinToApplicationConnection.ForceCloseClientAndDisconnect();
        throw new AddinUserException(Addin.GetDoesntHaveValidLicenseErrorMessage());
      }

      List<LegacyDSDBData> lstLegacyDSDBData = null;

      string csDirPath = context.Project.FileManager.GetUserFilesDirectoryPath();
      try
      {
        lstLegacyDSDBData = connection.melvirenHelper.SplitDatabase(csDirPath + Path.DirectorySeparatorChar, project_file_path);
      }
      catch (Exception ex)
      {
        AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
      }
      connection.AddinToApplicationConnection.ForceCloseClientAndDisconnect();

      if (lstLegacyDSDBData != null)
      {
        if (lstLegacyDSDBData.Count == 0)
        {
          EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Error, Message.Format("ID_MeshingError"),
           "Mechanical", Message.Format("ID_CFXCMigrationFailure")));
        }
        else
        {
          List<legacyDSDBDataHelper> legacyItems = new List<legacyDSDBDataHelper>();
          foreach (LegacyDSDBData item in lstLegacyDSDBData)
          {
            legacyItems.Add(new legacyDSDBDataHelper(item, false, bSaveMeshFileIndependentOfCMDB));
          }

          CreateSystemFromLegacy(legacyItems, context);
        }
      }
      else
      {
        EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Error, Message.Format("ID_MeshingError"),
           "Mechanical", "Import of legacy database failed"));
      }

      DataReference masterReference = LegacyDatabaseMasterReferenceList.TryFirst();
      if (masterReference != null)
      {
        IEnumerable<DataReference> components = context.GetProperty<IEnumerable<DataReference>>(masterReference, "Components");
        foreach (var component in components)
        {
          var dataContainerRef = context.GetProperty<DataContainerReference>(component, "DataContainer");
          if (context.Project.GetContainerType(dataContainerRef) == "Melmedex.Meshing.Core.Addin:SimulationModel")
          {
            var legacyDatabaseObjectContainer = context.Project.GetContainerObject(dataContainerRef, Melmedex.Meshing.Core.DataModel.StringConstants.MeshingStringConstants.szMagicKey) as DataObjectContainer;
            var legacyDataBaseResumeData = SimDataModelHelper.CreateDataObject<LegacyDataBaseResumeData>(context, "LegacyDataBaseResumeData", legacyDatabaseObjectContainer);
            legacyDataBaseResumeData.createdMasterSystems = LegacyDatabaseMasterReferenceList;
            legacyDataBaseResumeData.createdSlaveSystems = LegacyDatabaseSlaveReferenceList;
            legacyDataBaseResumeData.NameDictionary = ImportLegacyDatabaseHelper.cellNameDict;
            legacyDataBaseResumeData.processedContainers = _processedContainers;
            Output.SetIfNotNull(this.LegacyDatabaseDataReferenceOutput, legacyDataBaseResumeData.GetDataReference());
            break;
          }
        }
      }

      foreach (var masterRef in this.LegacyDatabaseMasterReferenceList)
      {
        //loop over all the MechanicalContainers for state signalling
        List<DataContainerReference> allAnalysisContainersInSystem = ProjectHierarchyHelpers.GetAllMechanicalContainersInSystem(context, masterRef);
        foreach (DataContainerReference containerReference in allAnalysisContainersInSystem)
        {
          if (context.Project.GetContainerType(containerReference).Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
          {
            List<string> generatedTypes = new List<string>(new string[] { "MechanicalModel", "MechanicalMesh" });
            StateSignaling.SignalOutputsGenerated(context, containerReference, generatedTypes);
          }
        }
      }
    }

    public override void ValidateArguments(IFullContext context)
    {
    }

    /// <summary>
    /// This function will take input way to split legacy SimulationModel Database file.
    /// Will loop thru all the system/model pairs and create a new system under model
    /// and populate it with legacy database
    /// </summary>
    /// <param name="lstLegacyDSDBData"></param>        
    private void CreateSystemFromLegacy(List<legacyDSDBDataHelper> lstLegacyDSDBData, IFullContext commandContext)
    {
      ImportLegacyDatabaseHelper.LegacyDBConnHlpr.connectionSystemDic.Clear();
      ImportLegacyDatabaseHelper.cellNameDict.Clear();
      var modelsMap = new Dictionary<string, legacyModel>();
      ImportLegacyDatabaseHelper.BuildModelWorkList(lstLegacyDSDBData, modelsMap);

      foreach (var lm in modelsMap)
      {
        lm.Value.CreateSystem(commandContext);
        LegacyDatabaseMasterReferenceList.AddRange(lm.Value.GetLegacyDatabaseMasterReferenceList());
        LegacyDatabaseSlaveReferenceList.AddRange(lm.Value.GetLegacyDatabaseSlaveReferenceList());
      }
      RefreshCellStateForModels(modelsMap);

      foreach (var hashEntry in ImportLegacyDatabaseHelper.LegacyDBConnHlpr.connectionSystemDic)
      {
        DataReference connectionReference = ProjectHierarchyHelpers.GetSimulationDataReference("SimulationConnection", commandContext, hashEntry.Value);
        Melmedex.Meshing.Core.DataModel.SimulationConnection addinconnectionObject = Addin.GetSimulationConnectionObject(commandContext, connectionReference);
      }
    }

    private static string FindConnectionGuidInModelsMap(Dictionary<string, legacyModel> modelsMap)
    {
      foreach (var lm in modelsMap)
      {
        foreach (var mi in lm.Value.ModelDetailList)
        {
          legacyDSDBDataHelper itemWithConnection = mi.DSDBDataHlprWorkList.Find(
            legacyItem =>
            {
              if (string.IsNullOrEmpty(legacyItem.connectionGuid))
              {
                return false; //keep searching
              }
              return true;
            });
          if (itemWithConnection != null && !string.IsNullOrEmpty(itemWithConnection.connectionGuid))
          {
            return itemWithConnection.connectionGuid; //we are done
          }
        }
      }
      return null;
    }

    private static void RefreshCellStateForModels(Dictionary<string, legacyModel> modelsMap)
    {
      foreach (var lm in modelsMap)
      {
        bool bModelLevelParamsProcessed = false;
        foreach (legacyModel.modelDetail m in lm.Value.ModelDetailList)
        {
          foreach (legacyDSDBDataHelper legacyItem in m.DSDBDataHlprWorkList)
          {
            if (legacyItem.connectionRef != null)
            {
              if (bModelLevelParamsProcessed == false && legacyItem.bIsRootSystem == true)
              {
                var importcompleted = false;
                importcompleted = RefreshCellStateAndConn(legacyItem, modelsMap, /*bProcessedModelLevelParam*/false);
                if (importcompleted) { bModelLevelParamsProcessed = true; }
                continue;
              }
              RefreshCellStateAndConn(legacyItem, modelsMap, true);
            }
          }
        }
      }
    }

    private static bool RefreshCellStateAndConn(legacyDSDBDataHelper legacyItem, Dictionary<string, legacyModel> modelsMap, bool bProcessedModelLevelParam)
    {
      const string szPopulateDesignModelerParameter = "DesignModeler.CreateDMParameter";

      Melmedex.Meshing.Core.DataModel.SimulationConnection addinconnectionObject = Addin.GetSimulationConnectionObject(legacyItem.commandContext, legacyItem.connectionRef);
      String connectionGuid = FindConnectionGuidInModelsMap(modelsMap);
      RefreshAllStates(legacyItem);

      RegisterDSIds(legacyItem, addinconnectionObject);
      UseParameterMigrationModeCommand.InvokeAndWait(legacyItem.commandContext, true);
      try
      {
        {
          legacyItem.ParameterListEnv.Sort();
          foreach (CreateParameterArgs createArgsEnv in legacyItem.ParameterListEnv)
          {
            ParameterHelper.DoCreateParameter(legacyItem.commandContext, legacyItem.connectionRef, createArgsEnv);
          }
        }
        if (legacyItem.bIsRootSystem && bProcessedModelLevelParam == false)
        {
          legacyItem.ParameterListModel.Sort();
          foreach (CreateParameterArgs createArgsModel in legacyItem.ParameterListModel)
          {
            ParameterHelper.DoCreateParameter(legacyItem.commandContext, legacyItem.connectionRef, createArgsModel);
          }

          // create the DM parameters
          if (legacyItem.ParameterListDM.Count > 0)
          {
            var domain = new ArgumentDictionary();
            var parameterTable = new Dictionary<string, List<object>>();
            legacyItem.ParameterListDM.Sort();
            foreach (CreateParameterArgs createArgsDM in legacyItem.ParameterListDM)
            {
              List<object> list = new List<object>();
              list.Add((double)createArgsDM.Value);
              list.Add(createArgsDM.ExpressionID);
              list.Add(createArgsDM.Expression);
              parameterTable.Add(createArgsDM.Name, list);
            }
            domain.Add("parameterTable", parameterTable);
            domain.Add("GeometryContainer", legacyItem.geomRef.Container);
            try
            {
              legacyItem.commandContext.InvokeAsync(szPopulateDesignModelerParameter, domain).Wait();
            }
            catch (Exception ex)
            {
              string message = string.Format("Error publishing legacy parameter during import of legacy data.");
              AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
              EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Error, Message.Format("ID_MeshingError"),
                "Mechanical", message));
            }
          }
        }
      }
      finally
      {
        UseParameterMigrationModeCommand.InvokeAndWait(legacyItem.commandContext, false);
      }
      if (legacyItem.bIsRootSystem && bProcessedModelLevelParam == false)
      {
        return true; //because this call signal the model level parameters
      }

      return false;
    }

    private static void RegisterDSIds(legacyDSDBDataHelper legacyItem, Melmedex.Meshing.Core.DataModel.SimulationConnection addinconnectionObject)
    {
      if (legacyItem.ModelID != null && legacyItem.modelRef != null)
      {
        addinconnectionObject.CellRegisterDSId(Int32.Parse(legacyItem.ModelID), (Melviren.Meshing.RemoteItf.WB2CellType)kUnstrMechModelCellType, legacyItem.modelRef);
      }
      if (legacyItem.MeshID != null && legacyItem.modelRef != null)
      {
        addinconnectionObject.CellRegisterDSId(Int32.Parse(legacyItem.MeshID), (Melviren.Meshing.RemoteItf.WB2CellType)kUnstrMechModelCellType, legacyItem.modelRef);
      }
      if (legacyItem.PrototypeID != null && legacyItem.modelRef != null)
      {
        addinconnectionObject.CellRegisterDSId(Int32.Parse(legacyItem.PrototypeID), (Melviren.Meshing.RemoteItf.WB2CellType)kUnstrMechModelCellType, legacyItem.modelRef);
      }
    }

    private static void RefreshAllStates(legacyDSDBDataHelper legacyItem)
    {
      WB2CellStateTemp modelCellState = (WB2CellStateTemp)Int32.Parse(legacyItem.ModelStates[0]);
      AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Model State: " + modelCellState);
      if (ImportLegacyDatabase._processedContainers == null)
      {
        ImportLegacyDatabase._processedContainers = new List<DataContainerReference>();
      }
      if (legacyItem.edContainerRef != null && !ImportLegacyDatabase._processedContainers.Contains(legacyItem.edContainerRef))
      {
        StateSignaling.SignalOutputsGenerated(legacyItem.commandContext, legacyItem.edContainerRef);
        ImportLegacyDatabase._processedContainers.Add(legacyItem.edContainerRef);
      }

      if (legacyItem.geomRef != null && !ImportLegacyDatabase._processedContainers.Contains(legacyItem.geomRef.Container))
      {
        StateSignaling.SignalOutputsGenerated(legacyItem.commandContext, legacyItem.geomRef.Container);
        ImportLegacyDatabase._processedContainers.Add(legacyItem.geomRef.Container);
      }

      if (legacyItem.modelRef != null)
      {
        StateHelper.SignalOutputsGeneratedOnInternalTypes(legacyItem.commandContext, legacyItem.modelRef.Container);
        if (!ImportLegacyDatabase._processedContainers.Contains(legacyItem.modelRef.Container))
        {
          StateSignaling.SignalRefreshed(legacyItem.commandContext, legacyItem.modelRef.Container);
          SetCellState(legacyItem.commandContext, legacyItem.modelRef, modelCellState);
          ImportLegacyDatabase._processedContainers.Add(legacyItem.modelRef.Container);
        }
      }

      if (legacyItem.meshRef != null)
      {
        StateHelper.SignalOutputsGeneratedOnInternalTypes(legacyItem.commandContext, legacyItem.meshRef.Container);
        if (!ImportLegacyDatabase._processedContainers.Contains(legacyItem.meshRef.Container))
        {
          StateSignaling.SignalRefreshed(legacyItem.commandContext, legacyItem.meshRef.Container);
          SetCellState(legacyItem.commandContext, legacyItem.meshRef, modelCellState);
          ImportLegacyDatabase._processedContainers.Add(legacyItem.meshRef.Container);
        }
      }
    }

    private static void SetCellState(IFullContext context, DataReference dr, WB2CellStateTemp cellState)
    {
      switch (cellState)
      {
        case WB2CellStateTemp.kStateOutputGenerated:
          StateHelper.SetCellOutputsGenerated(context, dr);
          break;
        case WB2CellStateTemp.kStateModified:
          StateHelper.SetCellModified(context, dr);
          break;
        case WB2CellStateTemp.kStateAttentionRequired:
          StateHelper.SetCellAttentionRequired(context, dr);
          break;
      }
    }

    private void UpdateGlobalPreferences(IFullContext context, ISimulationHelperWrapper simulationHelper, bool saveMeshFileInSeparateFile)
    {
      Dictionary<string, object> WB1Preferences = Addin.PreferenceHandler.GetWB1Preferences(context);
      GlobalPreferencesUpdateEventArgs updatedPreferenceEventArgs = new GlobalPreferencesUpdateEventArgs();

      foreach (var preference in WB1Preferences)
      {
        updatedPreferenceEventArgs.Preferences.Add(preference.Key, preference.Value);
      }
      if (updatedPreferenceEventArgs.Preferences.ContainsKey("PID_SeperateMeshFile"))
      {
        updatedPreferenceEventArgs.Preferences["PID_SeperateMeshFile"] = saveMeshFileInSeparateFile;
      }

      simulationHelper.UpdateGlobalPreferences(updatedPreferenceEventArgs);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataReference> InvokeAsync(IProtectedContext context, string FilePath)
    {
      ImportLegacyDatabase command = Create(FilePath);
      context.InvokeAsync(command);
      return command.LegacyDatabaseDataReferenceOutput;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataReference InvokeAndWait(IProtectedContext context, string FilePath)
    {
      ImportLegacyDatabase command = Create(FilePath);
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, command).Wait();
      return command.LegacyDatabaseDataReferenceOutput.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath)
    {
      ImportLegacyDatabase command = Create(FilePath);
      context.InvokeAsync(progressMonitor, command);
      return command.LegacyDatabaseDataReferenceOutput;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath)
    {
      ImportLegacyDatabase command = Create(FilePath);
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      configuration.ProgressMonitor = progressMonitor;
      context.InvokeAsync(configuration, command).Wait();
      return command.LegacyDatabaseDataReferenceOutput.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FilePath)
    {
      ImportLegacyDatabase command = Create(FilePath);
      context.InvokeAsync(invokeConfiguration, command);
      return command.LegacyDatabaseDataReferenceOutput;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FilePath)
    {
      ImportLegacyDatabase command = Create(FilePath);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, command).Wait();
      return command.LegacyDatabaseDataReferenceOutput.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataReference> InvokeAsync(string FilePath)
    {
      ImportLegacyDatabase command = Create(FilePath);
      CurrentContext.AsCommandContext.InvokeAsync(command);
      return command.LegacyDatabaseDataReferenceOutput;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataReference InvokeAndWait(string FilePath)
    {
      ImportLegacyDatabase command = Create(FilePath);
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
      return command.LegacyDatabaseDataReferenceOutput.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, string FilePath)
    {
      ImportLegacyDatabase command = Create(FilePath);
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
      return command.LegacyDatabaseDataReferenceOutput;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, string FilePath)
    {
      ImportLegacyDatabase command = Create(FilePath);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
      return command.LegacyDatabaseDataReferenceOutput.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static ImportLegacyDatabase Create()
    {
      return new ImportLegacyDatabase();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static ImportLegacyDatabase Create(string FilePath)
    {
      ImportLegacyDatabase command = new ImportLegacyDatabase();
      command.SetFilePath(FilePath);
      command.SetLegacyDatabaseDataReferenceOutput(new Output<DataReference>());
      return command;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public ImportLegacyDatabase SetFilePath(string new_FilePath)
    {
      FilePath = new_FilePath;
      _arguments_.Add("FilePath");
      return this;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public ImportLegacyDatabase SetLegacyDatabaseDataReferenceOutput(Output<DataReference> new_LegacyDatabaseDataReferenceOutput)
    {
      LegacyDatabaseDataReferenceOutput = new_LegacyDatabaseDataReferenceOutput;
      _arguments_.Add("LegacyDatabaseDataReferenceOutput");
      return this;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public DataReference InvokeAndWait(IProtectedContext context)
    {
      if (LegacyDatabaseDataReferenceOutput == null)
      {
        SetLegacyDatabaseDataReferenceOutput(new Output<DataReference>());
      }
      context.InvokeAsync(this).Wait();
      return LegacyDatabaseDataReferenceOutput.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<DataReference> InvokeAsync(IProtectedContext context)
    {
      if (LegacyDatabaseDataReferenceOutput == null)
      {
        SetLegacyDatabaseDataReferenceOutput(new Output<DataReference>());
      }
      context.InvokeAsync(this);
      return LegacyDatabaseDataReferenceOutput;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
    {
      if (LegacyDatabaseDataReferenceOutput == null)
      {
        SetLegacyDatabaseDataReferenceOutput(new Output<DataReference>());
      }
      context.InvokeAsync(progressMonitor, this).Wait();
      return LegacyDatabaseDataReferenceOutput.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
    {
      if (LegacyDatabaseDataReferenceOutput == null)
      {
        SetLegacyDatabaseDataReferenceOutput(new Output<DataReference>());
      }
      context.InvokeAsync(progressMonitor, this);
      return LegacyDatabaseDataReferenceOutput;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public IEnumerable<string> _SpecifiedArguments_
    {
      get
      {
        return _argumentsList_;
      }
      set
      {
        _argumentsList_ = new List<string>(value);
      }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
      if (paramName.Length == 0)
      {
        return "<summary>\r\n <para>Imports legacy Meshing editor files or CFX mesh files to the Meshing editor from an existing .cmdb file.</para>\r\n\r\n </summary>";
      }
      if (paramName == "FilePath")
      {
        return "The file path to the legacy database to be imported.";
      }
      if (paramName == "LegacyDatabaseDataReferenceOutput")
      {
        return "The data references created by the import process.";
      }
      return null;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _arguments_
    {
      get
      {
        if (_argumentsList_ == null)
        {
          _argumentsList_ = new List<string>();
        }
        return _argumentsList_;
      }
    }

    private enum WB2CellStateTemp
    {
      kStateUnknown = 0,
      kStateModified = 1,
      kStateAttentionRequired = 2,
      kStateOutputGenerated = 3,
    }
  }
}
