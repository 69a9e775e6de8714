namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
   
   
   
   [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetDataTransferSettingsInvoker
   {
      
      public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference DataTransfer, object TransferAt, double UnderRelaxationFactor, double ConvergenceTarget, object Ramping)
      {
         SetDataTransferSettingsInvoker invoker = new SetDataTransferSettingsInvoker();
         invoker.SetDataTransfer(DataTransfer);
         invoker.SetTransferAt(TransferAt);
         invoker.SetUnderRelaxationFactor(UnderRelaxationFactor);
         invoker.SetConvergenceTarget(ConvergenceTarget);
         invoker.SetRamping(Ramping);
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetDataTransferSettingsInvoker.Name, invoker._args);
      }

      
      public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference DataTransfer, object TransferAt, double UnderRelaxationFactor, double ConvergenceTarget, object Ramping)
      {
         SetDataTransferSettingsInvoker invoker = new SetDataTransferSettingsInvoker();
         invoker.SetDataTransfer(DataTransfer);
         invoker.SetTransferAt(TransferAt);
         invoker.SetUnderRelaxationFactor(UnderRelaxationFactor);
         invoker.SetConvergenceTarget(ConvergenceTarget);
         invoker.SetRamping(Ramping);
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetDataTransferSettingsInvoker.Name, invoker._args).Wait();
      }

      
      public static SetDataTransferSettingsInvoker Create()
      {
         return new SetDataTransferSettingsInvoker();
      }

      
      /// <summary>
      /// The data transfer instance to edit.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetDataTransferSettingsInvoker SetDataTransfer(Melmedex.Core.DataModel.DataReference DataTransfer)
      {
         _args["DataTransfer"] = DataTransfer;
         return this;
      }

      
      /// <summary>
      /// How often to transfer the data.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetDataTransferSettingsInvoker SetTransferAt(System.Object TransferAt)
      {
         _args["TransferAt"] = TransferAt;
         return this;
      }

      
      /// <summary>
      /// Under relaxation factor associated to the data transfer.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetDataTransferSettingsInvoker SetUnderRelaxationFactor(double UnderRelaxationFactor)
      {
         _args["UnderRelaxationFactor"] = UnderRelaxationFactor;
         return this;
      }

      
      /// <summary>
      /// Convergence target associated with a data transfer.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetDataTransferSettingsInvoker SetConvergenceTarget(double ConvergenceTarget)
      {
         _args["ConvergenceTarget"] = ConvergenceTarget;
         return this;
      }

      
      /// <summary>
      /// Whether to apply ramping to the data transfer.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetDataTransferSettingsInvoker SetRamping(System.Object Ramping)
      {
         _args["Ramping"] = Ramping;
         return this;
      }

      
      public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
      {
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetDataTransferSettingsInvoker.Name, _args).Wait();
      }

      
      public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
      {
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetDataTransferSettingsInvoker.Name, _args);
      }

      
      private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
      public SetDataTransferSettingsInvoker ()
      {
      }

      /// <summary>
      /// Unique name of the command meta-information
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static string Name = "SetDataTransferSettings";
   }
}
