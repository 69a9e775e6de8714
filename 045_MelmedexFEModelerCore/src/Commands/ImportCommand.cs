using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.FEModeler.Core.DataModel;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Melviren.FEModeler.RemoteItf;
using System.IO;

namespace Melmedex.FEModeler.Core.Commands
{
   /// <summary>
   /// This command will import the Model into the FEModeler Editor. If the Editor is busy, the 
   /// ApplicationBusyException exception is thrown. If the Editor is not running, nothing happens.
   /// </summary>
   /// <param name="Container">The container where to import the model</param>
   [DataContainerMethodForJournalingAttribute("Melmedex.FEModeler.Core.Addin:FEMSetup", "Import")]
   [Command("Import", Namespace = "FEModeler"
   , Exposure = ExposureLevel.Normal
   )]
   public class ImportCommand : FEMCommand
   {
      private IFullContext m_Context;

      [Parameter]
      public DataContainerReference Container;

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public bool _IsArgListProcessed_;

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      private List<string> _argumentsList_;
      
       public override void ExecuteCommand(IFullContext context)
      {
         CheckForEditorBusyness(context, Container);
         DataReference Model = Addin.GetFEMModel(context, Container);
         EditorConnection EditorConnection = Addin.GetFEMEditorConnection(context, Container);
         if (EditorConnection==null)
         {
            //The Editor being down is an invalid state, we should not try to start the Editor from here
            throw new InvalidOperationException("Inconsistency in the ImportCommand, the Editior should be ruinning");
         }
         if ((!EditorConnection.IsRunning) || EditorConnection.IsBusy)
         {
            throw new InvalidOperationException("Inconsistency in the ImportCommand, the Editor should be running and not busy");
         }
         
         Output<ReadOnlyCollection<string>> otherUnitSystemNames = new Output<ReadOnlyCollection<string>>();
         ReadOnlyCollection<string> unitSystemNames =Melmedex.Units.Queries.GetUnitSystemsNamesQuery.InvokeAndWait(context, otherUnitSystemNames);

         List<DataReference> inputMeshDataRefs= DataModelHelper.TryBind<ModelObject>(context, Model).InputMeshes;
         List<InputMeshImportInfo> importInfoList = new List<InputMeshImportInfo>();
         foreach (DataReference inputMeshDataRef in inputMeshDataRefs)
         {
            InputMeshImportInfo importInfo = new InputMeshImportInfo();
            DataReference FileDataRef = DataModelHelper.GetProperty<DataReference>(context, inputMeshDataRef, "FileReference");
            string filePath = DataModelHelper.GetProperty<string>(context, FileDataRef, "Location");
            if (!File.Exists(filePath))
            {
                ErrorHelper.PublishErrorMessage(Message.Format("The file to edit does not exist anymore in the specified location. The file might have been renamed, moved or deleted."), "FileNotFound", "FEAddin");
                return;
            }
            importInfo.FileName = filePath;
            ModelType modelFileType = DataModelHelper.GetProperty<ModelType>(context, inputMeshDataRef, "FileFormat");
            string prodIDPrefix;
            switch (modelFileType)
            {
                case ModelType.Abaqus:
                    prodIDPrefix = "FEPlugin_ABAQUS." + "AbaqusContentHandler" + ".";
                    break;
                case ModelType.AbaqusResults:
                    prodIDPrefix = "FEPlugin_MELMEDEX." + "MelmedexBinaryHandler" + ".";
                    break;
                case ModelType.ACMO:
                    if (Path.GetExtension(filePath) == ".cmdb")
                    {
                        prodIDPrefix = "CMDB Specific Case";
                       break;
                    }
                    else
                    {
                    prodIDPrefix = "FEPlugin_Mesh." + "MeshContentHandler" + ".";
                    }
                    break;
                case ModelType.CFX:
                    prodIDPrefix = "CFX Specific Case";
                    break;
                case ModelType.CMDB:
                    prodIDPrefix = "CMDB Specific Case";
                    break;
                case ModelType.FEModeler:
                    prodIDPrefix = "FEDB Specific Case";
                    break;
                case ModelType.Fluent:
                    prodIDPrefix = "Fluent Specific Case";
                    break;
                case ModelType.Icem:
                    prodIDPrefix = "Icem Specific Case";
                    break;
                case ModelType.MechAPDLCDB:
                    prodIDPrefix = "FEPlugin_MELMEDEX." + "MelmedexContentHandler" + ".";
                    break;
                case ModelType.MechAPDLRST:
                    prodIDPrefix = "FEPlugin_MELMEDEX." + "MelmedexBinaryHandler" + ".";
                    break;
                case ModelType.Nastran:
                    prodIDPrefix = "FEPlugin_NASTRAN." + "NastranContentHandler" + ".";
                    break;
                case ModelType.NastranResults:
                    prodIDPrefix = "FEPlugin_MELMEDEX." + "MelmedexBinaryHandler" + ".";
                    break;
                case ModelType.SamcefResults:
                    prodIDPrefix = "FEPlugin_MELMEDEX." + "MelmedexBinaryHandler" + ".";
                    break;
                case ModelType.SimulationSetup:
                    prodIDPrefix = "FEPlugin_DS." + "DSContentHandler" + ".";
                    break;
                case ModelType.STL:
                    prodIDPrefix = "FEPlugin_STL." + "STLContentHandler"+".";
                    break;
                default:
                    throw new InvalidOperationException("Unknown Input File Type");
            }
            importInfo.ProgID = prodIDPrefix;

            importInfo.BodyGrouping = DataModelHelper.GetProperty<BodyGrouping>(context, inputMeshDataRef, "BodyGrouping");

            string[] unitSystemToUseForImport = DataModelHelper.GetProperty<string[]>(context, inputMeshDataRef, "UnitSystem");
            if (!unitSystemNames.Contains(unitSystemToUseForImport[0]))
            {
                ErrorHelper.PublishErrorMessage(Message.Format("The unit system {0} is not defined. Please select another unit system.", unitSystemToUseForImport[0]), "Import", "FEModeler");
               
                 ExitInvoker.InvokeAndWait(context, Container, ExitCommand.ExitOptions.ExitWithoutSaving);
                return;
            }
            importInfo.UnitSystem = unitSystemToUseForImport[0];

            importInfo.IDHandling = DataModelHelper.GetProperty<IDHandling>(context, inputMeshDataRef, "IDHandling");
            
            importInfoList.Add(importInfo);

         }

         string[] unitSystemToUse = DataModelHelper.GetProperty<string[]>(context, Model, "UnitSystem");
         if (!unitSystemNames.Contains(unitSystemToUse[0]))
         {
             ErrorHelper.PublishErrorMessage(Message.Format("The unit system {0} is not defined. Please select another unit system.", unitSystemToUse[0]), "Import", "FEModeler");

             ExitInvoker.InvokeAndWait(context, Container, ExitCommand.ExitOptions.ExitWithoutSaving);
             return;
         }


         m_Context = context;
         EditorConnection.CallEditorMember("Import", new object[] { unitSystemToUse[0], importInfoList }, Message.Format("The Importation of the input meshes failed"), ProcessImportationFailure);

         string unitForLength = string.Empty;
         List<string> unitSystemNamesSearch = new List<string>(UnitsManager.GetUnitSystemNames());
         if (!unitSystemNamesSearch.Contains(unitSystemToUse[0]))
         {
            Melmedex.Units.Commands.CreateUnitSystemCommand.InvokeAndWait(context, unitSystemToUse[0]);
         }
         unitForLength = UnitsManager.GetQuantityUnitForUnitSystem(unitSystemToUse[0], "Length");
         EditorConnection.CallEditorMember("LengthUnit", unitForLength);


         DataReference InternalModel = Addin.GetFEMInternalModel(context, Container);
         DataModelHelper.SetProperty(context, InternalModel, "UserFileImported", ImportationStatus.Imported);
         DataModelHelper.SetProperty(context, Model, "UsedUnitSystem", unitSystemToUse[0]);
            
         foreach (DataReference inputMeshDataRef in inputMeshDataRefs)
         {
             BodyGrouping bodyGroup = DataModelHelper.GetProperty<BodyGrouping>(context, inputMeshDataRef, "BodyGrouping");
             DataModelHelper.SetProperty(context, inputMeshDataRef, "UsedBodyGrouping", bodyGroup);
             string[] unitSystemToUs = DataModelHelper.GetProperty<string[]>(context, inputMeshDataRef, "UnitSystem");
             DataModelHelper.SetProperty(context, inputMeshDataRef, "UsedUnitSystem", unitSystemToUs[0]);
             IDHandling idHandling = DataModelHelper.GetProperty<IDHandling>(context, inputMeshDataRef, "IDHandling");
             DataModelHelper.SetProperty(context, inputMeshDataRef, "UsedIDHandling", idHandling);
         }
         
         ParameterHandlerObject ParameterHandler = Addin.GetFEMParameterHandlerObj(context, Container);
         ParameterHandler.DeleteAllParameters(context);
         DownstreamConnectionsObject DownstreamConnectionsObj = Addin.GetDownstreamConnections(context, Container);
         using (context.ContainerWriteLock(Container))
         {
            context.Project.SignalRefreshed(Container);
         }

         if (DownstreamConnectionsObj.ConnectionsCount == 0)
         {
            using (context.ContainerWriteLock(Container))
            {
               context.Project.SignalOutputsGenerated(Container);
            }
         }
         else
         {
            CleanSetupContainerCommand.InvokeAndWait(context, Container);
         }
      }

