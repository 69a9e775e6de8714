using System;
using System.Collections.Generic;

using Melmedex.Core.Locale;

namespace Melmedex.Simulation.Core.Commands
{

/// <summary>
/// AddinCommand to Update Enhanced Model
/// </summary>
[Melmedex.Core.Commands.Command("UpdateEnhancedModel", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
public class UpdateEnhancedModel : Addins.Infrastructure.CommandUtilities.CommandHelper
{
    /// <summary>
    /// Container
    /// </summary>
    [Melmedex.Core.Commands.Parameter()]
    public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

    /// <summary>
    /// Modified
    /// </summary>
    public System.Int64 Modified;

    /// <summary>
    /// Remaining Downstream Containers
    /// </summary>
    [Melmedex.Core.Commands.Parameter()]
    public System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingDownstreamContainers;

    /// <summary>
    /// Executes the command's core functionality, including arguments processed by the UI
    /// </summary>
    /// <param name="context">Full context</param>
    public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
    {
        Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);
        using (new StateHelper.SetEventSynchronousStateEventsHelper(Container))
        {
            RefreshEnhancedModel.InvokeAndWait(context, Container, null, true, false, null);
        }
    }

    /// <summary>
    /// Validates arguments
    /// </summary>
    /// <param name="context">Full context</param>
    public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
    {
        string containerType = context.Project.GetContainerType(Container);
        if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationEnhancedModel"))
        {
            throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }
    }

    /// <summary>
    /// Invokes this command asynchronously. Arguments will be validated, but no progress monitoring will be displayed.
    /// A CommandException or an InvalidOperationException may be thrown.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingDownstreamContainers)
    {
        UpdateEnhancedModel command = new UpdateEnhancedModel();
        command.SetContainer(Container);
        command.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
        return context.InvokeAsync(command);
    }

    /// <summary>
    /// Invokes this command asynchronously and waits for completion. Arguments will be validated, and progress will be monitored.
    /// This method will block until the command completes, is aborted, or of the command cannot be invoked.
    /// A CommandException or an InvalidOperationException may be thrown.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingDownstreamContainers)
    {
        UpdateEnhancedModel command = new UpdateEnhancedModel();
        command.SetContainer(Container);
        command.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
        Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
        invokeConfiguration.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfiguration, command).Wait();
    }

    /// <summary>
    /// Invokes this command asynchronously. Arguments will be validated and progress will be monitored and displayed in the given progress monitor.
    /// A CommandException or an InvalidOperationException may be thrown.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingDownstreamContainers)
    {
        UpdateEnhancedModel command = new UpdateEnhancedModel();
        command.SetContainer(Container);
        command.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
        return context.InvokeAsync(progressMonitor, command);
    }

    /// <summary>
    /// Invokes this command asynchronously and waits for completion. Arguments will be validated, and progress will be monitored and displayed in the given progress monitor.
    /// This method will block until the command completes, is aborted, or of the command cannot be invoked.
    /// A CommandException or an InvalidOperationException may be thrown.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingDownstreamContainers)
    {
        UpdateEnhancedModel command = new UpdateEnhancedModel();
        command.SetContainer(Container);
        command.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
        Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
        invokeConfiguration.WillBeWaitedFor = true;
        invokeConfiguration.ProgressMonitor = progressMonitor;
        context.InvokeAsync(invokeConfiguration, command).Wait();
    }

    /// <summary>
    /// Invokes this command asynchronously. An Melmedex.Core.Commands.InvocationConfiguration is provided to configure how to invoke this command.
    /// A CommandException or an InvalidOperationException may be thrown.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingDownstreamContainers)
    {
        UpdateEnhancedModel command = new UpdateEnhancedModel();
        command.SetContainer(Container);
        command.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
        return context.InvokeAsync(invokeConfiguration, command);
    }

    /// <summary>
    /// Invokes this command asynchronously and waits for completion. Arguments will be validated, and progress will be monitored and displayed in the given progress monitor.
    /// This method will block until the command completes, is aborted, or of the command cannot be invoked.
    /// An Melmedex.Core.Commands.InvocationConfiguration is provided to configure how to invoke this command.
    /// A CommandException or an InvalidOperationException may be thrown.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingDownstreamContainers)
    {
        UpdateEnhancedModel command = new UpdateEnhancedModel();
        command.SetContainer(Container);
        command.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfiguration, command).Wait();
    }

