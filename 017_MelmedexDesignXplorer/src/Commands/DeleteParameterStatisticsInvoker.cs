namespace Melmedex.DesignXplorer.Commands 
{
 using System.CodeDom.Compiler;
 using Melmedex.Core.Commands;
 using Melmedex.Core.DataModel;
 
 
 [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
 public class DeleteParameterStatisticsInvoker 
 {
   public static CommandAsyncResult InvokeAsync(IProtectedContext context,
                                                Melmedex.Core.DataModel.DataReference Model,
                                                object ParameterStatistics) 
   {
     var invoker = new DeleteParameterStatisticsInvoker();
     invoker.SetModel(Model);
     invoker.SetParameterStatistics(ParameterStatistics);
     return context.InvokeAsync(Name, invoker._args);
   }
 
   public static void InvokeAndWait(IProtectedContext context,
                                    Melmedex.Core.DataModel.DataReference Model,
                                    object ParameterStatistics) 
   {
     var invoker = new DeleteParameterStatisticsInvoker();
     invoker.SetModel(Model);
     invoker.SetParameterStatistics(ParameterStatistics);
     context.InvokeAsync(Name, invoker._args).Wait();
   }
 
   public static DeleteParameterStatisticsInvoker Create() 
   {
     return new DeleteParameterStatisticsInvoker();
   }
 
   public static string Name = "DeleteParameterStatistics";
 
   private ArgumentDictionary _args = new ArgumentDictionary();
 
   public DeleteParameterStatisticsInvoker SetModel(Melmedex.Core.DataModel.DataReference Model) 
   {
     _args["Model"] = Model;
     return this;
   }
 
   public DeleteParameterStatisticsInvoker SetParameterStatistics(object ParameterStatistics) 
   {
     _args["ParameterStatistics"] = ParameterStatistics;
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
