using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.DesignModeler.Core.Commands
{
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CreateDMParameterInvoker
{
	public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference GeometryContainer, Dictionary<string, List<object>> parameterTable)
	{
	CreateDMParameterInvoker i = new CreateDMParameterInvoker();
	i.SetGeometryContainer(GeometryContainer);
	i.SetparameterTable(parameterTable);
	return context.InvokeAsync(Name, i._args);
	}

	public static void InvokeAndWait(IProtectedContext context, DataContainerReference GeometryContainer, Dictionary<string, List<object>> parameterTable)
	{
	CreateDMParameterInvoker i = new CreateDMParameterInvoker();
	i.SetGeometryContainer(GeometryContainer);
	i.SetparameterTable(parameterTable);
	context.InvokeAsync(Name, i._args).Wait();
	return;
	}

	public static CreateDMParameterInvoker Create()
	{
	return new CreateDMParameterInvoker();
	}

	public CreateDMParameterInvoker SetGeometryContainer(DataContainerReference GeometryContainer)
	{
	_args["GeometryContainer"]=GeometryContainer;
	return this;
	}

	public CreateDMParameterInvoker SetparameterTable(Dictionary<string, List<object>> parameterTable)
	{
	_args["parameterTable"]=parameterTable;
	return this;
	}

	public void InvokeAndWait(IProtectedContext context)
	{
		context.InvokeAsync(Name, _args).Wait();
		return;
	}

	public CommandAsyncResult InvokeAsync(IProtectedContext context)
	{
		return context.InvokeAsync(Name, _args);
	}
	public static string Name = "CreateDMParameter";
	ArgumentDictionary _args = new ArgumentDictionary();
}
}
