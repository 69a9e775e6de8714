using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.IcePak.DataModel;
using Melmedex.IceUtils;
using System;
using System.Collections;
using System.Collections.Generic;


namespace Melmedex.IcePak.Commands
{
	[Melmedex.Core.Commands.CommandAttribute("Exit", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Published)]
	[Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.IcePak.Core.Addin:SetupContainer", "Exit")]
	public class ExitCommand : Melmedex.Core.Commands.ICommand
	{
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		System.Collections.Generic.List<string> _arguments_
		{
			get
			{
				if ((this._argumentsList_ == null))
				{
					this._argumentsList_ = new System.Collections.Generic.List<string>();
				}
				return this._argumentsList_;
			}
		}
		
		public void Execute(Melmedex.Core.Commands.IFullContext context)
		{
			DataObjectContainer cont = (DataObjectContainer)context.Project.GetContainerObject(this.Container, Melmedex.IcePak.Core.Addin.IcepakContainerKey);
			if(!cont.HasDataObject<SetupDataObject>("SetupDataObject"))
			{
				return;
			}
			SetupDataObject setup = null;
			using (context.ContainerReadLock(this.Container))
			{
				setup = cont.GetDataObject<SetupDataObject>("SetupDataObject");
			}
			IceLauncher.Exit(context, setup.GetDataReference());
		}
		
		
		[Melmedex.Core.Commands.ParameterAttribute()]
		public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
		
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			Melmedex.IcePak.Commands.ExitCommand command = new Melmedex.IcePak.Commands.ExitCommand();
			command.SetContainer(Container);
			return context.InvokeAsync(command);
		}
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			Melmedex.IcePak.Commands.ExitCommand command = new Melmedex.IcePak.Commands.ExitCommand();
			command.SetContainer(Container);
			Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, command).Wait();
		}
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			Melmedex.IcePak.Commands.ExitCommand command = new Melmedex.IcePak.Commands.ExitCommand();
			command.SetContainer(Container);
			return context.InvokeAsync(progressMonitor, command);
		}
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			Melmedex.IcePak.Commands.ExitCommand command = new Melmedex.IcePak.Commands.ExitCommand();
			command.SetContainer(Container);
			Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, command).Wait();
		}
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			Melmedex.IcePak.Commands.ExitCommand command = new Melmedex.IcePak.Commands.ExitCommand();
			command.SetContainer(Container);
			return context.InvokeAsync(invokeConfiguration, command);
		}
		
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214")]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			Melmedex.IcePak.Commands.ExitCommand command = new Melmedex.IcePak.Commands.ExitCommand();
			command.SetContainer(Container);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			Melmedex.IcePak.Commands.ExitCommand command = new Melmedex.IcePak.Commands.ExitCommand();
			command.SetContainer(Container);
			return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			Melmedex.IcePak.Commands.ExitCommand command = new Melmedex.IcePak.Commands.ExitCommand();
			command.SetContainer(Container);
			Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
			config.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			Melmedex.IcePak.Commands.ExitCommand command = new Melmedex.IcePak.Commands.ExitCommand();
			command.SetContainer(Container);
			return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			Melmedex.IcePak.Commands.ExitCommand command = new Melmedex.IcePak.Commands.ExitCommand();
			command.SetContainer(Container);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.IcePak.Commands.ExitCommand Create()
		{
			return new Melmedex.IcePak.Commands.ExitCommand();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.IcePak.Commands.ExitCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			Melmedex.IcePak.Commands.ExitCommand command = new Melmedex.IcePak.Commands.ExitCommand();
			command.SetContainer(Container);
			return command;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.IcePak.Commands.ExitCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			this.Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return this._argumentsList_;
			}
			set
			{
				_argumentsList_ = new List<string>(value);
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.String _GetDocumentation_(System.String paramName)
		{
			if ((paramName.Length == 0))
			{
				return "<summary>\r\n Close the Icepak session\r\n </summary>";
			}
			if ((paramName == "Container"))
			{
				return "Specify the Setup container of the Icepak system to be closed";
			}
			return null;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		System.Collections.Generic.List<string> _argumentsList_;
	}
	
	
}
