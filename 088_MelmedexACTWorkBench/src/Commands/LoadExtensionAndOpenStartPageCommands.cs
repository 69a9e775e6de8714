using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

using Melmedex.ACT.WorkBench;

using Melmedex.ACT.Interop;

namespace Melmedex.ACT.WorkBench.Commands
{
	/// <summary>
	/// This command load an installed extension.
	/// <example>
	/// <para>
	/// To load an extension:
	/// </para>
	/// <code>
	/// 	Extensions.LoadExtension(Id="7FD4DE83-39D0-4252-859B-2393C67F8EC8")
	/// 	Extensions.LoadExtension(Id="7FD4DE83-39D0-4252-859B-2393C67F8EC8", Version="1.0")
	/// 	Extensions.LoadExtension(Id="7FD4DE83-39D0-4252-859B-2393C67F8EC8", Version="1.0", Format="Binary")
	/// </code>
	/// </example>
	/// </summary>
	[Command("LoadExtension", Namespace="Extensions", Exposure=default(ExposureLevel))]
	public class LoadExtensionCommand : ICommand
	{
		/// <summary>
		/// Id argument containing the GUID of the extension.
		/// </summary>
		[Parameter(DeprecatedAlias="ExtensionName")]
		public string Id;
		/// <summary>
		/// Version argument containing the version of the extension.
		/// </summary>
		[Parameter(IsOptional=true)]
		public string Version;
		/// <summary>
		/// Format argument containing the format of the extension (Scripted or Binary).
		/// </summary>
		[Parameter(IsOptional=true)]
		public string Format;
		
		#region IMPLEMENTATION IDETAILEDDESCRIPTION.
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if(paramName.Length ==0)
			{
				return @"<summary>
  <para>This command load an installed extension.</para>
  </summary>
  <example>
  <para>
  To load an extension:
  </para>
  <code>
      Extensions.LoadExtension(Id=""7FD4DE83-39D0-4252-859B-2393C67F8EC8"")
      Extensions.LoadExtension(Id=""7FD4DE83-39D0-4252-859B-2393C67F8EC8"", Version=""1.0"")
      Extensions.LoadExtension(Id=""7FD4DE83-39D0-4252-859B-2393C67F8EC8"", Version=""1.0"", Format=""Binary"")
  </code>
  </example>";
			}
			
			if(paramName == "Id")
			{
				return "Id argument containing the GUID of the extension.";
			}
			if(paramName == "Version")
			{
				return "Version argument containing the version of the extension.";
			}
			if(paramName == "Format")
			{
				return "Format argument containing the format of the extension (Scripted or Binary).";
			}
			
			return null;
		}
		#endregion
	
