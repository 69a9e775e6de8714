using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.DesignModeler.Core.Commands
{
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class ActivateDMInvoker
{
	public static Output<string> InvokeAsync(IProtectedContext context, DataContainerReference GeometryContainer, Output<bool> DMIsRunning)
	{
	ActivateDMInvoker i = new ActivateDMInvoker();
	i.SetGeometryContainer(GeometryContainer);
	Output<string> oplugInName = new Output<string>();
	i.SetplugInName(oplugInName);
	i.SetDMIsRunning(DMIsRunning);
	context.InvokeAsync(Name, i._args);
	return oplugInName;
	}

	public static string InvokeAndWait(IProtectedContext context, DataContainerReference GeometryContainer, Output<bool> DMIsRunning)
	{
	ActivateDMInvoker i = new ActivateDMInvoker();
	i.SetGeometryContainer(GeometryContainer);
	Output<string> oplugInName = new Output<string>();
	i.SetplugInName(oplugInName);
	i.SetDMIsRunning(DMIsRunning);
	context.InvokeAsync(Name, i._args).Wait();
	return oplugInName.Get();
	}

	public static ActivateDMInvoker Create()
	{
	return new ActivateDMInvoker();
	}

	public ActivateDMInvoker SetGeometryContainer(DataContainerReference GeometryContainer)
	{
	_args["GeometryContainer"]=GeometryContainer;
	return this;
	}

	public ActivateDMInvoker SetplugInName(Output<string> plugInName)
	{
	_args["plugInName"]=plugInName;
	return this;
	}

	public ActivateDMInvoker SetDMIsRunning(Output<bool> DMIsRunning)
	{
	_args["DMIsRunning"]=DMIsRunning;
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
	public static string Name = "ActivateDM";
	ArgumentDictionary _args = new ArgumentDictionary();
}
}
