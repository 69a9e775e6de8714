using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.ProjectSchematic.Queries;
using System.CodeDom.Compiler;
using System.Collections.Generic;
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
[Melmedex.Core.Commands.QueryAttribute(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal, Namespace = "MultiphysicsCoupling")]
public class BackgroundTaskGetStatusQuery : Melmedex.Core.Commands.IQuery{
	[Melmedex.Core.Commands.ParameterAttribute]
	public Melmedex.Core.DataModel.DataReference Task;

	[Melmedex.Core.Commands.ParameterAttribute]
	public string AddinTaskInfoKey;

	[Melmedex.Core.Commands.ParameterAttribute]
	public Melmedex.Core.Commands.Output<bool> IsComplete;
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public bool _IsArgListProcessed_;
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	private List<string> _argumentsList_;
	public void Execute(Melmedex.Core.Commands.IQueryContext context){
		DataContainerReference containerReference = GetContainerForComponentQuery.InvokeAndWait(context, Task);
		CouplingSolutionComponent couplingSolutionComponent = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(containerReference);
		Output.SetIfNotNull<bool>(IsComplete, couplingSolutionComponent.CommandResult.IsCompleted);
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey, Melmedex.Core.Commands.Output<bool> IsComplete){
		BackgroundTaskGetStatusQuery invokable = new BackgroundTaskGetStatusQuery();
		invokable.SetTask(Task);
		invokable.SetAddinTaskInfoKey(AddinTaskInfoKey);
		invokable.SetIsComplete(IsComplete);
		return context.InvokeAsync(invokable);
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey, Melmedex.Core.Commands.Output<bool> IsComplete){
		BackgroundTaskGetStatusQuery invokable = new BackgroundTaskGetStatusQuery();
		invokable.SetTask(Task);
		invokable.SetAddinTaskInfoKey(AddinTaskInfoKey);
		invokable.SetIsComplete(IsComplete);
		Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
		configuration.WillBeWaitedFor = true;
		context.InvokeAsync(configuration, invokable).Wait();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey, Melmedex.Core.Commands.Output<bool> IsComplete){
		BackgroundTaskGetStatusQuery invokable = new BackgroundTaskGetStatusQuery();
		invokable.SetTask(Task);
		invokable.SetAddinTaskInfoKey(AddinTaskInfoKey);
		invokable.SetIsComplete(IsComplete);
		return context.InvokeAsync(progressMonitor, invokable);
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey, Melmedex.Core.Commands.Output<bool> IsComplete){
		BackgroundTaskGetStatusQuery invokable = new BackgroundTaskGetStatusQuery();
		invokable.SetTask(Task);
		invokable.SetAddinTaskInfoKey(AddinTaskInfoKey);
		invokable.SetIsComplete(IsComplete);
		Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
		configuration.WillBeWaitedFor = true;
		configuration.ProgressMonitor = progressMonitor;
		context.InvokeAsync(configuration, invokable).Wait();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey, Melmedex.Core.Commands.Output<bool> IsComplete){
		BackgroundTaskGetStatusQuery invokable = new BackgroundTaskGetStatusQuery();
		invokable.SetTask(Task);
		invokable.SetAddinTaskInfoKey(AddinTaskInfoKey);
		invokable.SetIsComplete(IsComplete);
		return context.InvokeAsync(invokeConfiguration, invokable);
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey, Melmedex.Core.Commands.Output<bool> IsComplete){
		BackgroundTaskGetStatusQuery invokable = new BackgroundTaskGetStatusQuery();
		invokable.SetTask(Task);
		invokable.SetAddinTaskInfoKey(AddinTaskInfoKey);
		invokable.SetIsComplete(IsComplete);
		invokeConfiguration = invokeConfiguration.Clone();
		invokeConfiguration.WillBeWaitedFor = true;
		context.InvokeAsync(invokeConfiguration, invokable).Wait();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey, Melmedex.Core.Commands.Output<bool> IsComplete){
		BackgroundTaskGetStatusQuery invokable = new BackgroundTaskGetStatusQuery();
		invokable.SetTask(Task);
		invokable.SetAddinTaskInfoKey(AddinTaskInfoKey);
		invokable.SetIsComplete(IsComplete);
		return CurrentContext.AsQueryContext.InvokeAsync(invokable);
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey, Melmedex.Core.Commands.Output<bool> IsComplete){
		BackgroundTaskGetStatusQuery invokable = new BackgroundTaskGetStatusQuery();
		invokable.SetTask(Task);
		invokable.SetAddinTaskInfoKey(AddinTaskInfoKey);
		invokable.SetIsComplete(IsComplete);
		Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
		configuration.WillBeWaitedFor = true;
		CurrentContext.AsQueryContext.InvokeAsync(configuration, invokable).Wait();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey, Melmedex.Core.Commands.Output<bool> IsComplete){
		BackgroundTaskGetStatusQuery invokable = new BackgroundTaskGetStatusQuery();
		invokable.SetTask(Task);
		invokable.SetAddinTaskInfoKey(AddinTaskInfoKey);
		invokable.SetIsComplete(IsComplete);
		return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, invokable);
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey, Melmedex.Core.Commands.Output<bool> IsComplete){
		BackgroundTaskGetStatusQuery invokable = new BackgroundTaskGetStatusQuery();
		invokable.SetTask(Task);
		invokable.SetAddinTaskInfoKey(AddinTaskInfoKey);
		invokable.SetIsComplete(IsComplete);
		invokeConfiguration = invokeConfiguration.Clone();
		invokeConfiguration.WillBeWaitedFor = true;
		CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, invokable).Wait();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static BackgroundTaskGetStatusQuery Create(){
		return new BackgroundTaskGetStatusQuery();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static BackgroundTaskGetStatusQuery Create(Melmedex.Core.DataModel.DataReference Task, string AddinTaskInfoKey, Melmedex.Core.Commands.Output<bool> IsComplete){
		BackgroundTaskGetStatusQuery invokable = new BackgroundTaskGetStatusQuery();
		invokable.SetTask(Task);
		invokable.SetAddinTaskInfoKey(AddinTaskInfoKey);
		invokable.SetIsComplete(IsComplete);
		return invokable;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public BackgroundTaskGetStatusQuery SetTask(Melmedex.Core.DataModel.DataReference new_Task){
		Task = new_Task;
		_arguments_.Add("Task");
		return this;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public BackgroundTaskGetStatusQuery SetAddinTaskInfoKey(string new_AddinTaskInfoKey){
		AddinTaskInfoKey = new_AddinTaskInfoKey;
		_arguments_.Add("AddinTaskInfoKey");
		return this;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public BackgroundTaskGetStatusQuery SetIsComplete(Melmedex.Core.Commands.Output<bool> new_IsComplete){
		IsComplete = new_IsComplete;
		_arguments_.Add("IsComplete");
		return this;
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context){
		context.InvokeAsync(this).Wait();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context){
		return context.InvokeAsync(this);
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context){
		context.InvokeAsync(progressMonitor, this).Wait();
	}
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context){
		return context.InvokeAsync(progressMonitor, this);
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

 </summary>";
		}
		if(paramName == "Task"){
			return @"";
		}
		if(paramName == "AddinTaskInfoKey"){
			return @"";
		}
		if(paramName == "IsComplete"){
			return @"";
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
