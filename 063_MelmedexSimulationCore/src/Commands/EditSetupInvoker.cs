/*
 * Starts the EditSetup command by storing a container reference and three flags in an
 * ArgumentDictionary under their parameter names and handing that dictionary, with the command
 * name, to IProtectedContext.InvokeAsync. One-call static overloads build a fresh invoker for
 * this. Create plus the fluent setters let a caller fill arguments one at a time on an instance.
 * The instance InvokeAsync returns the result handle; InvokeAndWait waits on it.
 */
using System.ComponentModel;
using Scripting = Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands {
    // Parameters for Command(EditSetup):
    // @Container:DataContainerReference
    // @Interactive:bool
    // @Hidden:bool
    // @StartAsReadOnly:bool
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditSetupInvoker {
public static string Name = "EditSetup";
/// <summary>
/// Filled only through the setters below; each writes exactly one key.
/// </summary>
private ArgumentDictionary _args = new ArgumentDictionary();

/// <summary>
/// Creates an invoker, sets all four arguments and returns the context's handle without waiting for
/// the command to finish.
/// </summary>
public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool Hidden, bool StartAsReadOnly) {
    EditSetupInvoker c = new EditSetupInvoker();
    c.SetContainer(Container);
    c.SetInteractive(Interactive);
    c.SetHidden(Hidden);
    c.SetStartAsReadOnly(StartAsReadOnly);
    return context.InvokeAsync(Name, c._args);
}

/// <summary>
/// Identical argument setup to the async overload, followed by a Wait on the context's result.
/// </summary>
public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool Hidden, bool StartAsReadOnly) {
    EditSetupInvoker c = new EditSetupInvoker();
    c.SetContainer(Container);
    c.SetInteractive(Interactive);
    c.SetHidden(Hidden);
    c.SetStartAsReadOnly(StartAsReadOnly);
    context.InvokeAsync(Name, c._args).Wait(); // InvokeAndWait
}

public static EditSetupInvoker Create() {
    return new EditSetupInvoker();
}
// Command Setter: @Container:DataContainerReference
public EditSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
    // Returns this instance so setter calls can be strung together before one of the instance
    // invoke methods.
    _args["Container"] = Container;
    return this;
}
// Command Setter: @Interactive:bool
public EditSetupInvoker SetInteractive(bool Interactive) {
    _args["Interactive"] = Interactive;
    return this;
}
// Command Setter: @Hidden:bool
public EditSetupInvoker SetHidden(bool Hidden) {
    _args["Hidden"] = Hidden;
    return this;
}
// Command Setter: @StartAsReadOnly:bool
public EditSetupInvoker SetStartAsReadOnly(bool StartAsReadOnly) {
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
    // Passes this instance's dictionary itself, with every key set so far, to the context.
    return context.InvokeAsync(Name, _args);
}
    }
}
