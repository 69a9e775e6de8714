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
/// Creates a level for the specified parameter.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CreateParameterLevelInvoker
{
    /// <summary>
    /// Invokes the command asynchronously.
    /// </summary>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Parameter, string Value)
    {
        var invoker = new CreateParameterLevelInvoker();
        invoker.SetParameter(Parameter);
        invoker.SetValue(Value);
        return ((IQueryContext) context).InvokeAsync(Name, invoker._args);
    }

    /// <summary>
    /// Invokes the command synchronously.
    /// </summary>
    public static void InvokeAndWait(IProtectedContext context, DataReference Parameter, string Value)
    {
        var invoker = new CreateParameterLevelInvoker();
        invoker.SetParameter(Parameter);
        invoker.SetValue(Value);
        ((IQueryContext) context).InvokeAsync(Name, invoker._args).Wait();
    }

    /// <summary>
    /// Initializes a new CreateParameterLevelInvoker instance.
    /// </summary>
    public static CreateParameterLevelInvoker Create()
    {
        return new CreateParameterLevelInvoker();
    }

    /// <summary>
    /// The parameter whose level needs to be set.
    /// </summary>
    public CreateParameterLevelInvoker SetParameter(DataReference Parameter)
    {
        _args["Parameter"] = Parameter;
        return this;
    }

    /// <summary>
    /// The level value.
    /// </summary>
    public CreateParameterLevelInvoker SetValue(string Value)
    {
        _args["Value"] = Value;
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
    public CreateParameterLevelInvoker() {}

    /// <summary>
    /// The name of the underlying command: "CreateParameterLevel".
    /// </summary>
    public static String Name = "CreateParameterLevel";
}

}