	#region IMPLEMENTATION CODE GENERATION.
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public bool _IsArgListProcessed_;
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	private List<string> _argumentsList_;
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	private List<string> _arguments_
	{
		get
		{
			if (_argumentsList_ == null)
			{
				_argumentsList_ = new List<string>();
			}

			return _argumentsList_;
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public IEnumerable<string> _SpecifiedArguments_
	{
		get { return _argumentsList_; }

		set { _argumentsList_ = new List<string>(value); }
	}
	#endregion
			
		public void Execute(IFullContext context)
		{
			var _addin_ = (Addin)context.AddinManager.GetAddin(typeof(Addin).FullName);
            var _manager_ = _addin_.Manager;
            if (_manager_ == null)
            {
                return;
            }

            var collection = _manager_.ExtensionManager.ExtensionDefinitionCollection;
            string extensionFormatString = Melmedex.ACT.Core.ExtensionFormat.GetFromString(Format);
            Melmedex.ACT.Interop.DefinitionVersion version = Melmedex.ACT.Core.ExtensionHelper.VersionFromString(Version);
            Melmedex.ACT.Interop.IExtensionDefinition retVal = collection.Query(Id, extensionFormatString, version, Format != null, Version != null);
            if (retVal != null)
            {
                _manager_.LoadExtension(retVal);
            }
            else
            {
                string error = Melmedex.Core.Locale.Message.Format("Unable to find extension.");
                throw new Exception(error);
            }
		}
		#region IMPLEMENTATION ICOMMANDBASE
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Id, string Version, string Format)
		{
			
			LoadExtensionCommand myCommand = new LoadExtensionCommand();
			myCommand.SetId(Id);
			myCommand.SetVersion(Version);
			myCommand.SetFormat(Format);
			return context.InvokeAsync(myCommand);
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, string Id, string Version, string Format)
		{
			
			LoadExtensionCommand _myCommand_ = new LoadExtensionCommand();
			_myCommand_.SetId(Id);
			_myCommand_.SetVersion(Version);
			_myCommand_.SetFormat(Format);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			 invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, _myCommand_).Wait();
			
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string Id, string Version, string Format)
		{
			
			LoadExtensionCommand myCommand = new LoadExtensionCommand();
			myCommand.SetId(Id);
			myCommand.SetVersion(Version);
			myCommand.SetFormat(Format);
			return context.InvokeAsync(progressMonitor, myCommand);
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string Id, string Version, string Format)
		{
			
			LoadExtensionCommand _myCommand_ = new LoadExtensionCommand();
			_myCommand_.SetId(Id);
			_myCommand_.SetVersion(Version);
			_myCommand_.SetFormat(Format);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			 invokeConfiguration.WillBeWaitedFor = true;
			 invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, _myCommand_).Wait();
			
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Id, string Version, string Format)
		{
			
			LoadExtensionCommand myCommand = new LoadExtensionCommand();
			myCommand.SetId(Id);
			myCommand.SetVersion(Version);
			myCommand.SetFormat(Format);
			return context.InvokeAsync(invokeConfiguration, myCommand);
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context,InvokeConfiguration invokeConfiguration,  string Id, string Version, string Format)
		{
			
			LoadExtensionCommand _myCommand_ = new LoadExtensionCommand();
			_myCommand_.SetId(Id);
			_myCommand_.SetVersion(Version);
			_myCommand_.SetFormat(Format);
			InvokeConfiguration clonedInvokeConfiguration = invokeConfiguration.Clone();
			 clonedInvokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(clonedInvokeConfiguration, _myCommand_).Wait();
			
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(  string Id, string Version, string Format)
		{
			
			LoadExtensionCommand myCommand = new LoadExtensionCommand();
			myCommand.SetId(Id);
			myCommand.SetVersion(Version);
			myCommand.SetFormat(Format);
			return CurrentContext.AsCommandContext.InvokeAsync(myCommand);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(  string Id, string Version, string Format)
		{
			
			LoadExtensionCommand _myCommand_ = new LoadExtensionCommand();
			_myCommand_.SetId(Id);
			_myCommand_.SetVersion(Version);
			_myCommand_.SetFormat(Format);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			 invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _myCommand_).Wait();
			
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration,   string Id, string Version, string Format)
		{
			
			LoadExtensionCommand myCommand = new LoadExtensionCommand();
			myCommand.SetId(Id);
			myCommand.SetVersion(Version);
			myCommand.SetFormat(Format);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, myCommand);
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration,   string Id, string Version, string Format)
		{
			
			LoadExtensionCommand _myCommand_ = new LoadExtensionCommand();
			_myCommand_.SetId(Id);
			_myCommand_.SetVersion(Version);
			_myCommand_.SetFormat(Format);
			InvokeConfiguration clonedInvokeConfiguration = invokeConfiguration.Clone();
			 clonedInvokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(clonedInvokeConfiguration, _myCommand_).Wait();
			
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static LoadExtensionCommand Create()
		{
			return new LoadExtensionCommand();
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static LoadExtensionCommand Create( string Id)
		{
			var _myCommand_ = new LoadExtensionCommand();
			_myCommand_.SetId(Id);
			return _myCommand_;	
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static LoadExtensionCommand Create( string Id, string Version, string Format)
		{
			var _myCommand_ = new LoadExtensionCommand();
			_myCommand_.SetId(Id);
			_myCommand_.SetVersion(Version);
			_myCommand_.SetFormat(Format);
			return _myCommand_;	
		}
		#endregion

		#region IMPLEMENTATION METHODS
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public LoadExtensionCommand SetId( string new_Id)
		{
			this.Id = new_Id;
			_arguments_.Add("Id");
			return this;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public LoadExtensionCommand SetVersion( string new_Version)
		{
			this.Version = new_Version;
			_arguments_.Add("Version");
			return this;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public LoadExtensionCommand SetFormat( string new_Format)
		{
			this.Format = new_Format;
			_arguments_.Add("Format");
			return this;
		}
		#endregion
		
		#region IMPLEMENTATION ICOMMAND.
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

		#endregion
	}
	
	[Command("OpenStartPage", Namespace="Wizard", Exposure=ExposureLevel.User)]
	public class OpenStartPageCommand : ICommand
	{
		#region IMPLEMENTATION IDETAILEDDESCRIPTION.
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if(paramName.Length ==0)
			{
				return @"<summary>
 Open the start page tab.
 </summary>";
			}
			

			return null;
		}
		#endregion
	
	#region IMPLEMENTATION CODE GENERATION.
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public bool _IsArgListProcessed_;
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	private List<string> _argumentsList_;
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	private List<string> _arguments_
	{
		get
		{
			if (_argumentsList_ == null)
			{
				_argumentsList_ = new List<string>();
			}

			return _argumentsList_;
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public IEnumerable<string> _SpecifiedArguments_
	{
		get { return _argumentsList_; }

		set { _argumentsList_ = new List<string>(value); }
	}
	#endregion
			private static Melmedex.UI.Views.View.OperationDelegate dl;
		public void Execute(IFullContext context)
		{
			Melmedex.UI.UIManager.Instance.InvokeOperation("OpenStartPage",
				new Melmedex.UI.Views.View.OperationDelegate(() =>
				{
					if (Addin.WizardContainer != null)
					{
						Melmedex.UI.Workspaces.Workspace.ActivateLayout("WorkbenchWizard",
				                                       "", Melmedex.Core.Locale.Message.Format("ACT Start Page"), null);
					}
					if (Addin.WizardLauncher == null)
					{
						var _appAPI_ = Melmedex.ACT.Core.ApplicationRepository.GetApplication("Project");
						Addin.WizardLauncher = new Melmedex.ACT.Core.Wizards.Gui.NativeWizardLauncher(_appAPI_, _appAPI_.ApplicationContext.WizardsManager, Addin.WizardContainer);
					}
					Addin.WizardLauncher.UpdateAndShow();
				}), true);
		}
		#region IMPLEMENTATION ICOMMANDBASE
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			
			OpenStartPageCommand myCommand = new OpenStartPageCommand();
			return context.InvokeAsync(myCommand);
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context)
		{
			
			OpenStartPageCommand _myCommand_ = new OpenStartPageCommand();
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			 invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, _myCommand_).Wait();
			
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
		{
			
			OpenStartPageCommand myCommand = new OpenStartPageCommand();
			return context.InvokeAsync(progressMonitor, myCommand);
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
		{
			
			OpenStartPageCommand _myCommand_ = new OpenStartPageCommand();
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			 invokeConfiguration.WillBeWaitedFor = true;
			 invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, _myCommand_).Wait();
			
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
		{
			
			OpenStartPageCommand myCommand = new OpenStartPageCommand();
			return context.InvokeAsync(invokeConfiguration, myCommand);
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context,InvokeConfiguration invokeConfiguration)
		{
			
			OpenStartPageCommand _myCommand_ = new OpenStartPageCommand();
			InvokeConfiguration clonedInvokeConfiguration = invokeConfiguration.Clone();
			 clonedInvokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(clonedInvokeConfiguration, _myCommand_).Wait();
			
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync()
		{
			
			OpenStartPageCommand myCommand = new OpenStartPageCommand();
			return CurrentContext.AsCommandContext.InvokeAsync(myCommand);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait()
		{
			
			OpenStartPageCommand _myCommand_ = new OpenStartPageCommand();
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			 invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _myCommand_).Wait();
			
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
		{
			
			OpenStartPageCommand myCommand = new OpenStartPageCommand();
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, myCommand);
		}
		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
		{
			
			OpenStartPageCommand _myCommand_ = new OpenStartPageCommand();
			InvokeConfiguration clonedInvokeConfiguration = invokeConfiguration.Clone();
			 clonedInvokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(clonedInvokeConfiguration, _myCommand_).Wait();
			
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static OpenStartPageCommand Create()
		{
			return new OpenStartPageCommand();
		}
		#endregion
	}
}
