namespace Melmedex.DesignXplorer.Commands 
{
 using System.CodeDom.Compiler;
 using Melmedex.Core.Commands;
 using Melmedex.Core.DataModel;
 
 
 [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
 public class DeleteParameterRelationshipsInvoker 
 {
   public static CommandAsyncResult InvokeAsync(IProtectedContext context,
                                                Melmedex.Core.DataModel.DataReference Model,
                                                object ParameterRelationships) 
   {
     var invoker = new DeleteParameterRelationshipsInvoker();
     invoker.SetModel(Model);
     invoker.SetParameterRelationships(ParameterRelationships);
     return context.InvokeAsync(Name, invoker._args);
   }
 
   public static void InvokeAndWait(IProtectedContext context,
                                    Melmedex.Core.DataModel.DataReference Model,
                                    object ParameterRelationships) 
   {
     var invoker = new DeleteParameterRelationshipsInvoker();
     invoker.SetModel(Model);
     invoker.SetParameterRelationships(ParameterRelationships);
     context.InvokeAsync(Name, invoker._args).Wait();
   }
 
   public static DeleteParameterRelationshipsInvoker Create() 
   {
     return new DeleteParameterRelationshipsInvoker();
   }
 
   public static string Name = "DeleteParameterRelationships";
 
   private ArgumentDictionary _args = new ArgumentDictionary();
 
   public DeleteParameterRelationshipsInvoker SetModel(Melmedex.Core.DataModel.DataReference Model) 
   {
     _args["Model"] = Model;
     return this;
   }
 
   public DeleteParameterRelationshipsInvoker SetParameterRelationships(object ParameterRelationships) 
   {
     _args["ParameterRelationships"] = ParameterRelationships;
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
