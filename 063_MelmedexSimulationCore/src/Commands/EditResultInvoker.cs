/*
 * Sends the EditResult command through an IProtectedContext, with five named arguments: a
 * container reference and four flags, ForceGui among them. The static InvokeAsync and
 * InvokeAndWait overloads fill a new invoker's ArgumentDictionary and call the context at once.
 * Create with the chainable setters builds the same dictionary piece by piece for the instance
 * methods. Both the blocking and non-blocking paths make the identical context.InvokeAsync(Name,
 * args) call; blocking just waits on its result.
 */
using System.ComponentModel;
using Scripting = Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands {
    // Parameters for Command(EditResult):
    // @Container:DataContainerReference
    // @Interactive:bool
    // @Hidden:bool
    // @StartAsReadOnly:bool
    // @ForceGui:bool
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditResultInvoker {
public static string Name = "EditResult";
/// <summary>
/// Argument store shared by every setter and both instance invoke methods; a key appears here only
/// after its setter is called.
/// </summary>
private ArgumentDictionary _args = new ArgumentDictionary();

/// <summary>
/// Sets the five arguments in parameter order, ending with ForceGui, then starts the command and
/// returns its result handle unawaited.
/// </summary>
public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool Hidden, bool StartAsReadOnly, bool ForceGui) {
    EditResultInvoker c = new EditResultInvoker();
    c.SetContainer(Container);
    c.SetInteractive(Interactive);
    c.SetHidden(Hidden);
    c.SetStartAsReadOnly(StartAsReadOnly);
    c.SetForceGui(ForceGui);
    return context.InvokeAsync(Name, c._args);
}

/// <summary>
/// Fills the arguments as the async overload does and then waits on the context's result, returning
/// nothing.
/// </summary>
public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool Hidden, bool StartAsReadOnly, bool ForceGui) {
    EditResultInvoker c = new EditResultInvoker();
    c.SetContainer(Container);
    c.SetInteractive(Interactive);
    c.SetHidden(Hidden);
    c.SetStartAsReadOnly(StartAsReadOnly);
    c.SetForceGui(ForceGui);
    context.InvokeAsync(Name, c._args).Wait(); // InvokeAndWait
}

public static EditResultInvoker Create() {
    return new EditResultInvoker();
}
// Command Setter: @Container:DataContainerReference
public EditResultInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
    _args["Container"] = Container;
    return this;
}
// Command Setter: @Interactive:bool
public EditResultInvoker SetInteractive(bool Interactive) {
    _args["Interactive"] = Interactive;
    return this;
}
// Command Setter: @Hidden:bool
public EditResultInvoker SetHidden(bool Hidden) {
    _args["Hidden"] = Hidden;
    return this;
}
// Command Setter: @StartAsReadOnly:bool
public EditResultInvoker SetStartAsReadOnly(bool StartAsReadOnly) {
    _args["StartAsReadOnly"] = StartAsReadOnly;
    return this;
}
// Command Setter: @ForceGui:bool
public EditResultInvoker SetForceGui(bool ForceGui) {
    // ForceGui is the one argument EditResult has beyond the four shared with the other edit
    // commands shown here.
    _args["ForceGui"] = ForceGui;
    return this;
}

// InvokeAndWait
public void InvokeAndWait(IProtectedContext context) {
    #pragma warning disable
    // Waits on the result of the same call InvokeAsync makes, using whatever arguments have been
    // set on this instance.
    context.InvokeAsync(Name, _args).Wait();
    #pragma warning restore
}
// InvokeAsync
public CommandAsyncResult InvokeAsync(IProtectedContext context) {
    return context.InvokeAsync(Name, _args);
}
    }
}
