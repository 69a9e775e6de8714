/*
 * Builds and sends the EditModel command: a container reference and three flags are stored by
 * parameter name in an ArgumentDictionary, then given with the command name to
 * IProtectedContext.InvokeAsync. The static overloads do this in one call from a new invoker.
 * Create and the fluent setters let a caller assemble the arguments step by step on one instance
 * before invoking it, waiting or not.
 */
using System.ComponentModel;
using Scripting = Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands {
    // Parameters for Command(EditModel):
    // @Container:DataContainerReference
    // @Interactive:bool
    // @Hidden:bool
    // @StartAsReadOnly:bool
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditModelInvoker {
public static string Name = "EditModel";
/// <summary>
/// Each setter writes one key here under its parameter name, and the invoke methods pass this whole
/// dictionary on.
/// </summary>
private ArgumentDictionary _args = new ArgumentDictionary();

/// <summary>
/// Sets all four arguments on a new invoker and returns the handle from the context without waiting
/// for the command.
/// </summary>
public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool Hidden, bool StartAsReadOnly) {
    EditModelInvoker c = new EditModelInvoker();
    c.SetContainer(Container);
    c.SetInteractive(Interactive);
    c.SetHidden(Hidden);
    c.SetStartAsReadOnly(StartAsReadOnly);
    return context.InvokeAsync(Name, c._args);
}

/// <summary>
/// Same filling as the async overload; the only difference is the Wait on the returned result
/// before this method returns.
/// </summary>
public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool Hidden, bool StartAsReadOnly) {
    EditModelInvoker c = new EditModelInvoker();
    c.SetContainer(Container);
    c.SetInteractive(Interactive);
    c.SetHidden(Hidden);
    c.SetStartAsReadOnly(StartAsReadOnly);
    context.InvokeAsync(Name, c._args).Wait(); // InvokeAndWait
}

public static EditModelInvoker Create() {
    return new EditModelInvoker();
}
// Command Setter: @Container:DataContainerReference
public EditModelInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
    // Each setter returns the same instance, so calls can be chained in any order before invoking.
    _args["Container"] = Container;
    return this;
}
// Command Setter: @Interactive:bool
public EditModelInvoker SetInteractive(bool Interactive) {
    _args["Interactive"] = Interactive;
    return this;
}
// Command Setter: @Hidden:bool
public EditModelInvoker SetHidden(bool Hidden) {
    _args["Hidden"] = Hidden;
    return this;
}
// Command Setter: @StartAsReadOnly:bool
public EditModelInvoker SetStartAsReadOnly(bool StartAsReadOnly) {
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
    // Sends only the keys whose setters have run on this instance.
    return context.InvokeAsync(Name, _args);
}
    }
}
