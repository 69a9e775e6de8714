using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;

namespace Melmedex.DesignModeler.Core.Commands
{
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class ChangeParameterInvoker
{
	public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference GeometryDataRef, string ParameterName, double ParameterValue, int UnitType, int Unit, string Access)
	{
	ChangeParameterInvoker i = new ChangeParameterInvoker();
	i.SetGeometryDataRef(GeometryDataRef);
	i.SetParameterName(ParameterName);
	i.SetParameterValue(ParameterValue);
	i.SetUnitType(UnitType);
	i.SetUnit(Unit);
	i.SetAccess(Access);
	return context.InvokeAsync(Name, i._args);
	}

	public static void InvokeAndWait(IProtectedContext context, DataReference GeometryDataRef, string ParameterName, double ParameterValue, int UnitType, int Unit, string Access)
	{
	ChangeParameterInvoker i = new ChangeParameterInvoker();
	i.SetGeometryDataRef(GeometryDataRef);
	i.SetParameterName(ParameterName);
	i.SetParameterValue(ParameterValue);
	i.SetUnitType(UnitType);
	i.SetUnit(Unit);
	i.SetAccess(Access);
	context.InvokeAsync(Name, i._args).Wait();
	return;
	}

	public static ChangeParameterInvoker Create()
	{
	return new ChangeParameterInvoker();
	}

	public ChangeParameterInvoker SetGeometryDataRef(DataReference GeometryDataRef)
	{
	_args["GeometryDataRef"]=GeometryDataRef;
	return this;
	}

	public ChangeParameterInvoker SetParameterName(string ParameterName)
	{
	_args["ParameterName"]=ParameterName;
	return this;
	}

	public ChangeParameterInvoker SetParameterValue(double ParameterValue)
	{
	_args["ParameterValue"]=ParameterValue;
	return this;
	}

	public ChangeParameterInvoker SetUnitType(int UnitType)
	{
	_args["UnitType"]=UnitType;
	return this;
	}

	public ChangeParameterInvoker SetUnit(int Unit)
	{
	_args["Unit"]=Unit;
	return this;
	}

	public ChangeParameterInvoker SetAccess(string Access)
	{
	_args["Access"]=Access;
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
	public static string Name = "ChangeParameter";
	ArgumentDictionary _args = new ArgumentDictionary();
}
}
