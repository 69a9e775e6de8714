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
  public class StartInvoker
  {
    /// <summary>
    /// Asynchronously invokes 'FEModeler.Start'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    /// <param name="Container">The input Container parameter.</param>
    /// <param name="Interactive">The input Interactive parameter.</param>
    /// <param name="ConnectionObject">The Output ConnectionObject parameter.</param>
    /// <returns>A CommandAsyncResult object that is marshaled in a dynamically typed system.</returns>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.Boolean Interactive, Melmedex.Core.Commands.Output<global::System.Object> ConnectionObject = null)
    {
      return ((IQueryContext)context).InvokeAsync(Name, new StartInvoker().SetContainer(Container).SetInteractive(Interactive).SetConnectionObject(ConnectionObject)._args);
    }
    /// <summary>
    /// Synchronously invokes 'FEModeler.Start'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    /// <param name="Container">The input Container parameter.</param>
    /// <param name="Interactive">The input Interactive parameter.</param>
    /// <param name="ConnectionObject">The Output ConnectionObject parameter.</param>
    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.Boolean Interactive, Melmedex.Core.Commands.Output<global::System.Object> ConnectionObject = null)
    {
      ((IQueryContext)context).InvokeAsync(Name, new StartInvoker().SetContainer(Container).SetInteractive(Interactive).SetConnectionObject(ConnectionObject)._args).Wait();
    }

    /// <summary>
    /// Creates a strongly typed invoker for the 'FEModeler.Start' service method.
    /// </summary>
    public static StartInvoker Create()
    {
      return new StartInvoker();
    }

    /// <summary>
    /// Sets 'Container' value and returns an object to support method chaining.
    /// </summary>
    /// <param name="Container">The input Container parameter.</param>
    public StartInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }
    /// <summary>
    /// Sets 'Interactive' value and returns an object to support method chaining.
    /// </summary>
    /// <param name="Interactive">The input Interactive parameter.</param>
    public StartInvoker SetInteractive(global::System.Boolean Interactive)
    {
      _args["Interactive"] = Interactive;
      return this;
    }
    /// <summary>
    /// Sets 'ConnectionObject' value and returns an object to support method chaining.
    /// </summary>
    /// <param name="ConnectionObject">The Output ConnectionObject parameter.</param>
    public StartInvoker SetConnectionObject(Melmedex.Core.Commands.Output<global::System.Object> ConnectionObject)
    {
      _args["ConnectionObject"] = ConnectionObject;
      return this;
    }

    /// <summary>
    /// Synchronously invokes 'FEModeler.Start'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    public void InvokeAndWait(IProtectedContext context)
    {
      ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
    }
    /// <summary>
    /// Asynchronously invokes 'FEModeler.Start'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      return ((IQueryContext)context).InvokeAsync(Name, _args);
    }
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static String Name = "FEModeler.Start";
  }
}
