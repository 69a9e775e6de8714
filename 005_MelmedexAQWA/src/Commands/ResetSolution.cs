using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Utilities;

#pragma warning disable 1591
namespace Melmedex.AQWA.Commands
{
    #region ResetSolution
    [Command("ResetSolution",
        Namespace = "AQWA",
        Exposure = ExposureLevel.Hidden)]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSolution", "Reset")]
    public class ResetSolution : ICommand
    {
        #region Parameters
        /// Container selected
        [Parameter]
        public DataContainerReference Container;

        #endregion
        #region Methods
        public void Execute(IFullContext context)
        {
            // NewModel runs to completion before anything here is read, so the lookups below see
            // the state that NewModel leaves behind.
            NewModel.InvokeAndWait((IProtectedContext)context, Container);

            // The cast assumes GetContainerObject returns a DataObjectContainer for this
            // reference. Any other type throws InvalidCastException here.
            var dataContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey);
            // TryFirst gives null when the container has no ExternalDataOutput, and then nothing
            // is reset or recreated. Only the first match is handled when there are several.
            var dataRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ExternalDataOutput"));

            if ( null != dataRef)
            {
                var externalDataOutput = context.Project.Bind<ExternalDataOutput>(dataRef);
                // The bound object is reset before it is deleted, so any IResettable cleanup runs
                // while it is still attached to the container.
                ResetData(externalDataOutput);

                // Deletion and re-creation happen under one write lock, so no reader sees the
                // container without an ExternalDataOutput between the two steps.
                using (context.ContainerWriteLock(Container))
                {
                    dataContainer.DeleteDataObject(externalDataOutput);
                    // The replacement object is built with dataContainer as its owner and the same
                    // "ExternalDataOutput" name, so the lookup above finds it next time.
                    new ExternalDataOutput("ExternalDataOutput", dataContainer);
                }
            }
        }

        /// <summary>
        /// A null object, or one that does not implement IResettable, is skipped without error.
        /// </summary>
        private static void ResetData(DataObject dataObject)
        {
            if (null != dataObject)
            {
                var resettableDataObject = dataObject as IResettable;
                if ( null != resettableDataObject)
                {
                    resettableDataObject.Reset();
                }
            }
        }
        #endregion
        #region Invocation methods
        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="Container">Container selected</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var command = new ResetSolution();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="Container">Container selected</param>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = new ResetSolution();
            command.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="progressMonitor">Progress monitor for this command</param>
        /// <param name="Container">Container selected</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new ResetSolution();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="progressMonitor">Progress monitor for this command</param>
        /// <param name="Container">Container selected</param>
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = new ResetSolution();
            command.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="invokeConfiguration">Command context and progress monitor for command invocation</param>
        /// <param name="Container">Container selected</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new ResetSolution();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="invokeConfiguration">Command context and progress monitor for command invocation</param>
        /// <param name="Container">Container selected</param>
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new ResetSolution();
            command.SetContainer(Container);
            // This works on a clone, so the caller's configuration object keeps its own
            // WillBeWaitedFor value.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="Container">Container selected</param>
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            var command = new ResetSolution();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="Container">Container selected</param>
        public static void InvokeAndWait(DataContainerReference Container)
        {
            var command = new ResetSolution();
            command.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="invokeConfiguration">Command context and progress monitor for command invocation</param>
        /// <param name="Container">Container selected</param>
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new ResetSolution();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="invokeConfiguration">Command context and progress monitor for command invocation</param>
        /// <param name="Container">Container selected</param>
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = new ResetSolution();
            command.SetContainer(Container);
            // This works on a clone, so the caller's configuration object keeps its own
            // WillBeWaitedFor value.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// Create the command without setting any parameter
        public static ResetSolution Create()
        {
            return new ResetSolution();
        }

        /// Create the command with provided parameters
        /// <param name="Container">Container selected</param>
        public static ResetSolution Create(DataContainerReference Container)
        {
            var command = new ResetSolution();
            command.SetContainer(Container);
            return command;
        }

        /// Sets the Container parameter
        /// <param name="new_Container">Container selected</param>
        public ResetSolution SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            // The name is recorded so the framework treats Container as explicitly specified.
            // Repeated calls add the name again.
            _arguments_.Add("Container");

            return this;
        }

        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="context">The command context</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="context">The command context</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="progressMonitor">Progress monitor for this command</param>
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// This command resets the solution
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="progressMonitor">Progress monitor for this command</param>
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion
        #region Parameter list
        /// <summary>
        /// Gets / Sets the array of arguments that users have actually indicated when calling invoke
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            // This returns null until SetContainer has run or the list has been assigned.
            get { return _argumentsList_; }
            // The incoming sequence is copied. A null value throws ArgumentNullException.
            set { _argumentsList_ = new List<string>(value); }
        }
        public bool _IsArgListProcessed_ = false;
        private List<string> _argumentsList_;

        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                case "Container":
                    return "Container selected";
            }
            // Unknown parameter names return null rather than an empty string.
            return null;
        }

        /// <summary>
        /// Author-defined arguments impl to track which arguments have been explicitly set on the C# side
        /// </summary>
        private List<String> _arguments_ { get { return _argumentsList_ ?? (_argumentsList_ = new List<string>()); } }
        #endregion
    }
    #endregion
}
#pragma warning restore 1591
