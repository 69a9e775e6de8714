using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    /// <Summary>Acquires a write lock and generate a new guid, add that to the transfer data Entity's Guids list and return the guid.</Summary>
    [CommandAttribute("AcquireGenericTransferDataConnection")]
    public class AcquireGenericTransferDataConnectionCommand : ICommand
    {
        /// <Summary>The GenericTransferData entity to acquire the new guid for.</Summary>
        [ParameterAttribute]
        public DataReference Entity;
        /// <Summary>The data type of the transfer. At present only guids are supported.</Summary>
        [ParameterAttribute]
        public string DataType;
        
        /// <Summary>Command return value</Summary>
        /// <Summary>The unique connection key that binds two entites in a graph.</Summary>
        [ParameterAttribute(IsReturnValue=true)]
        public Output<Guid> ConnectionKey;
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        public void Execute(IFullContext context)
        {
            List<Guid> guids;
            Guid newGuid = Guid.NewGuid();
            using (context.ContainerWriteLock(Entity.Container))
            {
                guids = (List<Guid>)context.Project.GetProperty(Entity, "Guids");
                guids.Add(newGuid);
                context.Project.SetProperty(Entity, "Guids", (object)guids);
            }
            ConnectionKey.Set(newGuid);
            return;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(IProtectedContext context,DataReference Entity,string DataType)
        {var command = new AcquireGenericTransferDataConnectionCommand();command.SetEntity(Entity);command.SetDataType(DataType);var output = new Output<Guid>();command.SetConnectionKey(output);
            context.InvokeAsync(command);
            return output;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(IProtectedContext context,DataReference Entity,string DataType)
        {var command = new AcquireGenericTransferDataConnectionCommand();command.SetEntity(Entity);command.SetDataType(DataType);var output = new Output<Guid>();command.SetConnectionKey(output);
            var invokeConfiguration  = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,DataReference Entity,string DataType)
        {var command = new AcquireGenericTransferDataConnectionCommand();command.SetEntity(Entity);command.SetDataType(DataType);var output = new Output<Guid>();command.SetConnectionKey(output);
            context.InvokeAsync(progressMonitor, command);
            return output;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,DataReference Entity,string DataType)
        {var command = new AcquireGenericTransferDataConnectionCommand();command.SetEntity(Entity);command.SetDataType(DataType);var output = new Output<Guid>();command.SetConnectionKey(output);
            var invokeConfiguration  = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration ,DataReference Entity,string DataType)
        {var command = new AcquireGenericTransferDataConnectionCommand();command.SetEntity(Entity);command.SetDataType(DataType);var output = new Output<Guid>();command.SetConnectionKey(output);
            context.InvokeAsync(invokeConfiguration, command);
            return output;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration,DataReference Entity,string DataType)
        {var command = new AcquireGenericTransferDataConnectionCommand();command.SetEntity(Entity);command.SetDataType(DataType);var output = new Output<Guid>();command.SetConnectionKey(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(DataReference Entity,string DataType)
        {var command = new AcquireGenericTransferDataConnectionCommand();command.SetEntity(Entity);command.SetDataType(DataType);var output = new Output<Guid>();command.SetConnectionKey(output);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return output;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(DataReference Entity,string DataType)
        {var command = new AcquireGenericTransferDataConnectionCommand();command.SetEntity(Entity);command.SetDataType(DataType);var output = new Output<Guid>();command.SetConnectionKey(output);
            var invokeConfiguration  = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(InvokeConfiguration invokeConfiguration ,DataReference Entity,string DataType)
        {var command = new AcquireGenericTransferDataConnectionCommand();command.SetEntity(Entity);command.SetDataType(DataType);var output = new Output<Guid>();command.SetConnectionKey(output);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return output;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(InvokeConfiguration invokeConfiguration,DataReference Entity,string DataType)
        {var command = new AcquireGenericTransferDataConnectionCommand();command.SetEntity(Entity);command.SetDataType(DataType);var output = new Output<Guid>();command.SetConnectionKey(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AcquireGenericTransferDataConnectionCommand Create()
        {
            return new AcquireGenericTransferDataConnectionCommand();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AcquireGenericTransferDataConnectionCommand Create(DataReference Entity,string DataType)
        {AcquireGenericTransferDataConnectionCommand cmd = new AcquireGenericTransferDataConnectionCommand();cmd.SetEntity(Entity);cmd.SetDataType(DataType);var output = new Output<Guid>();cmd.SetConnectionKey(output);return cmd;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireGenericTransferDataConnectionCommand SetEntity(DataReference new_Entity)
        {Entity = new_Entity;_arguments_.Add("Entity");return this;}
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireGenericTransferDataConnectionCommand SetDataType(string new_DataType)
        {DataType = new_DataType;_arguments_.Add("DataType");return this;}
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireGenericTransferDataConnectionCommand SetConnectionKey(Output<Guid> new_ConnectionKey)
        {ConnectionKey = new_ConnectionKey;_arguments_.Add("ConnectionKey");return this;}
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Guid InvokeAndWait(IProtectedContext context) {
            if(ConnectionKey==null) {SetConnectionKey(new Output<Guid>()); }
            context.InvokeAsync(this).Wait();
            return ConnectionKey.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Guid> InvokeAsync(IProtectedContext context) {
            if(ConnectionKey==null) {SetConnectionKey(new Output<Guid>()); }
            context.InvokeAsync(this);
            return ConnectionKey;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Guid InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context){
            if(ConnectionKey==null) {SetConnectionKey(new Output<Guid>()); }
            context.InvokeAsync(progressMonitor, this).Wait();
            return ConnectionKey.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Guid> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context){
            if(ConnectionKey==null) {SetConnectionKey(new Output<Guid>()); }
            context.InvokeAsync(progressMonitor, this);
            return ConnectionKey;
        }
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
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                default:
                    return null;
            }
        }
    }
}
