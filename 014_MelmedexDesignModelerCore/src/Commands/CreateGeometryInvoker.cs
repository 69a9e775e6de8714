using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.DesignModeler.Core.Commands
{
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CreateGeometryInvoker
{
	public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, DataReference System, object AllSystemProperties, Output<DataContainerReference> CreatedContainer)
	{
	CreateGeometryInvoker i = new CreateGeometryInvoker();
	i.SetName(Name);
	i.SetSystem(System);
	i.SetAllSystemProperties(AllSystemProperties);
	i.SetCreatedContainer(CreatedContainer);
	return context.InvokeAsync(CreateGeometryInvoker.Name, i._args);
	}

	public static void InvokeAndWait(IProtectedContext context, string Name, DataReference System, object AllSystemProperties, Output<DataContainerReference> CreatedContainer)
	{
	CreateGeometryInvoker i = new CreateGeometryInvoker();
	i.SetName(Name);
	i.SetSystem(System);
	i.SetAllSystemProperties(AllSystemProperties);
	i.SetCreatedContainer(CreatedContainer);
	context.InvokeAsync(CreateGeometryInvoker.Name, i._args).Wait();
	return;
	}

	public static CreateGeometryInvoker Create()
	{
	return new CreateGeometryInvoker();
	}

	public CreateGeometryInvoker SetName(string Name)
	{
	_args["Name"]=Name;
	return this;
	}

	public CreateGeometryInvoker SetSystem(DataReference System)
	{
	_args["System"]=System;
	return this;
	}

	public CreateGeometryInvoker SetAllSystemProperties(object AllSystemProperties)
	{
	_args["AllSystemProperties"]=AllSystemProperties;
	return this;
	}

	public CreateGeometryInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
	{
	_args["CreatedContainer"]=CreatedContainer;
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
	public static string Name = "CreateGeometry";
	ArgumentDictionary _args = new ArgumentDictionary();
}
}
