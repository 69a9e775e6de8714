namespace Melmedex.DesignXplorer.Commands 
{
 using System.CodeDom.Compiler;
 using Melmedex.Core.Commands;
 using Melmedex.Core.DataModel;
 
 
 [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
 public class DuplicateParameterRelationshipInvoker 
 {
   public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IProtectedContext context,
                                                                        Melmedex.Core.DataModel.DataReference ParameterRelationship,
                                                                        Melmedex.Core.DataModel.DataReference TargetModel) 
   {
     var invoker = new DuplicateParameterRelationshipInvoker();
     invoker.SetParameterRelationship(ParameterRelationship);
     invoker.SetTargetModel(TargetModel);
     var outputs = new Output<Melmedex.Core.DataModel.DataReference>();
     invoker.SetCreatedParameterRelationship(outputs);
 
     context.InvokeAsync(Name, invoker._args);
     return outputs;
   }
 
   public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context,
                                                                  Melmedex.Core.DataModel.DataReference ParameterRelationship,
                                                                  Melmedex.Core.DataModel.DataReference TargetModel) 
   {
     var invoker = new DuplicateParameterRelationshipInvoker();
     invoker.SetParameterRelationship(ParameterRelationship);
     invoker.SetTargetModel(TargetModel);
     var outputs = new Output<Melmedex.Core.DataModel.DataReference>();
     invoker.SetCreatedParameterRelationship(outputs);
 
     context.InvokeAsync(Name, invoker._args).Wait();
     return outputs.Get();
   }
 
   public static DuplicateParameterRelationshipInvoker Create() 
   {
     return new DuplicateParameterRelationshipInvoker();
   }
 
   public static string Name = "DuplicateParameterRelationship";
 
   private ArgumentDictionary _args = new ArgumentDictionary();
 
   public DuplicateParameterRelationshipInvoker SetParameterRelationship(Melmedex.Core.DataModel.DataReference ParameterRelationship) 
   {
     _args["ParameterRelationship"] = ParameterRelationship;
     return this;
   }
 
   public DuplicateParameterRelationshipInvoker SetTargetModel(Melmedex.Core.DataModel.DataReference TargetModel) 
   {
     _args["TargetModel"] = TargetModel;
     return this;
   }
 
   public DuplicateParameterRelationshipInvoker SetCreatedParameterRelationship(Output<Melmedex.Core.DataModel.DataReference> CreatedParameterRelationship) 
   {
     _args["CreatedParameterRelationship"] = CreatedParameterRelationship;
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
