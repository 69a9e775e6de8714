namespace Melmedex.ExternalLoad.Core.Commands
{
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.ProgressMonitoring;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "SetState"), Command("SetState", Namespace="ExternalLoad", Exposure=ExposureLevel.Hidden)]
    public class SetState : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetState Create() => 
            new SetState();

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetState Create(DataContainerReference Container) => 
            new SetState().SetContainer(Container);

        public override void ExecuteCommand(IFullContext context)
        {
            using (((IWriteLockContainer) context).ContainerWriteLock(this.Container))
            {
                context.Project.SignalModified(this.Container);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            SetState command = new SetState();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            SetState command = new SetState();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration {
                WillBeWaitedFor=true
            };
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            SetState command = new SetState();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            SetState command = new SetState();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration {
                WillBeWaitedFor=true,
                ProgressMonitor=progressMonitor
            };
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            SetState command = new SetState();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            SetState command = new SetState();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor=true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            SetState command = new SetState();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            SetState command = new SetState();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration {
                WillBeWaitedFor=true
            };
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            SetState command = new SetState();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            SetState command = new SetState();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor=true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetState SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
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

        public override void ValidateArguments(IFullContext context)
        {
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
            get
            {
                return this._argumentsList_;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n This command will push the External Data setup cell out of date.\r\n </summary>";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }

    [Command("AboutToReset", Namespace="ExternalLoad", Exposure=ExposureLevel.Hidden)]
    public class AboutToReset : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public override void ExecuteCommand(IFullContext context)
        {
            Console.WriteLine("In ExternalLoad add-in {0} command.", base.GetType().Name);
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            AboutToReset command = new AboutToReset();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            AboutToReset command = new AboutToReset();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration {
                WillBeWaitedFor=true
            };
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            AboutToReset command = new AboutToReset();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            AboutToReset command = new AboutToReset();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration {
                WillBeWaitedFor=true,
                ProgressMonitor=progressMonitor
            };
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            AboutToReset command = new AboutToReset();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            AboutToReset command = new AboutToReset();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor=true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            AboutToReset command = new AboutToReset();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            AboutToReset command = new AboutToReset();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration {
                WillBeWaitedFor=true
            };
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            AboutToReset command = new AboutToReset();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            AboutToReset command = new AboutToReset();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor=true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AboutToReset Create() => 
            new AboutToReset();

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AboutToReset Create(DataContainerReference Container) => 
            new AboutToReset().SetContainer(Container);
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AboutToReset SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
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
        
        public override void ValidateArguments(IFullContext context)
        {
            if (this.Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }
            string containerType = context.Project.GetContainerType(this.Container);
            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type.", new object[0]));
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
            get
            {
                return this._argumentsList_;
            }
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName == "Container")
            {
                return "The container the command will operate on";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
