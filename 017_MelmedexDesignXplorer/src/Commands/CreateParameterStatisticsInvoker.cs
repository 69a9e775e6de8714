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
/// Creates a new parameter statistics entity for the specified system.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CreateParameterStatisticsInvoker
{
    /// <summary>
    /// Invokes the command asynchronously.
    /// </summary>
    public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Model, DataReference Parameter, String Name)
    {
        var invoker = new CreateParameterStatisticsInvoker();
        invoker.SetModel(Model);
        invoker.SetParameter(Parameter);
        invoker.SetName(Name);
        var output0 = new Output<DataReference>();
        invoker.SetCreatedParametricTable(output0);
        ((IQueryContext) context).InvokeAsync(CreateParameterStatisticsInvoker.Name, invoker._args);
        return output0;
    }

    /// <summary>
    /// Invokes the command synchronously.
    /// </summary>
    public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, DataReference Parameter, String Name)
    {
        var invoker = new CreateParameterStatisticsInvoker();
        invoker.SetModel(Model);
        invoker.SetParameter(Parameter);
        invoker.SetName(Name);
        var output0 = new Output<DataReference>();
        invoker.SetCreatedParametricTable(output0);
        ((IQueryContext) context).InvokeAsync(CreateParameterStatisticsInvoker.Name, invoker._args).Wait();
        return output0.Get();
    }

    /// <summary>
    /// Initializes a new CreateParameterStatisticsInvoker instance.
    /// </summary>
    public static CreateParameterStatisticsInvoker Create()
    {
        return new CreateParameterStatisticsInvoker();
    }

    /// <summary>
    /// The model.
    /// </summary>
    public CreateParameterStatisticsInvoker SetModel(DataReference Model)
    {
        _args["Model"] = Model;
        return this;
    }

    /// <summary>
    /// Parameter in the system.
    /// </summary>
    public CreateParameterStatisticsInvoker SetParameter(DataReference Parameter)
    {
        _args["Parameter"] = Parameter;
        return this;
    }

    /// <summary>
    /// Name of the created object.
    /// </summary>
    public CreateParameterStatisticsInvoker SetName(String Name)
    {
        _args["Name"] = Name;
        return this;
    }

    /// <summary>
    /// Created parameter statistics entity.
    /// </summary>
    public CreateParameterStatisticsInvoker SetCreatedParametricTable(Output<DataReference> CreatedParametricTable)
    {
        _args["CreatedParametricTable"] = CreatedParametricTable;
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
    public CreateParameterStatisticsInvoker() {}

    /// <summary>
    /// The name of the underlying command: "CreateParameterStatistics".
    /// </summary>
    public static String Name = "CreateParameterStatistics";
}

}
