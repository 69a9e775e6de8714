namespace Melmedex.DesignXplorer.Commands 
{
 using System.CodeDom.Compiler;
 using Melmedex.Core.Commands;
 using Melmedex.Core.DataModel;
 
 
 [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
 public class DeleteParametricTableRowInvoker 
 {
   public static CommandAsyncResult InvokeAsync(IProtectedContext context,
                                                Melmedex.Core.DataModel.DataReference ParametricTable,
                                                object Indices) 
   {
     var invoker = new DeleteParametricTableRowInvoker();
     invoker.SetParametricTable(ParametricTable);
     invoker.SetIndices(Indices);
     return context.InvokeAsync(Name, invoker._args);
   }
 
   public static void InvokeAndWait(IProtectedContext context,
                                    Melmedex.Core.DataModel.DataReference ParametricTable,
                                    object Indices) 
   {
     var invoker = new DeleteParametricTableRowInvoker();
     invoker.SetParametricTable(ParametricTable);
     invoker.SetIndices(Indices);
     context.InvokeAsync(Name, invoker._args).Wait();
   }
 
   public static DeleteParametricTableRowInvoker Create() 
   {
     return new DeleteParametricTableRowInvoker();
   }
 
   public static string Name = "DeleteParametricTableRow";
 
   private ArgumentDictionary _args = new ArgumentDictionary();
 
   public DeleteParametricTableRowInvoker SetParametricTable(Melmedex.Core.DataModel.DataReference ParametricTable) 
   {
     _args["ParametricTable"] = ParametricTable;
     return this;
   }
 
   public DeleteParametricTableRowInvoker SetIndices(object Indices) 
   {
     _args["Indices"] = Indices;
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
