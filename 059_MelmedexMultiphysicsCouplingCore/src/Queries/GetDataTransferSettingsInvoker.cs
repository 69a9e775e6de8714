namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
  using System;
  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel.ProjectSystem;
  using DataModel = Melmedex.Core.DataModel;
  
  /// <summary>
  ///   This query provides the settings associated with a given data transfer.
  /// </summary>
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetDataTransferSettingsInvoker
  {
      public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
                                              Melmedex.Core.Commands.IQueryContext context, 
                                              Melmedex.Core.DataModel.DataReference DataTransfer)
      {
          var invoker = new GetDataTransferSettingsInvoker();
          invoker.SetDataTransfer(DataTransfer);
          var output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
          invoker.SetDataTransferSettings(output);
          context.InvokeAsync(Name, invoker._args);
          return output;
      }

      /// <summary>
      ///   Solves 'GetDataTransferSettings' synchronously.
      /// </summary>
      public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
                                              Melmedex.Core.Commands.IQueryContext context, 
                                              Melmedex.Core.DataModel.DataReference DataTransfer)
      {
          var invoker = new GetDataTransferSettingsInvoker();
          invoker.SetDataTransfer(DataTransfer);
          var output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
          invoker.SetDataTransferSettings(output);
          context.InvokeAsync(Name, invoker._args).Wait();
          
          return output.Get();
      }
      
      /// <summary>
      ///   Create invoker object to solve 'GetDataTransferSettings' .
      /// </summary>
      public static GetDataTransferSettingsInvoker Create()
      {
          return new GetDataTransferSettingsInvoker();
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'DataTransfer'. 
      /// <para>
      ///   Reference to the data transfer whose settings are desired.
      /// </para>
      /// </summary>
      public GetDataTransferSettingsInvoker SetDataTransfer(
          Melmedex.Core.DataModel.DataReference DataTransfer)
      {
          _args["DataTransfer"] = DataTransfer;
          return this;
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'DataTransferSettings'. 
      /// <para>
      ///   Reference to the data transfer settings assocated with the given 
      ///   data transfer.
      /// </para>
      /// </summary>
      public GetDataTransferSettingsInvoker SetDataTransferSettings(
          Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransferSettings)
      {
          _args["DataTransferSettings"] = DataTransferSettings;
          return this;
      }

      /// <summary>
      ///   Synchronously invokes 'GetDataTransferSettings' using the arguments set 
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
      ///   Asynchronously invokes 'GetDataTransferSettings' using the arguments set 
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
      ///   command name 'GetDataTransferSettings', Type: Melmedex.Core.IQuery.
      /// </summary>
      public static string Name = "GetDataTransferSettings"; 
#region Private

      Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
#endregion
  
  }
}
