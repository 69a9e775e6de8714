using System.Collections.Generic;
using System.Collections;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.CFX.CFXCore.Commands
{
    [Melmedex.Core.Commands.CommandAttribute("EditSetup", Namespace = "CFX", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.None)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "Edit")]
    public class EditSetupCommand : Melmedex.Core.Commands.ICommand
    {
        [Melmedex.Core.Commands.ParameterAttribute(DeprecatedAlias="Setup")]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
        [Melmedex.Core.Commands.ParameterAttribute(Default = true, IsOptional=true)]
        public bool Interactive;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ ;
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            var containerObject = context.Project.GetContainerObject(Container, Melmedex.CFX.Foundation.FoundationAddin.ContainerKey) as Melmedex.Core.DataModel.DataObjects.DataObjectContainer;
            Melmedex.CFX.CFXCore.Data.CFXSetupSource cfxSetupSource = null;
            foreach (Melmedex.Core.DataModel.DataObjects.DataObject dataObject in containerObject.GetDataObjectsByType("CFXSetupProperties"))
            {
                if (dataObject is Melmedex.CFX.CFXCore.Data.CFXSetupSource)
                {
                    cfxSetupSource = (Melmedex.CFX.CFXCore.Data.CFXSetupSource)dataObject;
                    break;
                }
            }            

            if (cfxSetupSource.UseInitCCL)
            {
                cfxSetupSource.UseInitCCL = false;
                if (!cfxSetupSource.EditorOpen())
                    cfxSetupSource.Edit(context, Interactive);                
                cfxSetupSource.SendCCL(cfxSetupSource.InitCCL);
            }
            else
                cfxSetupSource.Edit(context, Interactive);
        }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive)
            {
                EditSetupCommand command = new EditSetupCommand();
                command
                .SetContainer(Container)
                .SetInteractive(Interactive);
                return context.InvokeAsync(command);
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive)
            {
                EditSetupCommand command = new EditSetupCommand();
                command
                .SetContainer(Container)
                .SetInteractive(Interactive);
                var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
                configuration.WillBeWaitedFor = true;
                context.InvokeAsync(configuration, command).Wait();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive)
            {
                EditSetupCommand command = new EditSetupCommand();
                command
                .SetContainer(Container)
                .SetInteractive(Interactive);
                return context.InvokeAsync(progressMonitor, command);
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive)
            {
                EditSetupCommand command = new EditSetupCommand();
                command
                .SetContainer(Container)
                .SetInteractive(Interactive);
                var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
                configuration.WillBeWaitedFor = true;
                configuration.ProgressMonitor = progressMonitor;
                context.InvokeAsync(configuration, command).Wait();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive)
            {
                EditSetupCommand command = new EditSetupCommand();
                command
                .SetContainer(Container)
                .SetInteractive(Interactive);
                return context.InvokeAsync(invokeConfiguration, command);
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive)
            {
                EditSetupCommand command = new EditSetupCommand();
                command
                .SetContainer(Container)
                .SetInteractive(Interactive);
                invokeConfiguration = invokeConfiguration.Clone();
                invokeConfiguration.WillBeWaitedFor = true;
                context.InvokeAsync(invokeConfiguration, command).Wait();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive)
            {
                EditSetupCommand command = new EditSetupCommand();
                command
                .SetContainer(Container)
                .SetInteractive(Interactive);
                return CurrentContext.AsCommandContext.InvokeAsync(command);
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive)
            {
                EditSetupCommand command = new EditSetupCommand();
                command
                .SetContainer(Container)
                .SetInteractive(Interactive);
                var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
                configuration.WillBeWaitedFor = true;
                CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive)
            {
                EditSetupCommand command = new EditSetupCommand();
                command
                .SetContainer(Container)
                .SetInteractive(Interactive);
                return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive)
            {
                EditSetupCommand command = new EditSetupCommand();
                command
                .SetContainer(Container)
                .SetInteractive(Interactive);
                invokeConfiguration = invokeConfiguration.Clone();
                invokeConfiguration.WillBeWaitedFor = true;
                CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static EditSetupCommand Create()
            {
                return new EditSetupCommand();
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static EditSetupCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
            {
                EditSetupCommand command = new EditSetupCommand();
                command
                .SetContainer(Container);
                return command;
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static EditSetupCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Interactive)
            {
                EditSetupCommand command = new EditSetupCommand();
                command
                .SetContainer(Container)
                .SetInteractive(Interactive);
                return command;
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public EditSetupCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
            {
                    this.Container = new_Container;
                this._arguments_.Add("Container");
                return this;
            }
            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public EditSetupCommand SetInteractive(bool new_Interactive)
            {
                    this.Interactive = new_Interactive;
                this._arguments_.Add("Interactive");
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
 Opens the CFX-Pre editor to allow modification of CFX Setup data.
 </para>
 <para>
 This command will open the editor only if one is not already open on this component.  
 If this component's editor is already open and in interactive mode, then it will be raised to the front.
 </para>
 </summary>";
                }
                if (paramName == "Container")
                {
                    return "Data Container for a CFX Setup component.";
                }
                if (paramName == "Interactive")
                {
                    return @"<para>
 Run the editor in interactive mode if True, or in no GUI mode if False.
 </para>
 <para>
 If not specified, the editor runs in interactive mode.
 </para>";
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
