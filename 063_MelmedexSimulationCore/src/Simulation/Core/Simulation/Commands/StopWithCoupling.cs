using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.Commands;

namespace Melmedex.Simulation.Core.Commands
{
    namespace ApplicationControl
    {
        [Command("StopWithCoupling", Namespace = "Mechanical",
            Exposure = ExposureLevel.Internal)]
        [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "StopWithCoupling")]
        public class StopWithCoupling : CommandHelper
        {
            /// <summary>
            /// The container to stop
            /// </summary>
            [Parameter]
            public DataContainerReference Container;

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public bool _IsArgListProcessed_;

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            private List<string> _argumentsList_;

            /// <summary>
            /// Stops a solution update that was started by System Coupling
            /// </summary>

            public override void ExecuteCommand(IFullContext context)
            {
                Melmedex.Simulation.Core.Commands.StopProcessing.InvokeAndWait(context, Container);
            }

            public override void ValidateArguments(IFullContext context)
            {
            }

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
            {
                StopWithCoupling command = new StopWithCoupling();
                command.SetContainer(Container);
                return context.InvokeAsync(command);
            }

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
            {
                StopWithCoupling command = new StopWithCoupling();
                command.SetContainer(Container);
                InvokeConfiguration configuration = new InvokeConfiguration();
                configuration.WillBeWaitedFor = true;
                context.InvokeAsync(configuration, command).Wait();
            }

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
            {
                StopWithCoupling command = new StopWithCoupling();
                command.SetContainer(Container);
                return context.InvokeAsync(progressMonitor, command);
            }

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
            {
                StopWithCoupling command = new StopWithCoupling();
                command.SetContainer(Container);
                InvokeConfiguration configuration = new InvokeConfiguration();
                configuration.WillBeWaitedFor = true;
                configuration.ProgressMonitor = progressMonitor;
                context.InvokeAsync(configuration, command).Wait();
            }

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
            {
                StopWithCoupling command = new StopWithCoupling();
                command.SetContainer(Container);
                return context.InvokeAsync(invokeConfiguration, command);
            }

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
            {
                StopWithCoupling command = new StopWithCoupling();
                command.SetContainer(Container);
                invokeConfiguration = invokeConfiguration.Clone();
                invokeConfiguration.WillBeWaitedFor = true;
                context.InvokeAsync(invokeConfiguration, command).Wait();
            }

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
            {
                StopWithCoupling command = new StopWithCoupling();
                command.SetContainer(Container);
                return CurrentContext.AsCommandContext.InvokeAsync(command);
            }

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(DataContainerReference Container)
            {
                StopWithCoupling command = new StopWithCoupling();
                command.SetContainer(Container);
                InvokeConfiguration configuration = new InvokeConfiguration();
                configuration.WillBeWaitedFor = true;
                CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            }

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
            {
                StopWithCoupling command = new StopWithCoupling();
                command.SetContainer(Container);
                return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            }

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
            {
                StopWithCoupling command = new StopWithCoupling();
                command.SetContainer(Container);
                invokeConfiguration = invokeConfiguration.Clone();
                invokeConfiguration.WillBeWaitedFor = true;
                CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            }

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static StopWithCoupling Create()
            {
                return new StopWithCoupling();
            }

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static StopWithCoupling Create(DataContainerReference Container)
            {
                StopWithCoupling command = new StopWithCoupling();
                command.SetContainer(Container);
                return command;
            }

            [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public StopWithCoupling SetContainer(DataContainerReference new_Container)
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
                if (paramName.Length == 0)
                {
                    return "<summary>\r\n Stops a solution update that was started by System Coupling\r\n </summary>";
                }
                if (paramName == "Container")
                {
                    return "The container to stop";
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
}
