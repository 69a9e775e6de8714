using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MELMEDEX.DataModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupDataObjectEntityReader
    {
        /// <summary>Entity Type as string, useful for getting the dataIdentifier.</summary>
        public const string TypeString = "SetupDataObject";

        /// <summary>Readonly reference to this entity. All properties are evaluated on this reference.</summary>
        protected readonly DataReference _entity;

        /// <summary>readonly reference to the project this entity is part of.</summary>
        private readonly IReadDataModel _project;

        /// <summary>Constructor which sets the _entity and _project.</summary>
        public SetupDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SetupDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }
        
        #region Properties
        /// <summary>Property for CommandLineOptions</summary>
        public string CommandLineOptions
        {
            get {
                return (string) (_project.GetProperty(_entity, "CommandLineOptions")); 
            }
        }
        /// <summary>Property for DatabaseMemory</summary>
        public int DatabaseMemory
        {
            get {
                return (int) (_project.GetProperty(_entity, "DatabaseMemory")); 
            }
        }
        /// <summary>Property for WorkspaceMemory</summary>
        public int WorkspaceMemory
        {
            get {
                return (int) (_project.GetProperty(_entity, "WorkspaceMemory")); 
            }
        }
        /// <summary>Property for Processors</summary>
        public int Processors
        {
            get {
                return (int) (_project.GetProperty(_entity, "Processors")); 
            }
        }
        /// <summary>Property for JobName</summary>
        public string JobName
        {
            get {
                return (string) (_project.GetProperty(_entity, "JobName")); 
            }
        }
        /// <summary>Property for License</summary>
        public string License
        {
            get {
                return (string) (_project.GetProperty(_entity, "License")); 
            }
        }
        /// <summary>Property for Graphics</summary>
        public string Graphics
        {
            get {
                return (string) (_project.GetProperty(_entity, "Graphics")); 
            }
        }
        /// <summary>Property for Distributed</summary>
        public bool Distributed
        {
            get {
                return (bool) (_project.GetProperty(_entity, "Distributed")); 
            }
        }
        /// <summary>Property for MPIType</summary>
        public Object MPIType
        {
            get {
                return (_project.GetProperty(_entity, "MPIType")); 
            }
        }
        /// <summary>Property for MachineList</summary>
        public string MachineList
        {
            get {
                return (string) (_project.GetProperty(_entity, "MachineList")); 
            }
        }
        /// <summary>Property for GPUAccelerator</summary>
        public Object GPUAccelerator
        {
            get {
                return (_project.GetProperty(_entity, "GPUAccelerator")); 
            }
        }
        /// <summary>Property for NumberOfGpusPerMachine</summary>
        public int NumberOfGpusPerMachine
        {
            get {
                return (int) (_project.GetProperty(_entity, "NumberOfGpusPerMachine")); 
            }
        }
        /// <summary>Property for ReadStartMelviren</summary>
        public bool ReadStartMelviren
        {
            get {
                return (bool) (_project.GetProperty(_entity, "ReadStartMelviren")); 
            }
        }
        /// <summary>Property for CustomExecutablePath</summary>
        public string CustomExecutablePath
        {
            get {
                return (string) (_project.GetProperty(_entity, "CustomExecutablePath")); 
            }
        }
        /// <summary>Property for DownloadDistributedFiles</summary>
        public bool DownloadDistributedFiles
        {
            get {
                return (bool) (_project.GetProperty(_entity, "DownloadDistributedFiles")); 
            }
        }
        /// <summary>Property for InputFiles</summary>
        public List<DataReference> InputFiles
        {
            get {
                return (List<DataReference>) (_project.GetProperty(_entity, "InputFiles")); 
            }
        }
        /// <summary>Property for ReferenceFiles</summary>
        public List<DataReference> ReferenceFiles
        {
            get {
                return (List<DataReference>) (_project.GetProperty(_entity, "ReferenceFiles")); 
            }
        }
        /// <summary>Property for SetupHash</summary>
        public string SetupHash
        {
            get {
                return (string) (_project.GetProperty(_entity, "SetupHash")); 
            }
        }
        #endregion
        
        #region static methods
        /// <summary>Static method for CommandLineOptions</summary>
        public static string GetCommandLineOptions(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).CommandLineOptions; 
        }
        /// <summary>Static method for CommandLineOptions</summary>
        public static void SetCommandLineOptions(DataReference entity, string CommandLineOptions, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).CommandLineOptions = CommandLineOptions;
        }
        /// <summary>Static method for DatabaseMemory</summary>
        public static int GetDatabaseMemory(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).DatabaseMemory; 
        }
        /// <summary>Static method for DatabaseMemory</summary>
        public static void SetDatabaseMemory(DataReference entity, int DatabaseMemory, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).DatabaseMemory = DatabaseMemory;
        }
        /// <summary>Static method for WorkspaceMemory</summary>
        public static int GetWorkspaceMemory(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).WorkspaceMemory; 
        }
        /// <summary>Static method for WorkspaceMemory</summary>
        public static void SetWorkspaceMemory(DataReference entity, int WorkspaceMemory, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).WorkspaceMemory = WorkspaceMemory;
        }
        /// <summary>Static method for Processors</summary>
        public static int GetProcessors(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).Processors; 
        }
        /// <summary>Static method for Processors</summary>
        public static void SetProcessors(DataReference entity, int Processors, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).Processors = Processors;
        }
        /// <summary>Static method for JobName</summary>
        public static string GetJobName(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).JobName; 
        }
        /// <summary>Static method for JobName</summary>
        public static void SetJobName(DataReference entity, string JobName, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).JobName = JobName;
        }
        /// <summary>Static method for License</summary>
        public static string GetLicense(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).License; 
        }
        /// <summary>Static method for License</summary>
        public static void SetLicense(DataReference entity, string License, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).License = License;
        }
        /// <summary>Static method for Graphics</summary>
        public static string GetGraphics(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).Graphics; 
        }
        /// <summary>Static method for Graphics</summary>
        public static void SetGraphics(DataReference entity, string Graphics, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).Graphics = Graphics;
        }
        /// <summary>Static method for Distributed</summary>
        public static bool GetDistributed(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).Distributed; 
        }
        /// <summary>Static method for Distributed</summary>
        public static void SetDistributed(DataReference entity, bool Distributed, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).Distributed = Distributed;
        }
        /// <summary>Static method for MPIType</summary>
        public static Object GetMPIType(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).MPIType; 
        }
        /// <summary>Static method for MPIType</summary>
        public static void SetMPIType(DataReference entity, Object MPIType, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).MPIType = MPIType;
        }
        /// <summary>Static method for MachineList</summary>
        public static string GetMachineList(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).MachineList; 
        }
        /// <summary>Static method for MachineList</summary>
        public static void SetMachineList(DataReference entity, string MachineList, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).MachineList = MachineList;
        }
        /// <summary>Static method for GPUAccelerator</summary>
        public static Object GetGPUAccelerator(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).GPUAccelerator; 
        }
        /// <summary>Static method for GPUAccelerator</summary>
        public static void SetGPUAccelerator(DataReference entity, Object GPUAccelerator, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).GPUAccelerator = GPUAccelerator;
        }
        /// <summary>Static method for NumberOfGpusPerMachine</summary>
        public static int GetNumberOfGpusPerMachine(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).NumberOfGpusPerMachine; 
        }
        /// <summary>Static method for NumberOfGpusPerMachine</summary>
        public static void SetNumberOfGpusPerMachine(DataReference entity, int NumberOfGpusPerMachine, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).NumberOfGpusPerMachine = NumberOfGpusPerMachine;
        }
        /// <summary>Static method for ReadStartMelviren</summary>
        public static bool GetReadStartMelviren(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).ReadStartMelviren; 
        }
        /// <summary>Static method for ReadStartMelviren</summary>
        public static void SetReadStartMelviren(DataReference entity, bool ReadStartMelviren, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).ReadStartMelviren = ReadStartMelviren;
        }
        /// <summary>Static method for CustomExecutablePath</summary>
        public static string GetCustomExecutablePath(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).CustomExecutablePath; 
        }
        /// <summary>Static method for CustomExecutablePath</summary>
        public static void SetCustomExecutablePath(DataReference entity, string CustomExecutablePath, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).CustomExecutablePath = CustomExecutablePath;
        }
        /// <summary>Static method for DownloadDistributedFiles</summary>
        public static bool GetDownloadDistributedFiles(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).DownloadDistributedFiles; 
        }
        /// <summary>Static method for DownloadDistributedFiles</summary>
        public static void SetDownloadDistributedFiles(DataReference entity, bool DownloadDistributedFiles, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).DownloadDistributedFiles = DownloadDistributedFiles;
        }
        /// <summary>Static method for InputFiles</summary>
        public static List<DataReference> GetInputFiles(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).InputFiles; 
        }
        /// <summary>Static method for InputFiles</summary>
        public static void SetInputFiles(DataReference entity, List<DataReference> InputFiles, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).InputFiles = InputFiles;
        }
        /// <summary>Static method for ReferenceFiles</summary>
        public static List<DataReference> GetReferenceFiles(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).ReferenceFiles; 
        }
        /// <summary>Static method for ReferenceFiles</summary>
        public static void SetReferenceFiles(DataReference entity, List<DataReference> ReferenceFiles, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).ReferenceFiles = ReferenceFiles;
        }
        /// <summary>Static method for SetupHash</summary>
        public static string GetSetupHash(DataReference entity, IReadDataModel project) { 
            return new SetupDataObjectEntityReader(entity, project).SetupHash; 
        }
        /// <summary>Static method for SetupHash</summary>
        public static void SetSetupHash(DataReference entity, string SetupHash, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).SetupHash = SetupHash;
        }
        #endregion
    }
}
