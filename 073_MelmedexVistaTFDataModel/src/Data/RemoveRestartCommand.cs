using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;

namespace Melmedex.VistaTF.DataModel.Data
{
     /// <summary>
    ///  Remove restart file and references command
    /// </summary>
    [Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced, Namespace = "Turbo")]
    [DataEntityMethodForJournaling(
        namescape: "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution",
        typeId: "VistaTFSolution",
        methodName: "RemoveRestart")]
    public class RemoveRestartCommand : Melmedex.Core.Commands.ICommand
    {

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_=false;


        [Parameter]
        public System.Guid ConnectionKey;
        
  
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_= null;

public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            var ReferencedContainers = context.Project.GetContainersByType("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution");
            foreach (DataContainerReference container in ReferencedContainers)
            {
                DataReference entity = null;
                using (context.ContainerReadLock(container))
                {
                    entity = ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(container, "VistaTFSolution"));
                }
                Solution solutionDataEntity = context.Project.Bind<Solution>(entity);
                if(solutionDataEntity.SetupDataConnectionKey == this.ConnectionKey)
                {
                    solutionDataEntity.RemoveRestart(context); 
                }   
            }
         }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, System.Guid ConnectionKey)
        {
            var _invokeCommand_ = new RemoveRestartCommand();
            _invokeCommand_.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(_invokeCommand_);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, System.Guid ConnectionKey)
        {
            var _invokeCommand_ = new RemoveRestartCommand();
            _invokeCommand_.SetConnectionKey(ConnectionKey);
            var _invokeConfig_ = new Melmedex.Core.Commands.InvokeConfiguration() { WillBeWaitedFor = true };
            context.InvokeAsync(_invokeConfig_, _invokeCommand_).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, System.Guid ConnectionKey)
        {
            var _invokeCommand_ = new RemoveRestartCommand();
            _invokeCommand_.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(progressMonitor, _invokeCommand_);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, System.Guid ConnectionKey)
        {
            var _invokeCommand_ = new RemoveRestartCommand();
            _invokeCommand_.SetConnectionKey(ConnectionKey);
            var _invokeConfig_ = new Melmedex.Core.Commands.InvokeConfiguration() { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
            context.InvokeAsync(_invokeConfig_, _invokeCommand_).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, System.Guid ConnectionKey)
        {
            var _invokeCommand_ = new RemoveRestartCommand();
            _invokeCommand_.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(invokeConfiguration, _invokeCommand_);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, System.Guid ConnectionKey)
        {
            var _invokeCommand_ = new RemoveRestartCommand();
            _invokeCommand_.SetConnectionKey(ConnectionKey);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _invokeCommand_).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(System.Guid ConnectionKey)
        {
            var _invokeCommand_ = new RemoveRestartCommand();
            _invokeCommand_.SetConnectionKey(ConnectionKey);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(_invokeCommand_);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(System.Guid ConnectionKey)
        {
            var _invokeCommand_ = new RemoveRestartCommand();
            _invokeCommand_.SetConnectionKey(ConnectionKey);
            var _invokeConfig_ = new Melmedex.Core.Commands.InvokeConfiguration() { WillBeWaitedFor = true};
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(_invokeConfig_, _invokeCommand_).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, System.Guid ConnectionKey)
        {
            var _invokeCommand_ = new RemoveRestartCommand();
            _invokeCommand_.SetConnectionKey(ConnectionKey);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _invokeCommand_);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, System.Guid ConnectionKey)
        {
            var _invokeCommand_ = new RemoveRestartCommand();
            _invokeCommand_.SetConnectionKey(ConnectionKey);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _invokeCommand_).Wait();
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoveRestartCommand Create()
        {
            var _newInstance_ = new RemoveRestartCommand();
            return _newInstance_;
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoveRestartCommand Create(System.Guid ConnectionKey)
        {
            var _newInstance_ = new RemoveRestartCommand();
            _newInstance_.SetConnectionKey(ConnectionKey);
            return _newInstance_;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoveRestartCommand SetConnectionKey(System.Guid new_ConnectionKey) 
        {
            ConnectionKey = new_ConnectionKey;
            _arguments_.Add("ConnectionKey");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new System.Collections.Generic.List<string>(value); } }

       
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) return "<summary>\r\n Remove restart file and references command\r\n </summary>";

            return null;
        }

        
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
