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
  public class RunScriptInvoker
  {
    /// <summary>
    /// Asynchronously invokes 'FEModeler.RunScript'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    /// <param name="FilePath">The input FilePath parameter.</param>
    /// <param name="ModelName">The input ModelName parameter.</param>
    /// <returns>A CommandAsyncResult object that is marshaled in a dynamically typed system.</returns>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, global::System.String FilePath, global::System.String ModelName)
    {
      return ((IQueryContext)context).InvokeAsync(Name, new RunScriptInvoker().SetFilePath(FilePath).SetModelName(ModelName)._args);
    }
    /// <summary>
    /// Synchronously invokes 'FEModeler.RunScript'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    /// <param name="FilePath">The input FilePath parameter.</param>
    /// <param name="ModelName">The input ModelName parameter.</param>
    public static void InvokeAndWait(IProtectedContext context, global::System.String FilePath, global::System.String ModelName)
    {
      ((IQueryContext)context).InvokeAsync(Name, new RunScriptInvoker().SetFilePath(FilePath).SetModelName(ModelName)._args).Wait();
    }

    /// <summary>
    /// Creates a strongly typed invoker for the 'FEModeler.RunScript' service method.
    /// </summary>
    public static RunScriptInvoker Create()
    {
      return new RunScriptInvoker();
    }

    /// <summary>
    /// Sets 'FilePath' value and returns an object to support method chaining.
    /// </summary>
    /// <param name="FilePath">The input FilePath parameter.</param>
    public RunScriptInvoker SetFilePath(global::System.String FilePath)
    {
      _args["FilePath"] = FilePath;
      return this;
    }
    /// <summary>
    /// Sets 'ModelName' value and returns an object to support method chaining.
    /// </summary>
    /// <param name="ModelName">The input ModelName parameter.</param>
    public RunScriptInvoker SetModelName(global::System.String ModelName)
    {
      _args["ModelName"] = ModelName;
      return this;
    }

    /// <summary>
    /// Synchronously invokes 'FEModeler.RunScript'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    public void InvokeAndWait(IProtectedContext context)
    {
      ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
    }
    /// <summary>
    /// Asynchronously invokes 'FEModeler.RunScript'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      return ((IQueryContext)context).InvokeAsync(Name, _args);
    }
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static String Name = "FEModeler.RunScript";
  }
}
