using System;
using System.Collections.Generic;
using System.Collections;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

    namespace Melmedex.CFX.Foundation.Commands
    {
        
        [Melmedex.Core.Commands.CommandAttribute("EditRunInProgress", Namespace="CFX", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Automation)]
        [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "EditRunInProgress")]
        public class EditRunInProgressCommand : Melmedex.Core.Commands.ICommand
        {
            [Melmedex.Core.Commands.ParameterAttribute()]
            public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
            [Melmedex.Core.Commands.ParameterAttribute()]
            public bool PerformBackup;
            [Melmedex.Core.Commands.ParameterAttribute(SpecType=typeof(Melmedex.Core.DataSpecs.DirectoryPathSpec))]
            public string DirectoryPath;
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public bool _IsArgListProcessed_;
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            private List<string> _argumentsList_ ;
            public void Execute(Melmedex.Core.Commands.IFullContext context)
            {
                if (!System.IO.Directory.Exists(DirectoryPath))
                {
                    throw new System.ApplicationException(Melmedex.Core.Locale.Message.Format("Invalid DirectoryPath argument: could not locate directory {0}", DirectoryPath));                }
                Melmedex.CFX.CFXCore.Data.CFXSolutionSource CFXSolutionSourceObject = null;
                {
                    using (((Melmedex.Core.Commands.IReadLockContainer)context).ContainerReadLock(Container))
                    {
                        Melmedex.Core.DataModel.DataReference dataRef = Melmedex.Utilities.ListOperations.TryFirst<Melmedex.Core.DataModel.DataReference>(context.Project.GetDataReferencesByType(Container, "CFXSolutionProperties"));
                        if (dataRef != null)
                        {
                            CFXSolutionSourceObject = context.Project.Bind<Melmedex.CFX.CFXCore.Data.CFXSolutionSource>(dataRef);
                        }
                    }
                }
                if (CFXSolutionSourceObject == null)
                {
                    throw new System.ApplicationException(Melmedex.Core.Locale.Message.Format("Invalid Container argument: Could not locate CFX Solution object in Container."));
                }
                CFXSolutionSourceObject.EditRunInProgress(context, PerformBackup, DirectoryPath);
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool PerformBackup, string DirectoryPath)
            {
                EditRunInProgressCommand command = new EditRunInProgressCommand();
                command
                .SetContainer(Container)
                .SetPerformBackup(PerformBackup)
                .SetDirectoryPath(DirectoryPath);
                return context.InvokeAsync(command);
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool PerformBackup, string DirectoryPath)
            {
                EditRunInProgressCommand command = new EditRunInProgressCommand();
                command
                .SetContainer(Container)
                .SetPerformBackup(PerformBackup)
                .SetDirectoryPath(DirectoryPath);
                var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
                configuration.WillBeWaitedFor = true;
                context.InvokeAsync(configuration, command).Wait();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool PerformBackup, string DirectoryPath)
            {
                EditRunInProgressCommand command = new EditRunInProgressCommand();
                command
                .SetContainer(Container)
                .SetPerformBackup(PerformBackup)
                .SetDirectoryPath(DirectoryPath);
                return context.InvokeAsync(progressMonitor, command);
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool PerformBackup, string DirectoryPath)
            {
                EditRunInProgressCommand command = new EditRunInProgressCommand();
                command
                .SetContainer(Container)
                .SetPerformBackup(PerformBackup)
                .SetDirectoryPath(DirectoryPath);
                var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
                configuration.WillBeWaitedFor = true;
                configuration.ProgressMonitor = progressMonitor;
                context.InvokeAsync(configuration, command).Wait();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool PerformBackup, string DirectoryPath)
            {
                EditRunInProgressCommand command = new EditRunInProgressCommand();
                command
                .SetContainer(Container)
                .SetPerformBackup(PerformBackup)
                .SetDirectoryPath(DirectoryPath);
                return context.InvokeAsync(invokeConfiguration, command);
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool PerformBackup, string DirectoryPath)
            {
                EditRunInProgressCommand command = new EditRunInProgressCommand();
                command
                .SetContainer(Container)
                .SetPerformBackup(PerformBackup)
                .SetDirectoryPath(DirectoryPath);
                invokeConfiguration = invokeConfiguration.Clone();
                invokeConfiguration.WillBeWaitedFor = true;
                context.InvokeAsync(invokeConfiguration, command).Wait();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool PerformBackup, string DirectoryPath)
            {
                EditRunInProgressCommand command = new EditRunInProgressCommand();
                command
                .SetContainer(Container)
                .SetPerformBackup(PerformBackup)
                .SetDirectoryPath(DirectoryPath);
                return CurrentContext.AsCommandContext.InvokeAsync(command);
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool PerformBackup, string DirectoryPath)
            {
                EditRunInProgressCommand command = new EditRunInProgressCommand();
                command
                .SetContainer(Container)
                .SetPerformBackup(PerformBackup)
                .SetDirectoryPath(DirectoryPath);
                var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
                configuration.WillBeWaitedFor = true;
                CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool PerformBackup, string DirectoryPath)
            {
                EditRunInProgressCommand command = new EditRunInProgressCommand();
                command
                .SetContainer(Container)
                .SetPerformBackup(PerformBackup)
                .SetDirectoryPath(DirectoryPath);
                return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool PerformBackup, string DirectoryPath)
            {
                EditRunInProgressCommand command = new EditRunInProgressCommand();
                command
                .SetContainer(Container)
                .SetPerformBackup(PerformBackup)
                .SetDirectoryPath(DirectoryPath);
                invokeConfiguration = invokeConfiguration.Clone();
                invokeConfiguration.WillBeWaitedFor = true;
                CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static EditRunInProgressCommand Create()
            {
                return new EditRunInProgressCommand();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static EditRunInProgressCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool PerformBackup, string DirectoryPath)
            {
                EditRunInProgressCommand command = new EditRunInProgressCommand();
                command
                .SetContainer(Container)
                .SetPerformBackup(PerformBackup)
                .SetDirectoryPath(DirectoryPath);
                return command;
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public EditRunInProgressCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
            {
                    this.Container = new_Container;
                this._arguments_.Add("Container");
                return this;
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public EditRunInProgressCommand SetPerformBackup(bool new_PerformBackup)
            {
                    this.PerformBackup = new_PerformBackup;
                this._arguments_.Add("PerformBackup");
                return this;
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public EditRunInProgressCommand SetDirectoryPath(string new_DirectoryPath)
            {
                    this.DirectoryPath = new_DirectoryPath;
                this._arguments_.Add("DirectoryPath");
                return this;
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
            {
                context.InvokeAsync(this).Wait();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
            {
                        return context.InvokeAsync(this);
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
            {
                context.InvokeAsync(progressMonitor, this).Wait();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
            {
                return context.InvokeAsync(progressMonitor, this);
            }
            
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public IEnumerable<string> _SpecifiedArguments_
            {
                get
                {
                    return _argumentsList_ ;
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
                    return @"<summary>
 <para>
 Opens the CFX Command Editor to allow modification of the physics in the active CFX Solver run.
 </para>
 <para>
 This command will simply launch the CCL Command Editor with the provided file path.
 No further Workbench interaction with the CCL Command Editor is possible, and no further activity
 of this component is journaled.  Do not use this command as part of any batch workflow.
 </para>
 </summary>";
                }
                if (paramName == "Container")
                {
                    return "Data Container for a CFX Solution component.";
                }
                if (paramName == "DirectoryPath")
                {
                    return "Path of CFX Solver Input File, or Results File, to be edited";
                }
                return null;
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            private List<string> _arguments_
            {
                get
                {
                    if (_argumentsList_  == null) { _argumentsList_  = new List<string>(); }
                    return _argumentsList_ ;
                }
            }
        }
    }
