namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
  using System;
  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel.ProjectSystem;
  using DataModel = Melmedex.Core.DataModel;
  
  /// <summary>
  ///   This query provides Intermediate result file output controls in a given system data container.
  /// </summary>
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetResultFilesOutputControlsInvoker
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
          var invoker = new GetResultFilesOutputControlsInvoker();
          invoker.SetContainer(Container);
          var output = new Melmedex.Core.Commands.Output<
                                     Melmedex.Core.DataModel.DataReference>();
          invoker.SetIntermediateResultFilesOutputControls(output);
          context.InvokeAsync(Name, invoker._args);
          return output;
      }

      /// <summary>
      ///   Solves 'GetResultFilesOutputControls' synchronously.
      /// </summary>
      public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
                                              Melmedex.Core.Commands.IQueryContext context, 
                                              Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
          var invoker = new GetResultFilesOutputControlsInvoker();
          invoker.SetContainer(Container);
          var output = new Melmedex.Core.Commands.Output<
                                     Melmedex.Core.DataModel.DataReference>();
          invoker.SetIntermediateResultFilesOutputControls(output);
          context.InvokeAsync(Name, invoker._args).Wait();
          
          return output.Get();
      }
      
      /// <summary>
      ///   Create invoker object to solve 'GetResultFilesOutputControls' .
      /// </summary>
      public static GetResultFilesOutputControlsInvoker Create()
      {
          return new GetResultFilesOutputControlsInvoker();
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'Container'. 
      /// <para>
      ///   The reference to the system data container from which the intermediate 
      ///   result file output controls are desired.
      /// </para>
      /// </summary>
      public GetResultFilesOutputControlsInvoker SetContainer(
          Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
          _args["Container"] = Container;
          return this;
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'IntermediateResultFilesOutputControls'. 
      /// <para>
      ///   The output controls settings.
      /// </para>
      /// </summary>
      public GetResultFilesOutputControlsInvoker SetIntermediateResultFilesOutputControls(
          Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> IntermediateResultFilesOutputControls)
      {
          _args["IntermediateResultFilesOutputControls"] = IntermediateResultFilesOutputControls;
          return this;
      }

      /// <summary>
      ///   Synchronously invokes 'GetResultFilesOutputControls' using the arguments set 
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
      ///   Asynchronously invokes 'GetResultFilesOutputControls' using the arguments set 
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
      ///   command name 'GetResultFilesOutputControls', Type: Melmedex.Core.IQuery.
      /// This query provides Intermediate result file output controls in a given system data container.
      /// </summary>
      public static string Name = "GetResultFilesOutputControls"; 
#region Private

      Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
#endregion
  
  }
}
