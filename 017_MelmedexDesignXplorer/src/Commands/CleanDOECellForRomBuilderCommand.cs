using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
    [Command("CleanDOECellForRomBuilder", Exposure = ExposureLevel.Advanced, Namespace = "Parameters")]
    public class CleanDOECellForRomBuilderCommand : ICommand
    {        
        //
        // Summary:
        //     Clean DOE for Rombuilder component.
        //         
        // Usage:
        //     CleanDOECellForRomBuilder (Container)

        // Command execution logic should go in this function to ensure that user code
        // will be properly checked against schema
        /// <summary/>
        public void Execute(IFullContext context)
        {
            TraceWriter.WriteLine("***** CleanDOECellForRomBuilderCommand " + Container.Name);

            CleanCellCommand.InvokeAndWait(context, Container);

            // To recover a cell, we first purge the cache
            string clearCacheMessage = Message.Format("Cleaning the DOE cell of the ROM Builder system also cleans the cache!");
            Commands.ClearDesignPointsCacheCommand.InvokeAndWait(context, clearCacheMessage);

            // then snapshot files
            DataReferenceSet snapshotsFilesReferences = DOEModelDataObject.GetCachedSnapshotsFileReferences(context, this.Container);
            foreach (DataReference fileReference in snapshotsFilesReferences)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(context, fileReference, Container);
                UnregisterFileCommand.InvokeAndWait(context, fileReference, true, true);
            }
        }

        // Parameters exposed through arguments

        //
        /// <summary>Container represents the inputs cell to clean.</summary>
        [Parameter]
        public DataContainerReference Container;



        // Static methods for creating the command
        /// <summary>Creates the command without invoking it.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CleanDOECellForRomBuilderCommand Create()
        {
            return new CleanDOECellForRomBuilderCommand();
        }
        /// <summary>Creates the command with its 'Container' argument set, without invoking it.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CleanDOECellForRomBuilderCommand Create(DataContainerReference Container)
        {
            CleanDOECellForRomBuilderCommand command = new CleanDOECellForRomBuilderCommand()
                .SetContainer(Container);
            return command;
        }
        /// <summary>Sets the value for 'Container' argument.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CleanDOECellForRomBuilderCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>Invokes the command in the given context and waits until completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        /// <summary>Invokes the command in the given context without waiting for completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>Invokes the command in the given context and waits until completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        /// <summary>Invokes the command in the given context without waiting for completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        // Static methods for InvokeAsync...

        // These methods are used to invoke the command from within another command's implementation code, without requiring instantiation of the command first.
        // For example, commandA can call commandB.InvokeAsync rather than having to do new CommandB()...Invokeetc. from within commandA's execute method.

        /// <summary>Invokes the command in the given context without waiting for completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            CleanDOECellForRomBuilderCommand command = new CleanDOECellForRomBuilderCommand();
            command.SetContainer(Container);
            
            return context.InvokeAsync(command);
        }

        /// <summary>Invokes the command in the given context and waits until completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            CleanDOECellForRomBuilderCommand command = new CleanDOECellForRomBuilderCommand();
            command.SetContainer(Container);
            
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>Invokes the command in the given context without waiting for completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            CleanDOECellForRomBuilderCommand command = new CleanDOECellForRomBuilderCommand();
            command.SetContainer(Container);
            
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>Invokes the command in the given context and waits until completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            CleanDOECellForRomBuilderCommand command = new CleanDOECellForRomBuilderCommand();
            command.SetContainer(Container);
            
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>Invokes the command in the given context without waiting for completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            CleanDOECellForRomBuilderCommand command = new CleanDOECellForRomBuilderCommand();
            command.SetContainer(Container);
            
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>Invokes the command in the given context and waits until completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            CleanDOECellForRomBuilderCommand command = new CleanDOECellForRomBuilderCommand();
            command.SetContainer(Container);
            
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        /// <summary>Invokes the command in the global context without waiting for completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            CleanDOECellForRomBuilderCommand command = new CleanDOECellForRomBuilderCommand();
            command.SetContainer(Container);
            
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>Invokes the command in the global context and waits until completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            CleanDOECellForRomBuilderCommand command = new CleanDOECellForRomBuilderCommand();
            command.SetContainer(Container);
            
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>Invokes the command in the global context without waiting for completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            CleanDOECellForRomBuilderCommand command = new CleanDOECellForRomBuilderCommand();
            command.SetContainer(Container);
            
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>Invokes the command in the global context and waits until completion before returning.</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            CleanDOECellForRomBuilderCommand command = new CleanDOECellForRomBuilderCommand();
            command.SetContainer(Container);
            
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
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
            if (paramName.Length == 0)
                return
@"<summary>
 Clean DOE for Rombuilder component.
 </summary>";
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;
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
} // namespace Melmedex.DesignXplorer.Commands
