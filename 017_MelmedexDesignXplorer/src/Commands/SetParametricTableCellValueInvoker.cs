namespace Melmedex.DesignXplorer.Commands 
{
 using System.CodeDom.Compiler;
 using Melmedex.Core.Commands;
 using Melmedex.Core.DataModel;
 
 
 [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
 public class SetParametricTableCellValueInvoker 
 {
   public static CommandAsyncResult InvokeAsync(IProtectedContext context,
                                                Melmedex.Core.DataModel.DataReference ParametricTable,
                                                int RowIndex,
                                                int ColumnIndex,
                                                string Value) 
   {
     var invoker = new SetParametricTableCellValueInvoker();
     invoker.SetParametricTable(ParametricTable);
     invoker.SetRowIndex(RowIndex);
     invoker.SetColumnIndex(ColumnIndex);
     invoker.SetValue(Value);
     return context.InvokeAsync(Name, invoker._args);
   }
 
   public static void InvokeAndWait(IProtectedContext context,
                                    Melmedex.Core.DataModel.DataReference ParametricTable,
                                    int RowIndex,
                                    int ColumnIndex,
                                    string Value) 
   {
     var invoker = new SetParametricTableCellValueInvoker();
     invoker.SetParametricTable(ParametricTable);
     invoker.SetRowIndex(RowIndex);
     invoker.SetColumnIndex(ColumnIndex);
     invoker.SetValue(Value);
     context.InvokeAsync(Name, invoker._args).Wait();
   }

   public static void InvokeAndWait(IProtectedContext context,
                                    Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
                                    Melmedex.Core.DataModel.DataReference ParametricTable,
                                    int RowIndex,
                                    int ColumnIndex,
                                    string Value) 
   {
     var invoker = new SetParametricTableCellValueInvoker();
     invoker.SetParametricTable(ParametricTable);
     invoker.SetRowIndex(RowIndex);
     invoker.SetColumnIndex(ColumnIndex);
     invoker.SetValue(Value);
     context.InvokeAsync(progressMonitor, Name, invoker._args).Wait();
   }
 
   public static SetParametricTableCellValueInvoker Create() 
   {
     return new SetParametricTableCellValueInvoker();
   }
 
   public static string Name = "SetParametricTableCellValue";
 
   private ArgumentDictionary _args = new ArgumentDictionary();
 
   public SetParametricTableCellValueInvoker SetParametricTable(Melmedex.Core.DataModel.DataReference ParametricTable) 
   {
     _args["ParametricTable"] = ParametricTable;
     return this;
   }
 
   public SetParametricTableCellValueInvoker SetRowIndex(int RowIndex) 
   {
     _args["RowIndex"] = RowIndex;
     return this;
   }
 
   public SetParametricTableCellValueInvoker SetColumnIndex(int ColumnIndex) 
   {
     _args["ColumnIndex"] = ColumnIndex;
     return this;
   }
 
   public SetParametricTableCellValueInvoker SetValue(string Value) 
   {
     _args["Value"] = Value;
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
