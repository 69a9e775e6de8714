using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.AUTODYN.Commands
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
  public class ImportLegacyDatabaseInvoker
  {
    private ArgumentDictionary _args = new ArgumentDictionary();

    public static string Name = "ImportLegacyDatabase";

    public static Output<Dictionary<string, string>> InvokeAsync(IProtectedContext context, string FilePath)
    {
      var invoker = new ImportLegacyDatabaseInvoker();
      invoker.SetFilePath(FilePath);
      var nameDictionary = new Output<Dictionary<string, string>>();
      invoker.SetNameDictionary(nameDictionary);

      context.InvokeAsync(Name, invoker._args);
      return nameDictionary;
    }

    public static Dictionary<string, string> InvokeAndWait(IProtectedContext context, string FilePath)
    {
      var invoker = new ImportLegacyDatabaseInvoker();
      invoker.SetFilePath(FilePath);
      var nameDictionary = new Output<Dictionary<string, string>>();
      invoker.SetNameDictionary(nameDictionary);

      context.InvokeAsync(Name, invoker._args).Wait();
      return nameDictionary.Get();
    }

    public static ImportLegacyDatabaseInvoker Create()
    {
      return new ImportLegacyDatabaseInvoker();
    }

    public ImportLegacyDatabaseInvoker SetFilePath(string FilePath)
    {
      _args["FilePath"] = FilePath;
      return this;
    }
    public ImportLegacyDatabaseInvoker SetNameDictionary(Output<Dictionary<string, string>> NameDictionary)
    {
      _args["NameDictionary"] = NameDictionary;
      return this;
    }

    public void InvokeAndWait(IProtectedContext context)
    {
      context.InvokeAsync(Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      return context.InvokeAsync(Name, _args);
    }

  }
}
