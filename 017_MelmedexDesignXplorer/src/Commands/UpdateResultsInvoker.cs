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
/// Updates a specified results entity.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class UpdateResultsInvoker
{
    /// <summary>
    /// Invokes the command asynchronously.
    /// </summary>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Model, DataReference ResultsEntity, List<String> ModifiedProperties, Boolean Force)
    {
        var invoker = new UpdateResultsInvoker();
        invoker.SetModel(Model);
        invoker.SetResultsEntity(ResultsEntity);
        invoker.SetModifiedProperties(ModifiedProperties);
        invoker.SetForce(Force);
        return ((IQueryContext) context).InvokeAsync(Name, invoker._args);
    }

    /// <summary>
    /// Invokes the command synchronously.
    /// </summary>
    public static void InvokeAndWait(IProtectedContext context, DataReference Model, DataReference ResultsEntity, List<String> ModifiedProperties, Boolean Force)
    {
        var invoker = new UpdateResultsInvoker();
        invoker.SetModel(Model);
        invoker.SetResultsEntity(ResultsEntity);
        invoker.SetModifiedProperties(ModifiedProperties);
        invoker.SetForce(Force);
        ((IQueryContext) context).InvokeAsync(Name, invoker._args).Wait();
    }

    /// <summary>
    /// Initializes a new UpdateResultsInvoker instance.
    /// </summary>
    public static UpdateResultsInvoker Create()
    {
        return new UpdateResultsInvoker();
    }

    /// <summary>
    /// The model.
    /// </summary>
    public UpdateResultsInvoker SetModel(DataReference Model)
    {
        _args["Model"] = Model;
        return this;
    }

    /// <summary>
    /// The results entity to update.
    /// </summary>
    public UpdateResultsInvoker SetResultsEntity(DataReference ResultsEntity)
    {
        _args["ResultsEntity"] = ResultsEntity;
        return this;
    }

    /// <summary>
    /// The properties that have changed before starting the update.
    /// </summary>
    public UpdateResultsInvoker SetModifiedProperties(List<String> ModifiedProperties)
    {
        _args["ModifiedProperties"] = ModifiedProperties;
        return this;
    }

    /// <summary>
    /// Whether to forcibly update the results entity.
    /// </summary>
    public UpdateResultsInvoker SetForce(Boolean Force)
    {
        _args["Force"] = Force;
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
    public UpdateResultsInvoker() {}

    /// <summary>
    /// The name of the underlying command: "UpdateResults".
    /// </summary>
    public static String Name = "UpdateResults";
}

}
