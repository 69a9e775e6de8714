namespace Melmedex.Simulation.Core.Commands
{
   using System.Collections;
   using System.Collections.Generic;
   using System.ComponentModel;
   using Melmedex.Core;
   using Melmedex.Core.Commands;
   using Melmedex.Core.ProgressMonitoring;
   using Melmedex.Core.DataSpecs;


   /// <summary>
   /// Creates a Result File Transfer and Conversion Entity.
   /// </summary>

   [Command("CreateResultFileTransferEntity", Namespace = "Mechanical", Exposure = ExposureLevel.Admin)]
   public class CreateResultFileTransferEntity : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
   {
      [Parameter]
      public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

      [Parameter]
      public string TransferComponentName;



      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public bool _IsArgListProcessed_;

      /// <summary>
      /// Executes the command.
      /// </summary>
      /// <param name="context">The context.</param>
      public override void ExecuteCommand(IFullContext context)
      {
      }

      /// <summary>
      /// Validates the arguments.
      /// </summary>
      /// <param name="context">The context.</param>
      public override void ValidateArguments(IFullContext context)
      {
         return;
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
      {
         @CreateResultFileTransferEntity cmd = new @CreateResultFileTransferEntity();
         cmd.@SetContainer(Container);
         cmd.@SetTransferComponentName(TransferComponentName);
         return context.@InvokeAsync(cmd);
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
      {
         @CreateResultFileTransferEntity cmd = new @CreateResultFileTransferEntity();
         cmd.@SetContainer(Container);
         cmd.@SetTransferComponentName(TransferComponentName);
         InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
         invokeConfiguration.WillBeWaitedFor = true;
         context.@InvokeAsync(invokeConfiguration, cmd).Wait();
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
      {
         @CreateResultFileTransferEntity cmd = new @CreateResultFileTransferEntity();
         cmd.@SetContainer(Container);
         cmd.@SetTransferComponentName(TransferComponentName);
         return context.@InvokeAsync(progressMonitor, cmd);
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
      {
         @CreateResultFileTransferEntity cmd = new @CreateResultFileTransferEntity();
         cmd.@SetContainer(Container);
         cmd.@SetTransferComponentName(TransferComponentName);
         InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
         invokeConfiguration.WillBeWaitedFor = true;
         invokeConfiguration.ProgressMonitor = progressMonitor;
         context.@InvokeAsync(invokeConfiguration, cmd).Wait();
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
      {
         @CreateResultFileTransferEntity cmd = new @CreateResultFileTransferEntity();
         cmd.@SetContainer(Container);
         cmd.@SetTransferComponentName(TransferComponentName);
         return context.@InvokeAsync(invokeConfiguration, cmd);
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
      {
         @CreateResultFileTransferEntity cmd = new @CreateResultFileTransferEntity();
         cmd.@SetContainer(Container);
         cmd.@SetTransferComponentName(TransferComponentName);
         invokeConfiguration = invokeConfiguration.Clone();
         invokeConfiguration.WillBeWaitedFor = true;
         context.@InvokeAsync(invokeConfiguration, cmd).Wait();
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
      {
         @CreateResultFileTransferEntity cmd = new @CreateResultFileTransferEntity();
         cmd.@SetContainer(Container);
         cmd.@SetTransferComponentName(TransferComponentName);
         return CurrentContext.@AsCommandContext.InvokeAsync(cmd);
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
      {
         @CreateResultFileTransferEntity cmd = new @CreateResultFileTransferEntity();
         cmd.@SetContainer(Container);
         cmd.@SetTransferComponentName(TransferComponentName);
         InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
         invokeConfiguration.WillBeWaitedFor = true;
         CurrentContext.@AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
      {
         @CreateResultFileTransferEntity cmd = new @CreateResultFileTransferEntity();
         cmd.@SetContainer(Container);
         cmd.@SetTransferComponentName(TransferComponentName);
         return CurrentContext.@AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
      {
         @CreateResultFileTransferEntity cmd = new @CreateResultFileTransferEntity();
         cmd.@SetContainer(Container);
         cmd.@SetTransferComponentName(TransferComponentName);
         invokeConfiguration = invokeConfiguration.Clone();
         invokeConfiguration.WillBeWaitedFor = true;
         CurrentContext.@AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static CreateResultFileTransferEntity @Create()
      {
         return new CreateResultFileTransferEntity();
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static CreateResultFileTransferEntity @Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string TransferComponentName)
      {
         CreateResultFileTransferEntity cmd = new CreateResultFileTransferEntity();
         cmd.@SetContainer(Container);
         cmd.@SetTransferComponentName(TransferComponentName);
         return cmd;
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public @CreateResultFileTransferEntity SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
      {
         Container = new_Container;
         @_arguments_.Add("Container");
         return this;
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public @CreateResultFileTransferEntity SetTransferComponentName(string new_TransferComponentName)
      {
         TransferComponentName = new_TransferComponentName;
         @_arguments_.Add("TransferComponentName");
         return this;
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public void @InvokeAndWait(IProtectedContext context)
      {
         context.@InvokeAsync(this).Wait();
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public CommandAsyncResult @InvokeAsync(IProtectedContext context)
      {
         return context.@InvokeAsync(this);
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public void @InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
      {
         context.@InvokeAsync(progressMonitor, this).Wait();
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public CommandAsyncResult @InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
      {
         return context.@InvokeAsync(progressMonitor, this);
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public IEnumerable<string> _SpecifiedArguments_
      {
         get
         {
            return @_argumentsList_;
         }
         set
         {
            @_argumentsList_ = new List<string>(value);
         }
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      public static string _GetDocumentation_(string paramName)
      {
         return null;
      }
     
      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      private List<string> @_arguments_
      {
         get
         {
            if (@_argumentsList_ == null)
            {
               @_argumentsList_ = new List<string>();
            }
            return @_argumentsList_;
         }
      }

      [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
      private List<string> @_argumentsList_;
      }
}
