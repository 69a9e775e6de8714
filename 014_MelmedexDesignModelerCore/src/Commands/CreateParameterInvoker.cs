using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.DesignModeler.Core.Commands
{
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CreateParameterInvoker
{
	public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference GeometryDataRef, string Name, string Access, double Value, int UnitType, int Unit, string ExpressionId, string Expression, string Description)
	{
	CreateParameterInvoker i = new CreateParameterInvoker();
	i.SetGeometryDataRef(GeometryDataRef);
	i.SetName(Name);
	i.SetAccess(Access);
	i.SetValue(Value);
	i.SetUnitType(UnitType);
	i.SetUnit(Unit);
	i.SetExpressionId(ExpressionId);
	i.SetExpression(Expression);
	i.SetDescription(Description);
	Output<DataReference> oParameterAdapterReference = new Output<DataReference>();
	i.SetParameterAdapterReference(oParameterAdapterReference);
	context.InvokeAsync(CreateParameterInvoker.Name, i._args);
	return oParameterAdapterReference;
	}

	public static DataReference InvokeAndWait(IProtectedContext context, DataReference GeometryDataRef, string Name, string Access, double Value, int UnitType, int Unit, string ExpressionId, string Expression, string Description)
	{
	CreateParameterInvoker i = new CreateParameterInvoker();
	i.SetGeometryDataRef(GeometryDataRef);
	i.SetName(Name);
	i.SetAccess(Access);
	i.SetValue(Value);
	i.SetUnitType(UnitType);
	i.SetUnit(Unit);
	i.SetExpressionId(ExpressionId);
	i.SetExpression(Expression);
	i.SetDescription(Description);
	Output<DataReference> oParameterAdapterReference = new Output<DataReference>();
	i.SetParameterAdapterReference(oParameterAdapterReference);
	context.InvokeAsync(CreateParameterInvoker.Name, i._args).Wait();
	return oParameterAdapterReference.Get();
	}

	public static CreateParameterInvoker Create()
	{
	return new CreateParameterInvoker();
	}

	public CreateParameterInvoker SetGeometryDataRef(DataReference GeometryDataRef)
	{
	_args["GeometryDataRef"]=GeometryDataRef;
	return this;
	}

	public CreateParameterInvoker SetName(string Name)
	{
	_args["Name"]=Name;
	return this;
	}

	public CreateParameterInvoker SetAccess(string Access)
	{
	_args["Access"]=Access;
	return this;
	}

	public CreateParameterInvoker SetValue(double Value)
	{
	_args["Value"]=Value;
	return this;
	}

	public CreateParameterInvoker SetUnitType(int UnitType)
	{
	_args["UnitType"]=UnitType;
	return this;
	}

	public CreateParameterInvoker SetUnit(int Unit)
	{
	_args["Unit"]=Unit;
	return this;
	}

	public CreateParameterInvoker SetExpressionId(string ExpressionId)
	{
	_args["ExpressionId"]=ExpressionId;
	return this;
	}

	public CreateParameterInvoker SetExpression(string Expression)
	{
	_args["Expression"]=Expression;
	return this;
	}

	public CreateParameterInvoker SetDescription(string Description)
	{
	_args["Description"]=Description;
	return this;
	}

	public CreateParameterInvoker SetParameterAdapterReference(Output<DataReference> ParameterAdapterReference)
	{
	_args["ParameterAdapterReference"]=ParameterAdapterReference;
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
	public static string Name = "CreateParameter";
	ArgumentDictionary _args = new ArgumentDictionary();
}
}