    /// <summary>
    /// Invokes this command asynchronously. Arguments will be validated, but no progress monitoring will be displayed.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingDownstreamContainers)
    {
        UpdateEnhancedModel command = new UpdateEnhancedModel();
        command.SetContainer(Container);
        command.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
        return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
    }

    /// <summary>
    /// Invokes this command asynchronously and waits for completion. Arguments will be validated, and progress will be monitored.
    /// This method will block until the command completes, is aborted, or of the command cannot be invoked.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingDownstreamContainers)
    {
        UpdateEnhancedModel command = new UpdateEnhancedModel();
        command.SetContainer(Container);
        command.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
        Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
        invokeConfiguration.WillBeWaitedFor = true;
        Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
    }

    /// <summary>
    /// Invokes this command asynchronously. An Melmedex.Core.Commands.InvokeConfiguration is provided to configure how to invoke this command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingDownstreamContainers)
    {
        UpdateEnhancedModel command = new UpdateEnhancedModel();
        command.SetContainer(Container);
        command.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
        return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
    }

    /// <summary>
    /// Invokes this command asynchronously and waits for completion. Arguments will be validated, and progress will be monitored.
    /// This method will block until the command completes, is aborted, or of the command cannot be invoked.
    /// An Melmedex.Core.Commands.InvocationConfiguration is provided to configure how to invoke this command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingDownstreamContainers)
    {
        UpdateEnhancedModel command = new UpdateEnhancedModel();
        command.SetContainer(Container);
        command.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
    }

    /// <summary>
    /// Creates new object
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static UpdateEnhancedModel Create()
    {
        return new UpdateEnhancedModel();
    }

    /// <summary>
    /// Creates new object
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static UpdateEnhancedModel Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingDownstreamContainers)
    {
        UpdateEnhancedModel command = new UpdateEnhancedModel();
        command.SetContainer(Container);
        command.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
        return command;
    }

    /// <summary>
    /// Container
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public UpdateEnhancedModel SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
    {
        Container = new_Container;
        _arguments_.Add("Container");
        return this;
    }

    /// <summary>
    /// Remaining Downstream Containers
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public UpdateEnhancedModel SetRemainingDownstreamContainers(System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> new_RemainingDownstreamContainers)
    {
        RemainingDownstreamContainers = new_RemainingDownstreamContainers;
        _arguments_.Add("RemainingDownstreamContainers");
        return this;
    }

    /// <summary>
    /// Invokes this command asynchronously. Arguments will be validated, but no progress monitoring will be displayed.
    /// A CommandException or an InvalidOperationException may be thrown.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
    {
        context.InvokeAsync(this).Wait();
    }

    /// <summary>
    /// Invokes this command asynchronously. Arguments will be validated, but no progress monitoring will be displayed.
    /// A CommandException or an InvalidOperationException may be thrown.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
    {
        return context.InvokeAsync(this);
    }

    /// <summary>
    /// Invokes this command asynchronously. Arguments will be validated and progress will be monitored and displayed in the given progress monitor.
    /// A CommandException or an InvalidOperationException may be thrown.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
    {
        context.InvokeAsync(progressMonitor, this).Wait();
    }

    /// <summary>
    /// Invokes this command asynchronously. Arguments will be validated and progress will be monitored and displayed in the given progress monitor.
    /// A CommandException or an InvalidOperationException may be thrown.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
    {
        return context.InvokeAsync(progressMonitor, this);
    }

    /// <summary>
    /// The enumeration of specified arguments
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
    {
        get
        {
            return _argumentsList_;
        }
        set
        {
            _argumentsList_ = new System.Collections.Generic.List<string>(value);
        }
    }

    /// <summary>
    /// Gets the documentation of a given param of the command
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
        if (paramName == "Container")
        {
            return "";
        }
        return null;
    }

    /// <summary>
    /// The enumeration of specified arguments
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;

    /// <summary>
    /// The list of specified arguments
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    private System.Collections.Generic.List<string> _argumentsList_;

    /// <summary>
    ///  The list of specified arguments
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    private System.Collections.Generic.List<string> _arguments_
    {
        get
        {
            if (_argumentsList_ == null)
            {
                _argumentsList_ = new System.Collections.Generic.List<string>();
            }
            return _argumentsList_;
        }
    }
}
}
