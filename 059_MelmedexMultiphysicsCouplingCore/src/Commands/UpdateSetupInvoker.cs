namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
   
   
   
   [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateSetupInvoker
   {
      
      public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
         UpdateSetupInvoker invoker = new UpdateSetupInvoker();
         invoker.SetContainer(Container);
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(UpdateSetupInvoker.Name, invoker._args);
      }

      
      public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
         UpdateSetupInvoker invoker = new UpdateSetupInvoker();
         invoker.SetContainer(Container);
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(UpdateSetupInvoker.Name, invoker._args).Wait();
      }

      
      public static UpdateSetupInvoker Create()
      {
         return new UpdateSetupInvoker();
      }

      
      /// <summary>
      /// The MultiphysicsCoupling setup container.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public UpdateSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
         _args["Container"] = Container;
         return this;
      }

      
      public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
      {
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(UpdateSetupInvoker.Name, _args).Wait();
      }

      
      public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
      {
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(UpdateSetupInvoker.Name, _args);
      }

      
      private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
      public UpdateSetupInvoker ()
      {
      }

      /// <summary>
      /// Unique name of the command meta-information
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static string Name = "UpdateSetup";
   }
}
