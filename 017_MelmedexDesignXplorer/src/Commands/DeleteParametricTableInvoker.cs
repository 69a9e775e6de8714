namespace Melmedex.DesignXplorer.Commands 
{
 using System.CodeDom.Compiler;
 using Melmedex.Core.Commands;
 using Melmedex.Core.DataModel;
 
 
 [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
 public class DeleteParametricTableInvoker 
 {
   public static CommandAsyncResult InvokeAsync(IProtectedContext context,
                                                Melmedex.Core.DataModel.DataReference Model,
                                                object ParametricTables) 
   {
     var invoker = new DeleteParametricTableInvoker();
     invoker.SetModel(Model);
     invoker.SetParametricTables(ParametricTables);
     return context.InvokeAsync(Name, invoker._args);
   }
 
   public static void InvokeAndWait(IProtectedContext context,
                                    Melmedex.Core.DataModel.DataReference Model,
                                    object ParametricTables) 
   {
     var invoker = new DeleteParametricTableInvoker();
     invoker.SetModel(Model);
     invoker.SetParametricTables(ParametricTables);
     context.InvokeAsync(Name, invoker._args).Wait();
   }
 
   public static DeleteParametricTableInvoker Create() 
   {
     return new DeleteParametricTableInvoker();
   }
 
   public static string Name = "DeleteParametricTable";
 
   private ArgumentDictionary _args = new ArgumentDictionary();
 
   public DeleteParametricTableInvoker SetModel(Melmedex.Core.DataModel.DataReference Model) 
   {
     _args["Model"] = Model;
     return this;
   }
 
   public DeleteParametricTableInvoker SetParametricTables(object ParametricTables) 
   {
     _args["ParametricTables"] = ParametricTables;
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
