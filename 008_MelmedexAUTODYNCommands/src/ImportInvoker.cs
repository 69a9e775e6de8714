using Melmedex.Core.Commands;
using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.AUTODYN.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath, Melmedex.Core.DataModel.DataReference CreatedFileRef)
        {
            ImportInvoker invoker = new ImportInvoker();
            invoker.SetMeshDataContainer(MeshDataContainer);
            invoker.SetFilePath(FilePath);
            invoker.SetCreatedFileRef(CreatedFileRef);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer, string FilePath, Melmedex.Core.DataModel.DataReference CreatedFileRef)
        {
            ImportInvoker invoker = new ImportInvoker();
            invoker.SetMeshDataContainer(MeshDataContainer);
            invoker.SetFilePath(FilePath);
            invoker.SetCreatedFileRef(CreatedFileRef);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static ImportInvoker Create()
        {
            return new ImportInvoker();
        }
        public ImportInvoker SetMeshDataContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference MeshDataContainer)
        {
            _args["MeshDataContainer"] = MeshDataContainer;
            return this;
        }
        public ImportInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }
        public ImportInvoker SetCreatedFileRef(Melmedex.Core.DataModel.DataReference CreatedFileRef)
        {
            _args["CreatedFileRef"] = CreatedFileRef;
            return this;
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = "Import";
    }
}
