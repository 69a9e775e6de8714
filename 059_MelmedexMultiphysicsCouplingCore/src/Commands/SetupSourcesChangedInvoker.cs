namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
   
   
   
   [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupSourcesChangedInvoker
   {
      
      public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object SourceContainers)
      {
         SetupSourcesChangedInvoker invoker = new SetupSourcesChangedInvoker();
         invoker.SetContainer(Container);
         invoker.SetSourceContainers(SourceContainers);
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetupSourcesChangedInvoker.Name, invoker._args);
      }

      
      public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object SourceContainers)
      {
         SetupSourcesChangedInvoker invoker = new SetupSourcesChangedInvoker();
         invoker.SetContainer(Container);
         invoker.SetSourceContainers(SourceContainers);
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetupSourcesChangedInvoker.Name, invoker._args).Wait();
      }

      
      public static SetupSourcesChangedInvoker Create()
      {
         return new SetupSourcesChangedInvoker();
      }

      
      /// <summary>
      /// The container holding the setup for which to update the sources.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetupSourcesChangedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
         _args["Container"] = Container;
         return this;
      }

      
      /// <summary>
      /// New list of source containers.
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public SetupSourcesChangedInvoker SetSourceContainers(System.Object SourceContainers)
      {
         _args["SourceContainers"] = SourceContainers;
         return this;
      }

      
      public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
      {
         (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetupSourcesChangedInvoker.Name, _args).Wait();
      }

      
      public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
      {
         return (context as Melmedex.Core.Commands.IQueryContext).InvokeAsync(SetupSourcesChangedInvoker.Name, _args);
      }

      
      private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
      public SetupSourcesChangedInvoker ()
      {
      }

      /// <summary>
      /// Unique name of the command meta-information
      /// </summary>
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static string Name = "SetupSourcesChanged";
   }
}
