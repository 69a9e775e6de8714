namespace Melmedex.DesignXplorer.Commands 
{
 using System.CodeDom.Compiler;
 using Melmedex.Core.Commands;
 using Melmedex.Core.DataModel;
 
 
 [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
 public class CreateParametricTableInvoker 
 {
   public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IProtectedContext context,
                                                                        Melmedex.Core.DataModel.DataReference Model,
                                                                        string Name) 
   {
     var invoker = new CreateParametricTableInvoker();
     invoker.SetModel(Model);
     invoker.SetName(Name);
     var outputs = new Output<Melmedex.Core.DataModel.DataReference>();
     invoker.SetCreatedParametricTable(outputs);
 
     context.InvokeAsync(CreateParametricTableInvoker.Name, invoker._args);
     return outputs;
   }
 
   public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context,
                                                                  Melmedex.Core.DataModel.DataReference Model,
                                                                  string Name) 
   {
     var invoker = new CreateParametricTableInvoker();
     invoker.SetModel(Model);
     invoker.SetName(Name);
     var outputs = new Output<Melmedex.Core.DataModel.DataReference>();
     invoker.SetCreatedParametricTable(outputs);
 
     context.InvokeAsync(CreateParametricTableInvoker.Name, invoker._args).Wait();
     return outputs.Get();
   }
 
   public static CreateParametricTableInvoker Create() 
   {
     return new CreateParametricTableInvoker();
   }
 
   public static string Name = "CreateParametricTable";
 
   private ArgumentDictionary _args = new ArgumentDictionary();
 
   public CreateParametricTableInvoker SetModel(Melmedex.Core.DataModel.DataReference Model) 
   {
     _args["Model"] = Model;
     return this;
   }
 
   public CreateParametricTableInvoker SetName(string Name) 
   {
     _args["Name"] = Name;
     return this;
   }
 
   public CreateParametricTableInvoker SetCreatedParametricTable(Output<Melmedex.Core.DataModel.DataReference> CreatedParametricTable) 
   {
     _args["CreatedParametricTable"] = CreatedParametricTable;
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
