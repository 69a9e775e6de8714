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
/// Deletes a set of levels for the specified parameter.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class DeleteParameterLevelsInvoker
{
    /// <summary>
    /// Invokes the command asynchronously.
    /// </summary>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Parameter, object Indices)
    {
        var invoker = new DeleteParameterLevelsInvoker();
        invoker.SetParameter(Parameter);
        invoker.SetIndices(Indices);
        return ((IQueryContext) context).InvokeAsync(Name, invoker._args);
    }

    /// <summary>
    /// Invokes the command synchronously.
    /// </summary>
    public static void InvokeAndWait(IProtectedContext context, DataReference Parameter, object Indices)
    {
        var invoker = new DeleteParameterLevelsInvoker();
        invoker.SetParameter(Parameter);
        invoker.SetIndices(Indices);
        ((IQueryContext) context).InvokeAsync(Name, invoker._args).Wait();
    }

    /// <summary>
    /// Initializes a new DeleteParameterLevelsInvoker instance.
    /// </summary>
    public static DeleteParameterLevelsInvoker Create()
    {
        return new DeleteParameterLevelsInvoker();
    }

    /// <summary>
    /// Parameter whose levels need to be deleted.
    /// </summary>
    public DeleteParameterLevelsInvoker SetParameter(DataReference Parameter)
    {
        _args["Parameter"] = Parameter;
        return this;
    }

    /// <summary>
    /// Positions in the parameter levels collection at which the levels need to be deleted.
    /// </summary>
    public DeleteParameterLevelsInvoker SetIndices(object Indices)
    {
        _args["Indices"] = Indices;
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
    public DeleteParameterLevelsInvoker() {}

    /// <summary>
    /// The name of the underlying command: "DeleteParameterLevels".
    /// </summary>
    public static String Name = "DeleteParameterLevels";
}

}
