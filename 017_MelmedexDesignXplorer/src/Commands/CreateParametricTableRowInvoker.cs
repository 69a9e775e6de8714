namespace Melmedex.DesignXplorer.Commands 
{
 using System.Collections.Generic;
 using System.CodeDom.Compiler;
 using Melmedex.Core.Commands;
 using Melmedex.Core.DataModel;
 
 
 [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
 public class CreateParametricTableRowInvoker 
 {
   public static CommandAsyncResult InvokeAsync(IProtectedContext context,
                                                Melmedex.Core.DataModel.DataReference ParametricTable,
                                                List<string> RowValues) 
   {
     var invoker = new CreateParametricTableRowInvoker();
     invoker.SetParametricTable(ParametricTable);
     invoker.SetRowValues(RowValues);
     return context.InvokeAsync(Name, invoker._args);
   }
 
   public static void InvokeAndWait(IProtectedContext context,
                                    Melmedex.Core.DataModel.DataReference ParametricTable,
                                    List<string> RowValues) 
   {
     var invoker = new CreateParametricTableRowInvoker();
     invoker.SetParametricTable(ParametricTable);
     invoker.SetRowValues(RowValues);
     context.InvokeAsync(Name, invoker._args).Wait();
   }
 
   public static CreateParametricTableRowInvoker Create() 
   {
     return new CreateParametricTableRowInvoker();
   }
 
   public static string Name = "CreateParametricTableRow";
 
   private ArgumentDictionary _args = new ArgumentDictionary();
 
   public CreateParametricTableRowInvoker SetParametricTable(Melmedex.Core.DataModel.DataReference ParametricTable) 
   {
     _args["ParametricTable"] = ParametricTable;
     return this;
   }
 
   public CreateParametricTableRowInvoker SetRowValues(List<string> RowValues) 
   {
     _args["RowValues"] = RowValues;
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
