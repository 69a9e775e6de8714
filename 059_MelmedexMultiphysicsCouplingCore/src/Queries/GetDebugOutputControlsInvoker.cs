namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
  using System;
  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel.ProjectSystem;
  using DataModel = Melmedex.Core.DataModel;
  
  /// <summary>
  /// This query provides debug output control settings in a given system data container.
  /// </summary>
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetDebugOutputControlsInvoker
  {
      /// <summary>
      ///   Asynchronously invokes this query using the passed argument values.
      /// </summary>
      /// <param name="context">
      ///   The extension invoking this query.
      /// </param>
      public static Melmedex.Core.Commands.Output<
                                  Melmedex.Core.DataModel.DataReference> 
          InvokeAsync(
              Melmedex.Core.Commands.IQueryContext context, 
              Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
          var invoker = new GetDebugOutputControlsInvoker();
          invoker.SetContainer(Container);
          var output = new Melmedex.Core.Commands.Output<
                                     Melmedex.Core.DataModel.DataReference>();
          invoker.SetDebugOutputControls(output);
          context.InvokeAsync(Name, invoker._args);
          return output;
      }

      /// <summary>
      ///   Solves 'GetDebugOutputControls' synchronously.
      /// </summary>
      public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
                                              Melmedex.Core.Commands.IQueryContext context, 
                                              Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
          var invoker = new GetDebugOutputControlsInvoker();
          invoker.SetContainer(Container);
          var output = new Melmedex.Core.Commands.Output<
                                     Melmedex.Core.DataModel.DataReference>();
          invoker.SetDebugOutputControls(output);
          context.InvokeAsync(Name, invoker._args).Wait();
          
          return output.Get();
      }
      
      /// <summary>
      ///   Create invoker object to solve 'GetDebugOutputControls' .
      /// </summary>
      public static GetDebugOutputControlsInvoker Create()
      {
          return new GetDebugOutputControlsInvoker();
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'Container'. 
      /// <para>
      ///   Reference to the system data container from which the debug output 
      ///   controls are desired.
      /// </para>
      /// </summary>
      public GetDebugOutputControlsInvoker SetContainer(
          Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
          _args["Container"] = Container;
          return this;
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'DebugOutputControls'. 
      /// <para>
      ///   Data reference to the settings that control debug output generation.
      /// </para>
      /// </summary>
      public GetDebugOutputControlsInvoker SetDebugOutputControls(
          Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DebugOutputControls)
      {
          _args["DebugOutputControls"] = DebugOutputControls;
          return this;
      }

      /// <summary>
      ///   Synchronously invokes 'GetDebugOutputControls' using the arguments set 
      ///   on this invoker object.
      /// </summary>
      /// <param name="context">
      ///   The extension invoking this query.
      /// </param>
      public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
      {
          context.InvokeAsync(Name, _args).Wait();
      }

      /// <summary>
      ///   Asynchronously invokes 'GetDebugOutputControls' using the arguments set 
      ///   on this invoker object.
      /// </summary>
      /// <param name="context">
      ///   The extension invoking this query.
      /// </param>
      public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(
          Melmedex.Core.Commands.IQueryContext context)
      {
          return context.InvokeAsync(Name, _args);
      }
      
      /// <summary>
      ///   command name 'GetDebugOutputControls', Type: Melmedex.Core.IQuery.
      /// This query provides debug output control settings in a given system data container.
      /// </summary>
      public static string Name = "GetDebugOutputControls"; 
#region Private

      Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
#endregion
  
  }
}
