namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
  using System;
  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel.ProjectSystem;
  using DataModel = Melmedex.Core.DataModel;
  
  /// <summary>
  ///   This query provides expert settings in a given system data container.
  /// </summary>
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetExpertSettingsInvoker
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
          var invoker = new GetExpertSettingsInvoker();
          invoker.SetContainer(Container);
          var output = new Melmedex.Core.Commands.Output<
                                     Melmedex.Core.DataModel.DataReference>();
          invoker.SetExpertSettings(output);
          context.InvokeAsync(Name, invoker._args);
          return output;
      }

      /// <summary>
      ///   Solves 'GetExpertSettings' synchronously.
      /// </summary>
      public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
                                              Melmedex.Core.Commands.IQueryContext context, 
                                              Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
          var invoker = new GetExpertSettingsInvoker();
          invoker.SetContainer(Container);
          var output = new Melmedex.Core.Commands.Output<
                                     Melmedex.Core.DataModel.DataReference>();
          invoker.SetExpertSettings(output);
          context.InvokeAsync(Name, invoker._args).Wait();
          
          return output.Get();
      }
      
      /// <summary>
      ///   Create invoker object to solve 'GetExpertSettings' .
      /// </summary>
      public static GetExpertSettingsInvoker Create()
      {
          return new GetExpertSettingsInvoker();
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'Container'. 
      /// <para>
      ///   Reference to the system data container from which the expert data 
      ///   is desired.
      /// </para>
      /// </summary>
      public GetExpertSettingsInvoker SetContainer(
          Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
          _args["Container"] = Container;
          return this;
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'ExpertSettings'. 
      /// <para>
      ///   Reference to the expert settings in the given container.
      /// </para>
      /// </summary>
      public GetExpertSettingsInvoker SetExpertSettings(
          Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> ExpertSettings)
      {
          _args["ExpertSettings"] = ExpertSettings;
          return this;
      }

      /// <summary>
      ///   Synchronously invokes 'GetExpertSettings' using the arguments set 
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
      ///   Asynchronously invokes 'GetExpertSettings' using the arguments set 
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
      ///   command name 'GetExpertSettings', Type: Melmedex.Core.IQuery.
      /// This query provides expert settings in a given system data container.
      /// </summary>
      public static string Name = "GetExpertSettings"; 
#region Private

      Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
#endregion
  
  }
}
