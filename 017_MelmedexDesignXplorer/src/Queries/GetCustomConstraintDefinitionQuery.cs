using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer;

namespace Melmedex.DesignXplorer.Queries
{

    [QueryAttribute("GetCustomConstraintDefinition", Namespace="Parameters", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationCriterion", "GetCustomConstraintDefinition")]
    public class GetCustomConstraintDefinitionQuery : IQuery
    {
        [ParameterAttribute]
        public DataReference OptimizationCriterion;

        [ParameterAttribute]
        public string ExtensionName;

        [ParameterAttribute(IsReturnValue = true, ReturnValueVariableName="customConstraintDefinition")]
        public Output<DataReference> CustomConstraintDefinition;


        public void Execute(IQueryContext context)
        {
            List<DataReference> customConstraintDefinitionList;
            using (context.ContainerReadLock(OptimizationCriterion.Container))
            {
                customConstraintDefinitionList = (List<DataReference>) context.Project.GetProperty(OptimizationCriterion, "CustomConstraintDefinitionList");
            }

            foreach (DataReference dataReference in customConstraintDefinitionList)
            {
                CustomConstraintPropertiesDataObject customConstraintPropertiesDataObject = context.Project.TryBind<CustomConstraintPropertiesDataObject>(dataReference);
                if (customConstraintPropertiesDataObject.ExtensionObjectFullName == ExtensionName)
                {
                    Output.SetIfNotNull(CustomConstraintDefinition, dataReference);
                    return;
                }
            }

            throw new ArgumentException (Message.Format("Custom Constraint Definition {0} not found in Optimization Criterion {1}.", ExtensionName, OptimizationCriterion.Name));
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) asynchronously.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="context">Query context.</param>
        /// <param name="OptimizationCriterion">Parameter.</param>
        /// <param name="ExtensionName">Extension's Name.</param>
        /// <returns>Output object that gets the DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference OptimizationCriterion, string ExtensionName)
        {
            GetCustomConstraintDefinitionQuery query = new GetCustomConstraintDefinitionQuery();
            query.SetOptimizationCriterion(OptimizationCriterion);
            query.SetExtensionName(ExtensionName);
            Output<DataReference> customConstraintDefinitionOutput = new Output<DataReference>();
            query.SetCustomConstraintDefinition(customConstraintDefinitionOutput);
            context.InvokeAsync(query);
            return customConstraintDefinitionOutput;
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) and waits until it completes.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="context">Query context.</param>
        /// <param name="OptimizationCriterion">Parameter.</param>
        /// <param name="ExtensionName">Extension's Name.</param>
        /// <returns>The DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataReference OptimizationCriterion, string ExtensionName)
        {
            GetCustomConstraintDefinitionQuery query = new GetCustomConstraintDefinitionQuery();
            query.SetOptimizationCriterion(OptimizationCriterion);
            query.SetExtensionName(ExtensionName);
            Output<DataReference> customConstraintDefinitionOutput = new Output<DataReference>();
            query.SetCustomConstraintDefinition(customConstraintDefinitionOutput);
            InvokeConfiguration invokeConfiguration= new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return customConstraintDefinitionOutput.Get();
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) asynchronously with progress monitoring.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="context">Query context.</param>
        /// <param name="progressMonitor">Progress monitor. It is used to monitor and cancel the execution of the command.
        /// <example>
        /// <para>
        /// The below code snippet demonstrates that one needs to call IDisposable.Dispose method to close the context after our work is done.
        /// IProgressMonitor implements IDisposable interface.
        /// </para>
        /// <code><![CDATA[
        /// IProgressMonitor progressMonitor = GuiCommands.CreateProgressMonitor();
        /// IQueryContext context = CommandContext.Create(Project.ScriptInterface);
        /// <command>.InvokeAsync(progressMonitor,context, ...);
        /// context.Dispose();
        /// progressMonitor.Dispose();
        /// ]]></code>
        /// </example>
        /// </param>
        /// <param name="OptimizationCriterion">Parameter.</param>
        /// <param name="ExtensionName">Extension's Name.</param>
        /// <returns>Output object that gets the DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference OptimizationCriterion, string ExtensionName)
        {
            GetCustomConstraintDefinitionQuery query = new GetCustomConstraintDefinitionQuery();
            query.SetOptimizationCriterion(OptimizationCriterion);
            query.SetExtensionName(ExtensionName);
            Output<DataReference> customConstraintDefinitionOutput = new Output<DataReference>();
            query.SetCustomConstraintDefinition(customConstraintDefinitionOutput);
            context.InvokeAsync(progressMonitor, query);
            return customConstraintDefinitionOutput;
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) asynchronously and waits for its completion with progress monitoring.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="context">Query context.</param>
        /// <param name="progressMonitor">
        /// Progress monitor. It is used to monitor and cancel the execution of the command.
        /// </param>
        /// <param name="OptimizationCriterion">Parameter.</param>
        /// <param name="ExtensionName">Extension's Name.</param>
        /// <returns>The DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference OptimizationCriterion, string ExtensionName)
        {
            GetCustomConstraintDefinitionQuery query = new GetCustomConstraintDefinitionQuery();
            query.SetOptimizationCriterion(OptimizationCriterion);
            query.SetExtensionName(ExtensionName);
            Output<DataReference> customConstraintDefinitionOutput = new Output<DataReference>();
            query.SetCustomConstraintDefinition(customConstraintDefinitionOutput);
            InvokeConfiguration invokeConfiguration= new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return customConstraintDefinitionOutput.Get();
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) asynchronously.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="context">Query context.</param>
        /// <param name="invokeConfiguration">Invoke configuration.</param>
        /// <param name="OptimizationCriterion">Parameter.</param>
        /// <param name="ExtensionName">Extension's Name.</param>
        /// <returns>Output object that gets the DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference OptimizationCriterion, string ExtensionName)
        {
            GetCustomConstraintDefinitionQuery query = new GetCustomConstraintDefinitionQuery();
            query.SetOptimizationCriterion(OptimizationCriterion);
            query.SetExtensionName(ExtensionName);
            Output<DataReference> customConstraintDefinitionOutput = new Output<DataReference>();
            query.SetCustomConstraintDefinition(customConstraintDefinitionOutput);
            context.InvokeAsync(invokeConfiguration, query);
            return customConstraintDefinitionOutput;
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) and waits until it completes.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="context">Query context.</param>
        /// <param name="invokeConfiguration">Invoke configuration.</param>
        /// <param name="OptimizationCriterion">Parameter.</param>
        /// <param name="ExtensionName">Extension's Name.</param>
        /// <returns>The DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference OptimizationCriterion, string ExtensionName)
        {
            GetCustomConstraintDefinitionQuery query = new GetCustomConstraintDefinitionQuery();
            query.SetOptimizationCriterion(OptimizationCriterion);
            query.SetExtensionName(ExtensionName);
            Output<DataReference> customConstraintDefinitionOutput = new Output<DataReference>();
            query.SetCustomConstraintDefinition(customConstraintDefinitionOutput);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return customConstraintDefinitionOutput.Get();
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) asynchronously.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="OptimizationCriterion">Parameter.</param>
        /// <param name="ExtensionName">Extension's Name.</param>
        /// <returns>Output object that gets the DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataReference OptimizationCriterion, string ExtensionName)
        {
            GetCustomConstraintDefinitionQuery query = new GetCustomConstraintDefinitionQuery();
            query.SetOptimizationCriterion(OptimizationCriterion);
            query.SetExtensionName(ExtensionName);
            Output<DataReference> customConstraintDefinitionOutput = new Output<DataReference>();
            query.SetCustomConstraintDefinition(customConstraintDefinitionOutput);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return customConstraintDefinitionOutput;
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) and waits until it completes.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="OptimizationCriterion">Parameter.</param>
        /// <param name="ExtensionName">Extension's Name.</param>
        /// <returns>The DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataReference OptimizationCriterion, string ExtensionName)
        {
            GetCustomConstraintDefinitionQuery query = new GetCustomConstraintDefinitionQuery();
            query.SetOptimizationCriterion(OptimizationCriterion);
            query.SetExtensionName(ExtensionName);
            Output<DataReference> customConstraintDefinitionOutput = new Output<DataReference>();
            query.SetCustomConstraintDefinition(customConstraintDefinitionOutput);
            InvokeConfiguration invokeConfiguration= new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return customConstraintDefinitionOutput.Get();
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) asynchronously.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="invokeConfiguration">Invoke configuration.</param>
        /// <param name="OptimizationCriterion">Parameter.</param>
        /// <param name="ExtensionName">Extension's Name.</param>
        /// <returns>Output object that gets the DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference OptimizationCriterion, string ExtensionName)
        {
            GetCustomConstraintDefinitionQuery query = new GetCustomConstraintDefinitionQuery();
            query.SetOptimizationCriterion(OptimizationCriterion);
            query.SetExtensionName(ExtensionName);
            Output<DataReference> customConstraintDefinitionOutput = new Output<DataReference>();
            query.SetCustomConstraintDefinition(customConstraintDefinitionOutput);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return customConstraintDefinitionOutput;
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) and waits until it completes.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="invokeConfiguration">Invoke configuration.</param>
        /// <param name="OptimizationCriterion">Parameter.</param>
        /// <param name="ExtensionName">Extension's Name.</param>
        /// <returns>The DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference OptimizationCriterion, string ExtensionName)
        {
            GetCustomConstraintDefinitionQuery query = new GetCustomConstraintDefinitionQuery();
            query.SetOptimizationCriterion(OptimizationCriterion);
            query.SetExtensionName(ExtensionName);
            Output<DataReference> customConstraintDefinitionOutput = new Output<DataReference>();
            query.SetCustomConstraintDefinition(customConstraintDefinitionOutput);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return customConstraintDefinitionOutput.Get();
        }

        /// <summary>
        /// Creates query instance (Parameters.GetCustomConstraintDefinition).
        /// </summary>
        /// <returns>Query instance which can be invoked using IQuery.InvokeAsync method.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetCustomConstraintDefinitionQuery Create()
        {
            return new GetCustomConstraintDefinitionQuery();
        }

        /// <summary>
        /// Create query instance (Parameters.GetCustomConstraintDefinition) with specified arguments.
        /// </summary>
        /// <returns>Query instance which can be invoked using IQuery.InvokeAsync method.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetCustomConstraintDefinitionQuery Create(DataReference OptimizationCriterion, string ExtensionName)
        {
            GetCustomConstraintDefinitionQuery query = new GetCustomConstraintDefinitionQuery();
            query.SetOptimizationCriterion(OptimizationCriterion);
            query.SetExtensionName(ExtensionName);
            Output<DataReference> customConstraintDefinitionOutput = new Output<DataReference>();
            query.SetCustomConstraintDefinition(customConstraintDefinitionOutput);
            return query;
        }

        /// <summary>
        /// Specifies the value for OptimizationCriterion parameter of Parameters.GetCustomConstraintDefinition command.
        /// </summary>
        /// <remarks>
        /// Parameter.
        /// </remarks>
        /// <param name="new_OptimizationCriterion">The value for parameter.</param>
        /// <returns>Query instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetCustomConstraintDefinitionQuery SetOptimizationCriterion(DataReference new_OptimizationCriterion)
        {
            OptimizationCriterion = new_OptimizationCriterion;
            _arguments_.Add("OptimizationCriterion");
            return this;
        }

        /// <summary>
        /// Specifies the value for ExtensionName parameter of Parameters.GetCustomConstraintDefinition command.
        /// </summary>
        /// <remarks>
        /// Extension's Name.
        /// </remarks>
        /// <param name="new_ExtensionName">The value for parameter.</param>
        /// <returns>Query instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetCustomConstraintDefinitionQuery SetExtensionName(string new_ExtensionName)
        {
            ExtensionName = new_ExtensionName;
            _arguments_.Add("ExtensionName");
            return this;
        }

        /// <summary>
        /// Specifies the value for CustomConstraintDefinition parameter of Parameters.GetCustomConstraintDefinition command.
        /// </summary>
        /// <remarks>
        /// The DataReference of the CustomConstraintProperties.
        /// </remarks>
        /// <param name="new_CustomConstraintDefinition">The value for parameter.</param>
        /// <returns>Query instance.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetCustomConstraintDefinitionQuery SetCustomConstraintDefinition(Output<DataReference> new_CustomConstraintDefinition)
        {
            CustomConstraintDefinition = new_CustomConstraintDefinition;
            _arguments_.Add("CustomConstraintDefinition");
            return this;
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) and waits until it completes.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="context">Query context.</param>
        /// <returns>The DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (CustomConstraintDefinition == null)
            {
                SetCustomConstraintDefinition(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return CustomConstraintDefinition.Get();
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) asynchronously.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="context">Query context.</param>
        /// <returns>Output object that gets the DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (CustomConstraintDefinition == null)
            {
                SetCustomConstraintDefinition(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return CustomConstraintDefinition;
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) and waits until it completes with progress monitoring.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="progressMonitor">
        /// Progress monitor. It is used to monitor and cancel the execution of the command.
        /// </param>
        /// <param name="context">Query context.</param>
        /// <returns>The DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (CustomConstraintDefinition == null)
            {
                SetCustomConstraintDefinition(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return CustomConstraintDefinition.Get();
        }

        /// <summary>
        /// Invokes query (Parameters.GetCustomConstraintDefinition) asynchronously with progress monitoring.
        /// </summary>
        /// <remarks>
        /// Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.
        ///  An exception is thrown if the entity is not found. 
        ///  <example>
        /// <para>
        /// The following example shows how the user can get a CustomConstraintProperties.
        /// </para>
        ///  <code><![CDATA[
        ///     system1 = GetSystem(Name="DOP")
        ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
        ///     optimizationModel1 = optimization1.GetModel()
        ///     outputParameter1 = optimizationModel1.GetParameter(Name="P4")
        ///     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
        ///     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName="CommonConstraintDefinition@PythonOptimizer")
        ///     customConstraintDefinition1.FeasibleTolerance = 0.02
        ///  ]]></code>
        /// </example>
        /// </remarks>
        /// <param name="progressMonitor">
        /// Progress monitor. It is used to monitor and cancel the execution of the command.
        /// </param>
        /// <param name="context">Query context.</param>
        /// <returns>Output object that gets the DataReference of the CustomConstraintProperties.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (CustomConstraintDefinition == null)
            {
                SetCustomConstraintDefinition(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return CustomConstraintDefinition;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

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

        /// <summary>
        /// Gets the documentation string for the given command arguments.
        /// </summary>
        /// <param name="paramName">Name of the parameter for which documentation string is to be returned. 
        /// If specified as empty string, documentation string for the command is returned.</param>
        /// <returns>Documentation string.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Get the DataReference of a CustomConstraintProperties entity associated with an Optimization Criterion.\r\n An exception is thrown if the entity is not found. \r\n </summary> \r\n <example>\r\n <para>\r\n The following example shows how the user can get a CustomConstraintProperties.\r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"DOP\")\r\n     optimization1 = system1.GetContainer(ComponentName=\"Optimization\")\r\n     optimizationModel1 = optimization1.GetModel()\r\n     outputParameter1 = optimizationModel1.GetParameter(Name=\"P4\")\r\n     optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()\r\n     customConstraintDefinition1 = optimizationCriterion1.GetCustomConstraintDefinition(ExtensionName=\"CommonConstraintDefinition@PythonOptimizer\")\r\n     customConstraintDefinition1.FeasibleTolerance = 0.02\r\n </code>\r\n </example>";
            }

            if (paramName == "OptimizationCriterion")
            {
                return "Parameter.";
            }
            if (paramName == "ExtensionName")
            {
                return "Extension's Name.";
            }
            if (paramName == "CustomConstraintDefinition")
            {
                return "The DataReference of the CustomConstraintProperties.";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ { get { if (_argumentsList_ == null) _argumentsList_ = new List<string>(); return _argumentsList_; } }
    }
}
