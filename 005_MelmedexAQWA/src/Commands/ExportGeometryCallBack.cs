using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.AQWA.Commands.HelperClasses;


namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Editor with imported .aqdb file declaring location of Geometry file for CAD import fro Workbench/system/geometry to consume
    /// </summary>
    [Command("ExportGeometryCallBack", Namespace="AQWA", Exposure = ExposureLevel.Advanced)]
    public class ExportGeometryCallBack: ICommand
    {
        /// <summary>
        /// datareference for Model component
        /// </summary>
        [Parameter]
        public DataReference modelContainer;

        /// <summary>
        /// CAD File name as fully qualified path.
        /// </summary>
        [Parameter(SpecType= typeof(FilePathSpec))]
        public String FileName;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            DataReference mySystemDataReference = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, this.modelContainer.Container);
            if (null != mySystemDataReference)
            {
                DataContainerReference myGeometryContainerRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.DesignModeler.Core.Addin:Geometry", context, mySystemDataReference);
                if (myGeometryContainerRef == null)
                {
                    myGeometryContainerRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.Simulation.DataModel.Addin:Geometry", context, mySystemDataReference);
                }
                if (myGeometryContainerRef != null)
                {
                    string plugInName = "";

                    ArgumentDictionary arguments = new ArgumentDictionary();
                    arguments.Add("FilePath", FileName);
                    arguments.Add("PlugInName", plugInName);
                    arguments.Add("GeometryContainer", myGeometryContainerRef);  

                    var msg = ("Setting Geometry to file found in imported .aqdb file.");
                    var standardMessageEvent = new Melmedex.Core.Events.StandardMessageEvent(
                       Melmedex.Core.Messaging.MessageType.Debug,
                        "onMessage",
                        "AQWA",
                        "AQWA " + msg,
                        "AQWA"
                        );

                    Melmedex.Core.Events.EventManager.FrameworkInstance.PublishAndWait(standardMessageEvent);

                    context.InvokeAsync("DesignModeler.SetCADFile", arguments).Wait();

                    DataModelHelper.SetProperty<int>(context, this.modelContainer, "RefreshChanges", 2);

                    using (context.ContainerWriteLock(myGeometryContainerRef))
                    {
                        context.Project.SignalOutputsGenerated(myGeometryContainerRef);
                    }
                    StateHelper.SetModelState(context, State.Empty, this.modelContainer.Container);

                    SendStateRequest.InvokeAndWait(context, this.modelContainer.Container);

                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference modelContainer, string FileName)
        {
            ExportGeometryCallBack command = new ExportGeometryCallBack();
            command.SetmodelContainer(modelContainer);
            command.SetFileName(FileName);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference modelContainer, string FileName)
        {
            ExportGeometryCallBack command = new ExportGeometryCallBack();
            command.SetmodelContainer(modelContainer);
            command.SetFileName(FileName);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference modelContainer, string FileName)
        {
            ExportGeometryCallBack command = new ExportGeometryCallBack();
            command.SetmodelContainer(modelContainer);
            command.SetFileName(FileName);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference modelContainer, string FileName)
        {
            ExportGeometryCallBack command = new ExportGeometryCallBack();
            command.SetmodelContainer(modelContainer);
            command.SetFileName(FileName);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference modelContainer, string FileName)
        {
            ExportGeometryCallBack command = new ExportGeometryCallBack();
            command.SetmodelContainer(modelContainer);
            command.SetFileName(FileName);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference modelContainer, string FileName)
        {
            ExportGeometryCallBack command = new ExportGeometryCallBack();
            command.SetmodelContainer(modelContainer);
            command.SetFileName(FileName);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference modelContainer, string FileName)
        {
            ExportGeometryCallBack command = new ExportGeometryCallBack();
            command.SetmodelContainer(modelContainer);
            command.SetFileName(FileName);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference modelContainer, string FileName)
        {
            ExportGeometryCallBack command = new ExportGeometryCallBack();
            command.SetmodelContainer(modelContainer);
            command.SetFileName(FileName);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference modelContainer, string FileName)
        {
            ExportGeometryCallBack command = new ExportGeometryCallBack();
            command.SetmodelContainer(modelContainer);
            command.SetFileName(FileName);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference modelContainer, string FileName)
        {
            ExportGeometryCallBack command = new ExportGeometryCallBack();
            command.SetmodelContainer(modelContainer);
            command.SetFileName(FileName);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ExportGeometryCallBack Create()
        {
            return new ExportGeometryCallBack();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ExportGeometryCallBack Create(DataReference modelContainer, string FileName)
        {
            ExportGeometryCallBack command = new ExportGeometryCallBack();
            command.SetmodelContainer(modelContainer);
            command.SetFileName(FileName);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ExportGeometryCallBack SetmodelContainer(DataReference new_modelContainer)
        {
            modelContainer = new_modelContainer;
            _arguments_.Add("modelContainer");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ExportGeometryCallBack SetFileName(string new_FileName)
        {
            FileName = new_FileName;
            _arguments_.Add("FileName");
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
                return "<summary>\r\n Editor with imported .aqdb file declaring location of Geometry file for CAD import fro Workbench/system/geometry to consume\r\n </summary>";
            }
            if (paramName == "modelContainer")
            {
                return "datareference for Model component";
            }
            if (paramName == "FileName")
            {
                return "CAD File name as fully qualified path.";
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
