using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using System.Resources;
using Melmedex.Core;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.Queries
{

[Query("DirectOptimCanUseTransferData", Namespace = "Parameters", Exposure=ExposureLevel.Client)]
public class DirectOptimCanUseTransferDataQuery : BaseTransferDataQuery
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private System.Collections.Generic.List<System.String> _argumentsList_;
    
    public override void Execute(Melmedex.Core.Commands.IQueryContext context)
    {
        //Check for specific transfer names:
        if (TransferName == "DesignPointsDataTransfer" &&
            (SourceComponentTemplate.Name == "DXDOECellTemplate" ||
             SourceComponentTemplate.Name == "DXDOECellForSixSigmaTemplate" ||
             SourceComponentTemplate.Name == "DXResponseSurfaceCellTemplate" ||
             SourceComponentTemplate.Name == "DXResponseSurfaceCellForSixSigmaTemplate" ||
             SourceComponentTemplate.Name == "DXCorrelationCellTemplate"))
        {
            //Add to the can use list - this should always happen.
            CanUseDataTypes.Set(new List<string> { TransferName });
            //Do not continue executing the query, leave when done.
            return;
        }

        //Execute the original query:
        base.Execute(context);
    }
    
    /// <summary>
    /// Invokes the command with default configuration and no progress monitoring.
    /// </summary>
    /// <param name="context"> The query context used to invoke the command. </param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
    {
        var command = new DirectOptimCanUseTransferDataQuery();
        return context.InvokeAsync(command);
    }

    /// <summary>
    /// Invokes the command and waits for the result with default configuration and no progress monitoring.
    /// </summary>
    /// <param name="context"> The query context used to invoke the command. </param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
    {
        var command = new DirectOptimCanUseTransferDataQuery();
        Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
        configuration.WillBeWaitedFor = true;
        context.InvokeAsync(configuration, command).Wait();
    }
    
    /// <summary>
    /// Invokes the command with default configuration.
    /// </summary>
    /// <param name="context"> The query context used to invoke the command. </param>
    /// <param name="progressMonitor"> The progress monitor. </param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
    {
        var command = new DirectOptimCanUseTransferDataQuery();
        return context.InvokeAsync(progressMonitor, command);
    }

    /// <summary>
    /// Invokes the command and waits for the result with default configuration.
    /// </summary>
    /// <param name="context"> The query context used to invoke the command. </param>
    /// <param name="progressMonitor"> The progress monitor. </param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
    {
        var command = new DirectOptimCanUseTransferDataQuery();
        Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
        configuration.WillBeWaitedFor = true;
        configuration.ProgressMonitor = progressMonitor;
        context.InvokeAsync(configuration, command).Wait();
    }
    
    /// <summary>
    /// Invokes the command with no progress monitoring.
    /// </summary>
    /// <param name="context"> The query context used to invoke the command. </param>
    /// <param name="invokeConfiguration"> The invoke configuration. </param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
    {
        var command = new DirectOptimCanUseTransferDataQuery();
        return context.InvokeAsync(invokeConfiguration, command);
    }

    /// <summary>
    /// Invokes the command and waits for the result with no progress monitoring.
    /// </summary>
    /// <param name="context"> The query context used to invoke the command. </param>
    /// <param name="invokeConfiguration"> The invoke configuration. </param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
    {
        var command = new DirectOptimCanUseTransferDataQuery();
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfiguration, command).Wait();
    }

    /// <summary>
    /// Invokes the command with default configuration and no progress monitoring.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync()
    {
        var command = new DirectOptimCanUseTransferDataQuery();
        return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
    }

    /// <summary>
    /// Invokes the command and waits for the result with default configuration and no progress monitoring.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait()
    {
        var command = new DirectOptimCanUseTransferDataQuery();
        Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
        configuration.WillBeWaitedFor = true;
        Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(configuration, command).Wait();
    }
    
    /// <summary>
    /// Invokes the command with no progress monitoring.
    /// </summary>
    /// <param name="invokeConfiguration"> The invoke configuration. </param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
    {
        var command = new DirectOptimCanUseTransferDataQuery();
        return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
    }

    /// <summary>
    /// Invokes the command and waits for the result with no progress monitoring.
    /// </summary>
    /// <param name="invokeConfiguration"> The invoke configuration. </param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
    {
        var command = new DirectOptimCanUseTransferDataQuery();
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
    }
    
    /// <summary>
    /// Creates a new DirectOptimCanUseTransferDataQuery instance.
    /// </summary>
    /// <returns> A new DirectOptimCanUseTransferDataQuery instance. </returns>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DirectOptimCanUseTransferDataQuery Create()
    {
        return new DirectOptimCanUseTransferDataQuery();
    }
    
    /// <summary>
    /// Gets or sets the specified arguments.
    /// </summary>
    /// <value> The specified arguments. </value>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public System.Collections.Generic.IEnumerable<System.String> _SpecifiedArguments_
    {
        get
        {
            return _argumentsList_;
        }
        set
        {
            _argumentsList_ = new System.Collections.Generic.List<string>(value);
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
        return null;
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private System.Collections.Generic.List<System.String> _arguments_
    {
        get
        {
            if (_argumentsList_ == null)
            {
                _argumentsList_ = new System.Collections.Generic.List<System.String>();
            }
            return _argumentsList_;
        }
    }
}

}
