namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
   
   
   
   [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateSolutionInvoker
   {
      
      public static Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object UpdateOptions)
      {
         UpdateSolutionInvoker invoker = new UpdateSolutionInvoker();
         invoker.SetContainer(Container);
         invoker.SetUpdateOptions(UpdateOptions);
         Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState> result = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState>();
         invoker.SetUpdateState(result);
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(UpdateSolutionInvoker.Name, invoker._args);
         return result;
      }

      
      public static Melmedex.ProjectSchematic.UpdateState InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object UpdateOptions)
      {
         UpdateSolutionInvoker invoker = new UpdateSolutionInvoker();
         invoker.SetContainer(Container);
         invoker.SetUpdateOptions(UpdateOptions);
         Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState> result = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState>();
         invoker.SetUpdateState(result);
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(UpdateSolutionInvoker.Name, invoker._args).Wait();
         return result.Get();
      }

      
      public static UpdateSolutionInvoker Create()
      {
         return new UpdateSolutionInvoker();
      }

      
      /// <summary>
      /// The MultiphysicsCoupling solution container.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public UpdateSolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
         _args["Container"] = Container;
         return this;
      }

      
      /// <summary>
      /// Update options.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public UpdateSolutionInvoker SetUpdateOptions(System.Object UpdateOptions)
      {
         _args["UpdateOptions"] = UpdateOptions;
         return this;
      }

      
      /// <summary>
      /// Update state.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public UpdateSolutionInvoker SetUpdateState(System.Object UpdateState)
      {
         _args["UpdateState"] = UpdateState;
         return this;
      }

      
      public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
      {
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(UpdateSolutionInvoker.Name, _args).Wait();
      }

      
      public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
      {
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(UpdateSolutionInvoker.Name, _args);
      }

      
      private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
      public UpdateSolutionInvoker ()
      {
      }

      /// <summary>
      /// Unique name of the command meta-information
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static string Name = "UpdateSolution";
   }
}
