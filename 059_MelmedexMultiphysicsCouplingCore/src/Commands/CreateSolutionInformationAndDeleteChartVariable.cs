using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Queries;
namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
/// <Summary>
/// Creates a new solution information entity and adds it to the specified system coupling solution container.
/// </Summary>

[Command("CreateSolutionInformation",Namespace="MultiphysicsCoupling",Exposure= ExposureLevel.Miscellaneous)]
[DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "CreateSolutionInformation")]
public class CreateSolutionInformation:CommandHelper
{
#region Arguments
///<Summary>
///The solution container to store the solution information entity
///</Summary>
[Parameter()]
public DataContainerReference Container;
///<Summary>
///The name for this Solution Information.
///</Summary>
[Parameter()]
public string Name;
///<Summary>
///The path of the file to read solution information.
///</Summary>
[Parameter()]
public string SolutionInformationFilePath;
///<Summary>
///The new solution information that was created.
///</Summary>
[Parameter(IsReturnValue = true,IsOptional= true,ReturnValueVariableName= "SolutionInformation")]
public Output<DataReference> SolutionInformation;
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public bool _IsArgListProcessed_;
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
private  List<string> _argumentsList_;
#endregion
public override void ExecuteCommand(IFullContext context)
{
			  using (context.ContainerWriteLock(Container))
			  {
				SolutionInformationEntity solution;
				DataObjectContainer solutionInformationContainer;
				solutionInformationContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, SCConstants.MagicKey);
				solution = new SolutionInformationEntity(this.Name, solutionInformationContainer);
				solution.DisplayText = solution.ValidateDisplayName(solution.Name, true);
				solutionInformationContainer.SignalModified(SpecUsage.Local);
				solution.FilePath = this.SolutionInformationFilePath;
				lock (solution)
				{
					solution.Refresh(true);
				}
				Output.SetIfNotNull(this.SolutionInformation, solution.GetDataReference());
			 }
}
public override void ValidateArguments(IFullContext context)
{
	QueryHelper.ValidateContainerArgument(this.Container, "Melmedex.MultiphysicsCoupling.Core.Addin:Solution");
	if (string.IsNullOrEmpty(this.Name))
	{
		throw new ArgumentException(Message.Format("The name for this convergence chart is not valid"));
	}
}
#region Factory Methods
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference Container, string Name, string SolutionInformationFilePath)
{
 CreateSolutionInformation command = new CreateSolutionInformation();
 command.SetContainer(Container);
 command.SetName(Name);
 command.SetSolutionInformationFilePath(SolutionInformationFilePath);
 Output<DataReference> outputParam = new Output<DataReference>();
 command.SetSolutionInformation(outputParam);
 context.InvokeAsync(command);
 return outputParam;
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, string SolutionInformationFilePath)
{
 CreateSolutionInformation command = new CreateSolutionInformation();
 command.SetContainer(Container);
 command.SetName(Name);
 command.SetSolutionInformationFilePath(SolutionInformationFilePath);
 Output<DataReference> outputParam = new Output<DataReference>();
 command.SetSolutionInformation(outputParam);
 var invocationSettings = new InvokeConfiguration { WillBeWaitedFor = true };
 context.InvokeAsync(invocationSettings, command).Wait();
 return outputParam.Get();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static Output<DataReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Name, string SolutionInformationFilePath)
{
 CreateSolutionInformation command = new CreateSolutionInformation();
 command.SetContainer(Container);
 command.SetName(Name);
 command.SetSolutionInformationFilePath(SolutionInformationFilePath);
 Output<DataReference> outputParam = new Output<DataReference>();
 command.SetSolutionInformation(outputParam);
 context.InvokeAsync(progressMonitor, command);
 return outputParam;
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static DataReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Name, string SolutionInformationFilePath)
{
 CreateSolutionInformation command = new CreateSolutionInformation();
 command.SetContainer(Container);
 command.SetName(Name);
 command.SetSolutionInformationFilePath(SolutionInformationFilePath);
 Output<DataReference> outputParam = new Output<DataReference>();
 command.SetSolutionInformation(outputParam);
 var invocationSettings = new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
 context.InvokeAsync(invocationSettings, command).Wait();
 return outputParam.Get();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name, string SolutionInformationFilePath)
{
 CreateSolutionInformation command = new CreateSolutionInformation();
 command.SetContainer(Container);
 command.SetName(Name);
 command.SetSolutionInformationFilePath(SolutionInformationFilePath);
 Output<DataReference> outputParam = new Output<DataReference>();
 command.SetSolutionInformation(outputParam);
 context.InvokeAsync(invokeConfiguration, command);
 return outputParam;
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name, string SolutionInformationFilePath)
{
 CreateSolutionInformation command = new CreateSolutionInformation();
 command.SetContainer(Container);
 command.SetName(Name);
 command.SetSolutionInformationFilePath(SolutionInformationFilePath);
 Output<DataReference> outputParam = new Output<DataReference>();
 command.SetSolutionInformation(outputParam);
 invokeConfiguration = invokeConfiguration.Clone();
 invokeConfiguration.WillBeWaitedFor = true;
 context.InvokeAsync(invokeConfiguration, command).Wait();
 return outputParam.Get();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static Output<DataReference> InvokeAsync(DataContainerReference Container, string Name, string SolutionInformationFilePath)
{
 CreateSolutionInformation command = new CreateSolutionInformation();
 command.SetContainer(Container);
 command.SetName(Name);
 command.SetSolutionInformationFilePath(SolutionInformationFilePath);
 Output<DataReference> outputParam = new Output<DataReference>();
 command.SetSolutionInformation(outputParam);
 CurrentContext.AsCommandContext.InvokeAsync(command);
 return outputParam;
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static DataReference InvokeAndWait(DataContainerReference Container, string Name, string SolutionInformationFilePath)
{
 CreateSolutionInformation command = new CreateSolutionInformation();
 command.SetContainer(Container);
 command.SetName(Name);
 command.SetSolutionInformationFilePath(SolutionInformationFilePath);
 Output<DataReference> outputParam = new Output<DataReference>();
 command.SetSolutionInformation(outputParam);
 var invocationSettings = new InvokeConfiguration { WillBeWaitedFor = true };
 CurrentContext.AsCommandContext.InvokeAsync(invocationSettings, command).Wait();
 return outputParam.Get();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name, string SolutionInformationFilePath)
{
 CreateSolutionInformation command = new CreateSolutionInformation();
 command.SetContainer(Container);
 command.SetName(Name);
 command.SetSolutionInformationFilePath(SolutionInformationFilePath);
 Output<DataReference> outputParam = new Output<DataReference>();
 command.SetSolutionInformation(outputParam);
 CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
 return outputParam;
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name, string SolutionInformationFilePath)
{
 CreateSolutionInformation command = new CreateSolutionInformation();
 command.SetContainer(Container);
 command.SetName(Name);
 command.SetSolutionInformationFilePath(SolutionInformationFilePath);
 Output<DataReference> outputParam = new Output<DataReference>();
 command.SetSolutionInformation(outputParam);
 invokeConfiguration = invokeConfiguration.Clone();
 invokeConfiguration.WillBeWaitedFor = true;
 CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
 return outputParam.Get();
}
#endregion

#region Factory Methods

[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CreateSolutionInformation Create()
{
 return new CreateSolutionInformation();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CreateSolutionInformation Create(DataContainerReference Container, string Name, string SolutionInformationFilePath)
{
 CreateSolutionInformation command = new CreateSolutionInformation();
 command.SetContainer(Container);
 command.SetName(Name);
 command.SetSolutionInformationFilePath(SolutionInformationFilePath);
 return command;
}
#endregion
#region Set Methods
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public CreateSolutionInformation SetContainer(DataContainerReference new_Container)
{
    Container = new_Container;
    _arguments_.Add("Container");
    return this;
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public CreateSolutionInformation SetName(string new_Name)
{
    Name = new_Name;
    _arguments_.Add("Name");
    return this;
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public CreateSolutionInformation SetSolutionInformationFilePath(string new_SolutionInformationFilePath)
{
    SolutionInformationFilePath = new_SolutionInformationFilePath;
    _arguments_.Add("SolutionInformationFilePath");
    return this;
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public CreateSolutionInformation SetSolutionInformation(Output<DataReference> new_SolutionInformation)
{
    SolutionInformation = new_SolutionInformation;
    _arguments_.Add("SolutionInformation");
    return this;
}
#endregion
#region Invoke Methods
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public DataReference InvokeAndWait(IProtectedContext context)
{
    if (this.SolutionInformation == null)
    {
        this.SetSolutionInformation(new Output<DataReference>());
    }
    context.InvokeAsync(this).Wait();
    return SolutionInformation.Get();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public Output<DataReference> InvokeAsync(IProtectedContext context)
{
    if (this.SolutionInformation == null)
    {
        this.SetSolutionInformation(new Output<DataReference>());
    }
    context.InvokeAsync(this);
    return SolutionInformation;
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
{
    if (this.SolutionInformation == null)
    {
        this.SetSolutionInformation(new Output<DataReference>());
    }
    context.InvokeAsync(progressMonitor, this).Wait();
    return SolutionInformation.Get();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
{
    if (this.SolutionInformation == null)
    {
        this.SetSolutionInformation(new Output<DataReference>());
    }
    context.InvokeAsync(progressMonitor, this);
    return SolutionInformation;
}
#endregion
#region SpecifiedArguments
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
{
    get { return _argumentsList_; }
    set { _argumentsList_ = new  System.Collections.Generic.List<string> ( value ); }
}
#endregion
#region HelpingHands
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static string _GetDocumentation_(string paramName)
{
if (paramName.Length == 0)
{
 return "<summary>\r\n Creates a new solution information entity and adds it to the specified system coupling solution container.\r\n </summary>";
}
if (paramName == "Container")
{
 return "The solution container to store the solution information entity";
}
if (paramName == "Name")
{
 return "The name for this Solution Information.";
}
if (paramName == "SolutionInformationFilePath")
{
 return "The path of the file to read solution information.";
}
if (paramName == "SolutionInformation")
{
 return "The new solution information that was created.";
}
return null;
}
#endregion


#region Arguments list initializer property
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
private List<string> _arguments_
{
    get { return _argumentsList_ ?? (_argumentsList_ = new List<string>()); }
}
#endregion
}

/// <Summary>
/// Deletes a specified chart variable.
/// </Summary>

[DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "ChartVariable", "Delete")]
[Command("DeleteChartVariable",Namespace="MultiphysicsCoupling",Exposure= ExposureLevel.Miscellaneous)]
public class DeleteChartVariable:CommandHelper
{
#region Arguments
///<Summary>
///A DataReference to the chart variable to delete.
///</Summary>
[Parameter()]
public DataReference ChartVariable;
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public bool _IsArgListProcessed_;
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
private  List<string> _argumentsList_;
#endregion
public override void ExecuteCommand(IFullContext context)
{
			Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects.ConvergenceChartEntity containingChart;
			Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects.ChartVariableEntity convergenceMonitorEntity;
			using (context.ContainerWriteLock(this.ChartVariable.Container))
			{
				convergenceMonitorEntity = context.Project.TryBind<Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects.ChartVariableEntity>(this.ChartVariable);
				if (convergenceMonitorEntity == null)
				{
					throw new ArgumentException("The supplied ChartVariable reference does not refer to an existing chart variable");
				}
				containingChart = convergenceMonitorEntity.ContainingChartEntity;
			}
			containingChart.RemoveVariable(context, this.ChartVariable);
			Melmedex.MultiphysicsCoupling.Core.Rules.SCRulesManager.GetInstance().ValidateChart(containingChart.GetDataReference());
}
public override void ValidateArguments(IFullContext context)
{
	if (this.ChartVariable == null)
	{
		throw new ArgumentException("ChartVariable reference can not be null");
	}
	if (this.ChartVariable.Type != "ChartVariable")
	{
		throw new ArgumentException("The supplied ChartVariable reference is not of type : ChartVariable");
	}
}
#region Factory Methods
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference ChartVariable)
{
 DeleteChartVariable command = new DeleteChartVariable();
 command.SetChartVariable(ChartVariable);
 return context.InvokeAsync(command);
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(IProtectedContext context, DataReference ChartVariable)
{
 DeleteChartVariable command = new DeleteChartVariable();
 command.SetChartVariable(ChartVariable);
 var invocationSettings = new InvokeConfiguration { WillBeWaitedFor = true };
 context.InvokeAsync(invocationSettings, command).Wait();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference ChartVariable)
{
 DeleteChartVariable command = new DeleteChartVariable();
 command.SetChartVariable(ChartVariable);
 return context.InvokeAsync(progressMonitor, command);
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference ChartVariable)
{
 DeleteChartVariable command = new DeleteChartVariable();
 command.SetChartVariable(ChartVariable);
 var invocationSettings = new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
 context.InvokeAsync(invocationSettings, command).Wait();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference ChartVariable)
{
 DeleteChartVariable command = new DeleteChartVariable();
 command.SetChartVariable(ChartVariable);
 return context.InvokeAsync(invokeConfiguration, command);
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference ChartVariable)
{
 DeleteChartVariable command = new DeleteChartVariable();
 command.SetChartVariable(ChartVariable);
 invokeConfiguration = invokeConfiguration.Clone();
 invokeConfiguration.WillBeWaitedFor = true;
 context.InvokeAsync(invokeConfiguration, command).Wait();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(DataReference ChartVariable)
{
 DeleteChartVariable command = new DeleteChartVariable();
 command.SetChartVariable(ChartVariable);
 return CurrentContext.AsCommandContext.InvokeAsync(command);
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(DataReference ChartVariable)
{
 DeleteChartVariable command = new DeleteChartVariable();
 command.SetChartVariable(ChartVariable);
 var invocationSettings = new InvokeConfiguration { WillBeWaitedFor = true };
 CurrentContext.AsCommandContext.InvokeAsync(invocationSettings, command).Wait();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference ChartVariable)
{
 DeleteChartVariable command = new DeleteChartVariable();
 command.SetChartVariable(ChartVariable);
 return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference ChartVariable)
{
 DeleteChartVariable command = new DeleteChartVariable();
 command.SetChartVariable(ChartVariable);
 invokeConfiguration = invokeConfiguration.Clone();
 invokeConfiguration.WillBeWaitedFor = true;
 CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
}
#endregion

#region Factory Methods

[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static DeleteChartVariable Create()
{
 return new DeleteChartVariable();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static DeleteChartVariable Create(DataReference ChartVariable)
{
 DeleteChartVariable command = new DeleteChartVariable();
 command.SetChartVariable(ChartVariable);
 return command;
}
#endregion
#region Set Methods
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public DeleteChartVariable SetChartVariable(DataReference new_ChartVariable)
{
    ChartVariable = new_ChartVariable;
    _arguments_.Add("ChartVariable");
    return this;
}
#endregion
#region Invoke Methods
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public void InvokeAndWait(IProtectedContext context)
{
    context.InvokeAsync(this).Wait();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public CommandAsyncResult InvokeAsync(IProtectedContext context)
{
    return context.InvokeAsync(this);
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
{
    context.InvokeAsync(progressMonitor, this).Wait();
}
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
{
    return context.InvokeAsync(progressMonitor, this);
}
#endregion
#region SpecifiedArguments
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
{
    get { return _argumentsList_; }
    set { _argumentsList_ = new  System.Collections.Generic.List<string> ( value ); }
}
#endregion
#region HelpingHands
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static string _GetDocumentation_(string paramName)
{
if (paramName.Length == 0)
{
 return "<summary>\r\n Deletes a specified chart variable.\r\n </summary>";
}
if (paramName == "ChartVariable")
{
 return "A DataReference to the chart variable to delete.";
}
return null;
}
#endregion


#region Arguments list initializer property
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
private List<string> _arguments_
{
    get { return _argumentsList_ ?? (_argumentsList_ = new List<string>()); }
}
#endregion
}
}
