using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.ICEMCFD {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportLegacyProjectInvoker {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string FilePath)
        {
            ImportLegacyProjectInvoker invoker = new ImportLegacyProjectInvoker();
            invoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> container = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
            invoker.Setcontainer(container);

            context.InvokeAsync(Name, invoker._args);
            return container;
        }

        public static Melmedex.Core.DataModel.ProjectSystem.DataContainerReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string FilePath)
        {
            ImportLegacyProjectInvoker invoker = new ImportLegacyProjectInvoker();
            invoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> container = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
            invoker.Setcontainer(container);

            context.InvokeAsync(Name, invoker._args)
            .Wait();
            return container.Get();
        }

        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Creates a new Command Invoker for ImportLegacyProject
        /// </summary>
        public static ImportLegacyProjectInvoker Create()
        {
            return new ImportLegacyProjectInvoker();
        }

        public static string Name = "ImportLegacyProject";

        /// <summary>
        /// Set the parameter FilePath
        /// </summary>
        public ImportLegacyProjectInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Set the output object container
        /// </summary>
        public ImportLegacyProjectInvoker Setcontainer(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> container)
        {
            _args["container"] = container;
            return this;
        }

        /// <summary>
        /// Invoke and wait for the command to finish on this context
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke command on this context and return a task representing its execution
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
