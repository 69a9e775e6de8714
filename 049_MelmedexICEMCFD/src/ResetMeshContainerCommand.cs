using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure;
using Melmedex.ParameterManager.Queries;
using Melmedex.ParameterManager.Commands;
using System.IO;

namespace Melmedex.ICEMCFD
{
    /// <summary>
    /// Used to reset a ICEMCFD mesh container: closes the mesher, removes its parameters and deletes its mesh files.
    /// </summary>
    [CommandAttribute("ResetMeshContainer")]
    public class ResetMeshContainerCommand : ICommand
    {
        /// <summary>
        /// The data container in which the files for update should exist.
        /// </summary>
        [ParameterAttribute]
        public DataContainerReference Container;

        /// <summary>
        /// Specifies whether the Out parameters are processed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        /// <summary>
        /// list of specified arguments
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Execute
        /// Parameters: none
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IFullContext context)
        {
            IC icObject = new IC();
            icObject.SendCommand(context, Container, "ic_wb2_exit_icemcfd 3");
            System.Threading.Thread.Sleep(3000);

            // Task 4 deletes all parameters of the Container
            RetrieveParameterCommand.InvokeAndWait(context, Container, "", 4);

            foreach (DataReference aMemberDataReference in GetFilesForContainerQuery.InvokeAndWait(context, Container))
            {
                // Stop us doing anything to shared files
                if (!IsFileSharedQuery.InvokeAndWait(context, aMemberDataReference, null))
                {
                    string[] fileNames = context.Project.FileManager.GetFilePaths(new DataReferenceSet(new DataReference[] { aMemberDataReference })); // Actual file location

                    foreach (string eachPath in fileNames)
                    {

                        string aExtension = Path.GetExtension(eachPath);

                        if (aExtension == ".prj")
                        {
                            File.Delete(eachPath); //.prj 
                            File.Delete(Path.ChangeExtension(eachPath, "tin"));
                            File.Delete(Path.ChangeExtension(eachPath, "pmdb"));
                            File.Delete(Path.ChangeExtension(eachPath, "blk"));
                            File.Delete(Path.ChangeExtension(eachPath, "rpl"));
                            File.Delete(Path.ChangeExtension(eachPath, "log"));
                            File.Delete(Path.ChangeExtension(eachPath, "fbc"));
                            File.Delete(Path.ChangeExtension(eachPath, "atr"));
                            File.Delete(Path.ChangeExtension(eachPath, "par"));
                            File.Delete(Path.ChangeExtension(eachPath, "msh"));
                            File.Delete(Path.ChangeExtension(eachPath, "poly"));
                            File.Delete(Path.ChangeExtension(eachPath, "inp"));
                            File.Delete(Path.ChangeExtension(eachPath, "uns"));
                        }
                        else if (aExtension == ".msh" || aExtension == ".poly" || aExtension == ".inp" || aExtension == ".uns")
                        {
                            File.Delete(eachPath);
                        }

                    }

                    DisassociateFileWithContainerCommand.InvokeAndWait(context, aMemberDataReference, Container);
                    UnregisterFileCommand.InvokeAndWait(context, aMemberDataReference, true, false);
                }
            }
        }

        /// <summary>
        /// Invoke command asynchronously.
        /// <see cref="ICommand"/>
        ///  for parameter information)
        /// </summary>
        /// <param name="Container">The data container in which the files for update should exist</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var command = new ResetMeshContainerCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invoke command synchronously.
        /// <see cref="ICommand"/>
        ///  for parameter information)
        /// </summary>
        /// <param name="Container">The data container in which the files for update should exist</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = new ResetMeshContainerCommand();
            command.SetContainer(Container);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }

        /// <summary>
        /// Invoke command asynchronously with progress monitoring.
        /// <see cref="ICommand"/>
        ///  for parameter information)
        /// </summary>
        /// <param name="progressMonitor">The progress monitor used to orchestrate the
        /// modification of this system</param>
        /// <param name="Container">The data container in which the files for update should exist</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new ResetMeshContainerCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Invoke command synchronously with progress monitoring.
        /// <see cref="ICommand"/>
        ///  for parameter information)
        /// </summary>
        /// <param name="progressMonitor">The progress monitor used to orchestrate the
        /// modification of this system</param>
        /// <param name="Container">The data container in which the files for update should exist</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new ResetMeshContainerCommand();
            command.SetContainer(Container);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
        }

        /// <summary>
        /// Invoke command asynchronously with an invoke configuration.
        /// <see cref="ICommand"/>
        ///  for parameter information)
        /// </summary>
        /// <param name="invokeConfiguration">The command invoke configuration</param>
        /// <param name="Container">The data container in which the files for update should exist</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new ResetMeshContainerCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invoke command synchronously with an invoke configuration.
        /// <see cref="ICommand"/>
        /// for parameter information)
        /// </summary>
        /// <param name="invokeConfiguration">The command invoke configuration</param>
        /// <param name="Container">The data container in which the files for update should exist</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new ResetMeshContainerCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invoke command asynchronously in the current context.
        /// <see cref="ICommand"/>
        ///  for parameter information)
        /// </summary>
        /// <param name="Container">The data container in which the files for update should exist</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            var command = new ResetMeshContainerCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invoke command synchronously in the current context.
        /// <see cref="ICommand"/>
        ///  for parameter information)
        /// </summary>
        /// <param name="Container">The data container in which the files for update should exist</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            var command = new ResetMeshContainerCommand();
            command.SetContainer(Container);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
        }

        /// <summary>
        /// Invoke command asynchronously in the current context with an invoke configuration.
        /// <see cref="ICommand"/>
        ///  for parameter information)
        /// </summary>
        /// <param name="invokeConfiguration">The command invoke configuration</param>
        /// <param name="Container">The data container in which the files for update should exist</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new ResetMeshContainerCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invoke command synchronously in the current context with an invoke configuration.
        /// <see cref="ICommand"/>
        ///  for parameter information)
        /// </summary>
        /// <param name="invokeConfiguration">The command invoke configuration</param>
        /// <param name="Container">The data container in which the files for update should exist</param> 
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new ResetMeshContainerCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Create an instance of ResetMeshContainerCommand.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetMeshContainerCommand Create()
        {
            return new ResetMeshContainerCommand();
        }

        /// <summary>
        /// Create an instance of ResetMeshContainerCommand.
        /// </summary>
        /// <param name="Container">The data container in which the files for update should exist</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetMeshContainerCommand Create(DataContainerReference Container)
        {
            var Command = new ResetMeshContainerCommand();
            Command.SetContainer(Container);
            return Command;
        }

        /// <summary>
        /// Specifies the data container in which the files for update should exist
        /// </summary>
        /// <param name="new_Container">The data container in which the files for update should exist</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ResetMeshContainerCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Invoke synchronously with the command invoked in a protected context.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Invoke asynchronously with the command invoked in a protected context.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        /// <summary>
        /// Invoke synchronously with progress monitoring, with
        /// the command invoked in a protected context.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Invoke asynchronously with progress monitoring, with
        /// the command invoked in a protected context.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// Specifies the parameters that are already specified
        /// </summary>
        /// <param name="value"> Value </param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            set
            {
                _argumentsList_ = new List<string>(value);
            }
            get
            {
                return _argumentsList_;
            }
        }

        /// <summary>
        /// Gets the documentation for the command parameter
        /// </summary>
        /// <param name="paramName">The name of the parameter</param>
        /// <returns>The documentation for the parameter, or null if not found</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        { 
            return null;
        }

        /// <summary>
        /// Gets an instance of List<string> to store specified arguments
        /// for 'out' arguments
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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
