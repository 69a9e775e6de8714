namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
   
   
   
   [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetSequenceInvoker
   {
      
      public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference SequenceControls, Melmedex.Core.DataModel.DataReference Participant, System.Int32 Value)
      {
         SetSequenceInvoker invoker = new SetSequenceInvoker();
         invoker.SetSequenceControls(SequenceControls);
         invoker.SetParticipant(Participant);
         invoker.SetValue(Value);
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetSequenceInvoker.Name, invoker._args);
      }

      
      public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference SequenceControls, Melmedex.Core.DataModel.DataReference Participant, System.Int32 Value)
      {
         SetSequenceInvoker invoker = new SetSequenceInvoker();
         invoker.SetSequenceControls(SequenceControls);
         invoker.SetParticipant(Participant);
         invoker.SetValue(Value);
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetSequenceInvoker.Name, invoker._args).Wait();
      }

      
      public static SetSequenceInvoker Create()
      {
         return new SetSequenceInvoker();
      }

      
      /// <summary>
      /// The sequence control to edit.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetSequenceInvoker SetSequenceControls(Melmedex.Core.DataModel.DataReference SequenceControls)
      {
         _args["SequenceControls"] = SequenceControls;
         return this;
      }

      
      /// <summary>
      /// The solution to change.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetSequenceInvoker SetParticipant(Melmedex.Core.DataModel.DataReference Participant)
      {
         _args["Participant"] = Participant;
         return this;
      }

      
      /// <summary>
      /// The desired sequence number.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetSequenceInvoker SetValue(System.Int32 Value)
      {
         _args["Value"] = Value;
         return this;
      }

      
      public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
      {
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetSequenceInvoker.Name, _args).Wait();
      }

      
      public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
      {
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetSequenceInvoker.Name, _args);
      }

      
      private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
      public SetSequenceInvoker ()
      {
      }

      /// <summary>
      /// Unique name of the command meta-information
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static string Name = "SetSequence";
   }
}
