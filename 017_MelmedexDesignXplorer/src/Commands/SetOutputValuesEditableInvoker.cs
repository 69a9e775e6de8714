namespace Melmedex.DesignXplorer.Commands 
{
 using System.CodeDom.Compiler;
 using Melmedex.Core.Commands;
 using Melmedex.Core.DataModel;
 
 
 [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
 public class SetOutputValuesEditableInvoker 
 {
   public static CommandAsyncResult InvokeAsync(IProtectedContext context,
                                                Melmedex.Core.DataModel.DataReference ParametricTable,
                                                bool Editable,
                                                object RowIndices) 
   {
     var invoker = new SetOutputValuesEditableInvoker();
     invoker.SetParametricTable(ParametricTable);
     invoker.SetEditable(Editable);
     invoker.SetRowIndices(RowIndices);
     return context.InvokeAsync(Name, invoker._args);
   }
 
   public static void InvokeAndWait(IProtectedContext context,
                                    Melmedex.Core.DataModel.DataReference ParametricTable,
                                    bool Editable,
                                    object RowIndices) 
   {
     var invoker = new SetOutputValuesEditableInvoker();
     invoker.SetParametricTable(ParametricTable);
     invoker.SetEditable(Editable);
     invoker.SetRowIndices(RowIndices);
     context.InvokeAsync(Name, invoker._args).Wait();
   }
 
   public static SetOutputValuesEditableInvoker Create() 
   {
     return new SetOutputValuesEditableInvoker();
   }
 
   public static string Name = "SetOutputValuesEditable";
 
   private ArgumentDictionary _args = new ArgumentDictionary();
 
   public SetOutputValuesEditableInvoker SetParametricTable(Melmedex.Core.DataModel.DataReference ParametricTable) 
   {
     _args["ParametricTable"] = ParametricTable;
     return this;
   }
 
   public SetOutputValuesEditableInvoker SetEditable(bool Editable) 
   {
     _args["Editable"] = Editable;
     return this;
   }
 
   public SetOutputValuesEditableInvoker SetRowIndices(object RowIndices) 
   {
     _args["RowIndices"] = RowIndices;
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
