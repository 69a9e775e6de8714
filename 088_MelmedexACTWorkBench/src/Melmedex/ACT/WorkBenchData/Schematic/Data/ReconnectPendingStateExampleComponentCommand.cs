using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using System.IO;
using Melmedex.ACT.Interfaces.UserObject;
namespace Melmedex.ACT.WorkBenchData.Schematic.Data
{
    [Command("ReconnectPendingStateExampleComponent")]
    public class ReconnectPendingStateExampleComponentCommand : ICommand
    {
        #region Arguments
        [Parameter]
        public DataReference Entity;
        #endregion

        #region Execution
        public void Execute(IFullContext context)
        {
            List<string> outputFiles;
            List<string> inputFiles;
            using (context.ContainerReadLock(this.Entity.Container))
            {
                outputFiles = (System.Collections.Generic.List<string>)context.Project.GetProperty(Entity, "OutputFiles");
                inputFiles = (System.Collections.Generic.List<string>)context.Project.GetProperty(Entity, "InputFiles");

                //get the other properties, although we won't use these
                var entityType = (string)context.Project.GetProperty(Entity, "EntityType");
                var propertyName = (string)context.Project.GetProperty(Entity, "PropertyName");
            }
            var task = ((Melmedex.ACT.WorkBench.Schematic.UserTask)Melmedex.ACT.WorkBench.Schematic.Queries.GetACTTaskForContainerQuery.InvokeAndWait(this.Entity.Container)).Entity;
            //preserve this for some 'extra' cleanup below
            var job = task.RsmJobs[0];
            try
            {
                if (job.OnJobReconnect != null && job.OnJobReconnect.IsValid)
                {
                    bool useUIThread = Melmedex.ACT.WorkBench.Project.ProjectApplicationAPI.UseUIThread;
                    Melmedex.ACT.WorkBench.Project.ProjectApplicationAPI.UseUIThread = false;
                    try
                    {
                        using (context.RootContext.DisableRecording())
                        {
                            job.OnJobReconnect.Invoke(task.UserEntity, outputFiles);
                        }
                    }
                    finally
                    {
                        Melmedex.ACT.WorkBench.Project.ProjectApplicationAPI.UseUIThread = useUIThread;
                    }
                }
            }
            catch (Exception ex)
            {
                //errors from the user callback are reported to the user as a readable failure
                throw new UserReadableFailureException(string.Format("User On Job Reconnect Callback Error:{0}", ex.Message));
            }

            if (job.DeleteFiles)
            {
                try
                {
                    foreach (var inputFile in inputFiles)
                    {
                        System.IO.File.Delete(inputFile);
                    }
                    foreach (var outputFile in outputFiles)
                    {
                        System.IO.File.Delete(outputFile);
                    }
                }
                catch
                {
                    //silence
                }
            }
            //alert the rest of the system that we're done
            var container = context.Project.GetContainerObject(this.Entity.Container, Melmedex.ACT.WorkBench.Schematic.Utilities.ContainerKey) as DataObjectContainer;
            using(context.ContainerWriteLock(this.Entity.Container))
            {
                container.SignalOutputsGenerated();
            }
        }
        #endregion

        #region Auto-generated Methods

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity)
        {
            return (context.InvokeAsync(new ReconnectPendingStateExampleComponentCommand().SetEntity(Entity)));
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Entity)
        {
            context.InvokeAsync(
                new InvokeConfiguration { WillBeWaitedFor = true },
                new ReconnectPendingStateExampleComponentCommand().SetEntity(Entity)).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity)
        {
            return (context.InvokeAsync(progressMonitor, new ReconnectPendingStateExampleComponentCommand().SetEntity(Entity)));
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity)
        {
            context.InvokeAsync(
                new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor },
                new ReconnectPendingStateExampleComponentCommand().SetEntity(Entity)).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity)
        {
            return (context.InvokeAsync(invokeConfiguration, new ReconnectPendingStateExampleComponentCommand().SetEntity(Entity)));
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity)
        {
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(
                invokeConfiguration,
                 new ReconnectPendingStateExampleComponentCommand().SetEntity(Entity)).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Entity)
        {
            return (CurrentContext.AsCommandContext.InvokeAsync(new ReconnectPendingStateExampleComponentCommand().SetEntity(Entity)));
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Entity)
        {
            CurrentContext.AsCommandContext.InvokeAsync(
                new InvokeConfiguration { WillBeWaitedFor = true },
                new ReconnectPendingStateExampleComponentCommand().SetEntity(Entity)).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity)
        {
            return (CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, new ReconnectPendingStateExampleComponentCommand().SetEntity(Entity)));
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity)
        {
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(
                invokeConfiguration,
                new ReconnectPendingStateExampleComponentCommand().SetEntity(Entity)).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReconnectPendingStateExampleComponentCommand Create()
        {
            return new ReconnectPendingStateExampleComponentCommand();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReconnectPendingStateExampleComponentCommand Create(DataReference Entity)
        {
            return new ReconnectPendingStateExampleComponentCommand().SetEntity(Entity);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReconnectPendingStateExampleComponentCommand SetEntity(DataReference new_Entity)
        {
            this.Entity = new_Entity; _arguments_.Add("Entity"); return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return @"<summary>
 This command is called by WB/ProjectSchematic when the background task
 has completed. Its job is to update the data model with the generated 
 outputs and to properly set the component state (signify up-to-date, or not)
 </summary>";
            }
            else
            {
                if (paramName == "Entity")
                    return @"The data reference to the BackgroundTaskEntity";
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ { get { if (this._argumentsList_ == null) { this._argumentsList_ = new System.Collections.Generic.List<string>(); } return this._argumentsList_; } }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        #endregion
    }
}
