using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.DataModel;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// 
    ///     Suspend FileSystemMonitor services of SelectableField context objects found in the current DX project.
    ///  
    /// </summary>
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [CommandAttribute("SuspendAllRomBuilderFileSystemMonitors", Namespace = "Parameters", 
    Exposure = Core.DataSpecs.ExposureLevel.Internal)]
    public class SuspendAllRomBuilderFileSystemMonitorsCommand : ICommand
    {
        #region Execute

        /// <summary>
        /// Execute the command.
        /// </summary>
        /// <param name="context">The execution context is an IContext which gives you access to the containers, project,
        /// and service, where applicable.  You should not hold onto the context as objects may change or be disposed
        /// between calls.</param>
        public void Execute(IFullContext context)
        {

            var doeContainerRefs = context.Project.GetContainersByType("Melmedex.DesignXplorer.Commands.Addin:DOE");
            foreach (var doeContainerRef in doeContainerRefs)
            {
                using (context.ContainerReadLock(doeContainerRef))
                {
                    ModelContainer doeContainer = context.Project.GetContainerObject(doeContainerRef, "DesignXplorer_MagicKey") as ModelContainer;
                    var selectableFieldObjects = doeContainer.GetDataObjectsByType<SelectableFieldContextDataObject>();
                    foreach (SelectableFieldContextDataObject selectableFieldObj in selectableFieldObjects)
                    {
                        selectableFieldObj.DisconnectFromInfoFileListener();
                    }

                }
            }
        }

        #endregion

        #region CommandLauncher

        /// <summary>
        /// Invokes this class as an asynchronous call.
        /// </summary>
        /// <param name="context">The context to operate in.</param>
        /// <returns>An asynchronous result that allows waiting for this command to finish.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            SuspendAllRomBuilderFileSystemMonitorsCommand command = new SuspendAllRomBuilderFileSystemMonitorsCommand();
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invoke this class and wait for it to finish.
        /// </summary>
        /// <param name="context">The context to operate in.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context)
        {
            SuspendAllRomBuilderFileSystemMonitorsCommand command = new SuspendAllRomBuilderFileSystemMonitorsCommand();
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }

        /// <summary>
        /// Invokes this class as an asynchronous call.
        /// </summary>
        /// <param name="context">The context to operate in.</param>
        /// <param name="progressMonitor">A progress monitor to report updates to.</param>
        /// <returns>An asynchronous result that allows waiting for this command to finish.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor)
        {
            SuspendAllRomBuilderFileSystemMonitorsCommand command = new SuspendAllRomBuilderFileSystemMonitorsCommand();
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Invoke this class and wait for it to finish.
        /// </summary>
        /// <param name="context">The context to operate in.</param>
        /// <param name="progressMonitor">A progress monitor to report updates to.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor)
        {
            SuspendAllRomBuilderFileSystemMonitorsCommand command = new SuspendAllRomBuilderFileSystemMonitorsCommand();
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
        }

        /// <summary>
        /// Invoke this class asynchronously.
        /// </summary>
        /// <param name="context">The context to operate in.</param>
        /// <param name="invokeConfiguration">Options pertaining to how the class is executed.</param>
        /// <returns>An asynchronous result that allows waiting for this command to finish.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            SuspendAllRomBuilderFileSystemMonitorsCommand command = new SuspendAllRomBuilderFileSystemMonitorsCommand();
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this class and wait for it to finish.
        /// </summary>
        /// <param name="context">The context to operate in.</param>
        /// <param name="invokeConfiguration">Options pertaining to how the class is executed.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            SuspendAllRomBuilderFileSystemMonitorsCommand command = new SuspendAllRomBuilderFileSystemMonitorsCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invoke this class as an asynchronous call.
        /// </summary>
        /// <returns>An asynchronous result that allows waiting for this command to finish.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync()
        {
            SuspendAllRomBuilderFileSystemMonitorsCommand command = new SuspendAllRomBuilderFileSystemMonitorsCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes this class and wait for it to finish.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait()
        {
            SuspendAllRomBuilderFileSystemMonitorsCommand command = new SuspendAllRomBuilderFileSystemMonitorsCommand();
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
        }

        /// <summary>
        /// Invokes this class as an asynchronous call.
        /// </summary>
        /// <param name="invokeConfiguration">Options pertaining to how the class is executed.</param>  
        /// <returns>An asynchronous result that allows waiting for this command to finish.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
        {
            SuspendAllRomBuilderFileSystemMonitorsCommand command = new SuspendAllRomBuilderFileSystemMonitorsCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this class and wait for it to finish.
        /// </summary>
        /// <param name="invokeConfiguration">Options pertaining to how the class is executed.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
        {
            SuspendAllRomBuilderFileSystemMonitorsCommand command = new SuspendAllRomBuilderFileSystemMonitorsCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Create an instance of this command that can be defined through code, rather than being deserialized.
        /// </summary>
        /// <returns>A new instance of the command.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SuspendAllRomBuilderFileSystemMonitorsCommand Create()
        {  
           	return new SuspendAllRomBuilderFileSystemMonitorsCommand();
        }

        #endregion

        #region Arguments

        /// <summary>
        /// Gets or sets the specified arguments of this command, if they are known. This is used
        /// primarily when invoking commands from a different environment (i.e. RSM), since not
        /// all arguments may need to be specified, and RSM doesn't have a concept of default option values.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        /// <summary>
        /// Returns the documentation string.
        /// </summary>
        /// <param name="paramName">The parameter name to document</param>
        /// <returns>Parameter documentation, or null.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Suspend FileSystemMonitor services of SelectableField context objects found in the current DX project.\r\n </summary>";
            }
	        return null;
        }

        /// <summary>
        /// Used to initialize a list of arguments during Execute.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string>  _arguments_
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

        /// <summary>
        /// Parameter metadata field.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        
        /// <summary>
        /// Indicator of available parameters field.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        #endregion

    }
}
