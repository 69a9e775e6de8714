using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EKM.Models;
using System.CodeDom.Compiler;

namespace Melmedex.EKM.Commands
{
    /// <summary>
    /// A command for unlocking of an object.
    /// </summary>
    [Command("Unlock", Exposure = ExposureLevel.Private)]
    public class UnlockCommand:ICommand
    {
        // ************
        // Input parameters
        // ************

        #region Parameters
        /// <summary>The repository path.</summary>
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string RepositoryPath;

        #endregion

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        /// <summary>Executes the command.</summary>
        /// <param name="context">The invocation context.</param>
        public void Execute(IFullContext context)
        {
            RepositoryPath = CommandHelper.ReplaceBackslash(RepositoryPath);
            var path = Repository.GetActualPath(RepositoryPath);
            var obj = ThrowIfInvalid(path,true);
            RepositoryModel.Instance.Repository.Unlock(obj);
        }

        public static com.melmedex.ingress.connector.model.ModelObject ThrowIfInvalid(string path, bool refresh)
        {
            CommandHelper.ThrowIfNotConnected();
            var obj = CommandHelper.ThrowIfNotFound(path, refresh);
            CommandHelper.ThrowIfLocked(obj, false);
            CommandHelper.ThrowIfNotCheckedOutByUser(obj);
            CommandHelper.ThrowIfNoPermission(obj);
            return obj;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath)
        {
            var command = new Melmedex.EKM.Commands.UnlockCommand();
            command.SetRepositoryPath(RepositoryPath);
            var __task = context.InvokeAsync(command);
            return __task;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string RepositoryPath)
        {
            var command = new Melmedex.EKM.Commands.UnlockCommand();
            command.SetRepositoryPath(RepositoryPath);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            var __task = context.InvokeAsync(invokeConfiguration, command);
            __task.Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string RepositoryPath)
        {
            var command = new Melmedex.EKM.Commands.UnlockCommand();
            command.SetRepositoryPath(RepositoryPath);
            var __task = context.InvokeAsync(progressMonitor, command);
            return __task;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string RepositoryPath)
        {
            var command = new Melmedex.EKM.Commands.UnlockCommand();
            command.SetRepositoryPath(RepositoryPath);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            var __task = context.InvokeAsync(invokeConfiguration, command);
            __task.Wait();
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string RepositoryPath)
        {
            var command = new Melmedex.EKM.Commands.UnlockCommand();
            command.SetRepositoryPath(RepositoryPath);
            var __task = context.InvokeAsync(invokeConfiguration, command);
            return __task;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string RepositoryPath)
        {
            var command = new Melmedex.EKM.Commands.UnlockCommand();
            command.SetRepositoryPath(RepositoryPath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            var __task = context.InvokeAsync(invokeConfiguration, command);
            __task.Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string RepositoryPath)
        {
            var command = new Melmedex.EKM.Commands.UnlockCommand();
            command.SetRepositoryPath(RepositoryPath);
            var __task = CurrentContext.AsCommandContext.InvokeAsync(command);
            return __task;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string RepositoryPath)
        {
            var command = new Melmedex.EKM.Commands.UnlockCommand();
            command.SetRepositoryPath(RepositoryPath);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            var __task = CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            __task.Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string RepositoryPath)
        {
            var command = new Melmedex.EKM.Commands.UnlockCommand();
            command.SetRepositoryPath(RepositoryPath);
            var __task = CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return __task;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string RepositoryPath)
        {
            var command = new Melmedex.EKM.Commands.UnlockCommand();
            command.SetRepositoryPath(RepositoryPath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            var __task = CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            __task.Wait();
        }


        // STATIC METHODS: CREATE

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UnlockCommand Create()
        {
            return new UnlockCommand();
        }        
        /// <summary>Creates a new command with the specified repository path.</summary>
        /// <param name="RepositoryPath">The repository path.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UnlockCommand Create(string RepositoryPath)
        {
            var command = new UnlockCommand();
            command.SetRepositoryPath(RepositoryPath);
            return command;
        }

        // METHODS: SET

        /// <summary>Sets the repository path. Returns this command.</summary>
        /// <param name="new_RepositoryPath">The repository path.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UnlockCommand SetRepositoryPath(string new_RepositoryPath)
        {
            RepositoryPath = new_RepositoryPath;
            _arguments_.Add("RepositoryPath");
            return this;
        }


        // METHODS: RUNNING AND OUTPUTS

        /// <summary>Invokes this command and hangs the thread until the command finishes running.</summary>
        /// <param name="context">The invocation context.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            var task = context.InvokeAsync(this);
            task.Wait();
        }

        /// <summary>Invokes this command and returns immediately.</summary>
        /// <param name="context">The invocation context.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            var task = context.InvokeAsync(this);
            return task;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            var task = context.InvokeAsync(progressMonitor, this);
            task.Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            var task = context.InvokeAsync(progressMonitor, this);
            return task;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
