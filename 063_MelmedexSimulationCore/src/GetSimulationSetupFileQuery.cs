using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using System.CodeDom.Compiler;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Query to return the reference to the container's MechanicalSetupFile data entity.
    /// </summary>
    [Query("GetMechanicalSetupFile", Exposure = ExposureLevel.None, Namespace = "Mechanical", DeprecatedAlias = "GetSimulationSetupFile")]
    [DataContainerMethodForJournalingAttribute("Melmedex.Simulation.Core.Addin:SimulationSetup", "GetMechanicalSetupFile")]
    public class GetSimulationSetupFileQuery: IQuery
    {
        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// A reference to the requested MechanicalSetupFile data entity.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;
        
        #region command execution body

         /// <summary>
         /// Execute our query command.
         /// </summary>
         public void Execute(IQueryContext context)
       {
           using (context.ContainerReadLock(Container))
            {
                // do we have a datamodle link for this component ? if so return it
                List<DataReference> datamodelLinkReferences = context.Project.GetDataReferencesByType(Container, "SimulationSetupFile");
                foreach (var datamodelLinkReference in datamodelLinkReferences)
                {
                    DataEntity.Set(datamodelLinkReference);
                    return;
                }
            }
             // if we dod not find it we can throw an exception
             throw new ArgumentException(Message.Format("{0} does not contain the required entity type {1}.", Container.Name, "SimulationSetupFile"));
       }
        #endregion
        #region generated methods
        
        /// <summary>
        /// Calls GetSimulationSetupFile with the provided arguments without waiting for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var Command = new GetSimulationSetupFileQuery();
            Command.SetContainer(Container);
            
            var DataEntity = new Output<DataReference>();
            Command.SetDataEntity(DataEntity);            
            context.InvokeAsync(Command);
            
            return DataEntity;
        }
        /// <summary>
        /// Calls GetSimulationSetupFile with the provided arguments and waits for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var Command = new GetSimulationSetupFileQuery();
            Command.SetContainer(Container);
            
            var DataEntity = new Output<DataReference>();
            Command.SetDataEntity(DataEntity);            
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, Command).Wait();        
            return DataEntity.Get();
        }

        /// <summary>
        /// Calls GetSimulationSetupFile with the provided arguments without waiting for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var Command = new GetSimulationSetupFileQuery();
            Command.SetContainer(Container);
            
            var DataEntity = new Output<DataReference>();
            Command.SetDataEntity(DataEntity);            
            context.InvokeAsync(progressMonitor, Command);
            
            return DataEntity;
        }
        /// <summary>
        /// Calls GetSimulationSetupFile with the provided arguments and waits for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var Command = new GetSimulationSetupFileQuery();
            Command.SetContainer(Container);
            
            var DataEntity = new Output<DataReference>();
            Command.SetDataEntity(DataEntity);            
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, Command).Wait();        
            return DataEntity.Get();
        }

        /// <summary>
        /// Calls GetSimulationSetupFile with the provided arguments and the provided invocation configuration without waiting for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var Command = new GetSimulationSetupFileQuery();
            Command.SetContainer(Container);
            
            var DataEntity = new Output<DataReference>();
            Command.SetDataEntity(DataEntity);            
            context.InvokeAsync(invokeConfiguration, Command);
            
            return DataEntity;
        }
        /// <summary>
        /// Calls GetSimulationSetupFile with the provided arguments and waits for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var Command = new GetSimulationSetupFileQuery();
            Command.SetContainer(Container);
            
            var DataEntity = new Output<DataReference>();
            Command.SetDataEntity(DataEntity);            
            var localInvokeConfig = invokeConfiguration.Clone();
            localInvokeConfig.WillBeWaitedFor = true;            
            context.InvokeAsync(localInvokeConfig, Command).Wait();        
            return DataEntity.Get();
        }
        /// <summary>
        /// Calls GetSimulationSetupFile with the provided arguments using the default invoke context
        /// <para>without waiting for a return from the server.
        /// </para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            var Command = new GetSimulationSetupFileQuery();
            Command.SetContainer(Container);
            
            var DataEntity = new Output<DataReference>();
            Command.SetDataEntity(DataEntity);            
        CurrentContext.AsQueryContext.InvokeAsync(Command);
            
            return DataEntity;
        }
        /// <summary>
        /// Calls GetSimulationSetupFile with the default invoke context and waits for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            var Command = new GetSimulationSetupFileQuery();
            Command.SetContainer(Container);
            
            var DataEntity = new Output<DataReference>();
            Command.SetDataEntity(DataEntity);            
        CurrentContext.AsQueryContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, Command).Wait();        
            return DataEntity.Get();
        }
        /// <summary>
        /// Calls GetSimulationSetupFile with the default invoke context and invocation configuration without waiting for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var Command = new GetSimulationSetupFileQuery();
            Command.SetContainer(Container);
            
            var DataEntity = new Output<DataReference>();
            Command.SetDataEntity(DataEntity);            
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, Command);
            
            return DataEntity;
        }
        /// <summary>
        /// Calls GetSimulationSetupFile with the default invoke context and waits for a return from the server.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var Command = new GetSimulationSetupFileQuery();
            Command.SetContainer(Container);
            
            var DataEntity = new Output<DataReference>();
            Command.SetDataEntity(DataEntity);            
            var localInvokeConfig = invokeConfiguration.Clone();
            localInvokeConfig.WillBeWaitedFor = true;            
            CurrentContext.AsQueryContext.InvokeAsync(localInvokeConfig, Command).Wait();        
            return DataEntity.Get();
        }

        /// <summary>
        /// Creates a command that will get simulation setup file.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSimulationSetupFileQuery Create()
        {
            return new GetSimulationSetupFileQuery();
        }
        
        /// <summary>
        /// Creates a command that will get simulation setup file.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSimulationSetupFileQuery Create(DataContainerReference Container)
        {
            var ret = new GetSimulationSetupFileQuery();
            ret.SetContainer(Container);
            
            var DataEntity = new Output<DataReference>();
            ret.SetDataEntity(DataEntity);
            return ret;
        }
        /// <summary>
        /// Sets the value of the Container parameter into this command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSimulationSetupFileQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
        /// <summary>
        /// Sets the value of the DataEntity parameter into this command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSimulationSetupFileQuery SetDataEntity(Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }
        /// <summary>
        /// Execute this command fully.
        /// <para>This method will block until the command has completed, or an exception occurs</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (this.DataEntity == null)
                this.SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(this).Wait();
            return this.DataEntity.Get();
        }
        /// <summary>
        /// Execute this command.
        /// <para>This method returns immediately, but the output (if any) will not be available</para>
        /// <para>until the command has completed on the server.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (this.DataEntity == null)
                this.SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(this);
            return this.DataEntity;
        }
        /// <summary>
        /// Execute this command fully with a progress monitor.
        /// <para>This method will block until the command has completed, or an exception occurs</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.DataEntity == null)
                this.SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.DataEntity.Get();
        }
        /// <summary>
        /// Execute this command with a progress monitor.
        /// <para>This method returns immediately, but the output (if any) will not be available</para>
        /// <para>until the command has completed on the server.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.DataEntity == null)
                this.SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this);
            return this.DataEntity;
        }

        /// <summary>
        /// List of arguments that were actually specified in the argument list of this command.
        /// <para>This ordered collection of argument names controls how the command will 
        /// be invoked on the server. The server will see calls as if the caller did not
        /// specify any optional arguments that were not listed here.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }
        /// <summary>
        /// Returns the documentation string for the specified parameter.
        /// <para>If you specify the empty string for the param name, the documentaiton for the entire
        /// </para>
        /// <para>command will be returned.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n Query to return the reference to the container's MechanicalSetupFile data entity.\r\n </summary>";
            if (paramName == "Container")
                return "Reference to the owning container.";
            if (paramName == "DataEntity")
                return "A reference to the requested MechanicalSetupFile data entity.";
            return null;
        }
        #endregion
        #region private details for implementation of additional commands

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _argumentsList_;

        /// <summary>
        /// List of arguments that were actually specified in the argument list of this command.
        /// <para>This ordered collection of argument names controls how the command will 
        /// be invoked on the server. The server will see calls as if the caller did not
        /// specify any optional arguments that were not listed here.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
        #endregion

    }

}
// END of File
