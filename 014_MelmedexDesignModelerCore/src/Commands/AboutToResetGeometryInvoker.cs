using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.DesignModeler.Core.Commands
{
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class AboutToResetGeometryInvoker
{
	public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
	{
	AboutToResetGeometryInvoker i = new AboutToResetGeometryInvoker();
	i.SetContainer(Container);
	return context.InvokeAsync(Name, i._args);
	}

	public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
	{
	AboutToResetGeometryInvoker i = new AboutToResetGeometryInvoker();
	i.SetContainer(Container);
	context.InvokeAsync(Name, i._args).Wait();
	return;
	}

	public static AboutToResetGeometryInvoker Create()
	{
	return new AboutToResetGeometryInvoker();
	}

	public AboutToResetGeometryInvoker SetContainer(DataContainerReference Container)
	{
	_args["Container"]=Container;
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
	public static string Name = "AboutToResetGeometry";
	ArgumentDictionary _args = new ArgumentDictionary();
}
}