      public override void ValidateArguments(IFullContext context)
      {
         //Now need to check that the container is a FEMSetupContainer
         //To perform the check, one shall get the Container type from the container handle and analyze if
         //the type matches
         string ContainerType = context.Project.GetContainerType(Container);
         if (!ContainerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
         {
            throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
         }
      }

      private void ProcessImportationFailure()
      {
         DataReference InternalModel = Addin.GetFEMInternalModel(m_Context, Container);
         DataModelHelper.SetProperty(m_Context, InternalModel, "UserFileImported", ImportationStatus.ErrorOccured);
         EditorConnection EditorConnection = Addin.GetFEMEditorConnection(m_Context, Container);
         EditorConnection.CallEditorMember("RemoveOverallBusyCounter");
         ExitInvoker.InvokeAndWait(m_Context, Container, ExitCommand.ExitOptions.Kill);
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
      {
         return context.InvokeAsync((ICommandBase)Create(Container));
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
      {
         InvokeConfiguration configuration = new InvokeConfiguration { WillBeWaitedFor = true };
         context.InvokeAsync(configuration, (ICommandBase)Create(Container)).Wait();
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
      {
         return context.InvokeAsync(progressMonitor, (ICommandBase)Create(Container));
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
      {
         InvokeConfiguration configuration = new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
         context.InvokeAsync(configuration, (ICommandBase)Create(Container)).Wait();
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
      {
         return context.InvokeAsync(invokeConfiguration, (ICommandBase)Create(Container));
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
      {
         ImportCommand command = Create(Container);
         InvokeConfiguration configuration = invokeConfiguration.Clone();
         configuration.WillBeWaitedFor = true;
         context.InvokeAsync(configuration, (ICommandBase)command).Wait();
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
      {
         return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)Create(Container));
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static void InvokeAndWait(DataContainerReference Container)
      {
         InvokeConfiguration configuration = new InvokeConfiguration { WillBeWaitedFor = true };
         CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)Create(Container)).Wait();
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
      {
         return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)Create(Container));
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
      {
         ImportCommand command = Create(Container);
         InvokeConfiguration configuration = invokeConfiguration.Clone();
         configuration.WillBeWaitedFor = true;
         CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static ImportCommand Create()
      {
         return new ImportCommand();
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static ImportCommand Create(DataContainerReference Container)
      {
         return new ImportCommand().SetContainer(Container);
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public ImportCommand SetContainer(DataContainerReference new_Container)
      {
         Container = new_Container;
         _arguments_.Add("Container");
         return this;
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public void InvokeAndWait(IProtectedContext context)
      {
         context.InvokeAsync((ICommandBase)this).Wait();
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public CommandAsyncResult InvokeAsync(IProtectedContext context)
      {
         return context.InvokeAsync((ICommandBase)this);
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
      {
         context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
      {
         return context.InvokeAsync(progressMonitor, (ICommandBase)this);
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public IEnumerable<string> _SpecifiedArguments_
      {
         get { return _argumentsList_; }
         set { _argumentsList_ = new List<string>(value); }
      }

      [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static string _GetDocumentation_(string paramName)
      {
         if (paramName.Length == 0)
         {
            return "<summary>\r\n This command will import the Model into the FEModeler Editor. If the Editor is busy, the \r\n ApplicationBusyException exception is thrown. If the Editor is not running, nothing happens.\r\n </summary>";
         }
         if (paramName == "Container")
         {
            return "The container where to import the model";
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

}
}
