using Melmedex.Core.Commands;
using System.CodeDom.Compiler;
using System.Collections.Generic;
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
[Melmedex.Core.Commands.QueryAttribute("CanDuplicateSetup", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
public class CanDuplicateSetup : Melmedex.Core.Commands.IQuery{
	[Melmedex.Core.Commands.ParameterAttribute]
	public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties;

	[Melmedex.Core.Commands.ParameterAttribute]
	public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties;

	[Melmedex.Core.Commands.ParameterAttribute(IsReturnValue=true)]
	public Melmedex.Core.Commands.Output<bool> CanDuplicate;
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public bool _IsArgListProcessed_;
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	private List<string> _argumentsList_;
	public void Execute(Melmedex.Core.Commands.IQueryContext context){
		Output.SetIfNotNull<bool>(CanDuplicate, false);
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties){
		CanDuplicateSetup invokable = new CanDuplicateSetup();
		invokable.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
		invokable.SetNewSystemProperties(NewSystemProperties);
		Melmedex.Core.Commands.Output<bool> CanDuplicate = new Melmedex.Core.Commands.Output<bool>();
		invokable.SetCanDuplicate(CanDuplicate);
		context.InvokeAsync(invokable);
		return CanDuplicate;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties){
		CanDuplicateSetup invokable = new CanDuplicateSetup();
		invokable.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
		invokable.SetNewSystemProperties(NewSystemProperties);
		Melmedex.Core.Commands.Output<bool> CanDuplicate = new Melmedex.Core.Commands.Output<bool>();
		invokable.SetCanDuplicate(CanDuplicate);
		Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
		configuration.WillBeWaitedFor = true;
		context.InvokeAsync(configuration, invokable).Wait();
		return CanDuplicate.Get();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties){
		CanDuplicateSetup invokable = new CanDuplicateSetup();
		invokable.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
		invokable.SetNewSystemProperties(NewSystemProperties);
		Melmedex.Core.Commands.Output<bool> CanDuplicate = new Melmedex.Core.Commands.Output<bool>();
		invokable.SetCanDuplicate(CanDuplicate);
		context.InvokeAsync(progressMonitor, invokable);
		return CanDuplicate;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties){
		CanDuplicateSetup invokable = new CanDuplicateSetup();
		invokable.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
		invokable.SetNewSystemProperties(NewSystemProperties);
		Melmedex.Core.Commands.Output<bool> CanDuplicate = new Melmedex.Core.Commands.Output<bool>();
		invokable.SetCanDuplicate(CanDuplicate);
		Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
		configuration.WillBeWaitedFor = true;
		configuration.ProgressMonitor = progressMonitor;
		context.InvokeAsync(configuration, invokable).Wait();
		return CanDuplicate.Get();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties){
		CanDuplicateSetup invokable = new CanDuplicateSetup();
		invokable.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
		invokable.SetNewSystemProperties(NewSystemProperties);
		Melmedex.Core.Commands.Output<bool> CanDuplicate = new Melmedex.Core.Commands.Output<bool>();
		invokable.SetCanDuplicate(CanDuplicate);
		context.InvokeAsync(invokeConfiguration, invokable);
		return CanDuplicate;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties){
		CanDuplicateSetup invokable = new CanDuplicateSetup();
		invokable.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
		invokable.SetNewSystemProperties(NewSystemProperties);
		Melmedex.Core.Commands.Output<bool> CanDuplicate = new Melmedex.Core.Commands.Output<bool>();
		invokable.SetCanDuplicate(CanDuplicate);
		invokeConfiguration = invokeConfiguration.Clone();
		invokeConfiguration.WillBeWaitedFor = true;
		context.InvokeAsync(invokeConfiguration, invokable).Wait();
		return CanDuplicate.Get();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Output<bool> InvokeAsync(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties){
		CanDuplicateSetup invokable = new CanDuplicateSetup();
		invokable.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
		invokable.SetNewSystemProperties(NewSystemProperties);
		Melmedex.Core.Commands.Output<bool> CanDuplicate = new Melmedex.Core.Commands.Output<bool>();
		invokable.SetCanDuplicate(CanDuplicate);
		CurrentContext.AsQueryContext.InvokeAsync(invokable);
		return CanDuplicate;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static bool InvokeAndWait(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties){
		CanDuplicateSetup invokable = new CanDuplicateSetup();
		invokable.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
		invokable.SetNewSystemProperties(NewSystemProperties);
		Melmedex.Core.Commands.Output<bool> CanDuplicate = new Melmedex.Core.Commands.Output<bool>();
		invokable.SetCanDuplicate(CanDuplicate);
		Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
		configuration.WillBeWaitedFor = true;
		CurrentContext.AsQueryContext.InvokeAsync(configuration, invokable).Wait();
		return CanDuplicate.Get();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Output<bool> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties){
		CanDuplicateSetup invokable = new CanDuplicateSetup();
		invokable.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
		invokable.SetNewSystemProperties(NewSystemProperties);
		Melmedex.Core.Commands.Output<bool> CanDuplicate = new Melmedex.Core.Commands.Output<bool>();
		invokable.SetCanDuplicate(CanDuplicate);
		CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, invokable);
		return CanDuplicate;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static bool InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties){
		CanDuplicateSetup invokable = new CanDuplicateSetup();
		invokable.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
		invokable.SetNewSystemProperties(NewSystemProperties);
		Melmedex.Core.Commands.Output<bool> CanDuplicate = new Melmedex.Core.Commands.Output<bool>();
		invokable.SetCanDuplicate(CanDuplicate);
		invokeConfiguration = invokeConfiguration.Clone();
		invokeConfiguration.WillBeWaitedFor = true;
		CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, invokable).Wait();
		return CanDuplicate.Get();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static CanDuplicateSetup Create(){
		return new CanDuplicateSetup();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static CanDuplicateSetup Create(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties){
		CanDuplicateSetup invokable = new CanDuplicateSetup();
		invokable.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
		invokable.SetNewSystemProperties(NewSystemProperties);
		Melmedex.Core.Commands.Output<bool> CanDuplicate = new Melmedex.Core.Commands.Output<bool>();
		invokable.SetCanDuplicate(CanDuplicate);
		return invokable;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public CanDuplicateSetup SetDuplicatingSystemProperties(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> new_DuplicatingSystemProperties){
		DuplicatingSystemProperties = new_DuplicatingSystemProperties;
		_arguments_.Add("DuplicatingSystemProperties");
		return this;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public CanDuplicateSetup SetNewSystemProperties(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> new_NewSystemProperties){
		NewSystemProperties = new_NewSystemProperties;
		_arguments_.Add("NewSystemProperties");
		return this;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public CanDuplicateSetup SetCanDuplicate(Melmedex.Core.Commands.Output<bool> new_CanDuplicate){
		CanDuplicate = new_CanDuplicate;
		_arguments_.Add("CanDuplicate");
		return this;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context){
		if(CanDuplicate == null){
			SetCanDuplicate(new Melmedex.Core.Commands.Output<bool>());
		}
		context.InvokeAsync(this).Wait();
		return CanDuplicate.Get();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context){
		if(CanDuplicate == null){
			SetCanDuplicate(new Melmedex.Core.Commands.Output<bool>());
		}
		context.InvokeAsync(this);
		return CanDuplicate;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public bool InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context){
		if(CanDuplicate == null){
			SetCanDuplicate(new Melmedex.Core.Commands.Output<bool>());
		}
		context.InvokeAsync(progressMonitor, this).Wait();
		return CanDuplicate.Get();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context){
		if(CanDuplicate == null){
			SetCanDuplicate(new Melmedex.Core.Commands.Output<bool>());
		}
		context.InvokeAsync(progressMonitor, this);
		return CanDuplicate;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_{
		get { return _argumentsList_; }
		set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static string _GetDocumentation_(string paramName)
	{
		if(paramName.Length == 0){
			return @"<summary>
 This is the implementation of the CanDuplicateSetup query.
 </summary>";
		}
		if(paramName == "DuplicatingSystemProperties"){
			return @"The system properties of the source system";
		}
		if(paramName == "NewSystemProperties"){
			return @"The system properties of the new system";
		}
		if(paramName == "CanDuplicate"){
			return @"True if the container can be duplicated, false if not";
		}
		return null;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	private System.Collections.Generic.List<string> _arguments_{
		get{
			if(_argumentsList_ == null){
				_argumentsList_ = new System.Collections.Generic.List<string>();
			}
			return _argumentsList_;
		}
	}
}
}
