using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.CFX.CFXCore.Utils;
using System.CodeDom.Compiler;

namespace Melmedex.CFX.CFXCore.Commands
{
	/// <summary>
	/// Command wrapper to build the System Coupling Participant object from XML
	/// </summary>
	[Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "BuildSystemCouplingParticipant")]
	[Melmedex.Core.Commands.Command("BuildSystemCouplingParticipant", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Normal, Namespace = "CFX")]
	public class BuildSystemCouplingParticipantCommand : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
	{
 		/// <summary>
		/// Data container on which to apply this command.
		///
		/// </summary>
		[Melmedex.Core.Commands.Parameter] public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
		/// <summary>
		/// Source Xml to build the SystemCouplingParticipant from.
		/// </summary>
		[Melmedex.Core.Commands.Parameter] public string Xml;
		/// <summary>
		/// Returns a valid SystemCouplingParticipant object.
		/// </summary>
		[Melmedex.Core.Commands.Parameter(IsReturnValue = true, Default = null)] public Output<Melmedex.Core.DataModel.DataReference> SystemCouplingParticipant;
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Xml){ BuildSystemCouplingParticipantCommand cmd = new BuildSystemCouplingParticipantCommand(); cmd.SetContainer(Container);cmd.SetXml(Xml); Output<Melmedex.Core.DataModel.DataReference> output = new Output<Melmedex.Core.DataModel.DataReference>(); cmd.SetSystemCouplingParticipant(output); context.InvokeAsync(cmd); return output;}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Xml){ BuildSystemCouplingParticipantCommand cmd = new BuildSystemCouplingParticipantCommand(); cmd.SetContainer(Container);cmd.SetXml(Xml); Output<Melmedex.Core.DataModel.DataReference> output = new Output<Melmedex.Core.DataModel.DataReference>(); cmd.SetSystemCouplingParticipant(output); context.InvokeAsync(new InvokeConfiguration{ WillBeWaitedFor = true }, cmd).Wait();return output.Get();}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Xml){ BuildSystemCouplingParticipantCommand cmd = new BuildSystemCouplingParticipantCommand(); cmd.SetContainer(Container);cmd.SetXml(Xml); Output<Melmedex.Core.DataModel.DataReference> output = new Output<Melmedex.Core.DataModel.DataReference>(); cmd.SetSystemCouplingParticipant(output); context.InvokeAsync(progressMonitor, cmd);  return output;}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,  Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Xml){ BuildSystemCouplingParticipantCommand cmd = new BuildSystemCouplingParticipantCommand(); cmd.SetContainer(Container);cmd.SetXml(Xml); Output<Melmedex.Core.DataModel.DataReference> output = new Output<Melmedex.Core.DataModel.DataReference>(); cmd.SetSystemCouplingParticipant(output); context.InvokeAsync(new InvokeConfiguration{ WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, cmd).Wait();return output.Get();}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,  Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Xml){ BuildSystemCouplingParticipantCommand cmd = new BuildSystemCouplingParticipantCommand(); cmd.SetContainer(Container);cmd.SetXml(Xml);Output<Melmedex.Core.DataModel.DataReference> output = new Output<Melmedex.Core.DataModel.DataReference>(); cmd.SetSystemCouplingParticipant(output);  context.InvokeAsync(invokeConfiguration, cmd);  return output;}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,  Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Xml){ BuildSystemCouplingParticipantCommand cmd = new BuildSystemCouplingParticipantCommand(); cmd.SetContainer(Container);cmd.SetXml(Xml); Output<Melmedex.Core.DataModel.DataReference> output = new Output<Melmedex.Core.DataModel.DataReference>(); cmd.SetSystemCouplingParticipant(output); invokeConfiguration = invokeConfiguration.Clone();invokeConfiguration.WillBeWaitedFor=true; context.InvokeAsync(invokeConfiguration, cmd).Wait();return output.Get();}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Xml){ BuildSystemCouplingParticipantCommand cmd = new BuildSystemCouplingParticipantCommand(); cmd.SetContainer(Container);cmd.SetXml(Xml); Output<Melmedex.Core.DataModel.DataReference> output = new Output<Melmedex.Core.DataModel.DataReference>(); cmd.SetSystemCouplingParticipant(output); CurrentContext.AsCommandContext.InvokeAsync(cmd); return output;}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Xml){ BuildSystemCouplingParticipantCommand cmd = new BuildSystemCouplingParticipantCommand(); cmd.SetContainer(Container);cmd.SetXml(Xml); Output<Melmedex.Core.DataModel.DataReference> output = new Output<Melmedex.Core.DataModel.DataReference>(); cmd.SetSystemCouplingParticipant(output); CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration{ WillBeWaitedFor = true }, cmd).Wait();return output.Get();}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,  Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Xml){ BuildSystemCouplingParticipantCommand cmd = new BuildSystemCouplingParticipantCommand(); cmd.SetContainer(Container);cmd.SetXml(Xml);Output<Melmedex.Core.DataModel.DataReference> output = new Output<Melmedex.Core.DataModel.DataReference>(); cmd.SetSystemCouplingParticipant(output);  CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);  return output;}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Xml){ BuildSystemCouplingParticipantCommand cmd = new BuildSystemCouplingParticipantCommand(); cmd.SetContainer(Container);cmd.SetXml(Xml); Output<Melmedex.Core.DataModel.DataReference> output = new Output<Melmedex.Core.DataModel.DataReference>(); cmd.SetSystemCouplingParticipant(output); invokeConfiguration = invokeConfiguration.Clone();invokeConfiguration.WillBeWaitedFor=true; CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();return output.Get();}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static BuildSystemCouplingParticipantCommand Create(){ return new BuildSystemCouplingParticipantCommand(); }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static BuildSystemCouplingParticipantCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Xml){ BuildSystemCouplingParticipantCommand cmd = new BuildSystemCouplingParticipantCommand(); cmd.SetContainer(Container);cmd.SetXml(Xml); Output<Melmedex.Core.DataModel.DataReference> output = new Output<Melmedex.Core.DataModel.DataReference>(); cmd.SetSystemCouplingParticipant(output); return cmd; }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public BuildSystemCouplingParticipantCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container){Container = new_Container; _arguments_.Add("Container"); return this;}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public BuildSystemCouplingParticipantCommand SetXml(string new_Xml){Xml = new_Xml; _arguments_.Add("Xml"); return this;}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public BuildSystemCouplingParticipantCommand SetSystemCouplingParticipant(Output<Melmedex.Core.DataModel.DataReference> new_SystemCouplingParticipant){SystemCouplingParticipant = new_SystemCouplingParticipant; _arguments_.Add("SystemCouplingParticipant");return this;}			

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context){ if (SystemCouplingParticipant == null) { SetSystemCouplingParticipant(new Output<Melmedex.Core.DataModel.DataReference>()); }context.InvokeAsync(this).Wait(); return SystemCouplingParticipant.Get();}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context){ if (SystemCouplingParticipant == null) { SetSystemCouplingParticipant(new Output<Melmedex.Core.DataModel.DataReference>()); }context.InvokeAsync(this); return SystemCouplingParticipant;}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context){ if (SystemCouplingParticipant == null) { SetSystemCouplingParticipant(new Output<Melmedex.Core.DataModel.DataReference>()); }context.InvokeAsync(progressMonitor, this).Wait(); return SystemCouplingParticipant.Get();}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context){ if (SystemCouplingParticipant == null) { SetSystemCouplingParticipant(new Output<Melmedex.Core.DataModel.DataReference>()); }context.InvokeAsync(progressMonitor, this); return SystemCouplingParticipant;}


		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public bool _IsArgListProcessed_;
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_;} set { _argumentsList_ = new List<string>(value); } }
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0) { return @"<summary>
 Command wrapper to build the System Coupling Participant object from XML
 </summary>"; }
			if (paramName == "Xml") { return @"Source Xml to build the SystemCouplingParticipant from."; }
			if (paramName == "SystemCouplingParticipant") { return @"Returns a valid SystemCouplingParticipant object."; }
			return null;
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		List<string> _arguments_ { get { if (_argumentsList_ == null) { _argumentsList_ = new List<string>(); } return _argumentsList_; } }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		List<string> _argumentsList_;

		public override void ExecuteCommand(IFullContext context)
		{
			var param = SystemCouplingParticipantHelper.UpdateParticipantFromXml(context, Container, Xml);
			this.SystemCouplingParticipant.Set(param);
		}

		public override void ValidateArguments(IFullContext context)
		{
		}
	}
}
