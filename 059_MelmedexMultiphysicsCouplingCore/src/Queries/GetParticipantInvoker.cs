namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
  using System;
  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel.ProjectSystem;
  using DataModel = Melmedex.Core.DataModel;
  
  /// <summary>
  ///   This query returns details about the participant.
  /// </summary>
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetParticipantInvoker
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
              Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
              string Name)
      {
          var invoker = new GetParticipantInvoker();
          invoker.SetContainer(Container);
          invoker.SetName(Name);
          var output = new Melmedex.Core.Commands.Output<
                                     Melmedex.Core.DataModel.DataReference>();
          invoker.SetParticipant(output);
          context.InvokeAsync(GetParticipantInvoker.Name, invoker._args);
          return output;
      }

      /// <summary>
      ///   Solves 'GetParticipant' synchronously.
      /// </summary>
      public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
                                              Melmedex.Core.Commands.IQueryContext context, 
                                              Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
                                              string Name)
      {
          var invoker = new GetParticipantInvoker();
          invoker.SetContainer(Container);
          invoker.SetName(Name);
          var output = new Melmedex.Core.Commands.Output<
                                     Melmedex.Core.DataModel.DataReference>();
          invoker.SetParticipant(output);
          context.InvokeAsync(GetParticipantInvoker.Name, invoker._args).Wait();
          
          return output.Get();
      }
      
      /// <summary>
      ///   Create invoker object to solve 'GetParticipant' .
      /// </summary>
      public static GetParticipantInvoker Create()
      {
          return new GetParticipantInvoker();
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'Container'. 
      /// <para>
      ///   The system data container.
      /// </para>
      /// </summary>
      public GetParticipantInvoker SetContainer(
          Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
      {
          _args["Container"] = Container;
          return this;
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'Name'. 
      /// <para>
      ///   The participant name.
      /// </para>
      /// </summary>
      public GetParticipantInvoker SetName(
          string Name)
      {
          _args["Name"] = Name;
          return this;
      }

      /// <summary>
      ///   Sets the argument value in this invoker to be passed to the command 
      ///   as 'Participant'. 
      /// <para>
      ///   The participant information.
      /// </para>
      /// </summary>
      public GetParticipantInvoker SetParticipant(
          Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Participant)
      {
          _args["Participant"] = Participant;
          return this;
      }

      /// <summary>
      ///   Synchronously invokes 'GetParticipant' using the arguments set 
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
      ///   Asynchronously invokes 'GetParticipant' using the arguments set 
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
      ///   command name 'GetParticipant', Type: Melmedex.Core.IQuery.
      /// This query returns details about the participant.
      /// </summary>
      public static string Name = "GetParticipant"; 
#region Private

      Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
#endregion
  
  }
}
