namespace Melmedex.DesignModeler.Core.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetCADFileInvoker
    {
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static string Name = "SetCADFile";
        
        public SetCADFileInvoker()
        {
        }
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GeometryContainer, string FilePath, 
                Melmedex.Core.DataModel.DataReference RepositoryFileReference, string PlugInName, 
                Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> CreatedFileRef)
        {
            SetCADFileInvoker invoker = new SetCADFileInvoker();
            invoker.SetGeometryContainer(GeometryContainer);
            invoker.SetFilePath(FilePath);
            invoker.SetRepositoryFileReference(RepositoryFileReference);
            invoker.SetPlugInName(PlugInName);
            invoker.SetCreatedFileRef(CreatedFileRef);
            return context.InvokeAsync(Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GeometryContainer, string FilePath, 
                Melmedex.Core.DataModel.DataReference RepositoryFileReference, string PlugInName, 
                Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> CreatedFileRef)
        {
            SetCADFileInvoker invoker = new SetCADFileInvoker();
            invoker.SetGeometryContainer(GeometryContainer);
            invoker.SetFilePath(FilePath);
            invoker.SetRepositoryFileReference(RepositoryFileReference);
            invoker.SetPlugInName(PlugInName);
            invoker.SetCreatedFileRef(CreatedFileRef);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static SetCADFileInvoker Create()
        {
            return new SetCADFileInvoker();
        }
        
        public SetCADFileInvoker SetGeometryContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GeometryContainer)
        {
            _args["GeometryContainer"] = GeometryContainer;
            return this;
        }
        
        public SetCADFileInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }
        
        public SetCADFileInvoker SetRepositoryFileReference(Melmedex.Core.DataModel.DataReference RepositoryFileReference)
        {
            _args["RepositoryFileReference"] = RepositoryFileReference;
            return this;
        }
        
        public SetCADFileInvoker SetPlugInName(string PlugInName)
        {
            _args["PlugInName"] = PlugInName;
            return this;
        }
        
        public SetCADFileInvoker SetCreatedFileRef(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> CreatedFileRef)
        {
            _args["CreatedFileRef"] = CreatedFileRef;
            return this;
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
