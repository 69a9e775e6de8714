using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MSExcel.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteFileInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        /// <summary> Command Name </summary>
        public static string Name = "DeleteFile";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Setup, DataReference File)
        {
            DeleteFileInvoker invoker = new DeleteFileInvoker();
            invoker.SetSetup(Setup);
            invoker.SetFile(File);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference Setup, DataReference File)
        {
            DeleteFileInvoker invoker = new DeleteFileInvoker();
            invoker.SetSetup(Setup);
            invoker.SetFile(File);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static DeleteFileInvoker Create()
        {
            return new DeleteFileInvoker();
        }
        public DeleteFileInvoker SetSetup(DataReference Setup)
        {
            _args["Setup"] = Setup;
            return this;
        }
        public DeleteFileInvoker SetFile(DataReference File)
        {
            _args["File"] = File;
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
    public class DeleteFileCommandEntityReader
    {
        /// <summary> Entity Type </summary>
			public const string TypeString = "DeleteFileCommand";
        protected readonly DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        public DeleteFileCommandEntityReader(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type DeleteFileCommand, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteFileCommandEntityWriter : DeleteFileCommandEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        public DeleteFileCommandEntityWriter(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
}
