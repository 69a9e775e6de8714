namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
   
   
   
   [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateSolutionAsyncInvoker
   {
      
      public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object UpdateOptions)
      {
         UpdateSolutionAsyncInvoker invoker = new UpdateSolutionAsyncInvoker();
         invoker.SetContainer(Container);
         invoker.SetUpdateOptions(UpdateOptions);
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(UpdateSolutionAsyncInvoker.Name, invoker._args);
      }

      
      public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object UpdateOptions)
      {
         UpdateSolutionAsyncInvoker invoker = new UpdateSolutionAsyncInvoker();
         invoker.SetContainer(Container);
         invoker.SetUpdateOptions(UpdateOptions);
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(UpdateSolutionAsyncInvoker.Name, invoker._args).Wait();
      }

      
      public static UpdateSolutionAsyncInvoker Create()
      {
         return new UpdateSolutionAsyncInvoker();
      }

      
      /// <summary>
      /// The MultiphysicsCoupling solution container.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public UpdateSolutionAsyncInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
         _args["Container"] = Container;
         return this;
      }

      
      /// <summary>
      /// Update options.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public UpdateSolutionAsyncInvoker SetUpdateOptions(System.Object UpdateOptions)
      {
         _args["UpdateOptions"] = UpdateOptions;
         return this;
      }

      
      public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
      {
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(UpdateSolutionAsyncInvoker.Name, _args).Wait();
      }

      
      public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
      {
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(UpdateSolutionAsyncInvoker.Name, _args);
      }

      
      private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
      public UpdateSolutionAsyncInvoker ()
      {
      }

      /// <summary>
      /// Unique name of the command meta-information
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static string Name = "UpdateSolutionAsync";
   }
}
