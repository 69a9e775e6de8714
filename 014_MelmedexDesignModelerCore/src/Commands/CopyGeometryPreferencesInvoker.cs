using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.DesignModeler.Core.Commands
{
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CopyGeometryPreferencesInvoker
{
	public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SourceContainer, DataContainerReference TargetContainer)
	{
	CopyGeometryPreferencesInvoker i = new CopyGeometryPreferencesInvoker();
	i.SetSourceContainer(SourceContainer);
	i.SetTargetContainer(TargetContainer);
	return context.InvokeAsync(Name, i._args);
	}

	public static void InvokeAndWait(IProtectedContext context, DataContainerReference SourceContainer, DataContainerReference TargetContainer)
	{
	CopyGeometryPreferencesInvoker i = new CopyGeometryPreferencesInvoker();
	i.SetSourceContainer(SourceContainer);
	i.SetTargetContainer(TargetContainer);
	context.InvokeAsync(Name, i._args).Wait();
	return;
	}

	public static CopyGeometryPreferencesInvoker Create()
	{
	return new CopyGeometryPreferencesInvoker();
	}

	public CopyGeometryPreferencesInvoker SetSourceContainer(DataContainerReference SourceContainer)
	{
	_args["SourceContainer"]=SourceContainer;
	return this;
	}

	public CopyGeometryPreferencesInvoker SetTargetContainer(DataContainerReference TargetContainer)
	{
	_args["TargetContainer"]=TargetContainer;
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
	public static string Name = "CopyGeometryPreferences";
	ArgumentDictionary _args = new ArgumentDictionary();
}
}
