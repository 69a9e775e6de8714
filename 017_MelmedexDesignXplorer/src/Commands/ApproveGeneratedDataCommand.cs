using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Core.Messaging;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.UI;

namespace Melmedex.DesignXplorer.Commands
{ 
/// <summary>
/// Approve generated data after nonparametric changes by keeping DX results.
/// This command is recursive and applied with any component dependent on the first component. 
/// </summary>
/// <example>
/// <para>
/// The following example shows how to approve generated data. 
/// </para>
/// <code>
///     system1 = GetSystem(Name="RSO")
///     designofExperiment1 = system1.GetContainer(ComponentName="Design of Experiment")
///     designofExperiment1.ApproveGeneratedData()
/// </code>
/// </example>
[Command("ApproveGeneratedData", Namespace="Parameters", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Private)]
[DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "ApproveGeneratedData")]
[DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Correlation", "ApproveGeneratedData")]
[DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "ApproveGeneratedData")]
public class ApproveGeneratedDataCommand: ICommand
{
    // Command Parameters
    //
    //
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_ = false;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;
    [Parameter]
    public DataContainerReference Container;
    public void Execute(IFullContext context)
    {
        TraceWriter.WriteLine("***** ApproveGeneratedData " + (Container != null ? Container.Name : string.Empty));
        if (Container != null)
        {
            var modelRef = Addin.GetSourceEntity(context, Container, "ParametricContext");
            if (modelRef != null)
            {
                string progressText = Message.Format("Approving Generated Data...");
                using (ProgressHelper progressHelper = new ProgressHelper(context.ProgressMonitor, progressText))
                {
                    progressHelper.BeginTask("Approve", null, 100);

                    var parametricContextDataObject = context.Project.Bind<ParametricContextDataObject>(modelRef);
                    parametricContextDataObject.ApproveNonParametricChangesAsInsignificant(context);
                    
                    var components = new List<DataReference>();
                    GetComponentsToApprove(context, Container, ref components);

                    bool useRemote = BackgroundTaskDataObject.UseRemote(context);
                    int n = components.Count;
                    foreach (var component in components)
                    {
                        string displayText, systemDisplayText;
                        using (context.ContainerReadLock(component.Container))
                        {
                            displayText = (string) context.Project.GetProperty(component, "DisplayText");
                        }

                        var system = GetSystemForComponentQuery.InvokeAndWait(context, component);
                        using (context.ContainerReadLock(system.Container))
                        {
                            systemDisplayText = (string) context.Project.GetProperty(system, "DisplayText");
                        }

                        string progressTextMessage = Message.Format("Approve Generated Data for the {0} component in {1}", displayText, systemDisplayText);
                        progressHelper.OpenSubProgress("ApproveGeneratedData", progressTextMessage, 100.0/n);
                        {
                            var container = GetContainerForComponentQuery.InvokeAndWait(context, component);
                            var state = Melmedex.DesignXplorer.Queries.GetCellStateQuery.InvokeAndWait(context, container);
                            if (state.State == ProjectSchematic.State.Out_Of_Date)
                            {
                                // just in case...
                                RefreshCellCommand.InvokeAndWait(context, container);
                                state = Melmedex.DesignXplorer.Queries.GetCellStateQuery.InvokeAndWait(context, container);
                                if (state.State == ProjectSchematic.State.Out_Of_Date)
                                {
                                    var commandAsyncResult = UpdateComponentCommand.InvokeAsync(context, progressHelper.CurrentProgressMonitor, component, true);
                                    commandAsyncResult.WaitForSuspendOrComplete(
                                        new ResumeWithinGuiOperation(
                                                    (useRemote
                                                         ? GuiActionScope.
                                                               DXAction_ResultsGeneration
                                                         : GuiActionScope.
                                                               DXAction_Default)),
                                        -1, false);
                                }
                                else
                                {
                                    context.EventManager.PublishAndWait(
                                        EventBuilder.BuildStandardMessageEvent(MessageType.Warning, "PointDeleted",
                                                                                              "ApproveGeneratedDataCommand",
                                                                                              Message.Format(
                                                                                                  "An upstream data transfer was changed for {0}. The generated data could not be approved and has been cleared.",
                                                                                                  Addin.GetComponentName(context, container)),
                                                                                              container));
                                }
                            }
                        }
                        progressHelper.CloseSubProgress();
                    }

                    progressHelper.EndTask("Approve");
                }
            }
        }
    }
    private void GetComponentsToApprove(IFullContext context, DataContainerReference container, ref List<DataReference> components)
    {
        // component
        DataReference component = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
        components.Add(component);
        // update subcomponents
        DataReference metaModel = Addin.GetMetaModelFromContainer(context, container);
        if(metaModel == null)
        {
            return;
        }
        var metaModelObj =
            context.Project.TryBind<ModelDataObject>(metaModel);
        if (context.ApipService.ShouldCollectData && !BackgroundTaskDataObject.UseRemote(context))
        {
            try // We never want data gathering to fail a command
            {
                string key = Apip.DataKeys.BuildDesignXplorerKey(metaModelObj.KeyTypeSpec(),
                                                                 Singleton<Apip.DataAccumulator>.Instance.
                                                                     GetModelID(metaModelObj),
                                                                 "ApproveGeneratedData");
                Singleton<Apip.DataAccumulator>.Instance.IncrementCounter(key, 1);
            }
            catch (Exception e)
            {
                TraceWriter.WriteLine("DesignXplorer APIP data collection failed: {0}", e.Message);
            }
        }

        metaModelObj.PushDesignSetsInDesignPointsCache(context);

        var dependents = metaModelObj.Children(context);
        foreach (var dependent in dependents)
        {
            GetComponentsToApprove(context, dependent.Container, ref components);
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
    {
        var command = new ApproveGeneratedDataCommand{ _IsArgListProcessed_=false };
        command.SetContainer(Container);
        return context.InvokeAsync(command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
    {
        var command = new ApproveGeneratedDataCommand{ _IsArgListProcessed_=false };
        command.SetContainer(Container);
        var imvocationOption = new InvokeConfiguration { WillBeWaitedFor = true };
        context.InvokeAsync(imvocationOption, command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
    {
        var command = new ApproveGeneratedDataCommand{ _IsArgListProcessed_=false };
        command.SetContainer(Container);
        return context.InvokeAsync(progressMonitor, command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
    {
        var command = new ApproveGeneratedDataCommand{ _IsArgListProcessed_=false };
        command.SetContainer(Container);
        var imvocationOption = new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
        context.InvokeAsync(imvocationOption, command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
        var command = new ApproveGeneratedDataCommand{ _IsArgListProcessed_=false };
        command.SetContainer(Container);
        return context.InvokeAsync(invokeConfiguration, command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
        var command = new ApproveGeneratedDataCommand{ _IsArgListProcessed_=false };
        command.SetContainer(Container);
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfiguration, command).Wait();
    }


    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
    {
        var command = new ApproveGeneratedDataCommand{ _IsArgListProcessed_=false };
        command.SetContainer(Container);
        return CurrentContext.AsCommandContext.InvokeAsync(command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(DataContainerReference Container)
    {
        var command = new ApproveGeneratedDataCommand{ _IsArgListProcessed_=false };
        command.SetContainer(Container);
        var imvocationOption = new InvokeConfiguration { WillBeWaitedFor = true };
        CurrentContext.AsCommandContext.InvokeAsync(imvocationOption, command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
        var command = new ApproveGeneratedDataCommand{ _IsArgListProcessed_=false };
        command.SetContainer(Container);
        return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
        var command = new ApproveGeneratedDataCommand{ _IsArgListProcessed_=false };
        command.SetContainer(Container);
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static ApproveGeneratedDataCommand Create()
    {
        return new ApproveGeneratedDataCommand{ _IsArgListProcessed_=false };
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static ApproveGeneratedDataCommand Create(DataContainerReference Container)
    {
        var command = new ApproveGeneratedDataCommand{ _IsArgListProcessed_=false };
        command.SetContainer(Container);
        return command;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public ApproveGeneratedDataCommand SetContainer(DataContainerReference new_Container)
    {
        Container = new_Container;
        _arguments_.Add("Container");
        return this;
    }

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

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
        if (paramName.Length == 0)
        {
            return "<summary>\r\n Approve generated data after nonparametric changes by keeping DX results.\r\n This command is recursive and applied with any component dependent on the first component. \r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to approve generated data. \r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"RSO\")\r\n     designofExperiment1 = system1.GetContainer(ComponentName=\"Design of Experiment\")\r\n     designofExperiment1.ApproveGeneratedData()\r\n </code>\r\n </example>";
        }
        else
        {
            return null;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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


}

}
