/*
 * Builds and sends the UpdateWithCoupling command through an IProtectedContext. Its eight
 * arguments are a container reference, a coupling service host and port, a licensing id, port and
 * host, an untyped options object and a restart flag. Each is stored in an ArgumentDictionary
 * under its parameter name. The static overloads fill a new invoker and call
 * context.InvokeAsync(Name, args) at once. Create and the fluent setters let a caller set
 * arguments one at a time before using the instance methods.
 */
using System.ComponentModel;
using Scripting = Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands {
    // Parameters for Command(UpdateWithCoupling):
    // @Container:DataContainerReference
    // @CouplingServiceHost:string
    // @CouplingServicePort:int
    // @CouplingLicensingId:string
    // @CouplingLicensingPort:int
    // @CouplingLicensingHost:string
    // @UpdateOptions:object
    // @Restart:bool
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateWithCouplingInvoker {
public static string Name = "UpdateWithCoupling";
/// <summary>
/// Keys match the eight parameter names; only setters add them.
/// </summary>
private ArgumentDictionary _args = new ArgumentDictionary();

/// <summary>
/// Positional order matters: the service pair is host then port, but the licensing group is id,
/// port, then host. A caller swapping the two licensing strings would store each under the other's
/// key.
/// </summary>
public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string CouplingServiceHost, int CouplingServicePort, string CouplingLicensingId, int CouplingLicensingPort, string CouplingLicensingHost, object UpdateOptions, bool Restart) {
    UpdateWithCouplingInvoker c = new UpdateWithCouplingInvoker();
    c.SetContainer(Container);
    c.SetCouplingServiceHost(CouplingServiceHost);
    c.SetCouplingServicePort(CouplingServicePort);
    c.SetCouplingLicensingId(CouplingLicensingId);
    c.SetCouplingLicensingPort(CouplingLicensingPort);
    c.SetCouplingLicensingHost(CouplingLicensingHost);
    c.SetUpdateOptions(UpdateOptions);
    // Arguments are stored as given. Neither ports nor hosts are range- or format-checked anywhere
    // in this class, and UpdateOptions is kept as the same object reference.
    c.SetRestart(Restart);
    return context.InvokeAsync(Name, c._args);
}

/// <summary>
/// Fills all eight arguments exactly as the async overload does, then waits on the context's result
/// before returning.
/// </summary>
public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string CouplingServiceHost, int CouplingServicePort, string CouplingLicensingId, int CouplingLicensingPort, string CouplingLicensingHost, object UpdateOptions, bool Restart) {
    UpdateWithCouplingInvoker c = new UpdateWithCouplingInvoker();
    c.SetContainer(Container);
    c.SetCouplingServiceHost(CouplingServiceHost);
    c.SetCouplingServicePort(CouplingServicePort);
    c.SetCouplingLicensingId(CouplingLicensingId);
    c.SetCouplingLicensingPort(CouplingLicensingPort);
    c.SetCouplingLicensingHost(CouplingLicensingHost);
    c.SetUpdateOptions(UpdateOptions);
    c.SetRestart(Restart);
    context.InvokeAsync(Name, c._args).Wait(); // InvokeAndWait
}

public static UpdateWithCouplingInvoker Create() {
    return new UpdateWithCouplingInvoker();
}
// Command Setter: @Container:DataContainerReference
public UpdateWithCouplingInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
    _args["Container"] = Container;
    return this;
}
// Command Setter: @CouplingServiceHost:string
public UpdateWithCouplingInvoker SetCouplingServiceHost(string CouplingServiceHost) {
    // Host strings, including null or empty ones, are written unchanged; any check on them happens
    // only outside this class.
    _args["CouplingServiceHost"] = CouplingServiceHost;
    return this;
}
// Command Setter: @CouplingServicePort:int
public UpdateWithCouplingInvoker SetCouplingServicePort(int CouplingServicePort) {
    // Port values are stored as plain ints, e.g. a negative number or a value above 65535 is
    // stored as is.
    _args["CouplingServicePort"] = CouplingServicePort;
    return this;
}
// Command Setter: @CouplingLicensingId:string
public UpdateWithCouplingInvoker SetCouplingLicensingId(string CouplingLicensingId) {
    _args["CouplingLicensingId"] = CouplingLicensingId;
    return this;
}
// Command Setter: @CouplingLicensingPort:int
public UpdateWithCouplingInvoker SetCouplingLicensingPort(int CouplingLicensingPort) {
    _args["CouplingLicensingPort"] = CouplingLicensingPort;
    return this;
}
// Command Setter: @CouplingLicensingHost:string
public UpdateWithCouplingInvoker SetCouplingLicensingHost(string CouplingLicensingHost) {
    _args["CouplingLicensingHost"] = CouplingLicensingHost;
    return this;
}
// Command Setter: @UpdateOptions:object
public UpdateWithCouplingInvoker SetUpdateOptions(object UpdateOptions) {
    // Typed object, so any value, including null, is accepted and passed on without conversion.
    _args["UpdateOptions"] = UpdateOptions;
    return this;
}
// Command Setter: @Restart:bool
public UpdateWithCouplingInvoker SetRestart(bool Restart) {
    // Like the other setters, returns this for chaining, e.g.
    // Create().SetContainer(c).SetRestart(true).InvokeAsync(context).
    _args["Restart"] = Restart;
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
    // Passes this instance's dictionary, so any of the eight arguments not set here get no key
    // from this class.
    return context.InvokeAsync(Name, _args);
}
    }
}
