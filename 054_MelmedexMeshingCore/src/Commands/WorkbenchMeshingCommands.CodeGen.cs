namespace Melmedex.Meshing.Core.Commands 
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Dynamic;
    using System.Runtime.CompilerServices;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CleanContainerInvoker {
        
        public static string Name = "CleanContainer";
        
        private ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container) {
              CleanContainerInvoker _tempCommand = new CleanContainerInvoker();
              _tempCommand.SetContainer(Container);
              return context.InvokeAsync(Name, _tempCommand._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
              CleanContainerInvoker _tempCommand = new CleanContainerInvoker();
              _tempCommand.SetContainer(Container);
              context.InvokeAsync(Name, _tempCommand._args).Wait();
        }
        
        public static CleanContainerInvoker Create() {
              return new CleanContainerInvoker();
        }
        
        public CleanContainerInvoker SetContainer(DataContainerReference Container) {
            this._args["Container"] = Container;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, this._args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, this._args);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BackupFilesInvoker {
        
        public static string Name = "BackupFiles";
        
        private ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container) {
              BackupFilesInvoker _tempCommand = new BackupFilesInvoker();
              _tempCommand.SetContainer(Container);
              return context.InvokeAsync(Name, _tempCommand._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
              BackupFilesInvoker _tempCommand = new BackupFilesInvoker();
              _tempCommand.SetContainer(Container);
              context.InvokeAsync(Name, _tempCommand._args).Wait();
        }
        
        public static BackupFilesInvoker Create() {
              return new BackupFilesInvoker();
        }
        
        public BackupFilesInvoker SetContainer(DataContainerReference Container) {
            this._args["Container"] = Container;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, this._args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, this._args);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CloseMeshingEditorInvoker {
        
        public static string Name = "CloseMeshingEditor";
        
        private ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container) {
              CloseMeshingEditorInvoker _tempCommand = new CloseMeshingEditorInvoker();
              _tempCommand.SetContainer(Container);
              return context.InvokeAsync(Name, _tempCommand._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
              CloseMeshingEditorInvoker _tempCommand = new CloseMeshingEditorInvoker();
              _tempCommand.SetContainer(Container);
              context.InvokeAsync(Name, _tempCommand._args).Wait();
        }
        
        public static CloseMeshingEditorInvoker Create() {
              return new CloseMeshingEditorInvoker();
        }
        
        public CloseMeshingEditorInvoker SetContainer(DataContainerReference Container) {
            this._args["Container"] = Container;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, this._args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, this._args);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetParametersCountInvoker {
        
        public static string Name = "GetParametersCount";
        
        private ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static Output<int> InvokeAsync(IProtectedContext context, DataContainerReference Container) {
              GetParametersCountInvoker _tempCommand = new GetParametersCountInvoker();
              _tempCommand.SetContainer(Container);
              Output<int> _tempOutput_ParametersCount = new Output<int>();
              _tempCommand.SetParametersCount(_tempOutput_ParametersCount);
              context.InvokeAsync(Name, _tempCommand._args);
              return _tempOutput_ParametersCount;
        }
        
        public static int InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
              GetParametersCountInvoker _tempCommand = new GetParametersCountInvoker();
              _tempCommand.SetContainer(Container);
              Output<int> _tempOutput_ParametersCount = new Output<int>();
              _tempCommand.SetParametersCount(_tempOutput_ParametersCount);
              context.InvokeAsync(Name, _tempCommand._args).Wait();
              return _tempOutput_ParametersCount.Get();
        }
        
        public static GetParametersCountInvoker Create() {
              return new GetParametersCountInvoker();
        }
        
        public GetParametersCountInvoker SetContainer(DataContainerReference Container) {
            this._args["Container"] = Container;
            return this;
        }
        
        public GetParametersCountInvoker SetParametersCount(Output<int> ParametersCount) {
            this._args["ParametersCount"] = ParametersCount;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, this._args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, this._args);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsAssemblyMeshingInvoker {
        
        public static string Name = "IsAssemblyMeshing";
        
        private ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static Output<bool> InvokeAsync(IProtectedContext context, DataContainerReference Container) {
              IsAssemblyMeshingInvoker _tempCommand = new IsAssemblyMeshingInvoker();
              _tempCommand.SetContainer(Container);
              Output<bool> _tempOutput_IsAssemblyMeshingUsedInMeshing = new Output<bool>();
              _tempCommand.SetIsAssemblyMeshingUsedInMeshing(_tempOutput_IsAssemblyMeshingUsedInMeshing);
              context.InvokeAsync(Name, _tempCommand._args);
              return _tempOutput_IsAssemblyMeshingUsedInMeshing;
        }
        
        public static bool InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
              IsAssemblyMeshingInvoker _tempCommand = new IsAssemblyMeshingInvoker();
              _tempCommand.SetContainer(Container);
              Output<bool> _tempOutput_IsAssemblyMeshingUsedInMeshing = new Output<bool>();
              _tempCommand.SetIsAssemblyMeshingUsedInMeshing(_tempOutput_IsAssemblyMeshingUsedInMeshing);
              context.InvokeAsync(Name, _tempCommand._args).Wait();
              return _tempOutput_IsAssemblyMeshingUsedInMeshing.Get();
        }
        
        public static IsAssemblyMeshingInvoker Create() {
              return new IsAssemblyMeshingInvoker();
        }
        
        public IsAssemblyMeshingInvoker SetContainer(DataContainerReference Container) {
            this._args["Container"] = Container;
            return this;
        }
        
        public IsAssemblyMeshingInvoker SetIsAssemblyMeshingUsedInMeshing(Output<bool> IsAssemblyMeshingUsedInMeshing) {
            this._args["IsAssemblyMeshingUsedInMeshing"] = IsAssemblyMeshingUsedInMeshing;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, this._args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, this._args);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsMeshingRunningInvoker {
        
        public static string Name = "IsMeshingRunning";
        
        private ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static Output<bool> InvokeAsync(IProtectedContext context, DataContainerReference Container) {
              IsMeshingRunningInvoker _tempCommand = new IsMeshingRunningInvoker();
              _tempCommand.SetContainer(Container);
              Output<bool> _tempOutput_IsRunning = new Output<bool>();
              _tempCommand.SetIsRunning(_tempOutput_IsRunning);
              context.InvokeAsync(Name, _tempCommand._args);
              return _tempOutput_IsRunning;
        }
        
        public static bool InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
              IsMeshingRunningInvoker _tempCommand = new IsMeshingRunningInvoker();
              _tempCommand.SetContainer(Container);
              Output<bool> _tempOutput_IsRunning = new Output<bool>();
              _tempCommand.SetIsRunning(_tempOutput_IsRunning);
              context.InvokeAsync(Name, _tempCommand._args).Wait();
              return _tempOutput_IsRunning.Get();
        }
        
        public static IsMeshingRunningInvoker Create() {
              return new IsMeshingRunningInvoker();
        }
        
        public IsMeshingRunningInvoker SetContainer(DataContainerReference Container) {
            this._args["Container"] = Container;
            return this;
        }
        
        public IsMeshingRunningInvoker SetIsRunning(Output<bool> IsRunning) {
            this._args["IsRunning"] = IsRunning;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, this._args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, this._args);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsPolyflowSolverInvoker {
        
        public static string Name = "IsPolyflowSolver";
        
        private ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static Output<bool> InvokeAsync(IProtectedContext context, DataContainerReference Container) {
              IsPolyflowSolverInvoker _tempCommand = new IsPolyflowSolverInvoker();
              _tempCommand.SetContainer(Container);
              Output<bool> _tempOutput_IsPloyflowSolverUsedInMeshing = new Output<bool>();
              _tempCommand.SetIsPloyflowSolverUsedInMeshing(_tempOutput_IsPloyflowSolverUsedInMeshing);
              context.InvokeAsync(Name, _tempCommand._args);
              return _tempOutput_IsPloyflowSolverUsedInMeshing;
        }
        
        public static bool InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
              IsPolyflowSolverInvoker _tempCommand = new IsPolyflowSolverInvoker();
              _tempCommand.SetContainer(Container);
              Output<bool> _tempOutput_IsPloyflowSolverUsedInMeshing = new Output<bool>();
              _tempCommand.SetIsPloyflowSolverUsedInMeshing(_tempOutput_IsPloyflowSolverUsedInMeshing);
              context.InvokeAsync(Name, _tempCommand._args).Wait();
              return _tempOutput_IsPloyflowSolverUsedInMeshing.Get();
        }
        
        public static IsPolyflowSolverInvoker Create() {
              return new IsPolyflowSolverInvoker();
        }
        
        public IsPolyflowSolverInvoker SetContainer(DataContainerReference Container) {
            this._args["Container"] = Container;
            return this;
        }
        
        public IsPolyflowSolverInvoker SetIsPloyflowSolverUsedInMeshing(Output<bool> IsPloyflowSolverUsedInMeshing) {
            this._args["IsPloyflowSolverUsedInMeshing"] = IsPloyflowSolverUsedInMeshing;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, this._args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, this._args);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UnregisterFileInvoker {
        
        public static string Name = "UnregisterFile";
        
        private ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container) {
              UnregisterFileInvoker _tempCommand = new UnregisterFileInvoker();
              _tempCommand.SetContainer(Container);
              return context.InvokeAsync(Name, _tempCommand._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
              UnregisterFileInvoker _tempCommand = new UnregisterFileInvoker();
              _tempCommand.SetContainer(Container);
              context.InvokeAsync(Name, _tempCommand._args).Wait();
        }
        
        public static UnregisterFileInvoker Create() {
              return new UnregisterFileInvoker();
        }
        
        public UnregisterFileInvoker SetContainer(DataContainerReference Container) {
            this._args["Container"] = Container;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, this._args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, this._args);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportMeshInvoker {
        
        public static string Name = "ImportMesh";
        
        private ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Model, string FilePath, object MeshType) {
              ImportMeshInvoker _tempCommand = new ImportMeshInvoker();
              _tempCommand.SetModel(Model);
              _tempCommand.SetFilePath(FilePath);
              _tempCommand.SetMeshType(MeshType);
              return context.InvokeAsync(Name, _tempCommand._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Model, string FilePath, object MeshType) {
              ImportMeshInvoker _tempCommand = new ImportMeshInvoker();
              _tempCommand.SetModel(Model);
              _tempCommand.SetFilePath(FilePath);
              _tempCommand.SetMeshType(MeshType);
              context.InvokeAsync(Name, _tempCommand._args).Wait();
        }
        
        public static ImportMeshInvoker Create() {
              return new ImportMeshInvoker();
        }
        
        public ImportMeshInvoker SetModel(DataContainerReference Model) {
            this._args["Model"] = Model;
            return this;
        }
        
        public ImportMeshInvoker SetFilePath(String FilePath) {
            this._args["FilePath"] = FilePath;
            return this;
        }
        
        public ImportMeshInvoker SetMeshType(object MeshType) {
            this._args["MeshType"] = MeshType;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, this._args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, this._args);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportRepositoryMeshInvoker {
        
        public static string Name = "ImportRepositoryMesh";
        
        private ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Model, Melmedex.Core.DataModel.DataReference File, object MeshType) {
              ImportRepositoryMeshInvoker _tempCommand = new ImportRepositoryMeshInvoker();
              _tempCommand.SetModel(Model);
              _tempCommand.SetFile(File);
              _tempCommand.SetMeshType(MeshType);
              return context.InvokeAsync(Name, _tempCommand._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Model, Melmedex.Core.DataModel.DataReference File, object MeshType) {
              ImportRepositoryMeshInvoker _tempCommand = new ImportRepositoryMeshInvoker();
              _tempCommand.SetModel(Model);
              _tempCommand.SetFile(File);
              _tempCommand.SetMeshType(MeshType);
              context.InvokeAsync(Name, _tempCommand._args).Wait();
        }
        
        public static ImportRepositoryMeshInvoker Create() {
              return new ImportRepositoryMeshInvoker();
        }
        
        public ImportRepositoryMeshInvoker SetModel(DataContainerReference Model) {
            this._args["Model"] = Model;
            return this;
        }
        
        public ImportRepositoryMeshInvoker SetFile(Melmedex.Core.DataModel.DataReference File) {
            this._args["File"] = File;
            return this;
        }
        
        public ImportRepositoryMeshInvoker SetMeshType(object MeshType) {
            this._args["MeshType"] = MeshType;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, this._args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, this._args);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateParameterInvoker {
        
        public static string Name = "CreateParameter";
        
        private ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, String Name, String ParameterId, int FolderDSId, object Access, object Type, object InitialValue, String Units, Output<Melmedex.Core.DataModel.DataReference> CreatedParameterDataReference, Melmedex.Core.DataModel.DataReference SimulationConnection, String QuantityName, String UnitSystemName, String ExpressionId, String Expression) {
              CreateParameterInvoker _tempCommand = new CreateParameterInvoker();
              _tempCommand.SetName(Name);
              _tempCommand.SetParameterId(ParameterId);
              _tempCommand.SetFolderDSId(FolderDSId);
              _tempCommand.SetAccess(Access);
              _tempCommand.SetType(Type);
              _tempCommand.SetInitialValue(InitialValue);
              _tempCommand.SetUnits(Units);
              _tempCommand.SetCreatedParameterDataReference(CreatedParameterDataReference);
              _tempCommand.SetSimulationConnection(SimulationConnection);
              _tempCommand.SetQuantityName(QuantityName);
              _tempCommand.SetUnitSystemName(UnitSystemName);
              _tempCommand.SetExpressionId(ExpressionId);
              _tempCommand.SetExpression(Expression);
              return context.InvokeAsync(CreateParameterInvoker.Name, _tempCommand._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, String Name, String ParameterId, int FolderDSId, object Access, object Type, object InitialValue, String Units, Output<Melmedex.Core.DataModel.DataReference> CreatedParameterDataReference, Melmedex.Core.DataModel.DataReference SimulationConnection, String QuantityName, String UnitSystemName, String ExpressionId, String Expression) {
              CreateParameterInvoker _tempCommand = new CreateParameterInvoker();
              _tempCommand.SetName(Name);
              _tempCommand.SetParameterId(ParameterId);
              _tempCommand.SetFolderDSId(FolderDSId);
              _tempCommand.SetAccess(Access);
              _tempCommand.SetType(Type);
              _tempCommand.SetInitialValue(InitialValue);
              _tempCommand.SetUnits(Units);
              _tempCommand.SetCreatedParameterDataReference(CreatedParameterDataReference);
              _tempCommand.SetSimulationConnection(SimulationConnection);
              _tempCommand.SetQuantityName(QuantityName);
              _tempCommand.SetUnitSystemName(UnitSystemName);
              _tempCommand.SetExpressionId(ExpressionId);
              _tempCommand.SetExpression(Expression);
              context.InvokeAsync(CreateParameterInvoker.Name, _tempCommand._args).Wait();
        }
        
        public static CreateParameterInvoker Create() {
              return new CreateParameterInvoker();
        }
        
        public CreateParameterInvoker SetName(String Name) {
            this._args["Name"] = Name;
            return this;
        }
        
        public CreateParameterInvoker SetParameterId(String ParameterId) {
            this._args["ParameterId"] = ParameterId;
            return this;
        }
        
        public CreateParameterInvoker SetFolderDSId(int FolderDSId) {
            this._args["FolderDSId"] = FolderDSId;
            return this;
        }
        
        public CreateParameterInvoker SetAccess(object Access) {
            this._args["Access"] = Access;
            return this;
        }
        
        public CreateParameterInvoker SetType(object Type) {
            this._args["Type"] = Type;
            return this;
        }
        
        public CreateParameterInvoker SetInitialValue(object InitialValue) {
            this._args["InitialValue"] = InitialValue;
            return this;
        }
        
        public CreateParameterInvoker SetUnits(String Units) {
            this._args["Units"] = Units;
            return this;
        }
        
        public CreateParameterInvoker SetCreatedParameterDataReference(Output<Melmedex.Core.DataModel.DataReference> CreatedParameterDataReference) {
            this._args["CreatedParameterDataReference"] = CreatedParameterDataReference;
            return this;
        }
        
        public CreateParameterInvoker SetSimulationConnection(Melmedex.Core.DataModel.DataReference SimulationConnection) {
            this._args["SimulationConnection"] = SimulationConnection;
            return this;
        }
        
        public CreateParameterInvoker SetQuantityName(String QuantityName) {
            this._args["QuantityName"] = QuantityName;
            return this;
        }
        
        public CreateParameterInvoker SetUnitSystemName(String UnitSystemName) {
            this._args["UnitSystemName"] = UnitSystemName;
            return this;
        }
        
        public CreateParameterInvoker SetExpressionId(String ExpressionId) {
            this._args["ExpressionId"] = ExpressionId;
            return this;
        }
        
        public CreateParameterInvoker SetExpression(String Expression) {
            this._args["Expression"] = Expression;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, this._args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, this._args);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCADParametersInvoker {
        
        public static string Name = "GetCADParameters";
        
        private ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference GeometryCell) {
              GetCADParametersInvoker _tempCommand = new GetCADParametersInvoker();
              _tempCommand.SetGeometryCell(GeometryCell);
              return context.InvokeAsync(Name, _tempCommand._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference GeometryCell) {
              GetCADParametersInvoker _tempCommand = new GetCADParametersInvoker();
              _tempCommand.SetGeometryCell(GeometryCell);
              context.InvokeAsync(Name, _tempCommand._args).Wait();
        }
        
        public static GetCADParametersInvoker Create() {
              return new GetCADParametersInvoker();
        }
        
        public GetCADParametersInvoker SetGeometryCell(Melmedex.Core.DataModel.DataReference GeometryCell) {
            this._args["GeometryCell"] = GeometryCell;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, this._args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, this._args);
        }
    }
}
