namespace Melmedex.ExternalConnectionAddin
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Xml.Schema;

    /// <summary>
    /// Returns the cell Properties for associated data entities
    /// </summary>
    [Query("GetExternalConnectionContainerDataProperties", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class GetExternalConnectionContainerDataPropertiesQuery : IQuery
    {

        /// <summary>
        /// The container to get the data reference for
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        
        /// <summary>
        /// Receives the data reference holding the properties.
        /// </summary>
        [Parameter]
        public Output<DataReference> PropertiesEntity;

        /// <summary>
        /// Executes this command..
        /// </summary>
        /// <remarks>Do not call this method directly. Instead, use the context object's
        /// InvokeAsync or InvokeAndWait extension method.</remarks>
        /// <param name="context">The execution context of this method.</param>
        /// <exception cref="System.ArgumentException">If a required argument is not specified.</exception>
        /// <exception cref="System.Exception">If another error occurs when running the command.</exception>
        public void Execute(IQueryContext context)
        {
            
            using (context.ContainerReadLock(Container))
            {
                try
                {
                    PropertiesEntity.Set(context.Project.GetDataReferencesByType(Container, Constants.cellPropertiesDataRef).First());
                }
                catch {
                    PropertiesEntity.Set(context.Project.GetDataReferencesByType(Container, Constants.ExternalConnectionRefType).First());
                }
            }
        }

        #region CommandBoilerplateCode
        /// <summary>
        /// Invokes the GetExternalConnectionContainerDataProperties query on the provided execution context.
        /// Do not await the return value to invoke the query asynchronously.
        /// </summary>
        /// <param name="context">The execution context on which to execute this query.</param>
        /// <param name="Container">The container to get the data reference for</param>
        /// <param name="PropertiesEntity">Receives the data reference holding the properties.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Core.Commands.CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var command = new GetExternalConnectionContainerDataPropertiesQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntity(PropertiesEntity);

            return context.InvokeAsync(command);
        }
        
        /// <summary>
        /// Invokes the GetExternalConnectionContainerDataProperties query on the provided execution context
        /// and waits for it to complete.
        /// </summary>
        /// <param name="context">The execution context on which to execute this query.</param>
        /// <param name="Container">The container to get the data reference for</param>
        /// <param name="PropertiesEntity">Receives the data reference holding the properties.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var command = new Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntity(PropertiesEntity);

            var invokeConfiguration = new Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        /// <summary>
        /// Invokes the GetExternalConnectionContainerDataProperties query on the provided execution context.
        /// Do not await the return value to invoke the query asynchronously.
        /// </summary>
        /// <param name="context">The execution context on which to execute this query.</param>
        /// <param name="progressMonitor">The progress monitor on which to report the progress of this command.</param>
        /// <param name="Container">The container to get the data reference for</param>
        /// <param name="PropertiesEntity">Receives the data reference holding the properties.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Core.Commands.CommandAsyncResult InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var command = new Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntity(PropertiesEntity);

            return context.InvokeAsync(progressMonitor, command);
        }
        
        /// <summary>
        /// Invokes the GetExternalConnectionContainerDataProperties query on the provided execution context
        /// and waits for it to complete.
        /// </summary>
        /// <param name="context">The execution context on which to execute this query.</param>
        /// <param name="progressMonitor">The progress monitor on which to report the progress of this command.</param>
        /// <param name="Container">The container to get the data reference for</param>
        /// <param name="PropertiesEntity">Receives the data reference holding the properties.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var command = new Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntity(PropertiesEntity);

            var invokeConfiguration = new Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        /// <summary>
        /// Invokes the GetExternalConnectionContainerDataProperties query on the provided execution context.
        /// Do not await the return value to invoke the query asynchronously.
        /// </summary>
        /// <param name="context">The execution context on which to execute this query.</param>
        /// <param name="invokeConfiguration">The invocation configuration (how this command will be invoked).</param>
        /// <param name="Container">The container to get the data reference for</param>
        /// <param name="PropertiesEntity">Receives the data reference holding the properties.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Core.Commands.CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var command = new Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntity(PropertiesEntity);

            return context.InvokeAsync(invokeConfiguration, command);
        }
        
        /// <summary>
        /// Invokes the GetExternalConnectionContainerDataProperties query on the provided execution context
        /// and waits for it to complete.
        /// </summary>
        /// <param name="context">The execution context on which to execute this query.</param>
        /// <param name="invokeConfiguration">The invocation configuration (how this command will be invoked).</param>
        /// <param name="Container">The container to get the data reference for</param>
        /// <param name="PropertiesEntity">Receives the data reference holding the properties.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var command = new Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntity(PropertiesEntity);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        /// <summary>
        /// Invokes the GetExternalConnectionContainerDataProperties query in the context of the last invoked command.
        /// Do not await the return value unless the command completely completes asynchronously.
        /// Typically used from within <see cref="InvokeAndWait(DataContainerReference,Output{DataReference})"/>.
        /// </summary>
        /// <param name="Container">The container to get the data reference for</param>
        /// <param name="PropertiesEntity">Receives the data reference holding the properties.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Core.Commands.CommandAsyncResult InvokeAsync(DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var command = new Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntity(PropertiesEntity);

            return Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
        }
        
        /// <summary>
        /// Invokes the GetExternalConnectionContainerDataProperties query in the context of the last invoked command
        /// and waits for it to complete.
        /// Typically used from within <see cref="InvokeAndWait(DataContainerReference,Output{DataReference})"/>.
        /// </summary>
        /// <param name="Container">The container to get the data reference for</param>
        /// <param name="PropertiesEntity">Receives the data reference holding the properties.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var command = new Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntity(PropertiesEntity);

            var invokeConfiguration = new Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        /// <summary>
        /// Invokes the GetExternalConnectionContainerDataProperties query in the context of the last invoked command.
        /// Do not await the return value unless the command completely completes asynchronously.
        /// Typically used from within <see cref="InvokeAndWait(InvokeConfiguration,DataContainerReference,Output{DataReference})"/>
        /// so that the (potentially modified) configuration instance is effective.
        /// </summary>
        /// <param name="invokeConfiguration">The configuration to use when invoking this command (changes how this command will be invoked).</param>
        /// <param name="Container">The container to get the data reference for</param>
        /// <param name="PropertiesEntity">Receives the data reference holding the properties.</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Core.Commands.CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var command = new Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntity(PropertiesEntity);

            return Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
        }
        
        /// <summary>
        /// Invokes the GetExternalConnectionContainerDataProperties query in the context of the last invoked command
        /// and waits for it to complete.
        /// Typically used from within <see cref="InvokeAndWait(InvokeConfiguration,DataContainerReference,Output{DataReference})"/>
        /// so that the (potentially modified) configuration instance is effective.
        /// </summary>
        /// <param name="invokeConfiguration">The configuration to use when invoking this command (changes how this command will be invoked).</param>
        /// <param name="Container">The container to get the data reference for</param>
        /// <param name="PropertiesEntity">Receives the data reference holding the properties.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var command = new Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntity(PropertiesEntity);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        /// <summary>
        /// Creates an invokable command without any arguments set.
        /// </summary>
        /// <returns></returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery Create()
        {
            return new Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery();
        }
        
        /// <summary>
        /// Creates an invokable command with the specified arguments.
        /// Not all arguments may be required; required arguments have corresponding arguments in this method.
        /// </summary>
        /// <param name="Container">The container to get the data reference for</param>
        /// <param name="PropertiesEntity">Receives the data reference holding the properties.</param>
        /// <returns></returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery Create(DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var command = new Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery();
            command.SetContainer(Container);
            command.SetPropertiesEntity(PropertiesEntity);
            return command;
        }
        
        /// <summary>
        /// Sets the value of <see cref="Container"/> parameter.
        /// </summary>
        /// <param name="new_Container">The container to get the data reference for</param>
        /// <returns>This instance set as invokeable object</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
        /// <summary>
        /// Sets the value of <see cref="PropertiesEntity"/> parameter.
        /// </summary>
        /// <param name="new_PropertiesEntity">Receives the data reference holding the properties.</param>
        /// <returns>This query instance set for invoking</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ExternalConnectionAddin.GetExternalConnectionContainerDataPropertiesQuery SetPropertiesEntity(Output<DataReference> new_PropertiesEntity)
        {
            this.PropertiesEntity = new_PropertiesEntity;
            _arguments_.Add("PropertiesEntity");
            return this;
        }

        
        /// <summary>
        /// Executes this command and waits for it to complete inside a given context.
        /// </summary>
		/// <param name="context">The context in which to execute this command</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        
        /// <summary>
        /// Executes this command asynchronously inside a given context.
        /// Do not await the return value; use the <see cref="CommandAsyncResult.Wait"/> method instead.
        /// </summary>
		/// <param name="context">The context in which to execute this command</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Core.Commands.CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(this);
        }
        
        /// <summary>
        /// Executes this command and waits for it to complete inside a given context.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor on which to report the progress of this command.</param>
		/// <param name="context">The context in which to execute this command</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        
        /// <summary>
        /// Executes this command asynchronously inside a given context.
        /// Do not await the return value; use the <see cref="CommandAsyncResult.Wait"/> method instead.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor on which to report the progress of this command.</param>
		/// <param name="context">The context in which to execute this command</param>
        /// <returns>Return value for this command.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        
        /// <summary>
        /// Arguments that were explictly specified in the script. Should include "Container" for this command to succeed.
        /// </summary>
        /// <remarks>This property should be set by a scripting interpreter that is capable of dynamically processing a script.</remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return this._argumentsList_; }
            set { this._argumentsList_ = new List<string>(value); }
        }
        
        /// <summary>
        /// Gets the documentation text for a specific parameter
        /// </summary>
        /// <param name="paramName">The name of the parameter to get documentation for</param>
        /// <returns>The documentation string</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                case "Container": return null;
                case "PropertiesEntity": return null;
                default: return null;
            }
        }
        
        /// <summary>
        /// Backing list holding parameter names of the specified arguments discovered at script processing time.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        
        /// <summary>
        /// Backing list holding parameter names of the specified arguments discovered at script processing time.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ 
        { 
            get 
            {
                if (_argumentsList_ == null) _argumentsList_ = new List<string>();
                return _argumentsList_;
            } 
        }

        /// <summary>
        /// Internal field indicating whether the ArgList processing has been completed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        #endregion

    }
}
