using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;

namespace Melmedex.VistaTF.DataModel.Data
{
     /// <summary>
    ///  Acquire restart data command
    /// </summary>
    [Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced, Namespace = "Turbo")]
    [DataEntityMethodForJournaling(
        namescape: "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution", 
        typeId: "VistaTFSolution", 
        methodName: "AcquireDataConnection")]
    public class AcquireRestartDataConnectionCommand : Melmedex.Core.Commands.ICommand
    {

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_=false;


        [Parameter]
        public Melmedex.Core.DataModel.DataReference Entity;
        
        [Parameter(IsReturnValue = true)]
        public Melmedex.Core.Commands.Output<System.Guid> ConnectionKey;
        
  
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_= null;

public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            Console.WriteLine("Acquiring turbo geometry connection");
            var solutionDataEntity = context.Project.Bind<Solution>(this.Entity);

            System.Guid connectionKey = solutionDataEntity.AcquireDataConnection(context);
            this.ConnectionKey.Set(connectionKey);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity)
        {
            var _invokeCommand_ = new AcquireRestartDataConnectionCommand();
            _invokeCommand_.SetEntity(Entity);
            var _invokeResult_ = new Melmedex.Core.Commands.Output<System.Guid>();
            _invokeCommand_.SetConnectionKey(_invokeResult_);
            context.InvokeAsync(_invokeCommand_);
            return _invokeResult_;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity)
        {
            var _invokeCommand_ = new AcquireRestartDataConnectionCommand();
            _invokeCommand_.SetEntity(Entity);
            var _invokeResult_ = new Melmedex.Core.Commands.Output<System.Guid>();
            _invokeCommand_.SetConnectionKey(_invokeResult_);
            var _invokeConfig_ = new Melmedex.Core.Commands.InvokeConfiguration() { WillBeWaitedFor = true };
            context.InvokeAsync(_invokeConfig_, _invokeCommand_).Wait();
            return _invokeResult_.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity)
        {
            var _invokeCommand_ = new AcquireRestartDataConnectionCommand();
            _invokeCommand_.SetEntity(Entity);
            var _invokeResult_ = new Melmedex.Core.Commands.Output<System.Guid>();
            _invokeCommand_.SetConnectionKey(_invokeResult_);
            context.InvokeAsync(progressMonitor, _invokeCommand_);
            return _invokeResult_;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity)
        {
            var _invokeCommand_ = new AcquireRestartDataConnectionCommand();
            _invokeCommand_.SetEntity(Entity);
            var _invokeResult_ = new Melmedex.Core.Commands.Output<System.Guid>();
            _invokeCommand_.SetConnectionKey(_invokeResult_);
            var _invokeConfig_ = new Melmedex.Core.Commands.InvokeConfiguration() { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
            context.InvokeAsync(_invokeConfig_, _invokeCommand_).Wait();
            return _invokeResult_.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity)
        {
            var _invokeCommand_ = new AcquireRestartDataConnectionCommand();
            _invokeCommand_.SetEntity(Entity);
            var _invokeResult_ = new Melmedex.Core.Commands.Output<System.Guid>();
            _invokeCommand_.SetConnectionKey(_invokeResult_);
            context.InvokeAsync(invokeConfiguration, _invokeCommand_);
            return _invokeResult_;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity)
        {
            var _invokeCommand_ = new AcquireRestartDataConnectionCommand();
            _invokeCommand_.SetEntity(Entity);
            var _invokeResult_ = new Melmedex.Core.Commands.Output<System.Guid>();
            _invokeCommand_.SetConnectionKey(_invokeResult_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _invokeCommand_).Wait();
            return _invokeResult_.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.DataModel.DataReference Entity)
        {
            var _invokeCommand_ = new AcquireRestartDataConnectionCommand();
            _invokeCommand_.SetEntity(Entity);
            var _invokeResult_ = new Melmedex.Core.Commands.Output<System.Guid>();
            _invokeCommand_.SetConnectionKey(_invokeResult_);
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(_invokeCommand_);
            return _invokeResult_;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(Melmedex.Core.DataModel.DataReference Entity)
        {
            var _invokeCommand_ = new AcquireRestartDataConnectionCommand();
            _invokeCommand_.SetEntity(Entity);
            var _invokeResult_ = new Melmedex.Core.Commands.Output<System.Guid>();
            _invokeCommand_.SetConnectionKey(_invokeResult_);
            var _invokeConfig_ = new Melmedex.Core.Commands.InvokeConfiguration() { WillBeWaitedFor = true};
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(_invokeConfig_, _invokeCommand_).Wait();
            return _invokeResult_.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity)
        {
            var _invokeCommand_ = new AcquireRestartDataConnectionCommand();
            _invokeCommand_.SetEntity(Entity);
            var _invokeResult_ = new Melmedex.Core.Commands.Output<System.Guid>();
            _invokeCommand_.SetConnectionKey(_invokeResult_);
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _invokeCommand_);
            return _invokeResult_;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity)
        {
            var _invokeCommand_ = new AcquireRestartDataConnectionCommand();
            _invokeCommand_.SetEntity(Entity);
            var _invokeResult_ = new Melmedex.Core.Commands.Output<System.Guid>();
            _invokeCommand_.SetConnectionKey(_invokeResult_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _invokeCommand_).Wait();
            return _invokeResult_.Get();
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AcquireRestartDataConnectionCommand Create()
        {
            var _newInstance_ = new AcquireRestartDataConnectionCommand();
            return _newInstance_;
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AcquireRestartDataConnectionCommand Create(Melmedex.Core.DataModel.DataReference Entity)
        {
            var _newInstance_ = new AcquireRestartDataConnectionCommand();
            _newInstance_.SetEntity(Entity);
            var _returnValue_ = new Melmedex.Core.Commands.Output<System.Guid>();
            _newInstance_.SetConnectionKey(_returnValue_);
            return _newInstance_;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireRestartDataConnectionCommand SetEntity(Melmedex.Core.DataModel.DataReference new_Entity) 
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireRestartDataConnectionCommand SetConnectionKey(Melmedex.Core.Commands.Output<System.Guid> new_ConnectionKey) 
        {
            ConnectionKey = new_ConnectionKey;
            _arguments_.Add("ConnectionKey");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            if ((object)ConnectionKey == null){SetConnectionKey(new Melmedex.Core.Commands.Output<System.Guid>());}
            context.InvokeAsync(this).Wait();
            return ConnectionKey.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            if ((object)ConnectionKey == null){SetConnectionKey(new Melmedex.Core.Commands.Output<System.Guid>());}
            context.InvokeAsync(this);
            return ConnectionKey;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Guid InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            if ((object)ConnectionKey == null){SetConnectionKey(new Melmedex.Core.Commands.Output<System.Guid>());}
            context.InvokeAsync(progressMonitor, this).Wait();
            return ConnectionKey.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            if ((object)ConnectionKey == null){SetConnectionKey(new Melmedex.Core.Commands.Output<System.Guid>());}
            context.InvokeAsync(progressMonitor, this);
            return ConnectionKey;
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new System.Collections.Generic.List<string>(value); } }

       
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) return "<summary>\r\n Acquire restart data command\r\n </summary>";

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
