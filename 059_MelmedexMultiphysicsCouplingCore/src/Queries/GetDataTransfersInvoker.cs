namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
  using System;
  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel.ProjectSystem;
  using DataModel = Melmedex.Core.DataModel;
  
  /// <summary>
  ///   This query provides all the data transfer references contained in a 
  ///   given system data container.
  /// </summary>
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetDataTransfersInvoker
  {
      /// <summary>
      ///   Asynchronously invokes this query using the passed argument values.
      /// </summary>
      /// <param name="context">
      ///   The extension invoking this query.
      /// </param>
      public static Melmedex.Core.Commands.Output<
                                  Melmedex.Core.DataModel.DataReferenceSet> 
          InvokeAsync(
              Melmedex.Core.Commands.IQueryContext context, 
              Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
          var invoker = new GetDataTransfersInvoker();
          invoker.SetContainer(Container);
          var output = new Melmedex.Core.Commands.Output<
                                     Melmedex.Core.DataModel.DataReferenceSet>();
          invoker.SetDataTransfers(output);
          context.InvokeAsync(Name, invoker._args);
          return output;
      }

      /// <summary>
      ///   Solves 'GetDataTransfers' synchronously.
      /// </summary>
      public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(
                                              Melmedex.Core.Commands.IQueryContext context, 
                                              Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
          var invoker = new GetDataTransfersInvoker();
          invoker.SetContainer(Container);
          var output = new Melmedex.Core.Commands.Output<
                                     Melmedex.Core.DataModel.DataReferenceSet>();
          invoker.SetDataTransfers(output);
          context.InvokeAsync(Name, invoker._args).Wait();
          
          return output.Get();
      }
      
      /// <summary>
      ///   Create invoker object to solve 'GetDataTransfers' .
      /// </summary>
      public static GetDataTransfersInvoker Create()
      {
          return new GetDataTransfersInvoker();
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'Container'. 
      /// <para>
      ///   Reference to the system data container from which the data 
      ///   transfers are desired.
      /// </para>
      /// </summary>
      public GetDataTransfersInvoker SetContainer(
          Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
          _args["Container"] = Container;
          return this;
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'DataTransfers'. 
      /// <para>
      ///   Data transfers describing exchange of data between the participant 
      ///   solution entities in the containers.
      /// </para>
      /// </summary>
      public GetDataTransfersInvoker SetDataTransfers(
          Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> DataTransfers)
      {
          _args["DataTransfers"] = DataTransfers;
          return this;
      }

      /// <summary>
      ///   Synchronously invokes 'GetDataTransfers' using the arguments set 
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
      ///   Asynchronously invokes 'GetDataTransfers' using the arguments set 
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
      ///   command name 'GetDataTransfers', Type: Melmedex.Core.IQuery.
      /// This query provides all the data transfer references contained in a 
      /// given system data container.
      /// </summary>
      public static string Name = "GetDataTransfers"; 
#region Private

      Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
#endregion
  
  }
}
