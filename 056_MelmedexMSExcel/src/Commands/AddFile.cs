using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MSExcel.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddFileInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        /// <summary> Command Name </summary>
        public static string Name = "AddFile";
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Setup, string FilePath, Output<string> ErrorMessage)
        {
            AddFileInvoker invoker = new AddFileInvoker();
            invoker.SetSetup(Setup);
            invoker.SetFilePath(FilePath);
            invoker.SetErrorMessage(ErrorMessage);
            Output<DataReference> output = new Output<DataReference>();
            invoker.SetCreatedFile(output);
            context.InvokeAsync(Name, invoker._args);
            return output;
        }
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Setup, string FilePath, Output<string> ErrorMessage)
        {
            AddFileInvoker invoker = new AddFileInvoker();
            invoker.SetSetup(Setup);
            invoker.SetFilePath(FilePath);
            invoker.SetErrorMessage(ErrorMessage);
            Output<DataReference> output = new Output<DataReference>();
            invoker.SetCreatedFile(output);
            context.InvokeAsync(Name, invoker._args).Wait();
            return output.Get();
        }
        public static AddFileInvoker Create()
        {
            return new AddFileInvoker();
        }
        public AddFileInvoker SetSetup(DataReference Setup)
        {
            _args["Setup"] = Setup;
            return this;
        }
        public AddFileInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }
        public AddFileInvoker SetErrorMessage(Output<string> ErrorMessage)
        {
            _args["ErrorMessage"] = ErrorMessage;
            return this;
        }
        public AddFileInvoker SetCreatedFile(Output<DataReference> CreatedFile)
        {
            _args["CreatedFile"] = CreatedFile;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddFileCommandEntityReader
    {
        /// <summary> Entity Type </summary>
			public const string TypeString = "AddFileCommand";
        protected readonly DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        public AddFileCommandEntityReader(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type AddFileCommand, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddFileCommandEntityWriter : AddFileCommandEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        public AddFileCommandEntityWriter(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
}
