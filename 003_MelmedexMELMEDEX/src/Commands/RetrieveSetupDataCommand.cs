using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MELMEDEX.Commands
{
    /// <summary>
    /// 
    ///   <para><emphasis role="bold">Retrieve setup data</emphasis></para>
    /// 
    ///   <para>Retrieves the MELMEDEX setup information from the input entity.</para>
    /// 
    /// </summary>
    /// <seealso cref="Melmedex.Core.Commands.ICommand" />
    [Command("RetrieveSetupData", Namespace = "MAPDL", Exposure = ExposureLevel.Hidden)]
    public class RetrieveSetupDataCommand : ICommand
    {
        private DataReference entity;
        private Guid connectionKey;
        private Output<DataReference> data;

#pragma warning disable 618, 612

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

#pragma warning restore 618, 612

        [Parameter]
        public DataReference Entity
        {
            get
            {
                return entity;
            }
            set
            {
                entity = value;

            }
        }
        [Parameter]
        public Guid ConnectionKey
        {
            get
            {
                return connectionKey;
            }
            set
            {
                connectionKey = value;

            }
        }
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;

            }
        }

        public void Execute(IFullContext context)
        {
            // Input section
            ITransferData entity = context.TryBind<ITransferData>(Entity);

            // Execute section
            DataReference data = entity.RetrieveData(context, ConnectionKey);


            // Output section
            Output.SetIfNotNull(Data, data);
        }



        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity, Guid ConnectionKey)
        {
            
            var command = new RetrieveSetupDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            Output<DataReference> returnValue = new Output<DataReference>();
            command.SetData(returnValue);
            context.InvokeAsync(command);
            return returnValue;
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, Guid ConnectionKey)
        {
            
            var command = new RetrieveSetupDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            Output<DataReference> returnValue = new Output<DataReference>();
            command.SetData(returnValue);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return returnValue.Get();

        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, Guid ConnectionKey)
        {
            var command = new RetrieveSetupDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            Output<DataReference> returnValue = new Output<DataReference>();
            command.SetData(returnValue);
            context.InvokeAsync(progressMonitor, command);
            return returnValue;
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, Guid ConnectionKey)
        {
            var command = new RetrieveSetupDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            Output<DataReference> returnValue = new Output<DataReference>();
            command.SetData(returnValue);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return returnValue.Get();

        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
        {
            var command = new RetrieveSetupDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            Output<DataReference> returnValue = new Output<DataReference>();
            command.SetData(returnValue);
            context.InvokeAsync(invokeConfiguration, command);
            return returnValue;
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
        {
            var command = new RetrieveSetupDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            Output<DataReference> returnValue = new Output<DataReference>();
            command.SetData(returnValue);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return returnValue.Get();

        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataReference Entity, Guid ConnectionKey)
        {
            
            var command = new RetrieveSetupDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            Output<DataReference> returnValue = new Output<DataReference>();
            command.SetData(returnValue);

            CurrentContext.AsCommandContext.InvokeAsync(command);
            return returnValue;
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataReference Entity, Guid ConnectionKey)
        {
            
            var command = new RetrieveSetupDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            Output<DataReference> returnValue = new Output<DataReference>();
            command.SetData(returnValue);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return returnValue.Get();

        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
        {
            
            var command = new RetrieveSetupDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            Output<DataReference> returnValue = new Output<DataReference>();
            command.SetData(returnValue);

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return returnValue;
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
        {
            
            var command = new RetrieveSetupDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            Output<DataReference> returnValue = new Output<DataReference>();
            command.SetData(returnValue);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return returnValue.Get();

        }



        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RetrieveSetupDataCommand Create()
        {
            return new RetrieveSetupDataCommand();
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RetrieveSetupDataCommand Create(DataReference Entity, Guid ConnectionKey)
        {
            var command = new RetrieveSetupDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            Output<DataReference> returnValue = new Output<DataReference>();
            command.SetData(returnValue);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveSetupDataCommand SetEntity(DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveSetupDataCommand SetConnectionKey(Guid new_ConnectionKey)
        {
            ConnectionKey = new_ConnectionKey;
            _arguments_.Add("ConnectionKey");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveSetupDataCommand SetData(Output<DataReference> new_Data)
        {
            Data = new_Data;
            _arguments_.Add("Data");
            return this;
        }



        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProtectedContext context)
        {
            if (this.Data == null)
            {
                this.SetData(new Output<DataReference>());
            }

            context.InvokeAsync(this).Wait();
            return this.Data.Get();
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProtectedContext context)
        {
            if (this.Data == null)
            {
                this.SetData(new Output<DataReference>());
            }

            context.InvokeAsync(this);
            return Data;
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (this.Data == null)
            {
                this.SetData(new Output<DataReference>());
            }

            context.InvokeAsync(progressMonitor, this).Wait();
            return this.Data.Get();
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (this.Data == null)
            {
                this.SetData(new Output<DataReference>());
            }

            context.InvokeAsync(progressMonitor, this);
            return Data;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string>  _SpecifiedArguments_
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
        public static string _GetDocumentation_(string paramName)
        {
            
            switch (paramName)
            {
                case "":
                    return
                    @"<summary>
 
 </summary>";
                case "Entity":
                    return 
                    @"";
                case "ConnectionKey":
                    return 
                    @"";
                case "Data":
                    return 
                    @"";
                default:
                    return null;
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

    }
}
