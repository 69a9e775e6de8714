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
/// Creates a new parameter relationship with the specified left and right expressions and parameter relationship type for the given model.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CreateParameterRelationshipInvoker
{
    /// <summary>
    /// Invokes the command asynchronously.
    /// </summary>
    public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Model, string LeftExpression, string RightExpression, object Type)
    {
        var invoker = new CreateParameterRelationshipInvoker();
        invoker.SetModel(Model);
        invoker.SetLeftExpression(LeftExpression);
        invoker.SetRightExpression(RightExpression);
        invoker.SetType(Type);
        var output1 = new Output<DataReference>();
        invoker.SetCreatedParameterRelationship(output1);
        ((IQueryContext) context).InvokeAsync(Name, invoker._args);
        return output1;
    }

    /// <summary>
    /// Invokes the command synchronously.
    /// </summary>
    public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, string LeftExpression, string RightExpression, object Type)
    {
        var invoker = new CreateParameterRelationshipInvoker();
        invoker.SetModel(Model);
        invoker.SetLeftExpression(LeftExpression);
        invoker.SetRightExpression(RightExpression);
        invoker.SetType(Type);
        var output1 = new Output<DataReference>();
        invoker.SetCreatedParameterRelationship(output1);
        ((IQueryContext) context).InvokeAsync(Name, invoker._args).Wait();
        return output1.Get();
    }

    /// <summary>
    /// Initializes a new CreateParameterRelationshipInvoker instance.
    /// </summary>
    public static CreateParameterRelationshipInvoker Create()
    {
        return new CreateParameterRelationshipInvoker();
    }

    /// <summary>
    /// Model for which the parameter relationship needs to be created.
    /// </summary>
    public CreateParameterRelationshipInvoker SetModel(DataReference Model)
    {
        _args["Model"] = Model;
        return this;
    }

    /// <summary>
    /// Left expression for the new parameter relationship.
    /// </summary>
    public CreateParameterRelationshipInvoker SetLeftExpression(string LeftExpression)
    {
        _args["LeftExpression"] = LeftExpression;
        return this;
    }

    /// <summary>
    /// Right expression for the new parameter relationship.
    /// </summary>
    public CreateParameterRelationshipInvoker SetRightExpression(string RightExpression)
    {
        _args["RightExpression"] = RightExpression;
        return this;
    }

    /// <summary>
    /// Type of the newly created relationship.
    /// </summary>
    public CreateParameterRelationshipInvoker SetType(object Type)
    {
        _args["Type"] = Type;
        return this;
    }

    /// <summary>
    /// Reference to the created parameter relationship.
    /// </summary>
    public CreateParameterRelationshipInvoker SetCreatedParameterRelationship(Output<DataReference> CreatedParameterRelationship)
    {
        _args["CreatedParameterRelationship"] = CreatedParameterRelationship;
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
    public CreateParameterRelationshipInvoker() {}

    /// <summary>
    /// The name of the underlying command: "CreateParameterRelationship".
    /// </summary>
    public static String Name = "CreateParameterRelationship";
}

}
