#pragma warning disable 1591
#pragma warning disable 612

using Melmedex.Core.Commands;
using System;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.Commands
{

/// <summary>
/// This command is obsolete and should not be used.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class ObsoleteCreateObjectiveCommandInvoker
{
    /// <summary>
    /// Invokes the command asynchronously.
    /// </summary>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
        var invoker = new ObsoleteCreateObjectiveCommandInvoker();
        return ((IQueryContext) context).InvokeAsync(Name, invoker._args);
    }

    /// <summary>
    /// Invokes the command synchronously.
    /// </summary>
    public static void InvokeAndWait(IProtectedContext context)
    {
        var invoker = new ObsoleteCreateObjectiveCommandInvoker();
        ((IQueryContext) context).InvokeAsync(Name, invoker._args).Wait();
    }

    /// <summary>
    /// Initializes a new ObsoleteCreateObjectiveCommandInvoker instance.
    /// </summary>
    public static ObsoleteCreateObjectiveCommandInvoker Create()
    {
        return new ObsoleteCreateObjectiveCommandInvoker();
    }

    private ArgumentDictionary _args = new ArgumentDictionary();
    public ObsoleteCreateObjectiveCommandInvoker() {}

    /// <summary>
    /// The name of the underlying command: "ObsoleteCreateObjectiveCommand".
    /// </summary>
    public static String Name = "ObsoleteCreateObjectiveCommand";
}

}
