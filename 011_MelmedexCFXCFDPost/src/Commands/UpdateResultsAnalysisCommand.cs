using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.CFX.CFDPost.Data;
using Melmedex.CFX.Foundation;

namespace Melmedex.CFX.CFDPost.Commands
{
    /// <summary>
    /// Updates the CFD results analysis system.
    /// </summary>
    [Melmedex.Core.Commands.Command("UpdateResultsAnalysis", Namespace = "CFX", Exposure = ExposureLevel.Internal )]
    public class UpdateResultsAnalysisCommand : ICommand
    {

        public void Execute(IFullContext context)
        {

            //Get data object container

            DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(Container, FoundationAddin.ContainerKey);

            //Create Results Source Type-cast(s)
            CFDResultsSource ResultsSourceTc = null;

            //Convert the Data Objects To Their Type-Cast Form
            foreach (Melmedex.Core.DataModel.DataObjects.DataObject dataObject in container.GetDataObjectsByType("CFDResults"))
            {
                if (dataObject is CFDResultsSource)
                    ResultsSourceTc = (CFDResultsSource)dataObject;
            }

            if (ResultsSourceTc == null)
                throw new InvalidOperationException("Unexpected error: Could not find implementation object. Cell contents not valid.");

            //call the update method

            ResultsSourceTc.Update(context);

        }




        #region User facing stuff
        //GND-MOD-ALLOW-START
        //This block is protected from code generation - hand modifications are allowed here
        //DataContainerReference data member just so that we have something that's a parameter (the options in Context interfaces might change if there are no parameters)
        [Parameter]
        public DataContainerReference Container;


        //GND-MOD-ALLOW-STOP

        #endregion

        #region Generated invocation helpers

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public UpdateResultsAnalysisCommand()
        {
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            UpdateResultsAnalysisCommand command = new UpdateResultsAnalysisCommand();
            command.SetContainer(Container);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            UpdateResultsAnalysisCommand command = new UpdateResultsAnalysisCommand();
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            UpdateResultsAnalysisCommand command = new UpdateResultsAnalysisCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            UpdateResultsAnalysisCommand command = new UpdateResultsAnalysisCommand();
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            UpdateResultsAnalysisCommand command = new UpdateResultsAnalysisCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            UpdateResultsAnalysisCommand command = new UpdateResultsAnalysisCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            UpdateResultsAnalysisCommand command = new UpdateResultsAnalysisCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            UpdateResultsAnalysisCommand command = new UpdateResultsAnalysisCommand();
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            UpdateResultsAnalysisCommand command = new UpdateResultsAnalysisCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            UpdateResultsAnalysisCommand command = new UpdateResultsAnalysisCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateResultsAnalysisCommand Create()
        {
            return new UpdateResultsAnalysisCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateResultsAnalysisCommand Create(DataContainerReference Container)
        {
            UpdateResultsAnalysisCommand command = new UpdateResultsAnalysisCommand();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateResultsAnalysisCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }

        #endregion

    }


}
