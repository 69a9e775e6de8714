using System.Collections.Generic;
using Melmedex.Core.Commands;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel.ProjectSystem;
using ProgressMonitoring = Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ICEngine.Commands
{
    [Command("ICEUpdateKeyGrid")]
    public class ICEUpdateKeyGrid : ICommand
    {  
     
    [Parameter]
    public DataContainerReference Container;
     
    [Parameter]
    public int UpdaterId;
#pragma warning disable 1591 // disable warning for missing comments
 

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_ = false;
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private System.Collections.Generic.List<string> _argumentsList_ = null;
 
    public void Execute(IFullContext context)
    {
      KeyGridUpdater.TriggerUpdateCrankAngleAsync(UpdaterId);
    }

        #region Methods to invoke this command

        /// <summary>
        /// Invokes command asynchronously on the specified context with the corresponding argument values. The command will be started
        /// with default execution flags. You must keep a reference on the returned CommandAsyncResult to check if the command has finished
        /// and to wait for its end. 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( IProtectedContext context, DataContainerReference Container, int UpdaterId)
        {
            ICEUpdateKeyGrid command = new ICEUpdateKeyGrid();
            command.SetContainer(Container);
            command.SetUpdaterId(UpdaterId);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes command synchronously on the specified context with the corresponding argument values. The command will be started
        /// with default execution flags.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( IProtectedContext context, DataContainerReference Container, int UpdaterId)
        {
            ICEUpdateKeyGrid command = new ICEUpdateKeyGrid();
            command.SetContainer(Container);
            command.SetUpdaterId(UpdaterId);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes command asynchronously on the specified context with the corresponding argument values, optionally reporting to an
        /// IProgressMonitor.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( IProtectedContext context, ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, int UpdaterId)
        {
            ICEUpdateKeyGrid command = new ICEUpdateKeyGrid();
            command.SetContainer(Container);
            command.SetUpdaterId(UpdaterId);
            return context.InvokeAsync(progressMonitor, command);
        }
        /// <summary>
        /// Invokes command synchronously on the specified context with the corresponding argument values, optionally reporting to an
        /// IProgressMonitor. 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( IProtectedContext context, ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, int UpdaterId)
        {
            ICEUpdateKeyGrid command = new ICEUpdateKeyGrid();
            command.SetContainer(Container);
            command.SetUpdaterId(UpdaterId);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes command asynchronously on the specified context with the corresponding argument values, using the given invoke configuration.
        /// You must keep a reference on the returned CommandAsyncResult to check if the command has finished
        /// and to wait for its end. NOTE: Some parameters may not be understood / used and may be silently ignored.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, int UpdaterId)
        {
            ICEUpdateKeyGrid command = new ICEUpdateKeyGrid();
            command.SetContainer(Container);
            command.SetUpdaterId(UpdaterId);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes command synchronously on the specified context with the corresponding argument values, using the given invoke
        /// configuration. NOTE: Some parameters may not be understood / used and may be silently ignored.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, int UpdaterId)
        {
            ICEUpdateKeyGrid command = new ICEUpdateKeyGrid();
            command.SetContainer(Container);
            command.SetUpdaterId(UpdaterId);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes command asynchronously in the CurrentContext with the corresponding argument values. The command will be started
        /// with default execution flags. You must keep a reference on the returned CommandAsyncResult to check if the command has finished
        /// and to wait for its end.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( DataContainerReference Container, int UpdaterId)
        {
            ICEUpdateKeyGrid command = new ICEUpdateKeyGrid();
            command.SetContainer(Container);
            command.SetUpdaterId(UpdaterId);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes command synchronously in the CurrentContext with the corresponding argument values. The command will be started
        /// with default execution flags.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( DataContainerReference Container, int UpdaterId)
        {
            ICEUpdateKeyGrid command = new ICEUpdateKeyGrid();
            command.SetContainer(Container);
            command.SetUpdaterId(UpdaterId);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes command asynchronously in the CurrentContext with the corresponding argument values, using the given invoke configuration.
        /// You must keep a reference on the returned CommandAsyncResult to check if the command has finished
        /// and to wait for its end. NOTE: Some parameters may not be understood / used and may be silently ignored.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( InvokeConfiguration invokeConfiguration, DataContainerReference Container, int UpdaterId)
        {
            ICEUpdateKeyGrid command = new ICEUpdateKeyGrid();
            command.SetContainer(Container);
            command.SetUpdaterId(UpdaterId);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
      }

        /// <summary>
        /// Invokes command synchronously in the CurrentContext with the corresponding argument values, using the given invoke
        /// configuration. NOTE: Some parameters may not be understood / used and may be silently ignored.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( InvokeConfiguration invokeConfiguration, DataContainerReference Container, int UpdaterId)
        {
            ICEUpdateKeyGrid command = new ICEUpdateKeyGrid();
            command.SetContainer(Container);
            command.SetUpdaterId(UpdaterId);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Create command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICEUpdateKeyGrid Create()
        {
            return new ICEUpdateKeyGrid();
        }

        /// <summary>
        /// Create command with specified argument values.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICEUpdateKeyGrid Create(DataContainerReference Container, int UpdaterId)
        {
            ICEUpdateKeyGrid command = new ICEUpdateKeyGrid();
            command.SetContainer(Container);
            command.SetUpdaterId(UpdaterId);
            return command;
        }

        /// <summary>
        /// Sets the value of the command argument Container.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ICEUpdateKeyGrid SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        /// <summary>
        /// Sets the value of the command argument UpdaterId.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ICEUpdateKeyGrid SetUpdaterId(int new_UpdaterId)
        {
            this.UpdaterId = new_UpdaterId;
            _arguments_.Add("UpdaterId");
            return this;
        }

        #endregion

        #region Context-free invocations

        /// <summary>
        /// Invokes command synchronously on the specified context with the previously specified argument values, while not reporting
        /// progress to any IProgressMonitor.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait( IProtectedContext context) 
        {
            context.InvokeAsync(this).Wait(); 
        }

        /// <summary>
        /// Invokes command asynchronously on the specified context with the previously specified argument values, while not explicitly reporting
        /// progress to any IProgressMonitor.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync( IProtectedContext context) 
        {
            return context.InvokeAsync(this); 
        }

        /// <summary>
        /// Invokes command synchronously on the specified context with the previously specified argument values.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait( ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context) 
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Invokes command asynchronously on the specified context with the previously specified argument values,  optionally reporting
        /// to an IProgressMonitor.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync( ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context) 
        {
            return context.InvokeAsync(progressMonitor, this); 
        }

        #endregion
      
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
          get { return _argumentsList_; }
          set { _argumentsList_ = new List<string>(value); }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
          switch (paramName)
          {
            default: break;
          }
          return null;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
#pragma warning restore 1591
    }
}
