namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
        
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportLegacyDatabaseInvoker
    {
        public static string Name = "ImportLegacyDatabase";
        
        public ImportLegacyDatabaseInvoker SetFilePath(System.String FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }
        
        public ImportLegacyDatabaseInvoker SetParameters(System.Object Parameters)
        {
            _args["Parameters"] = Parameters;
            return this;
        }
        
        public ImportLegacyDatabaseInvoker SetParentDSDB(System.String ParentDSDB)
        {
            _args["ParentDSDB"] = ParentDSDB;
            return this;
        }
        
        public ImportLegacyDatabaseInvoker SetCreatedSystem(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> CreatedSystem)
        {
            _args["CreatedSystem"] = CreatedSystem;
            return this;
        }
        
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, System.String FilePath, System.Object Parameters, System.String ParentDSDB)
        {
            var invoker = new ImportLegacyDatabaseInvoker();
            invoker.SetFilePath(FilePath);
            invoker.SetParameters(Parameters);
            invoker.SetParentDSDB(ParentDSDB);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _CreatedSystem = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetCreatedSystem(_CreatedSystem);
            ((IQueryContext)context).InvokeAsync(ImportLegacyDatabaseInvoker.Name, invoker._args);
            return _CreatedSystem;
        }
        
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, System.String FilePath, System.Object Parameters, System.String ParentDSDB)
        {
            var invoker = new ImportLegacyDatabaseInvoker();
            invoker.SetFilePath(FilePath);
            invoker.SetParameters(Parameters);
            invoker.SetParentDSDB(ParentDSDB);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _CreatedSystem = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetCreatedSystem(_CreatedSystem);
            ((IQueryContext)context).InvokeAsync(ImportLegacyDatabaseInvoker.Name, invoker._args).Wait();
            return _CreatedSystem.Get();
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(ImportLegacyDatabaseInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(ImportLegacyDatabaseInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static ImportLegacyDatabaseInvoker Create()
        {
            return new ImportLegacyDatabaseInvoker();
        }
    }
}
