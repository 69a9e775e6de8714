namespace Melmedex.DesignXplorer.Commands 
{
 using System.Collections.Generic;
 using System.CodeDom.Compiler;
 using Melmedex.Core.Commands;
 using Melmedex.Core.DataModel;
 
 
 [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
 public class SetParametricTableRowValuesInvoker 
 {
   public static CommandAsyncResult InvokeAsync(IProtectedContext context,
                                                Melmedex.Core.DataModel.DataReference ParametricTable,
                                                int RowIndex,
                                                List<string> RowValues) 
   {
     var invoker = new SetParametricTableRowValuesInvoker();
     invoker.SetParametricTable(ParametricTable);
     invoker.SetRowIndex(RowIndex);
     invoker.SetRowValues(RowValues);
     return context.InvokeAsync(Name, invoker._args);
   }
 
   public static void InvokeAndWait(IProtectedContext context,
                                    Melmedex.Core.DataModel.DataReference ParametricTable,
                                    int RowIndex,
                                    List<string> RowValues) 
   {
     var invoker = new SetParametricTableRowValuesInvoker();
     invoker.SetParametricTable(ParametricTable);
     invoker.SetRowIndex(RowIndex);
     invoker.SetRowValues(RowValues);
     context.InvokeAsync(Name, invoker._args).Wait();
   }
 
   public static SetParametricTableRowValuesInvoker Create() 
   {
     return new SetParametricTableRowValuesInvoker();
   }
 
   public static string Name = "SetParametricTableRowValues";
 
   private ArgumentDictionary _args = new ArgumentDictionary();
 
   public SetParametricTableRowValuesInvoker SetParametricTable(Melmedex.Core.DataModel.DataReference ParametricTable) 
   {
     _args["ParametricTable"] = ParametricTable;
     return this;
   }
 
   public SetParametricTableRowValuesInvoker SetRowIndex(int RowIndex) 
   {
     _args["RowIndex"] = RowIndex;
     return this;
   }
 
   public SetParametricTableRowValuesInvoker SetRowValues(List<string> RowValues) 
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
