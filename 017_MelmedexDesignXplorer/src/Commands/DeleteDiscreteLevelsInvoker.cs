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
/// Deletes the list of discrete levels specified.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class DeleteDiscreteLevelsInvoker
{
    /// <summary>
    /// Invokes the command asynchronously.
    /// </summary>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Parameter, object DiscreteLevels)
    {
        var invoker = new DeleteDiscreteLevelsInvoker();
        invoker.SetParameter(Parameter);
        invoker.SetDiscreteLevels(DiscreteLevels);
        return ((IQueryContext) context).InvokeAsync(Name, invoker._args);
    }

    /// <summary>
    /// Invokes the command synchronously.
    /// </summary>
    public static void InvokeAndWait(IProtectedContext context, DataReference Parameter, object DiscreteLevels)
    {
        var invoker = new DeleteDiscreteLevelsInvoker();
        invoker.SetParameter(Parameter);
        invoker.SetDiscreteLevels(DiscreteLevels);
        ((IQueryContext) context).InvokeAsync(Name, invoker._args).Wait();
    }

    /// <summary>
    /// Initializes a new DeleteDiscreteLevelsInvoker instance.
    /// </summary>
    public static DeleteDiscreteLevelsInvoker Create()
    {
        return new DeleteDiscreteLevelsInvoker();
    }

    /// <summary>
    /// Parameter whose level needs to be set.
    /// </summary>
    public DeleteDiscreteLevelsInvoker SetParameter(DataReference Parameter)
    {
        _args["Parameter"] = Parameter;
        return this;
    }

    /// <summary>
    /// Position in the parameter levels collection at which the discrete level needs to be deleted.
    /// </summary>
    public DeleteDiscreteLevelsInvoker SetDiscreteLevels(object DiscreteLevels)
    {
        _args["DiscreteLevels"] = DiscreteLevels;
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
    public DeleteDiscreteLevelsInvoker() {}

    /// <summary>
    /// The name of the underlying command: "DeleteDiscreteLevels".
    /// </summary>
    public static String Name = "DeleteDiscreteLevels";
}

}
