using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core;

namespace Melmedex.ICEngine.Commands
{
#region COMMAND INVOKER 'ActivateICESolverCommand'

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public class ActivateICESolverCommandInvoker
{
private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object Solver, object ForteSim)
{
var invoker = new Melmedex.ICEngine.Commands.ActivateICESolverCommandInvoker();
invoker.SetContainer(Container);
invoker.SetSolver(Solver);
invoker.SetForteSim(ForteSim);
return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args);
}

public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object Solver, object ForteSim)
{
var invoker = new Melmedex.ICEngine.Commands.ActivateICESolverCommandInvoker();
invoker.SetContainer(Container);
invoker.SetSolver(Solver);
invoker.SetForteSim(ForteSim);
((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
}

public static ActivateICESolverCommandInvoker Create()
{
return new ActivateICESolverCommandInvoker();
}

public ActivateICESolverCommandInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
{
_args["Container"] = Container;
return this;
}

public ActivateICESolverCommandInvoker SetSolver(object Solver)
{
_args["Solver"] = Solver;
return this;
}

public ActivateICESolverCommandInvoker SetForteSim(object ForteSim)
{
_args["ForteSim"] = ForteSim;
return this;
}

public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
{
((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
}

public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
{
return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
}

public static string Name = "ActivateICESolverCommand";
} // class: ActivateICESolverCommandInvoker
#endregion // COMMAND INVOKER: 'ActivateICESolverCommand'


#region COMMAND INVOKER 'AddGeometryCustomizationFile'

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public class AddGeometryCustomizationFileInvoker
{
private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string GeometryCustomizationFilePath)
{
var invoker = new Melmedex.ICEngine.Commands.AddGeometryCustomizationFileInvoker();
invoker.SetGeometryCustomizationFilePath(GeometryCustomizationFilePath);
return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args);
}

public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string GeometryCustomizationFilePath)
{
var invoker = new Melmedex.ICEngine.Commands.AddGeometryCustomizationFileInvoker();
invoker.SetGeometryCustomizationFilePath(GeometryCustomizationFilePath);
((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
}

public static AddGeometryCustomizationFileInvoker Create()
{
return new AddGeometryCustomizationFileInvoker();
}

public AddGeometryCustomizationFileInvoker SetGeometryCustomizationFilePath(string GeometryCustomizationFilePath)
{
_args["GeometryCustomizationFilePath"] = GeometryCustomizationFilePath;
return this;
}

public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
{
((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
}

public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
{
return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
}

public static string Name = "AddGeometryCustomizationFile";
} // class: AddGeometryCustomizationFileInvoker
#endregion // COMMAND INVOKER: 'AddGeometryCustomizationFile'


#region COMMAND INVOKER 'AddLiftCurve'

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public class AddLiftCurveInvoker
{
private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string LiftCurvePath)
{
var invoker = new Melmedex.ICEngine.Commands.AddLiftCurveInvoker();
invoker.SetLiftCurvePath(LiftCurvePath);
return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args);
}

public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string LiftCurvePath)
{
var invoker = new Melmedex.ICEngine.Commands.AddLiftCurveInvoker();
invoker.SetLiftCurvePath(LiftCurvePath);
((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
}

public static AddLiftCurveInvoker Create()
{
return new AddLiftCurveInvoker();
}

public AddLiftCurveInvoker SetLiftCurvePath(string LiftCurvePath)
{
_args["LiftCurvePath"] = LiftCurvePath;
return this;
}

public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
{
((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
}

public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
{
return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
}

public static string Name = "AddLiftCurve";
} // class: AddLiftCurveInvoker
#endregion // COMMAND INVOKER: 'AddLiftCurve'


#region COMMAND INVOKER 'AddMeshCustomizationFile'

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public class AddMeshCustomizationFileInvoker
{
private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string MeshCustomizationFilePath)
{
var invoker = new Melmedex.ICEngine.Commands.AddMeshCustomizationFileInvoker();
invoker.SetMeshCustomizationFilePath(MeshCustomizationFilePath);
return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args);
}

public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string MeshCustomizationFilePath)
{
var invoker = new Melmedex.ICEngine.Commands.AddMeshCustomizationFileInvoker();
invoker.SetMeshCustomizationFilePath(MeshCustomizationFilePath);
((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
}

public static AddMeshCustomizationFileInvoker Create()
{
return new AddMeshCustomizationFileInvoker();
}

public AddMeshCustomizationFileInvoker SetMeshCustomizationFilePath(string MeshCustomizationFilePath)
{
_args["MeshCustomizationFilePath"] = MeshCustomizationFilePath;
return this;
}

public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
{
((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
}

public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
{
return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
}

public static string Name = "AddMeshCustomizationFile";
} // class: AddMeshCustomizationFileInvoker
#endregion // COMMAND INVOKER: 'AddMeshCustomizationFile'
}
