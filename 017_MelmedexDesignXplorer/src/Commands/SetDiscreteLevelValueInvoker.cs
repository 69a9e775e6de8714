namespace Melmedex.DesignXplorer.Commands 
{
 using System.CodeDom.Compiler;
 using Melmedex.Core.Commands;
 using Melmedex.Core.DataModel;
 
 
 [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
 public class SetDiscreteLevelValueInvoker 
 {
   public static CommandAsyncResult InvokeAsync(IProtectedContext context,
                                                Melmedex.Core.DataModel.DataReference DiscreteLevel,
                                                object Value) 
   {
     var invoker = new SetDiscreteLevelValueInvoker();
     invoker.SetDiscreteLevel(DiscreteLevel);
     invoker.SetValue(Value);
     return context.InvokeAsync(Name, invoker._args);
   }
 
   public static void InvokeAndWait(IProtectedContext context,
                                    Melmedex.Core.DataModel.DataReference DiscreteLevel,
                                    object Value) 
   {
     var invoker = new SetDiscreteLevelValueInvoker();
     invoker.SetDiscreteLevel(DiscreteLevel);
     invoker.SetValue(Value);
     context.InvokeAsync(Name, invoker._args).Wait();
   }
 
   public static SetDiscreteLevelValueInvoker Create() 
   {
     return new SetDiscreteLevelValueInvoker();
   }
 
   public static string Name = "SetDiscreteLevelValue";
 
   private ArgumentDictionary _args = new ArgumentDictionary();
 
   public SetDiscreteLevelValueInvoker SetDiscreteLevel(Melmedex.Core.DataModel.DataReference DiscreteLevel) 
   {
     _args["DiscreteLevel"] = DiscreteLevel;
     return this;
   }
 
   public SetDiscreteLevelValueInvoker SetValue(object Value) 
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
