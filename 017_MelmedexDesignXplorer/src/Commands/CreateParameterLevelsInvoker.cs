#pragma warning disable 1591
#pragma warning disable 612

using Melmedex.Core.Commands;
using DataReference = Melmedex.Core.DataModel.DataReference;
using Melmedex.Core.DataModel;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.Commands
{

/// <summary>
/// Creates a set of levels for the specified parameter.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CreateParameterLevelsInvoker
{
    /// <summary>
    /// Invokes the command asynchronously.
    /// </summary>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Parameter, List<String> Levels, Boolean Overwrite)
    {
        var invoker = new CreateParameterLevelsInvoker();
        invoker.SetParameter(Parameter);
        invoker.SetLevels(Levels);
        invoker.SetOverwrite(Overwrite);
        return ((IQueryContext) context).InvokeAsync(Name, invoker._args);
    }

    /// <summary>
    /// Invokes the command synchronously.
    /// </summary>
    public static void InvokeAndWait(IProtectedContext context, DataReference Parameter, List<String> Levels, Boolean Overwrite)
    {
        var invoker = new CreateParameterLevelsInvoker();
        invoker.SetParameter(Parameter);
        invoker.SetLevels(Levels);
        invoker.SetOverwrite(Overwrite);
        ((IQueryContext) context).InvokeAsync(Name, invoker._args).Wait();
    }

    /// <summary>
    /// Initializes a new CreateParameterLevelsInvoker instance.
    /// </summary>
    public static CreateParameterLevelsInvoker Create()
    {
        return new CreateParameterLevelsInvoker();
    }

    /// <summary>
    /// The parameter whose level needs to be set.
    /// </summary>
    public CreateParameterLevelsInvoker SetParameter(DataReference Parameter)
    {
        _args["Parameter"] = Parameter;
        return this;
    }

    /// <summary>
    /// The level value.
    /// </summary>
    public CreateParameterLevelsInvoker SetLevels(List<String> Levels)
    {
        _args["Levels"] = Levels;
        return this;
    }

    /// <summary>
    /// True if the existing levels should be overwritten, False otherwise.
    /// </summary>
    public CreateParameterLevelsInvoker SetOverwrite(Boolean Overwrite)
    {
        _args["Overwrite"] = Overwrite;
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
    public CreateParameterLevelsInvoker() {}

    /// <summary>
    /// The name of the underlying command: "CreateParameterLevels".
    /// </summary>
    public static String Name = "CreateParameterLevels";
}

}
