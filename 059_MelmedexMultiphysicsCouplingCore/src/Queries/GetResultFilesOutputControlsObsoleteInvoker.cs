namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
  using System;
  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel.ProjectSystem;
  using DataModel = Melmedex.Core.DataModel;
  
  /// <summary>
  ///   This query GetResultFilesOutputControls but will soon be obsolete in the next release. Use GetResultFilesOutputControls instead.
  /// </summary>
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetResultFilesOutputControlsObsoleteInvoker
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
          var invoker = new GetResultFilesOutputControlsObsoleteInvoker();
          invoker.SetContainer(Container);
          var output = new Melmedex.Core.Commands.Output<
                                     Melmedex.Core.DataModel.DataReference>();
          invoker.SetIntermediateResultFilesOutputControls(output);
          context.InvokeAsync(Name, invoker._args);
          return output;
      }

      /// <summary>
      ///   Solves 'GetResultFilesOutputControlsObsolete' synchronously.
      /// </summary>
      public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
                                              Melmedex.Core.Commands.IQueryContext context, 
                                              Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
          var invoker = new GetResultFilesOutputControlsObsoleteInvoker();
          invoker.SetContainer(Container);
          var output = new Melmedex.Core.Commands.Output<
                                     Melmedex.Core.DataModel.DataReference>();
          invoker.SetIntermediateResultFilesOutputControls(output);
          context.InvokeAsync(Name, invoker._args).Wait();
          
          return output.Get();
      }
      
      /// <summary>
      ///   Create invoker object to solve 'GetResultFilesOutputControlsObsolete' .
      /// </summary>
      public static GetResultFilesOutputControlsObsoleteInvoker Create()
      {
          return new GetResultFilesOutputControlsObsoleteInvoker();
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'Container'. 
      /// <para>
      ///   The reference to the system data container from which the intermediate 
      ///   result file output controls are desired.
      /// </para>
      /// </summary>
      public GetResultFilesOutputControlsObsoleteInvoker SetContainer(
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
      public GetResultFilesOutputControlsObsoleteInvoker SetIntermediateResultFilesOutputControls(
          Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> IntermediateResultFilesOutputControls)
      {
          _args["IntermediateResultFilesOutputControls"] = IntermediateResultFilesOutputControls;
          return this;
      }

      /// <summary>
      ///   Synchronously invokes 'GetResultFilesOutputControlsObsolete' using the arguments set 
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
      ///   Asynchronously invokes 'GetResultFilesOutputControlsObsolete' using the arguments set 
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
      ///   command name 'GetResultFilesOutputControlsObsolete', Type: Melmedex.Core.IQuery.
      /// This query GetResultFilesOutputControls but will soon be obsolete in the next release. Use GetResultFilesOutputControls instead.
      /// </summary>
      public static string Name = "GetResultFilesOutputControlsObsolete"; 
#region Private

      Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
#endregion
  
  }
}
