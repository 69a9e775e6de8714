using Melmedex.Core.Commands;
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.FEModeler.Core.Commands
{
  /// <summary>
  /// This class provides an strongly typed interface to invoke service methods scoped to 'FEModeler'.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class SendCommandInvoker
  {
    /// <summary>
    /// Asynchronously invokes 'FEModeler.SendCommand'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    /// <param name="Container">The input Container parameter.</param>
    /// <param name="Command">The input Command parameter.</param>
    /// <returns>A CommandAsyncResult object that is marshaled in a dynamically typed system.</returns>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.String Command)
    {
      return ((IQueryContext)context).InvokeAsync(Name, new SendCommandInvoker().SetContainer(Container).SetCommand(Command)._args);
    }
    /// <summary>
    /// Synchronously invokes 'FEModeler.SendCommand'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    /// <param name="Container">The input Container parameter.</param>
    /// <param name="Command">The input Command parameter.</param>
    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.String Command)
    {
      ((IQueryContext)context).InvokeAsync(Name, new SendCommandInvoker().SetContainer(Container).SetCommand(Command)._args).Wait();
    }

    /// <summary>
    /// Creates a strongly typed invoker for the 'FEModeler.SendCommand' service method.
    /// </summary>
    public static SendCommandInvoker Create()
    {
      return new SendCommandInvoker();
    }

    /// <summary>
    /// Sets 'Container' value and returns an object to support method chaining.
    /// </summary>
    /// <param name="Container">The input Container parameter.</param>
    public SendCommandInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }
    /// <summary>
    /// Sets 'Command' value and returns an object to support method chaining.
    /// </summary>
    /// <param name="Command">The input Command parameter.</param>
    public SendCommandInvoker SetCommand(global::System.String Command)
    {
      _args["Command"] = Command;
      return this;
    }

    /// <summary>
    /// Synchronously invokes 'FEModeler.SendCommand'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    public void InvokeAndWait(IProtectedContext context)
    {
      ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
    }
    /// <summary>
    /// Asynchronously invokes 'FEModeler.SendCommand'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      return ((IQueryContext)context).InvokeAsync(Name, _args);
    }
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static String Name = "FEModeler.SendCommand";
  }
}
