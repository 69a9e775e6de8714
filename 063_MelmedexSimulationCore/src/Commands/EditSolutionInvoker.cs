/*
 * Issues the EditSolution command: a container reference and three flags go into an
 * ArgumentDictionary keyed by parameter name, and that dictionary goes with the command name to
 * IProtectedContext.InvokeAsync. The static overloads build and send a new invoker in one step.
 * Create and the chained setters let a caller set a subset of arguments on one instance and then
 * invoke it. InvokeAndWait and InvokeAsync share that one context call; the former also waits on
 * its result.
 */
using System.ComponentModel;
using Scripting = Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands {
    // Parameters for Command(EditSolution):
    // @Container:DataContainerReference
    // @Interactive:bool
    // @Hidden:bool
    // @StartAsReadOnly:bool
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditSolutionInvoker {
public static string Name = "EditSolution";
/// <summary>
/// Argument store for this invoker; the setters write to it and the instance invoke methods read
/// it.
/// </summary>
private ArgumentDictionary _args = new ArgumentDictionary();

/// <summary>
/// Fills all four arguments on a fresh invoker and returns the context's result handle to the
/// caller without waiting.
/// </summary>
public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool Hidden, bool StartAsReadOnly) {
    EditSolutionInvoker c = new EditSolutionInvoker();
    c.SetContainer(Container);
    c.SetInteractive(Interactive);
    c.SetHidden(Hidden);
    c.SetStartAsReadOnly(StartAsReadOnly);
    return context.InvokeAsync(Name, c._args);
}

/// <summary>
/// Same four setters, then waits on the context's result so the method returns only after that Wait
/// does.
/// </summary>
public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool Hidden, bool StartAsReadOnly) {
    EditSolutionInvoker c = new EditSolutionInvoker();
    c.SetContainer(Container);
    c.SetInteractive(Interactive);
    c.SetHidden(Hidden);
    c.SetStartAsReadOnly(StartAsReadOnly);
    context.InvokeAsync(Name, c._args).Wait(); // InvokeAndWait
}

public static EditSolutionInvoker Create() {
    return new EditSolutionInvoker();
}
// Command Setter: @Container:DataContainerReference
public EditSolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
    // Every setter returns this, e.g. Create().SetContainer(c).SetInteractive(false) still yields
    // the same invoker.
    _args["Container"] = Container;
    return this;
}
// Command Setter: @Interactive:bool
public EditSolutionInvoker SetInteractive(bool Interactive) {
    _args["Interactive"] = Interactive;
    return this;
}
// Command Setter: @Hidden:bool
public EditSolutionInvoker SetHidden(bool Hidden) {
    _args["Hidden"] = Hidden;
    return this;
}
// Command Setter: @StartAsReadOnly:bool
public EditSolutionInvoker SetStartAsReadOnly(bool StartAsReadOnly) {
    _args["StartAsReadOnly"] = StartAsReadOnly;
    return this;
}

// InvokeAndWait
public void InvokeAndWait(IProtectedContext context) {
    #pragma warning disable
    context.InvokeAsync(Name, _args).Wait();
    #pragma warning restore
}
// InvokeAsync
public CommandAsyncResult InvokeAsync(IProtectedContext context) {
    // Sends the keys set on this instance so far; an unset parameter has no key from this class.
    return context.InvokeAsync(Name, _args);
}
    }
}
