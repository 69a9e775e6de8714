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
  public class SaveInvoker
  {
    /// <summary>
    /// Asynchronously invokes 'FEModeler.Save'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    /// <param name="Container">The input Container parameter.</param>
    /// <param name="FEMFilePath">The input FEMFilePath parameter.</param>
    /// <param name="RSXFilePath">The input RSXFilePath parameter.</param>
    /// <param name="SavedFEMFile">The Output SavedFEMFile parameter.</param>
    /// <param name="SavedRSXFile">The Output SavedRSXFile parameter.</param>
    /// <returns>A CommandAsyncResult object that is marshaled in a dynamically typed system.</returns>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.String FEMFilePath, global::System.String RSXFilePath, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> SavedFEMFile, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> SavedRSXFile)
    {
      return ((IQueryContext)context).InvokeAsync(Name, new SaveInvoker().SetContainer(Container).SetFEMFilePath(FEMFilePath).SetRSXFilePath(RSXFilePath).SetSavedFEMFile(SavedFEMFile).SetSavedRSXFile(SavedRSXFile)._args);
    }
    /// <summary>
    /// Synchronously invokes 'FEModeler.Save'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    /// <param name="Container">The input Container parameter.</param>
    /// <param name="FEMFilePath">The input FEMFilePath parameter.</param>
    /// <param name="RSXFilePath">The input RSXFilePath parameter.</param>
    /// <param name="SavedFEMFile">The Output SavedFEMFile parameter.</param>
    /// <param name="SavedRSXFile">The Output SavedRSXFile parameter.</param>
    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::System.String FEMFilePath, global::System.String RSXFilePath, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> SavedFEMFile, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> SavedRSXFile)
    {
      ((IQueryContext)context).InvokeAsync(Name, new SaveInvoker().SetContainer(Container).SetFEMFilePath(FEMFilePath).SetRSXFilePath(RSXFilePath).SetSavedFEMFile(SavedFEMFile).SetSavedRSXFile(SavedRSXFile)._args).Wait();
    }

    /// <summary>
    /// Creates a strongly typed invoker for the 'FEModeler.Save' service method.
    /// </summary>
    public static SaveInvoker Create()
    {
      return new SaveInvoker();
    }

    /// <summary>
    /// Sets 'Container' value and returns an object to support method chaining.
    /// </summary>
    /// <param name="Container">The input Container parameter.</param>
    public SaveInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }
    /// <summary>
    /// Sets 'FEMFilePath' value and returns an object to support method chaining.
    /// </summary>
    /// <param name="FEMFilePath">The input FEMFilePath parameter.</param>
    public SaveInvoker SetFEMFilePath(global::System.String FEMFilePath)
    {
      _args["FEMFilePath"] = FEMFilePath;
      return this;
    }
    /// <summary>
    /// Sets 'RSXFilePath' value and returns an object to support method chaining.
    /// </summary>
    /// <param name="RSXFilePath">The input RSXFilePath parameter.</param>
    public SaveInvoker SetRSXFilePath(global::System.String RSXFilePath)
    {
      _args["RSXFilePath"] = RSXFilePath;
      return this;
    }
    /// <summary>
    /// Sets 'SavedFEMFile' value and returns an object to support method chaining.
    /// </summary>
    /// <param name="SavedFEMFile">The Output SavedFEMFile parameter.</param>
    public SaveInvoker SetSavedFEMFile(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> SavedFEMFile)
    {
      _args["SavedFEMFile"] = SavedFEMFile;
      return this;
    }
    /// <summary>
    /// Sets 'SavedRSXFile' value and returns an object to support method chaining.
    /// </summary>
    /// <param name="SavedRSXFile">The Output SavedRSXFile parameter.</param>
    public SaveInvoker SetSavedRSXFile(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> SavedRSXFile)
    {
      _args["SavedRSXFile"] = SavedRSXFile;
      return this;
    }

    /// <summary>
    /// Synchronously invokes 'FEModeler.Save'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    public void InvokeAndWait(IProtectedContext context)
    {
      ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
    }
    /// <summary>
    /// Asynchronously invokes 'FEModeler.Save'.
    /// </summary>
    /// <param name="context">A IProtectedContext object that encapsulates runtime objects required to operate on a dynamically typed system.</param>
    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      return ((IQueryContext)context).InvokeAsync(Name, _args);
    }
    private ArgumentDictionary _args = new ArgumentDictionary();
    public static String Name = "FEModeler.Save";
  }
}
