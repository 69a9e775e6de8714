using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;

namespace Melmedex.MELMEDEX.Queries
{
  /// <summary>
  /// <para>
  /// Determines whether the transfer can be used.
  /// </para>
  /// </summary>
  [Query("CanUseTransferData", Namespace = "MAPDL", Exposure = ExposureLevel.Framework)]
  public class CanUseTransferData : Melmedex.Core.Commands.IQuery
  {
    private Melmedex.Core.DataModel.DataReference sourceComponentTemplate = default(Melmedex.Core.DataModel.DataReference);
    private Melmedex.Core.DataModel.DataReference targetComponentTemplate = default(Melmedex.Core.DataModel.DataReference);
    private string transferName = default(string);
    private Melmedex.ProjectSchematic.SystemPropertyDictionary sourceSystemProperties = default(Melmedex.ProjectSchematic.SystemPropertyDictionary);
    private Melmedex.ProjectSchematic.SystemPropertyDictionary targetSystemProperties = default(Melmedex.ProjectSchematic.SystemPropertyDictionary);
    private List<string> transferDataTypes = default(List<string>);
    private Output<List<string>> canUseDataTypes = default(Output<List<string>>);

    [Parameter]
    public Melmedex.Core.DataModel.DataReference SourceComponentTemplate
    {
      set
      {
        this.sourceComponentTemplate = value;
      }
      get
      {
        return this.sourceComponentTemplate;
      }
    }

    [Parameter]
    public Melmedex.Core.DataModel.DataReference TargetComponentTemplate
    {
      set
      {
        this.targetComponentTemplate = value;
      }
      get
      {
        return this.targetComponentTemplate;
      }
    }

    [Parameter(IsOptional = true)]
    public string TransferName
    {
      set
      {
        this.transferName = value;
      }
      get
      {
        return this.transferName;
      }
    }

    [Parameter]
    public Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties
    {
      set
      {
        this.sourceSystemProperties = value;
      }
      get
      {
        return this.sourceSystemProperties;
      }
    }

    [Parameter]
    public Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties
    {
      set
      {
        this.targetSystemProperties = value;
      }
      get
      {
        return this.targetSystemProperties;
      }
    }

    [Parameter]
    public IEnumerable<string> TransferDataTypes
    {
      set
      {
        this.transferDataTypes = new List<string>(value);
      }
      get
      {
        return this.transferDataTypes;
      }
    }

    [Parameter(IsReturnValue = true)]
    public Output<List<string>> CanUseDataTypes
    {
      set
      {
        this.canUseDataTypes = value;
      }
      get
      {
        return this.canUseDataTypes;
      }
    }

    /// <summary>
    /// <para>
    /// Provides implementation for getting the data types that are supported by the source component and can be transferred to the target component.
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>
    /// Provides implementation for getting the data types that are supported by the source component and can be transferred to the target component.
    /// </para>
    /// </remarks>
    public void Execute(Melmedex.Core.Commands.IQueryContext context)
    {
      if (null != this.CanUseDataTypes)
      {
        this.CanUseDataTypes.Set(this.transferDataTypes);
      }
      // We should not allow Analysis Data transfer between Topology Optimization (MELMEDEX) system type and any other system type as TopologyOptimization system can have custom cell which does not have any extensions
      List<string> systemType;
      this.SourceSystemProperties.TryGetValue("SystemType", out systemType);
      if(null != this.SourceSystemProperties && systemType != null && systemType.Count > 0 && systemType[0] == "Topology Optimization (MELMEDEX)")
      {
        this.CanUseDataTypes.Set(new List<string>());
        return;
      }
      if (this.SourceComponentTemplate.Name.StartsWith("SimulationSetupCellTemplate", StringComparison.Ordinal) || this.SourceComponentTemplate.Name.StartsWith("SimulationSolutionCellTemplate", StringComparison.Ordinal))
      {
        List<string> solver;
        if (this.SourceSystemProperties.TryGetValue("SolverType", out solver))
        {
          this.CanUseDataTypes.Set(new List<string>());
          if (solver.Count > 0 && solver[0] == "MELMEDEX")
            this.CanUseDataTypes.Set(this.transferDataTypes);
        }
        if (solver != null)
          solver = null;
        if (this.SourceSystemProperties.TryGetValue("AnalysisType", out solver))
        {
          if (solver[0] == "DesignAssessment")
          {
            if (this.SourceComponentTemplate.Name.StartsWith("SimulationSetupCellTemplate", StringComparison.Ordinal) || this.SourceComponentTemplate.Name.StartsWith("SimulationSolutionCellTemplate", StringComparison.Ordinal))
            {
              this.CanUseDataTypes.Set(new List<string>());
            }
          }
        }
      }
    }

