using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ACT.WorkBench.Schematic.Commands.DataTransfer
{
    [Command("RetrieveData", Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.DeveloperAccess)]
    public class RetrieveDataCommand : ICommand
    {
        /// <summary>
        /// Input parameter: Entity.
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// Input parameter: ConnectionKey.
        /// </summary>
        [Parameter]
        public Guid ConnectionKey;

        /// <summary>
        /// Output parameter: Data.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Data;

        /// <summary>
        /// Gets a value indicating whether arguments list was specified explicitly.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Boolean _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _argumentsList_;

        /// <summary>
        /// Performs the operation itself. Do not use Execute method directly, use Invoke methods instead.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        public void Execute(IFullContext context)
        {
            List<Guid> connectionKeys;
            using (context.ContainerReadLock(Entity.Container))
            {
                connectionKeys = (List<Guid>)context.Project.GetProperty(Entity, "Guids");
            }

            DataReference result = null;
            if (connectionKeys.Contains(ConnectionKey))
            {
                result = Entity;

                //For a transfer like ACTModel.FE, generic accessors which are different from actual properties are exposed to the users.
                //For eg. Body() for ACTModel.FE actually returns a Model property.
                //The following code snippet transfers the connection from the generic wrapper to the actual property
                if (Entity.Type != "GeneralTransfer" && Utilities.transferTypeDirectPropertyAccessList.Contains(result.Type))
                {
                    String propertyKey = "TransferFile";
                    Dictionary<string, string> propertyMap = Utilities.transferTypePropertyMap[Entity.Type];
                    if (!propertyMap.ContainsKey(propertyKey))
                    {
                        foreach (KeyValuePair<string, string> pair in propertyMap)
                        {
                            if (pair.Value.Equals("DataReference"))
                            {
                                propertyKey = pair.Key;
                                break;
                            }
                        }
                    }

                    using (context.ContainerReadLock(result.Container))
                    {
                        result = (DataReference)context.Project.GetProperty(result, propertyKey);
                    }
                }
            }

            Data.Set(result);
        }






        // Generated code is below

        /// <summary>
        /// Asynchronous command invocation. You can cancel or wait for the operation.
        /// </summary>
        /// <param name="context">Command execution context.</param> 
        /// <param name="Entity">Input parameter (see <see cref="Entity" />).</param>
        /// <param name="ConnectionKey">Input parameter (see <see cref="ConnectionKey" />).</param>
        /// <returns>Newly created output object. 
        /// You may obtain the resulting value via Get method when Wait is invoked.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity, Guid ConnectionKey)
        {
            var command_ = new RetrieveDataCommand();
            command_.SetEntity(Entity);
            command_.SetConnectionKey(ConnectionKey);

            var Data = new Output<DataReference>();
            command_.SetData(Data);
            context.InvokeAsync(command_);

            return Data;
        }

        /// <summary>
        /// Synchronous command invocation. Waits until operation is finished.
        /// </summary>
        /// <param name="context">Command execution context.</param> 
        /// <param name="Entity">Input parameter (see <see cref="Entity" />).</param>
        /// <param name="ConnectionKey">Input parameter (see <see cref="ConnectionKey" />).</param>
        /// <returns>Output result as a Value Tuple (may be null if Output was not connected or command was canceled.)</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, Guid ConnectionKey)
        {
            var command_ = new RetrieveDataCommand();
            command_.SetEntity(Entity);
            command_.SetConnectionKey(ConnectionKey);

            var Data = new Output<DataReference>();
            command_.SetData(Data);
            var conf_ = new InvokeConfiguration();
            conf_.WillBeWaitedFor = true;
            context.InvokeAsync(conf_, command_).Wait();
            return Data.Get();
        }

        /// <summary>
        /// Asynchronous command invocation. You can cancel or wait for the operation.
        /// </summary>
        /// <param name="context">Command execution context.</param> 
        /// <param name="progressMonitor">Active progress monitor which may be used for controlling the operation progress or canceling the operation.</param>
        /// <param name="Entity">Input parameter (see <see cref="Entity" />).</param>
        /// <param name="ConnectionKey">Input parameter (see <see cref="ConnectionKey" />).</param>
        /// <returns>Newly created output object. 
        /// You may obtain the resulting value via Get method when Wait is invoked.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity, Guid ConnectionKey)
        {
            var command_ = new RetrieveDataCommand();
            command_.SetEntity(Entity);
            command_.SetConnectionKey(ConnectionKey);

            var Data = new Output<DataReference>();
            command_.SetData(Data);
            context.InvokeAsync(progressMonitor, command_);

            return Data;
        }

        /// <summary>
        /// Synchronous command invocation. Waits until operation is finished.
        /// </summary>
        /// <param name="context">Command execution context.</param> 
        /// <param name="progressMonitor">Active progress monitor which may be used for controlling the operation progress or canceling the operation.</param>
        /// <param name="Entity">Input parameter (see <see cref="Entity" />).</param>
        /// <param name="ConnectionKey">Input parameter (see <see cref="ConnectionKey" />).</param>
        /// <returns>Output result as a Value Tuple (may be null if Output was not connected or command was canceled.)</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity, Guid ConnectionKey)
        {
            var command_ = new RetrieveDataCommand();
            command_.SetEntity(Entity);
            command_.SetConnectionKey(ConnectionKey);

            var Data = new Output<DataReference>();
            command_.SetData(Data);
            var conf_ = new InvokeConfiguration();
            conf_.WillBeWaitedFor = true;
            conf_.ProgressMonitor = progressMonitor;
            context.InvokeAsync(conf_, command_).Wait();
            return Data.Get();
        }

        /// <summary>
        /// Asynchronous command invocation. You can cancel or wait for the operation.
        /// </summary>
        /// <param name="context">Command execution context.</param> 
        /// <param name="invokeConfiguration">Custom invocation configuration.</param>
        /// <param name="Entity">Input parameter (see <see cref="Entity" />).</param>
        /// <param name="ConnectionKey">Input parameter (see <see cref="ConnectionKey" />).</param>
        /// <returns>Newly created output object. 
        /// You may obtain the resulting value via Get method when Wait is invoked.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
        {
            var command_ = new RetrieveDataCommand();
            command_.SetEntity(Entity);
            command_.SetConnectionKey(ConnectionKey);

            var Data = new Output<DataReference>();
            command_.SetData(Data);
            context.InvokeAsync(invokeConfiguration, command_);

            return Data;
        }

        /// <summary>
        /// Synchronous command invocation. Waits until operation is finished.
        /// </summary>
        /// <param name="context">Command execution context.</param> 
        /// <param name="invokeConfiguration">Custom invocation configuration.</param>
        /// <param name="Entity">Input parameter (see <see cref="Entity" />).</param>
        /// <param name="ConnectionKey">Input parameter (see <see cref="ConnectionKey" />).</param>
        /// <returns>Output result as a Value Tuple (may be null if Output was not connected or command was canceled.)</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
        {
            var command_ = new RetrieveDataCommand();
            command_.SetEntity(Entity);
            command_.SetConnectionKey(ConnectionKey);

            var Data = new Output<DataReference>();
            command_.SetData(Data);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command_).Wait();
            return Data.Get();
        }

        /// <summary>
        /// Creates command with the specified input parameters and runs it asynchronously on the implicit command execution context. 
        /// You can cancel or wait for the operation.
        /// </summary>
        /// <param name="Entity">Input parameter (see <see cref="Entity" />).</param>
        /// <param name="ConnectionKey">Input parameter (see <see cref="ConnectionKey" />).</param>
        /// <returns>Newly created output object. 
        /// You may obtain the resulting value via Get method when Wait is invoked.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataReference Entity, Guid ConnectionKey)
        {
            var command_ = new RetrieveDataCommand();
            command_.SetEntity(Entity);
            command_.SetConnectionKey(ConnectionKey);

            var Data = new Output<DataReference>();
            command_.SetData(Data);
            CurrentContext.AsCommandContext.InvokeAsync(command_);

            return Data;
        }

        /// <summary>
        /// Creates command with the specified input parameters and runs it synchronously on the implicit command execution context.
        /// </summary>
        /// <param name="Entity">Input parameter (see <see cref="Entity" />).</param>
        /// <param name="ConnectionKey">Input parameter (see <see cref="ConnectionKey" />).</param>
        /// <returns>Output result as a Value Tuple (may be null if Output was not connected or command was canceled.)</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataReference Entity, Guid ConnectionKey)
        {
            var command_ = new RetrieveDataCommand();
            command_.SetEntity(Entity);
            command_.SetConnectionKey(ConnectionKey);

            var Data = new Output<DataReference>();
            command_.SetData(Data);
            var conf_ = new InvokeConfiguration();
            conf_.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(conf_, command_).Wait();
            return Data.Get();
        }

        /// <summary>
        /// Asynchronous command invocation. You can cancel or wait for the operation.
        /// </summary>
        /// <param name="invokeConfiguration">Custom invocation configuration.</param>
        /// <param name="Entity">Input parameter (see <see cref="Entity" />).</param>
        /// <param name="ConnectionKey">Input parameter (see <see cref="ConnectionKey" />).</param>
        /// <returns>Newly created output object. 
        /// You may obtain the resulting value via Get method when Wait is invoked.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
        {
            var command_ = new RetrieveDataCommand();
            command_.SetEntity(Entity);
            command_.SetConnectionKey(ConnectionKey);

            var Data = new Output<DataReference>();
            command_.SetData(Data);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command_);

            return Data;
        }

        /// <summary>
        /// Synchronous command invocation. Waits until operation is finished.
        /// </summary>
        /// <param name="invokeConfiguration">Custom invocation configuration.</param>
        /// <param name="Entity">Input parameter (see <see cref="Entity" />).</param>
        /// <param name="ConnectionKey">Input parameter (see <see cref="ConnectionKey" />).</param>
        /// <returns>Output result as a Value Tuple (may be null if Output was not connected or command was canceled.)</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey)
        {
            var command_ = new RetrieveDataCommand();
            command_.SetEntity(Entity);
            command_.SetConnectionKey(ConnectionKey);

            var Data = new Output<DataReference>();
            command_.SetData(Data);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command_).Wait();
            return Data.Get();
        }

        /// <summary>
        /// Creates new RetrieveDataCommand with default input parameters which may be to be specified by fluent setters.
        /// </summary>        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RetrieveDataCommand Create()
        {
            return new RetrieveDataCommand();
        }

        /// <summary>
        /// Creates new RetrieveDataCommand with the specified input parameters and default input parameters.
        /// </summary>        
        /// <param name="Entity">Input parameter (see <see cref="Entity" />).</param>
        /// <param name="ConnectionKey">Input parameter (see <see cref="ConnectionKey" />).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RetrieveDataCommand Create(DataReference Entity, Guid ConnectionKey)
        {
            var command_ = new RetrieveDataCommand();
            command_.SetEntity(Entity);
            command_.SetConnectionKey(ConnectionKey);

            var Data = new Output<DataReference>();
            command_.SetData(Data);

            return command_;
        }

        /// <summary>
        /// Input parameter: Entity.
        /// </summary>
        /// <param name="new_Entity">Input parameter (see <see cref="Entity" />).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveDataCommand SetEntity(DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }

        /// <summary>
        /// Input parameter: ConnectionKey.
        /// </summary>
        /// <param name="new_ConnectionKey">Input parameter (see <see cref="ConnectionKey" />).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveDataCommand SetConnectionKey(Guid new_ConnectionKey)
        {
            ConnectionKey = new_ConnectionKey;
            _arguments_.Add("ConnectionKey");
            return this;
        }

        /// <summary>
        /// Output parameter: Data.
        /// </summary>
        /// <param name="new_Data">Output parameter (see <see cref="Data" />).</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveDataCommand SetData(Output<DataReference> new_Data)
        {
            Data = new_Data;
            _arguments_.Add("Data");
            return this;
        }

        /// <summary>
        /// Performs synchronous operation execution.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <returns>Value returned by this command as a return value (may be null if output was not connected or operation was canceled).</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProtectedContext context)
        {
            if (Data == null)
            {
                SetData(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return Data.Get();
        }

        /// <summary>
        /// Performs asynchronous operation execution.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <returns>Newly instantiated output that may be used to get return value.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProtectedContext context)
        {
            if (Data == null)
            {
                SetData(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return Data;
        }

        /// <summary>
        /// Performs synchronous operation execution.
        /// </summary>
        /// <param name="progressMonitor">Active progress monitor which may be used for controlling the operation progress or canceling the operation.</param>
        /// <param name="context">Command execution context.</param>
        /// <returns>Value returned by this command as a return value (may be null if output was not connected or operation was canceled).</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (Data == null)
            {
                SetData(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return Data.Get();
        }

        /// <summary>
        /// Performs asynchronous operation execution.
        /// </summary>
        /// <param name="progressMonitor">Active progress monitor which may be used for controlling the operation progress or canceling the operation.</param>
        /// <param name="context">Command execution context.</param>
        /// <returns>Newly instantiated output that may be used to get return value.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (Data == null)
            {
                SetData(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return Data;
        }

        /// <summary>
        /// Specified command arguments.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
        /// Gets documentation for the specified parameter.
        /// </summary>
        /// <param name="paramName">Parameter name whose documentation to retrieve.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _arguments_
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
