/*
 * Sends the PreviewGeometry command, whose only argument is a container reference, to an
 * IProtectedContext under the command name. The static overloads set that reference on a new
 * invoker and invoke it, either returning the result handle or waiting on it. Create with
 * SetContainer builds the same single-key dictionary for the instance methods.
 */
using System.ComponentModel;
using Scripting = Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands {
    // Parameters for Command(PreviewGeometry):
    // @Container:DataContainerReference
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PreviewGeometryInvoker {
public static string Name = "PreviewGeometry";
/// <summary>
/// Holds at most the Container key, written by SetContainer.
/// </summary>
private ArgumentDictionary _args = new ArgumentDictionary();

/// <summary>
/// Sets the container and starts the command without waiting, returning the handle.
/// </summary>
public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
    PreviewGeometryInvoker c = new PreviewGeometryInvoker();
    c.SetContainer(Container);
    return context.InvokeAsync(Name, c._args);
}

/// <summary>
/// Same setup, then waits on the context's result before returning.
/// </summary>
public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
    PreviewGeometryInvoker c = new PreviewGeometryInvoker();
    c.SetContainer(Container);
    context.InvokeAsync(Name, c._args).Wait(); // InvokeAndWait
}

public static PreviewGeometryInvoker Create() {
    return new PreviewGeometryInvoker();
}
// Command Setter: @Container:DataContainerReference
public PreviewGeometryInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
    // Returns this so the call can chain straight into InvokeAsync or InvokeAndWait.
    _args["Container"] = Container;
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
    // If SetContainer was never called, this class adds no Container key to the dictionary it
    // sends.
    return context.InvokeAsync(Name, _args);
}
    }
}
