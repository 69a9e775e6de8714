using System;
using System.CodeDom.Compiler;
using Melmedex.ACT.WorkBench.Schematic.Queries;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    /// <summary>
    /// This command handles the "resetting" of the component.
    /// </summary>
    [Command("ResetComponent", Namespace = "ACT", Exposure = ExposureLevel.Internal)]
    public class ResetComponentCommand : ICommand
    {
        #region Command arguments

        /// <summary>
        /// The container that the refresh has been called on.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Set the value of Container parameter.
        /// </summary>
        /// <param name="new_Container">The new Container value.</param>
        /// <returns>Command being configured.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResetComponentCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }


        #endregion

        #region Command execution

        /// <summary>
        /// Method called when command is executed.
        /// </summary>
        /// <param name="context">Command context.</param>
        public void Execute(IFullContext context)
        {
            DataContainerReference dataContainer = Container;

            // Get the ACT Task to the data container reference
            // Use the query to retrieve the ACT task.
            Task task = ((UserTask)GetACTTaskForContainerQuery.InvokeAndWait(dataContainer)).Entity;

            // Invoke the reset function of the UserObject (if supplied).
            if ((task.OnReset != null) && task.OnReset.IsValid)
            {
                //Force ACT callbacks to occur in the calling thread and not on the UI thread. 
                bool saveRun = ProjectApplicationAPI.UseUIThread;
                ProjectApplicationAPI.UseUIThread = false;

                // user callbacks should be read-only and should not generate undo commands
                using (context.RootContext.DisableRecording())
                {
                    task.OnReset.Invoke(task.UserEntity);
                }

                //Set the ACT callbacks to use the worked specified by the component.
                ProjectApplicationAPI.UseUIThread = saveRun;

                if (task.OnReset.IsInvokeException)
                {
                    Exception exc = task.OnReset.InvokeException;
                    exc = exc.InnerException == null ? exc : exc.InnerException;
                    string excmesg = exc.InnerException == null ? exc.Message : exc.InnerException.Message;
                    throw new UserReadableFailureException(string.Format("User OnReset Callback Error:{0}", excmesg), exc);
                }
            }

            // Get the output properties of the task to reset.
            DataReferenceSet outputProperties = GetTaskOutputObjectsQuery.InvokeAndWait(dataContainer);

            // Go through the output properties and reset each transfer property value to null
            foreach (var property in outputProperties)
            {
                var transferProperties = new Dictionary<string, string>();
                if (Utilities.transferTypePropertyMap.TryGetValue(property.Type, out transferProperties))
                {
                    foreach (var transferPropertyName in transferProperties.Keys)
                    {
                        // Reset the value to null.
                        using (context.ContainerWriteLock(property.Container))
                        {
                            context.Project.SetProperty(property, transferPropertyName, null);
                        }
                    }
                }
            }

            DataObjectContainer container =
                                   context.Project.GetContainerObject(dataContainer, Utilities.ContainerKey) as DataObjectContainer;
            // Signal that the output parameters have been reset.
            using (context.ContainerWriteLock(dataContainer))
            {
                container.SignalOutputsReset();
            }

        }

        #endregion

        #region Generated API methods




/// <summary>
/// Create command with all default arguments.
/// </summary>
/// <returns>Created command that must be executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
{
    var command = new ResetComponentCommand();
    command.SetContainer(Container);
    return context.InvokeAsync(command);
}

/// <summary>
/// Create command with all default arguments and wait for completion .
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
{
        var command = new ResetComponentCommand();
    command.SetContainer(Container);
    var config = new InvokeConfiguration();
    config.WillBeWaitedFor = true;
    context.InvokeAsync(config, command).Wait();
}

/// <summary>
/// Create command, set progress monitor, and if argument list supplied, execute it.
/// </summary>
/// <param name="progressMonitor">The progressMonitor argument.</param>
/// <returns>Command that is executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
{
    var command = new ResetComponentCommand();
    command.SetContainer(Container);
    return context.InvokeAsync(progressMonitor, command);
}

/// <summary>
/// Create command, set progress monitor, and execute with the supplied arguments and wait for completion.
/// </summary>
/// <param name="progressMonitor">The progressMonitor argument.</param>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
{
        var command = new ResetComponentCommand();
    command.SetContainer(Container);
    var config = new InvokeConfiguration();
    config.WillBeWaitedFor = true;
    config.ProgressMonitor = progressMonitor;
    context.InvokeAsync(config, command).Wait();
}

/// <summary>
/// Create command with invokeConfiguration and all default arguments.
/// </summary>
/// <param name="invokeConfiguration">The invoke configuration.</param>
/// <returns>Created command that must be executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
{
    var command = new ResetComponentCommand();
        command.SetContainer(Container);
        return context.InvokeAsync(invokeConfiguration, command);
}

/// <summary>
/// Create command with invokeConfiguration and all default arguments and wait for completion.
/// </summary>
/// <param name="invokeConfiguration">The invoke configuration.</param>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
{
        var command = new ResetComponentCommand();
    command.SetContainer(Container);
    invokeConfiguration = invokeConfiguration.Clone();
    invokeConfiguration.WillBeWaitedFor = true;
    context.InvokeAsync(invokeConfiguration, command).Wait();    
}

/// <summary>
/// Create command with all default arguments.
/// </summary>
/// <returns>Created command that must be executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
{
    var command = new ResetComponentCommand();
    command.SetContainer(Container);
    return CurrentContext.AsCommandContext.InvokeAsync(command);
}

/// <summary>
/// Create command with all default arguments and wait for completion .
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(DataContainerReference Container)
{
        var command = new ResetComponentCommand();
    command.SetContainer(Container);
    var config = new InvokeConfiguration();
    config.WillBeWaitedFor = true;
    CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
}

/// <summary>
/// Create command with invokeConfiguration and all default arguments.
/// </summary>
/// <param name="invokeConfiguration">The invoke configuration.</param>
/// <returns>Created command that must be executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
{
    var command = new ResetComponentCommand();
        command.SetContainer(Container);
        return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
}

/// <summary>
/// Create command with invokeConfiguration and all default arguments and wait for completion.
/// </summary>
/// <param name="invokeConfiguration">The invoke configuration.</param>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
{
        var command = new ResetComponentCommand();
    command.SetContainer(Container);
    invokeConfiguration = invokeConfiguration.Clone();
    invokeConfiguration.WillBeWaitedFor = true;
    CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();    
}

/// <summary>
/// Create command with all default arguments.
/// </summary>
/// <returns>Created command that must be executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static ResetComponentCommand Create()
{
    return new ResetComponentCommand();
}

/// <summary>
/// Create command and set all arguments.
/// </summary>
/// <param name="Container">The Container argument.</param>
/// <returns>Created command that must be executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static ResetComponentCommand Create(DataContainerReference Container)
{
    var command = new ResetComponentCommand();
    command.SetContainer(Container);
    return command;
}
#endregion

#region Generated code for tweaking API
/// <summary> 
/// Execute the command and wait for it to complete.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public void InvokeAndWait(IProtectedContext context)
{
    context.InvokeAsync(this).Wait();
}

/// <summary> 
/// Execute the command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public CommandAsyncResult InvokeAsync(IProtectedContext context)
{
    return context.InvokeAsync(this);
}

/// <summary> 
/// Execute the command with a progressMonitor and wait for it to complete.
/// </summary>
/// <param name="progressMonitor">The progressMonitor.</param>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
{
    context.InvokeAsync(progressMonitor, this).Wait();
}

/// <summary> 
/// Execute the command with a progressMonitor.
/// </summary>
/// <param name="progressMonitor">The progressMonitor.</param>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
{
    return context.InvokeAsync(progressMonitor, this);
}




        #endregion

        #region Generated arguments list tweaking API
/// <summary>
/// Which arguments are specified? (ie. this argument has some value).
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new List<string>(value); } }

/// <summary>
/// Is the arg list for this command processed?
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public bool _IsArgListProcessed_ = false;

/// <summary>
/// List of Arguments.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
List<string> _argumentsList_;

/// <summary>
/// List of Arguments.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
List<string> _arguments_ { get { if (_argumentsList_ == null) { _argumentsList_ = new List<string>(); } return _argumentsList_; } }

/// <summary>
/// Get the documentation for the command or paramName if given.
/// </summary>
/// <param name="paramName">The name of the parameter to get the documentation for, if null or empty, returns the command documentation.</param>
/// <returns>The documentation xml.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static string _GetDocumentation_(string paramName)
{
    if (string.IsNullOrEmpty(paramName))
    {
        return "<summary>\r\n This command handles the \"resetting\" of the component.\r\n </summary>";
    }
    if(paramName == "Container")
    {
        return "The container that the refresh has been called on.";
    }
    return null;
}

        #endregion
    }
}
