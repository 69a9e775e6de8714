using System.CodeDom.Compiler;
using com.melmedex.ingress.connector.model;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EKM.Models;
using System.Collections.Generic;

namespace Melmedex.EKM.Commands
{
    /// <summary>
    /// Command Version Repository File.
    /// </summary>
    [Command("AddToVersionControl", Exposure = ExposureLevel.Private)]
    public class AddToVersionControlCommand:ICommand
    {
        // ************
        // Input parameters
        // ************

        #region Parameters
        /// <summary>
        /// Gets or sets the repository path. This is a path in the EKM system, not on the local file system.
        /// </summary>
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string RepositoryPath;

        /// <summary>
        /// Gets or sets a value indicating whether to check out the file after adding to version control.
        /// </summary>
        /// <value>true if check out, false if not.</value>
        [Parameter(IsOptional = true, Default = false)]
        public bool CheckOut;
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
            RepositoryModel.Instance.Repository.AddToVersionControl(obj, CheckOut);
        }

        public static ModelObject ThrowIfInvalid(string path, bool refresh)
        {
            CommandHelper.ThrowIfNotConnected();
            var obj = CommandHelper.ThrowIfNotFound(path, refresh);
            CommandHelper.ThrowIfVersioned(obj,true);
            CommandHelper.ThrowIfLocked(obj, true);
            CommandHelper.ThrowIfNoPermission(obj);
            CommandHelper.ThrowIfExtracting(path);
            return obj;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath, bool CheckOut)
        {
            var command = new Melmedex.EKM.Commands.AddToVersionControlCommand();
            command.SetRepositoryPath(RepositoryPath);
            command.SetCheckOut(CheckOut);
            var __task = context.InvokeAsync(command);
            return __task;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string RepositoryPath, bool CheckOut)
        {
            var command = new Melmedex.EKM.Commands.AddToVersionControlCommand();
            command.SetRepositoryPath(RepositoryPath);
            command.SetCheckOut(CheckOut);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            var __task = context.InvokeAsync(invokeConfiguration, command);
            __task.Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string RepositoryPath, bool CheckOut)
        {
            var command = new Melmedex.EKM.Commands.AddToVersionControlCommand();
            command.SetRepositoryPath(RepositoryPath);
            command.SetCheckOut(CheckOut);
            var __task = context.InvokeAsync(progressMonitor, command);
            return __task;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string RepositoryPath, bool CheckOut)
        {
            var command = new Melmedex.EKM.Commands.AddToVersionControlCommand();
            command.SetRepositoryPath(RepositoryPath);
            command.SetCheckOut(CheckOut);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            var __task = context.InvokeAsync(invokeConfiguration, command);
            __task.Wait();
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string RepositoryPath, bool CheckOut)
        {
            var command = new Melmedex.EKM.Commands.AddToVersionControlCommand();
            command.SetRepositoryPath(RepositoryPath);
            command.SetCheckOut(CheckOut);
            var __task = context.InvokeAsync(invokeConfiguration, command);
            return __task;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string RepositoryPath, bool CheckOut)
        {
            var command = new Melmedex.EKM.Commands.AddToVersionControlCommand();
            command.SetRepositoryPath(RepositoryPath);
            command.SetCheckOut(CheckOut);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            var __task = context.InvokeAsync(invokeConfiguration, command);
            __task.Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string RepositoryPath, bool CheckOut)
        {
            var command = new Melmedex.EKM.Commands.AddToVersionControlCommand();
            command.SetRepositoryPath(RepositoryPath);
            command.SetCheckOut(CheckOut);
            var __task = CurrentContext.AsCommandContext.InvokeAsync(command);
            return __task;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string RepositoryPath, bool CheckOut)
        {
            var command = new Melmedex.EKM.Commands.AddToVersionControlCommand();
            command.SetRepositoryPath(RepositoryPath);
            command.SetCheckOut(CheckOut);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            var __task = CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            __task.Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string RepositoryPath, bool CheckOut)
        {
            var command = new Melmedex.EKM.Commands.AddToVersionControlCommand();
            command.SetRepositoryPath(RepositoryPath);
            command.SetCheckOut(CheckOut);
            var __task = CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return __task;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string RepositoryPath, bool CheckOut)
        {
            var command = new Melmedex.EKM.Commands.AddToVersionControlCommand();
            command.SetRepositoryPath(RepositoryPath);
            command.SetCheckOut(CheckOut);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            var __task = CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            __task.Wait();
        }


        // STATIC METHODS: CREATE

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddToVersionControlCommand Create()
        {
            return new AddToVersionControlCommand();
        }

        /// <summary>Creates a new command with the specified repository path.</summary>
        /// <param name="RepositoryPath">The repository path.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddToVersionControlCommand Create(string RepositoryPath)
        {
            var command = new AddToVersionControlCommand();
            command.SetRepositoryPath(RepositoryPath);
            return command;
        }

        /// <summary>Creates a new command with the specified arguments.</summary>
        /// <param name="RepositoryPath">The repository path.</param>
        /// <param name="CheckOut">True if the object must get checked out.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddToVersionControlCommand Create(string RepositoryPath, bool CheckOut)
        {
            var command = new AddToVersionControlCommand();
            command.SetRepositoryPath(RepositoryPath);
            command.SetCheckOut(CheckOut);
            return command;
        }

        // METHODS: SET

        /// <summary>Sets the repository path. Returns this command.</summary>
        /// <param name="new_RepositoryPath">The repository path.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddToVersionControlCommand SetRepositoryPath(string new_RepositoryPath)
        {
            RepositoryPath = new_RepositoryPath;
            _arguments_.Add("RepositoryPath");
            return this;
        }

        /// <summary>Sets the check out. Returns this command.</summary>
        /// <param name="new_CheckOut">True if the object must get checked out.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddToVersionControlCommand SetCheckOut(bool new_CheckOut)
        {
            CheckOut = new_CheckOut;
            _arguments_.Add("CheckOut");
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
