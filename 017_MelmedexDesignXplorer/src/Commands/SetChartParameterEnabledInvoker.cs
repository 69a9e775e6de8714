#pragma warning disable 1591
#pragma warning disable 612

using Melmedex.Core.Commands;
using DataReference = Melmedex.Core.DataModel.DataReference;
using Melmedex.Core.DataModel;
using System;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.Commands
{

/// <summary>
/// Sets a chart parameter enabled property.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class SetChartParameterEnabledInvoker
{
    /// <summary>
    /// Invokes the command asynchronously.
    /// </summary>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Chart, DataReference Parameter, Boolean IsEnabled)
    {
        var invoker = new SetChartParameterEnabledInvoker();
        invoker.SetChart(Chart);
        invoker.SetParameter(Parameter);
        invoker.SetIsEnabled(IsEnabled);
        return ((IQueryContext) context).InvokeAsync(Name, invoker._args);
    }

    /// <summary>
    /// Invokes the command synchronously.
    /// </summary>
    public static void InvokeAndWait(IProtectedContext context, DataReference Chart, DataReference Parameter, Boolean IsEnabled)
    {
        var invoker = new SetChartParameterEnabledInvoker();
        invoker.SetChart(Chart);
        invoker.SetParameter(Parameter);
        invoker.SetIsEnabled(IsEnabled);
        ((IQueryContext) context).InvokeAsync(Name, invoker._args).Wait();
    }

    /// <summary>
    /// Initializes a new SetChartParameterEnabledInvoker instance.
    /// </summary>
    public static SetChartParameterEnabledInvoker Create()
    {
        return new SetChartParameterEnabledInvoker();
    }

    /// <summary>
    /// The chart object to set parameter enabled in.
    /// </summary>
    public SetChartParameterEnabledInvoker SetChart(DataReference Chart)
    {
        _args["Chart"] = Chart;
        return this;
    }

    /// <summary>
    /// The parameter to set the enabled property of.
    /// </summary>
    public SetChartParameterEnabledInvoker SetParameter(DataReference Parameter)
    {
        _args["Parameter"] = Parameter;
        return this;
    }

    /// <summary>
    /// Flags if chart parameter is enabled or not for plotting.
    /// </summary>
    public SetChartParameterEnabledInvoker SetIsEnabled(Boolean IsEnabled)
    {
        _args["IsEnabled"] = IsEnabled;
        return this;
    }

    /// <summary>
    /// Invokes the command for the specified context.
    /// </summary>
    public void InvokeAndWait(IProtectedContext context)
    {
        ((IQueryContext) context).InvokeAsync(Name, _args).Wait();
    }

    /// <summary>
    /// Invokes the command for the specified context.
    /// </summary>
    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
        return ((IQueryContext) context).InvokeAsync(Name, _args);
    }

    private ArgumentDictionary _args = new ArgumentDictionary();
    public SetChartParameterEnabledInvoker() {}

    /// <summary>
    /// The name of the underlying command: "SetChartParameterEnabled".
    /// </summary>
    public static String Name = "SetChartParameterEnabled";
}

}