    /// <remarks>
    /// <para>
    /// This member represents an asynchronous command invocation. It initiates an invocation, but does not wait for it to finish. As a result, you can use it to start multiple invocations of the same command, which would then run in parallel depending on a given context type. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out. If you invoke a command in a native context, it is carried out immediately.
    ///</para>
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static 
    Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> 
    InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
      Melmedex.Core.DataModel.DataReference SourceComponentTemplate, 
      Melmedex.Core.DataModel.DataReference TargetComponentTemplate, 
      string TransferName, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, 
      System.Collections.Generic.IEnumerable<System.String> TransferDataTypes)
    {
      Melmedex.MELMEDEX.Queries.CanUseTransferData command = new Melmedex.MELMEDEX.Queries.CanUseTransferData();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
      command.SetCanUseDataTypes(CanUseDataTypes);
      context.InvokeAsync(command);
      return CanUseDataTypes;
    }

    /// <remarks>
    /// <para>
    /// This member represents a synchronous command invocation. It completes once the command reaches the "Succeeded", "Failed" or "Canceled" state. As a result, you can use it to initiate an invocation and wait for it to finish before resuming the remaining operations. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out, and is synchronized such that the command is completed before the next one begins execution. That is, while a command is being waited for, commands cannot begin execution. If you invoke a command in a native context, it is carried out immediately and all other commands are suspended until the invocation finishes.
    ///</para>
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static System.Collections.Generic.List<System.String> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
      Melmedex.Core.DataModel.DataReference SourceComponentTemplate, 
      Melmedex.Core.DataModel.DataReference TargetComponentTemplate, 
      string TransferName, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, 
      System.Collections.Generic.IEnumerable<System.String> TransferDataTypes)
    {
      Melmedex.MELMEDEX.Queries.CanUseTransferData command = new Melmedex.MELMEDEX.Queries.CanUseTransferData();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
      command.SetCanUseDataTypes(CanUseDataTypes);
      Melmedex.Core.Commands.InvokeConfiguration sns = new Melmedex.Core.Commands.InvokeConfiguration();
      sns.WillBeWaitedFor = true;
      context.InvokeAsync(sns, command).Wait();
      return CanUseDataTypes.Get();
    }

    /// <param name="progressMonitor">
    /// <para>
    /// The progress monitor object to use for reporting progress.
    /// </para>
    ///</param>
    /// <remarks>
    /// <para>
    /// This member represents an asynchronous command invocation. It initiates an invocation, but does not wait for it to finish. As a result, you can use it to start multiple invocations of the same command, which would then run in parallel depending on a given context type. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out. If you invoke a command in a native context, it is carried out immediately.
    ///</para>
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static 
    Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> 
    InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
      Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, 
      Melmedex.Core.DataModel.DataReference SourceComponentTemplate, 
      Melmedex.Core.DataModel.DataReference TargetComponentTemplate, 
      string TransferName, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, 
      System.Collections.Generic.IEnumerable<System.String> TransferDataTypes)
    {
      Melmedex.MELMEDEX.Queries.CanUseTransferData command = new Melmedex.MELMEDEX.Queries.CanUseTransferData();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
      command.SetCanUseDataTypes(CanUseDataTypes);
      context.InvokeAsync(progressMonitor, command);
      return CanUseDataTypes;
    }

    /// <param name="progressMonitor">
    /// <para>
    /// The progress monitor object to use for reporting progress.
    /// </para>
    ///</param>
    /// <remarks>
    /// <para>
    /// This member represents a synchronous command invocation. It completes once the command reaches the "Succeeded", "Failed" or "Canceled" state. As a result, you can use it to initiate an invocation and wait for it to finish before resuming the remaining operations. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out, and is synchronized such that the command is completed before the next one begins execution. That is, while a command is being waited for, commands cannot begin execution. If you invoke a command in a native context, it is carried out immediately and all other commands are suspended until the invocation finishes.
    ///</para>
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static System.Collections.Generic.List<System.String> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
      Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, 
      Melmedex.Core.DataModel.DataReference SourceComponentTemplate, 
      Melmedex.Core.DataModel.DataReference TargetComponentTemplate, 
      string TransferName, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, 
      System.Collections.Generic.IEnumerable<System.String> TransferDataTypes)
    {
      Melmedex.MELMEDEX.Queries.CanUseTransferData command = new Melmedex.MELMEDEX.Queries.CanUseTransferData();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
      command.SetCanUseDataTypes(CanUseDataTypes);
      Melmedex.Core.Commands.InvokeConfiguration sns = new Melmedex.Core.Commands.InvokeConfiguration();
      sns.WillBeWaitedFor = true;
      sns.ProgressMonitor = progressMonitor;
      context.InvokeAsync(sns, command).Wait();
      return CanUseDataTypes.Get();
    }

    /// <param name="invokeConfiguration">
    /// <para>
    /// The invocation configuration object.
    /// </para>
    ///</param>
    /// <remarks>
    /// <para>
    /// This member represents an asynchronous command invocation. It initiates an invocation, but does not wait for it to finish. As a result, you can use it to start multiple invocations of the same command, which would then run in parallel depending on a given context type. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out. If you invoke a command in a native context, it is carried out immediately.
    ///</para>
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static 
    Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> 
    InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
      Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, 
      Melmedex.Core.DataModel.DataReference SourceComponentTemplate, 
      Melmedex.Core.DataModel.DataReference TargetComponentTemplate, 
      string TransferName, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, 
      System.Collections.Generic.IEnumerable<System.String> TransferDataTypes)
    {
      Melmedex.MELMEDEX.Queries.CanUseTransferData command = new Melmedex.MELMEDEX.Queries.CanUseTransferData();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
      command.SetCanUseDataTypes(CanUseDataTypes);
      context.InvokeAsync(invokeConfiguration, command);
      return CanUseDataTypes;
    }

    /// <param name="invokeConfiguration">
    /// <para>
    /// The invocation configuration object.
    /// </para>
    ///</param>
    /// <remarks>
    /// <para>
    /// This member represents a synchronous command invocation. It completes once the command reaches the "Succeeded", "Failed" or "Canceled" state. As a result, you can use it to initiate an invocation and wait for it to finish before resuming the remaining operations. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out, and is synchronized such that the command is completed before the next one begins execution. That is, while a command is being waited for, commands cannot begin execution. If you invoke a command in a native context, it is carried out immediately and all other commands are suspended until the invocation finishes.
    ///</para>
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static System.Collections.Generic.List<System.String> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
      Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, 
      Melmedex.Core.DataModel.DataReference SourceComponentTemplate, 
      Melmedex.Core.DataModel.DataReference TargetComponentTemplate, 
      string TransferName, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, 
      System.Collections.Generic.IEnumerable<System.String> TransferDataTypes)
    {
      Melmedex.MELMEDEX.Queries.CanUseTransferData command = new Melmedex.MELMEDEX.Queries.CanUseTransferData();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
      command.SetCanUseDataTypes(CanUseDataTypes);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, command).Wait();
      return CanUseDataTypes.Get();
    }
    /// <remarks>
    /// <para>
    /// This member represents an asynchronous command invocation in the current command context. It initiates an invocation, but does not wait for it to finish. As a result, you can use it to start multiple invocations of the same command, which would then run in parallel depending on a given context type. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out. If you invoke a command in a native context, it is carried out immediately.
    ///</para>
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static 
    Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> 
    InvokeAsync(
      Melmedex.Core.DataModel.DataReference SourceComponentTemplate, 
      Melmedex.Core.DataModel.DataReference TargetComponentTemplate, 
      string TransferName, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, 
      System.Collections.Generic.IEnumerable<System.String> TransferDataTypes)
    {
      Melmedex.MELMEDEX.Queries.CanUseTransferData command = new Melmedex.MELMEDEX.Queries.CanUseTransferData();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
      command.SetCanUseDataTypes(CanUseDataTypes);
      Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
      return CanUseDataTypes;
    }

    /// <remarks>
    /// <para>
    /// This member represents a synchronous command invocation in the current command context. It completes once the command reaches the "Succeeded", "Failed" or "Canceled" state. As a result, you can use it to initiate an invocation and wait for it to finish before resuming the remaining operations. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out, and is synchronized such that the command is completed before the next one begins execution. That is, while a command is being waited for, commands cannot begin execution. If you invoke a command in a native context, it is carried out immediately and all other commands are suspended until the invocation finishes.
    ///</para>
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static System.Collections.Generic.List<System.String> InvokeAndWait(
      Melmedex.Core.DataModel.DataReference SourceComponentTemplate, 
      Melmedex.Core.DataModel.DataReference TargetComponentTemplate, 
      string TransferName, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, 
      System.Collections.Generic.IEnumerable<System.String> TransferDataTypes)
    {
      Melmedex.MELMEDEX.Queries.CanUseTransferData command = new Melmedex.MELMEDEX.Queries.CanUseTransferData();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
      command.SetCanUseDataTypes(CanUseDataTypes);
      Melmedex.Core.Commands.InvokeConfiguration sns = new Melmedex.Core.Commands.InvokeConfiguration();
      sns.WillBeWaitedFor = true;
      Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(sns, command).Wait();
      return CanUseDataTypes.Get();
    }

    /// <param name="invokeConfiguration">
    /// <para>
    /// The invocation configuration object.
    /// </para>
    ///</param>
    /// <remarks>
    /// <para>
    /// This member represents an asynchronous command invocation in the current command context. It initiates an invocation, but does not wait for it to finish. As a result, you can use it to start multiple invocations of the same command, which would then run in parallel depending on a given context type. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out. If you invoke a command in a native context, it is carried out immediately.
    ///</para>
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static 
    Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> 
    InvokeAsync(
      Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, 
      Melmedex.Core.DataModel.DataReference SourceComponentTemplate, 
      Melmedex.Core.DataModel.DataReference TargetComponentTemplate, 
      string TransferName, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, 
      System.Collections.Generic.IEnumerable<System.String> TransferDataTypes)
    {
      Melmedex.MELMEDEX.Queries.CanUseTransferData command = new Melmedex.MELMEDEX.Queries.CanUseTransferData();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
      command.SetCanUseDataTypes(CanUseDataTypes);
      Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
      return CanUseDataTypes;
    }

    /// <param name="invokeConfiguration">
    /// <para>
    /// The invocation configuration object.
    /// </para>
    ///</param>
    /// <remarks>
    /// <para>
    /// This member represents a synchronous command invocation in the current command context. It completes once the command reaches the "Succeeded", "Failed" or "Canceled" state. As a result, you can use it to initiate an invocation and wait for it to finish before resuming the remaining operations. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out, and is synchronized such that the command is completed before the next one begins execution. That is, while a command is being waited for, commands cannot begin execution. If you invoke a command in a native context, it is carried out immediately and all other commands are suspended until the invocation finishes.
    ///</para>
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static System.Collections.Generic.List<System.String> InvokeAndWait(
      Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, 
      Melmedex.Core.DataModel.DataReference SourceComponentTemplate, 
      Melmedex.Core.DataModel.DataReference TargetComponentTemplate, 
      string TransferName, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, 
      System.Collections.Generic.IEnumerable<System.String> TransferDataTypes)
    {
      Melmedex.MELMEDEX.Queries.CanUseTransferData command = new Melmedex.MELMEDEX.Queries.CanUseTransferData();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
      command.SetCanUseDataTypes(CanUseDataTypes);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
      return CanUseDataTypes.Get();
    }
    /// <summary>
    /// <para>
    /// Creates and returns a new instance of query.
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static 
    Melmedex.MELMEDEX.Queries.CanUseTransferData 
    Create()
    {
      return 
      new Melmedex.MELMEDEX.Queries.CanUseTransferData();
    }

    /// <summary>
    /// <para>
    /// Creates and returns a new instance of query, configuring mandatory parameters as well.
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static 
    Melmedex.MELMEDEX.Queries.CanUseTransferData 
    Create(Melmedex.Core.DataModel.DataReference SourceComponentTemplate, 
      Melmedex.Core.DataModel.DataReference TargetComponentTemplate, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, 
      System.Collections.Generic.IEnumerable<System.String> TransferDataTypes)
    {
      Melmedex.MELMEDEX.Queries.CanUseTransferData command = new Melmedex.MELMEDEX.Queries.CanUseTransferData();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
      command.SetCanUseDataTypes(CanUseDataTypes);
      return 
      command;
    }

    /// <summary>
    /// <para>
    /// Creates and returns a new instance of query, configuring mandatory parameters as well.
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static 
    Melmedex.MELMEDEX.Queries.CanUseTransferData 
    Create(Melmedex.Core.DataModel.DataReference SourceComponentTemplate, 
      Melmedex.Core.DataModel.DataReference TargetComponentTemplate, 
      string TransferName, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, 
      Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, 
      System.Collections.Generic.IEnumerable<System.String> TransferDataTypes)
    {
      Melmedex.MELMEDEX.Queries.CanUseTransferData command = new Melmedex.MELMEDEX.Queries.CanUseTransferData();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
      command.SetCanUseDataTypes(CanUseDataTypes);
      return 
      command;
    }

    /// <summary>
    /// <para>
    /// As with all other commands in this library, this method can be used to set the parameters of this command in a fluent interface manner using method chaining.
    /// This method is equivalent to setting the default value for member "SourceComponentTemplate".
    /// </para>
    /// <para>
    /// The default value to set.
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public 
    Melmedex.MELMEDEX.Queries.CanUseTransferData 
    SetSourceComponentTemplate(Melmedex.Core.DataModel.DataReference new_SourceComponentTemplate)
    {
      this.SourceComponentTemplate = new_SourceComponentTemplate;
      this._arguments_.Add("SourceComponentTemplate");
      return 
      this;
    }

    /// <summary>
    /// <para>
    /// As with all other commands in this library, this method can be used to set the parameters of this command in a fluent interface manner using method chaining.
    /// This method is equivalent to setting the default value for member "TargetComponentTemplate".
    /// </para>
    /// <para>
    /// The default value to set.
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public 
    Melmedex.MELMEDEX.Queries.CanUseTransferData 
    SetTargetComponentTemplate(Melmedex.Core.DataModel.DataReference new_TargetComponentTemplate)
    {
      this.TargetComponentTemplate = new_TargetComponentTemplate;
      this._arguments_.Add("TargetComponentTemplate");
      return 
      this;
    }

    /// <summary>
    /// <para>
    /// As with all other commands in this library, this method can be used to set the parameters of this command in a fluent interface manner using method chaining.
    /// This method is equivalent to setting the default value for member "TransferName".
    /// </para>
    /// <para>
    /// The default value to set.
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public 
    Melmedex.MELMEDEX.Queries.CanUseTransferData 
    SetTransferName(string new_TransferName)
    {
      this.TransferName = new_TransferName;
      this._arguments_.Add("TransferName");
      return 
      this;
    }

    /// <summary>
    /// <para>
    /// As with all other commands in this library, this method can be used to set the parameters of this command in a fluent interface manner using method chaining.
    /// This method is equivalent to setting the default value for member "SourceSystemProperties".
    /// </para>
    /// <para>
    /// The default value to set.
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public 
    Melmedex.MELMEDEX.Queries.CanUseTransferData 
    SetSourceSystemProperties(Melmedex.ProjectSchematic.SystemPropertyDictionary new_SourceSystemProperties)
    {
      this.SourceSystemProperties = new_SourceSystemProperties;
      this._arguments_.Add("SourceSystemProperties");
      return 
      this;
    }

    /// <summary>
    /// <para>
    /// As with all other commands in this library, this method can be used to set the parameters of this command in a fluent interface manner using method chaining.
    /// This method is equivalent to setting the default value for member "TargetSystemProperties".
    /// </para>
    /// <para>
    /// The default value to set.
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public 
    Melmedex.MELMEDEX.Queries.CanUseTransferData 
    SetTargetSystemProperties(Melmedex.ProjectSchematic.SystemPropertyDictionary new_TargetSystemProperties)
    {
      this.TargetSystemProperties = new_TargetSystemProperties;
      this._arguments_.Add("TargetSystemProperties");
      return 
      this;
    }

    /// <summary>
    /// <para>
    /// As with all other commands in this library, this method can be used to set the parameters of this command in a fluent interface manner using method chaining.
    /// This method is equivalent to setting the default value for member "TransferDataTypes".
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public 
    Melmedex.MELMEDEX.Queries.CanUseTransferData 
    SetTransferDataTypes(IEnumerable<string> new_TransferDataTypes)
    {
      this.TransferDataTypes = new_TransferDataTypes;
      this._arguments_.Add("TransferDataTypes");
      return 
      this;
    }

    /// <summary>
    /// <para>
    /// As with all other commands in this library, this method can be used to set the parameters of this command in a fluent interface manner using method chaining.
    /// This method is equivalent to setting the default value for member "CanUseDataTypes".
    /// </para>
    /// <para>
    /// The output variable set by this command execution.
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public 
    Melmedex.MELMEDEX.Queries.CanUseTransferData 
    SetCanUseDataTypes(Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> new_CanUseDataTypes)
    {
      this.CanUseDataTypes = new_CanUseDataTypes;
      this._arguments_.Add("CanUseDataTypes");
      return 
      this;
    }

    /// <summary>
    /// <para>
    /// This member represents a synchronous command invocation. It completes once the command reaches the "Succeeded", "Failed" or "Canceled" state. As a result, you can use it to initiate an invocation and wait for it to finish before resuming the remaining operations. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out, and is synchronized such that the command is completed before the next one begins execution. That is, while a command is being waited for, commands cannot begin execution. If you invoke a command in a native context, it is carried out immediately and all other commands are suspended until the invocation finishes. If you did not set an output parameter value, this method will create a default output instance and then return it's inner value.
    /// </para>
    /// <param name="context">
    /// The context to use for invoking this command.
    /// </param>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public System.Collections.Generic.List<System.String> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
    {
      if (null == this.CanUseDataTypes)
      {
        this.SetCanUseDataTypes(new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>());
      }
      context.InvokeAsync(this).Wait();
      return CanUseDataTypes.Get();
    }

    /// <summary>
    /// <para>
    /// This member represents an asynchronous command invocation. It initiates an invocation, but does not wait for it to finish. As a result, you can use it to start multiple invocations of the same command, which would then run in parallel depending on a given context type. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out. If you invoke a command in a native context, it is carried out immediately. If you did not set an output parameter value, this method will create a default output instance and then return it.
    /// </para>
    /// <param name="context">
    /// The context to use for invoking this command.
    /// </param>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
    {
      if (null == this.CanUseDataTypes)
      {
        this.SetCanUseDataTypes(new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>());
      }
      context.InvokeAsync(this);
      return this.CanUseDataTypes;
    }

    /// <summary>
    /// <para>
    /// This member represents a synchronous command invocation. It completes once the command reaches the "Succeeded", "Failed" or "Canceled" state. As a result, you can use it to initiate an invocation and wait for it to finish before resuming the remaining operations. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out, and is synchronized such that the command is completed before the next one begins execution. That is, while a command is being waited for, commands cannot begin execution. If you invoke a command in a native context, it is carried out immediately and all other commands are suspended until the invocation finishes. If you did not set an output parameter value, this method will create a default output instance and then return it's inner value.
    /// </para>
    /// <param name="progressMonitor">
    /// The progress monitor object to use for reporting progress.
    /// </param>
    /// <param name="context">
    /// The context to use for invoking this command.
    /// </param>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public System.Collections.Generic.List<System.String> InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
    {
      if (null == this.CanUseDataTypes)
      {
        this.SetCanUseDataTypes(new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>());
      }
      context.InvokeAsync(progressMonitor, this).Wait();
      return CanUseDataTypes.Get();
    }

    /// <summary>
    /// <para>
    /// This member represents an asynchronous command invocation. It initiates an invocation, but does not wait for it to finish. As a result, you can use it to start multiple invocations of the same command, which would then run in parallel depending on a given context type. If you invoke a command in an active command context, it is scheduled for execution in that context and will begin once all previously initiated commands are carried out. If you invoke a command in a native context, it is carried out immediately. If you did not set an output parameter value, this method will create a default output instance and then return it.
    /// </para>
    /// <param name="progressMonitor">
    /// The progress monitor object to use for reporting progress.
    /// </param>
    /// <param name="context">
    /// The context to use for invoking this command.
    /// </param>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
    {
      if (null == this.CanUseDataTypes)
      {
        this.SetCanUseDataTypes(new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>());
      }
      context.InvokeAsync(progressMonitor, this);
      return this.CanUseDataTypes;
    }

    /// <summary>
    /// <para>
    /// Provides access to the list of arguments that were used to construct this command.
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public System.Collections.Generic.IEnumerable<System.String> _SpecifiedArguments_
    {
      set
      {
        this._argumentsList_ = new System.Collections.Generic.List<System.String>(value);
      }
      get
      {
        return this._argumentsList_;
      }
    }

    /// <summary>
    /// <para>
    /// Provides access to documentation attached to this command's parameters.
    /// </para>
    /// <param name="paramName">Name of the parameter you want the documentation for. Specifying an empty string for name will cause method to return type/class summary.</param>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
      if (paramName.Length == 0)
      {
        return @"<summary>
 
 </summary>";
      }
      if (paramName == "SourceComponentTemplate")
      {
        return @"";
      }
      if (paramName == "TargetComponentTemplate")
      {
        return @"";
      }
      if (paramName == "TransferName")
      {
        return @"";
      }
      if (paramName == "CanUseDataTypes")
      {
        return @"";
      }
      return null;
    }

    /// <summary>
    /// <para>
    /// This is a protected member and should not be used. This member is an internal part of framework's operation and its name, behavior or existence can change at any time.
    /// A collection of parameter names that are specified when this instance of the command is created manually.
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private System.Collections.Generic.List<string> _arguments_
    {
      get
      {
        if (null == this._argumentsList_)
        {
          this._argumentsList_ = new System.Collections.Generic.List<System.String>();
        }
        return 
        this._argumentsList_;
      }
    }

    /// <summary>
    /// <para>
    /// This is a protected member and should not be used. This member is an internal part of framework's operation and its name, behavior or existence can change at any time.
    /// When true, this flag denotes that the argument provided for this command is marked to be an argument list.
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;

    /// <summary>
    /// <para>
    /// This is a protected member and should not be used. This member is an internal part of framework's operation and its name, behavior or existence can change at any time.
    /// </para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private System.Collections.Generic.List<System.String> _argumentsList_;
  }
}
