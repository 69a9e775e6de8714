/*
 * Packs the four arguments of the EditEnhancedModel command into an ArgumentDictionary and passes
 * them, with the command name, to an IProtectedContext. Every path ends in the same
 * context.InvokeAsync(Name, args) call. The static shortcuts fill a fresh invoker in one step.
 * Create plus the chainable setters lets a caller set only some arguments before calling an
 * instance InvokeAsync or InvokeAndWait.
 */
using System.ComponentModel;
using Scripting = Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands {
    // Parameters for Command(EditEnhancedModel):
    // @Container:DataContainerReference
    // @Interactive:bool
    // @Hidden:bool
    // @StartAsReadOnly:bool
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditEnhancedModelInvoker {
public static string Name = "EditEnhancedModel";
/// <summary>
/// Keys are the command's parameter names; this class adds a key only through its matching setter.
/// </summary>
private ArgumentDictionary _args = new ArgumentDictionary();

/// <summary>
/// Fills all four arguments in the listed order and starts the command without waiting, returning
/// the context's result handle.
/// </summary>
public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool Hidden, bool StartAsReadOnly) {
    EditEnhancedModelInvoker c = new EditEnhancedModelInvoker();
    c.SetContainer(Container);
    c.SetInteractive(Interactive);
    c.SetHidden(Hidden);
    c.SetStartAsReadOnly(StartAsReadOnly);
    return context.InvokeAsync(Name, c._args);
}

/// <summary>
/// Fills the arguments exactly as InvokeAsync does, then waits on the returned result before
/// returning, so the caller gets no handle.
/// </summary>
public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive, bool Hidden, bool StartAsReadOnly) {
    EditEnhancedModelInvoker c = new EditEnhancedModelInvoker();
    c.SetContainer(Container);
    c.SetInteractive(Interactive);
    c.SetHidden(Hidden);
    c.SetStartAsReadOnly(StartAsReadOnly);
    context.InvokeAsync(Name, c._args).Wait(); // InvokeAndWait
}

public static EditEnhancedModelInvoker Create() {
    return new EditEnhancedModelInvoker();
}
// Command Setter: @Container:DataContainerReference
public EditEnhancedModelInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
    // Returning this lets setters chain, e.g.
    // Create().SetContainer(c).SetHidden(true).InvokeAsync(context).
    _args["Container"] = Container;
    return this;
}
// Command Setter: @Interactive:bool
public EditEnhancedModelInvoker SetInteractive(bool Interactive) {
    _args["Interactive"] = Interactive;
    return this;
}
// Command Setter: @Hidden:bool
public EditEnhancedModelInvoker SetHidden(bool Hidden) {
    _args["Hidden"] = Hidden;
    return this;
}
// Command Setter: @StartAsReadOnly:bool
public EditEnhancedModelInvoker SetStartAsReadOnly(bool StartAsReadOnly) {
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
    // Hands over this invoker's own dictionary instance, so a second call sends the same object
    // with whatever the setters have put in it since.
    return context.InvokeAsync(Name, _args);
}
    }
}
