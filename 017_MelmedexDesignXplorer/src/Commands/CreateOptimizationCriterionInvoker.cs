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
/// Creates a new optimization criterion.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CreateOptimizationCriterionInvoker
{
    /// <summary>
    /// Invokes the command asynchronously.
    /// </summary>
    public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Parameter)
    {
        var invoker = new CreateOptimizationCriterionInvoker();
        invoker.SetParameter(Parameter);
        var output1 = new Output<DataReference>();
        invoker.SetCreatedOptimizationCriterion(output1);
        ((IQueryContext) context).InvokeAsync(Name, invoker._args);
        return output1;
    }

    /// <summary>
    /// Invokes the command synchronously.
    /// </summary>
    public static DataReference InvokeAndWait(IProtectedContext context, DataReference Parameter)
    {
        var invoker = new CreateOptimizationCriterionInvoker();
        invoker.SetParameter(Parameter);
        var output1 = new Output<DataReference>();
        invoker.SetCreatedOptimizationCriterion(output1);
        ((IQueryContext) context).InvokeAsync(Name, invoker._args).Wait();
        return output1.Get();
    }

    /// <summary>
    /// Initializes a new CreateOptimizationCriterionInvoker instance.
    /// </summary>
    public static CreateOptimizationCriterionInvoker Create()
    {
        return new CreateOptimizationCriterionInvoker();
    }

    /// <summary>
    /// Parameter for which the optimization criterion needs to be created.
    /// </summary>
    public CreateOptimizationCriterionInvoker SetParameter(DataReference Parameter)
    {
        _args["Parameter"] = Parameter;
        return this;
    }

    /// <summary>
    /// Reference to the created optimization criterion.
    /// </summary>
    public CreateOptimizationCriterionInvoker SetCreatedOptimizationCriterion(Output<DataReference> CreatedOptimizationCriterion)
    {
        _args["CreatedOptimizationCriterion"] = CreatedOptimizationCriterion;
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
    public CreateOptimizationCriterionInvoker() {}

    /// <summary>
    /// The name of the underlying command: "CreateOptimizationCriterion".
    /// </summary>
    public static String Name = "CreateOptimizationCriterion";
}

}
