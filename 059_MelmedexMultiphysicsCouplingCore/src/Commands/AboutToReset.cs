using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.MultiphysicsCoupling.Wrappers;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
	/// <summary>
	/// This is the implementation of the AboutToReset command.
	/// </summary>
	[Command("AboutToReset", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
	public class AboutToReset : CommandHelper
	{
	
		/// <summary>The container the command will operate on</summary>
		[Parameter]
		public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
		/// <summary>
		/// Process the command on the server.
		/// </summary>
		/// <param name="context">The command context.</param>
		public override void ExecuteCommand(IFullContext context)
		{
            Console.WriteLine("In MultiphysicsCoupling add-in {0} command.", GetType().Name);
        }
		/// <summary>
		/// Validate all arguments.
		/// </summary>
		/// <param name="context">The command context.</param>
		public override void ValidateArguments(IFullContext context)
		{
			if(Container == null)
			{
				throw new ArgumentException("Container cannot be null.");
			}
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public bool _IsArgListProcessed_;
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		private List<string> _argumentsList_;
		/// <summary>
		/// Start the AboutToReset command asynchronously.
		/// 
		/// </summary>
		/// <param name="context">The command context.</param>/// <param name="Container">Value for Container</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToReset commandWrapper = new AboutToReset();
			commandWrapper.SetContainer(Container);
			return (context.InvokeAsync(commandWrapper));
		}
		/// <summary>
		/// Run the AboutToReset command and wait for completion.
		/// 
		/// </summary>
		/// <param name="context">The command context.</param>/// <param name="Container">Value for Container</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToReset commandWrapper = new AboutToReset();
			commandWrapper.SetContainer(Container);
			InvokeConfiguration conf = new InvokeConfiguration();
			conf.WillBeWaitedFor = true;
			context.InvokeAsync(conf, commandWrapper).Wait();
		}
		/// <summary>
		/// Start the AboutToReset command asynchronously.
		/// 
		/// </summary>
		/// <param name="context">The command context.</param>
		/// <param name="progressMonitor">The progress monitor.</param>/// <param name="Container">Value for Container</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToReset commandWrapper = new AboutToReset();
			commandWrapper.SetContainer(Container);
			return (context.InvokeAsync(progressMonitor, commandWrapper));
		}
		/// <summary>
		/// Run the AboutToReset command and wait for completion.
		/// 
		/// </summary>
		/// <param name="context">The command context.</param>
		/// <param name="progressMonitor">The progress monitor.</param>/// <param name="Container">Value for Container</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToReset commandWrapper = new AboutToReset();
			commandWrapper.SetContainer(Container);
			InvokeConfiguration conf = new InvokeConfiguration();
			conf.WillBeWaitedFor = true;
			conf.ProgressMonitor = progressMonitor;
			context.InvokeAsync(conf, commandWrapper).Wait();
		}
		/// <summary>
		/// Start the AboutToReset command asynchronously.
		/// 
		/// </summary>
		/// <param name="context">The command context.</param>
		/// <param name="invokeConfiguration">The settings used when invoking the command.</param>/// <param name="Container">Value for Container</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToReset commandWrapper = new AboutToReset();
			commandWrapper.SetContainer(Container);
			return (context.InvokeAsync(invokeConfiguration, commandWrapper));
		}
		/// <summary>
		/// Run the AboutToReset command and wait for completion.
		/// 
		/// </summary>
		/// <param name="context">The command context.</param>
		/// <param name="invokeConfiguration">The settings used when invoking the command.</param>/// <param name="Container">Value for Container</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToReset commandWrapper = new AboutToReset();
			commandWrapper.SetContainer(Container);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, commandWrapper).Wait();
		}
		/// <summary>
		/// Start the AboutToReset command asynchronously in the current context.
		/// 
		/// </summary>/// <param name="Container">Value for Container</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToReset commandWrapper = new AboutToReset();
			commandWrapper.SetContainer(Container);
			return (CurrentContext.AsCommandContext.InvokeAsync(commandWrapper));
		}
		/// <summary>
		/// Run the AboutToReset command and wait for completion in the current context.
		/// 
		/// </summary>/// <param name="Container">Value for Container</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToReset commandWrapper = new AboutToReset();
			commandWrapper.SetContainer(Container);
			InvokeConfiguration conf = new InvokeConfiguration();
			conf.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(conf, commandWrapper).Wait();
		}
		/// <summary>
		/// Start the AboutToReset command asynchronously in the current context.
		/// 
		/// </summary>
		/// <param name="invokeConfiguration">The settings used when invoking the command.</param>/// <param name="Container">Value for Container</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToReset commandWrapper = new AboutToReset();
			commandWrapper.SetContainer(Container);
			return (CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, commandWrapper));
		}
		/// <summary>
		/// Run the AboutToReset command and wait for completion in the current context.
		/// 
		/// </summary>
		/// <param name="invokeConfiguration">The settings used when invoking the command.</param>/// <param name="Container">Value for Container</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToReset commandWrapper = new AboutToReset();
			commandWrapper.SetContainer(Container);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, commandWrapper).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static AboutToReset Create()
		{
			return new AboutToReset();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static AboutToReset Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			AboutToReset result = new AboutToReset();
			result.SetContainer(Container);
			return result;
		}
		/// <summary>
		/// Set the Container argument to a value and return this instance so that additional methods can be chained.
		/// </summary>
		/// <param name="new_Container">The new value assigned to the Container argument.</param>
		/// <returns>This instance.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public AboutToReset SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}
		/// <summary>
		/// Run the AboutToReset command in the given context and wait for completion.
		/// 
		/// </summary>
		/// <param name="context">The context in which to start the command.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}
		/// <summary>
		/// Start the AboutToReset command asynchronously in the given context.
		/// 
		/// </summary>
		/// <param name="context">The context in which to start the command.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}
		/// <summary>
		/// Run the AboutToReset command in the given context and wait for completion.
		/// 
		/// </summary>
		/// <param name="context">The context in which to start the command.</param>
		/// <param name="progressMonitor">A progress monitor used by the command.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}
		/// <summary>
		/// Start the AboutToReset command asynchronously in the given context.
		/// 
		/// </summary>
		/// <param name="context">The context in which to start the command.</param>
		/// <param name="progressMonitor">A progress monitor used by the command.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return _argumentsList_;
			}
			set
			{
				_argumentsList_ = new List<string>(value);
			}
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if((paramName.Length == 0))
			{
				return "<summary>\r\n This is the implementation of the AboutToReset command.\r\n </summary>";
			}
			if((paramName == "Container"))
			{
				return "The container the command will operate on";
			}
			return null;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		private List<string> _arguments_
		{
			get
			{
				if((_argumentsList_ == null))
				{
					_argumentsList_ = new List<string>();
				}
				return _argumentsList_;
			}
		}
	}
}
