using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Simulation.Core.DataModel;
using Melviren.Simulation.RemoteItf;

// For requesting an early stop

namespace Melmedex.Simulation.Core.Commands
{
    [Command("StopProcessing", Namespace = "Mechanical",
        Exposure = ExposureLevel.Internal)]
    public class StopProcessing : CommandHelper
    {
        /// <summary></summary>
        [Parameter]
        public DataContainerReference Container;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;


        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">An object that provides access to all methods of the application, as well as methods for manipulating the project's data model.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            DataSourceHelper sourceHelper = new DataSourceHelper(context);
                DataReference Src_mechmodel = sourceHelper.GetEntity(Container, "MechanicalModel");
                DataReference Src_coupling = sourceHelper.GetEntity(Src_mechmodel.Container, "SimulationConnection");
                var dataSource = Addin.GetSimulationConnectionObject(context, Src_coupling);

            if (dataSource.IsRunning())
            {
                dataSource.MechanicalApplicationApi.StopProcessing();
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
        }


        /// <summary>
        /// Removes the file that the UI can write for an early stop.
        /// This is offered as a hidden way to request an early stop.
        /// </summary>
        public static void RemoveTempFile(IFullContext context)
        {
            try
            {                
                string filename = GetTempStopFilePath(context);

                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
            catch (Exception)
            {
            }
        }

        private static string GetTempStopFilePath(IFullContext context)
        {
            string projDir = null;
            string tempStopFile = null;

            try
            {
                projDir = context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            }
            catch (Exception)
            {
                return null;
            }
            try
            {                
                tempStopFile = Path.Combine(projDir, "StopRequest_MECH");
                return tempStopFile;
            }
            catch (Exception)
            {
                return null;
            }
        }
 
        /// <summary>
        /// Write a file by name of StopRequest_MECH to the work folder, holding the time,
        /// the process id and the user name.
        /// </summary>
        /// <param name="context"></param>
        /// <returns> Returns the fullpath name</returns>
        private string WriteTempStopFile(IFullContext context)
        {
            string tempStopFile = null;
            try
            {
                tempStopFile = GetTempStopFilePath(context);
                if (string.IsNullOrEmpty(tempStopFile))
                {
                    return null;
                }
                using(StreamWriter writer = new StreamWriter(tempStopFile, false))
                {
                    try
                    {
                        writer.WriteLine(DateTime.Now);
                        Process p = Process.GetCurrentProcess();
                        string pid = p.Id.ToString();
                        writer.WriteLine(pid);
                        string username = Environment.UserName;
                        writer.WriteLine(username);
                    }
                    catch (Exception)
                    {
                    }
                }
               
                if (File.Exists(tempStopFile))
                {
                    return tempStopFile;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            StopProcessing command = new StopProcessing();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            StopProcessing command = new StopProcessing();
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            StopProcessing command = new StopProcessing();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            StopProcessing command = new StopProcessing();
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            StopProcessing command = new StopProcessing();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            StopProcessing command = new StopProcessing();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            StopProcessing command = new StopProcessing();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            StopProcessing command = new StopProcessing();
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            StopProcessing command = new StopProcessing();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            StopProcessing command = new StopProcessing();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static StopProcessing Create()
        {
            return new StopProcessing();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static StopProcessing Create(DataContainerReference Container)
        {
            StopProcessing command = new StopProcessing();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public StopProcessing SetContainer(DataContainerReference new_Container)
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
            if (paramName == "Container")
            {
                return "";
            }
            return null;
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
