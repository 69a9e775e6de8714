namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
   
   
   
   [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetSuppressionInvoker
   {
      
      public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference DataTransfer, System.Boolean Suppressed)
      {
         SetSuppressionInvoker invoker = new SetSuppressionInvoker();
         invoker.SetDataTransfer(DataTransfer);
         invoker.SetSuppressed(Suppressed);
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetSuppressionInvoker.Name, invoker._args);
      }

      
      public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference DataTransfer, bool Suppressed)
      {
         SetSuppressionInvoker invoker = new SetSuppressionInvoker();
         invoker.SetDataTransfer(DataTransfer);
         invoker.SetSuppressed(Suppressed);
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetSuppressionInvoker.Name, invoker._args).Wait();
      }

      
      public static SetSuppressionInvoker Create()
      {
         return new SetSuppressionInvoker();
      }

      
      /// <summary>
      /// The data transfer instance to edit.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetSuppressionInvoker SetDataTransfer(Melmedex.Core.DataModel.DataReference DataTransfer)
      {
         _args["DataTransfer"] = DataTransfer;
         return this;
      }

      
      /// <summary>
      /// The new suppression flag.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetSuppressionInvoker SetSuppressed(System.Boolean Suppressed)
      {
         _args["Suppressed"] = Suppressed;
         return this;
      }

      
      public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
      {
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetSuppressionInvoker.Name, _args).Wait();
      }

      
      public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
      {
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetSuppressionInvoker.Name, _args);
      }

      
      private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
      public SetSuppressionInvoker ()
      {
      }

      /// <summary>
      /// Unique name of the command meta-information
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static string Name = "SetSuppression";
   }
}
