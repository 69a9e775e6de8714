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
/// Creates a new discrete level with the specified properties at the specified position.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CreateDiscreteLevelInvoker
{
    /// <summary>
    /// Invokes the command asynchronously.
    /// </summary>
    public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Parameter, object Value, int Index, string DisplayText)
    {
        var invoker = new CreateDiscreteLevelInvoker();
        invoker.SetParameter(Parameter);
        invoker.SetValue(Value);
        invoker.SetIndex(Index);
        invoker.SetDisplayText(DisplayText);
        var output1 = new Output<DataReference>();
        invoker.SetCreatedDiscreteLevel(output1);
        ((IQueryContext) context).InvokeAsync(Name, invoker._args);
        return output1;
    }

    /// <summary>
    /// Invokes the command synchronously.
    /// </summary>
    public static DataReference InvokeAndWait(IProtectedContext context, DataReference Parameter, object Value, int Index, string DisplayText)
    {
        var invoker = new CreateDiscreteLevelInvoker();
        invoker.SetParameter(Parameter);
        invoker.SetValue(Value);
        invoker.SetIndex(Index);
        invoker.SetDisplayText(DisplayText);
        var output1 = new Output<DataReference>();
        invoker.SetCreatedDiscreteLevel(output1);
        ((IQueryContext) context).InvokeAsync(Name, invoker._args).Wait();
        return output1.Get();
    }

    /// <summary>
    /// Initializes a new CreateDiscreteLevelInvoker instance.
    /// </summary>
    public static CreateDiscreteLevelInvoker Create()
    {
        return new CreateDiscreteLevelInvoker();
    }

    /// <summary>
    /// Parameter whose level needs to be set.
    /// </summary>
    public CreateDiscreteLevelInvoker SetParameter(DataReference Parameter)
    {
        _args["Parameter"] = Parameter;
        return this;
    }

    /// <summary>
    /// The display value for the level.
    /// </summary>
    public CreateDiscreteLevelInvoker SetValue(object Value)
    {
        _args["Value"] = Value;
        return this;
    }

    /// <summary>
    /// Represents the position at which this level must be inserted in the collection of levels in the parameter.
    /// </summary>
    public CreateDiscreteLevelInvoker SetIndex(int Index)
    {
        _args["Index"] = Index;
        return this;
    }

    /// <summary>
    /// The Display text.
    /// </summary>
    public CreateDiscreteLevelInvoker SetDisplayText(string DisplayText)
    {
        _args["DisplayText"] = DisplayText;
        return this;
    }

    /// <summary>
    /// Reference to the created discrete level.
    /// </summary>
    public CreateDiscreteLevelInvoker SetCreatedDiscreteLevel(Output<DataReference> CreatedDiscreteLevel)
    {
        _args["CreatedDiscreteLevel"] = CreatedDiscreteLevel;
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
    public CreateDiscreteLevelInvoker() {}

    /// <summary>
    /// The name of the underlying command: "CreateDiscreteLevel".
    /// </summary>
    public static String Name = "CreateDiscreteLevel";
}

}
