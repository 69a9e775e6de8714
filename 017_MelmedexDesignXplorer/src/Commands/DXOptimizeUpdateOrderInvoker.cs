namespace Melmedex.DesignXplorer.Commands 
{
 using System.CodeDom.Compiler;
 using Melmedex.Core.Commands;
 using Melmedex.Core.DataModel;
 
 
 [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
 public class DXOptimizeUpdateOrderInvoker 
 {
   public static CommandAsyncResult InvokeAsync(IProtectedContext context,
                                                Melmedex.Core.DataModel.DataReference ParametricTable) 
   {
     var invoker = new DXOptimizeUpdateOrderInvoker();
     invoker.SetParametricTable(ParametricTable);
     return context.InvokeAsync(Name, invoker._args);
   }
 
   public static void InvokeAndWait(IProtectedContext context,
                                    Melmedex.Core.DataModel.DataReference ParametricTable) 
   {
     var invoker = new DXOptimizeUpdateOrderInvoker();
     invoker.SetParametricTable(ParametricTable);
     context.InvokeAsync(Name, invoker._args).Wait();
   }
 
   public static DXOptimizeUpdateOrderInvoker Create() 
   {
     return new DXOptimizeUpdateOrderInvoker();
   }
 
   public static string Name = "DXOptimizeUpdateOrder";
 
   private ArgumentDictionary _args = new ArgumentDictionary();
 
   public DXOptimizeUpdateOrderInvoker SetParametricTable(Melmedex.Core.DataModel.DataReference ParametricTable) 
   {
     _args["ParametricTable"] = ParametricTable;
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
