using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel.ProjectSystem;
using System.ComponentModel;

namespace Melmedex.ForteAddin.Commands
{
    public partial class LaunchForteSessionFresh
    {
        /// <summary>
        /// Indicates whether the argument list has been processed.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Boolean _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _argumentsList_;

        #region InvokeMethods

        /// <summary>
        /// Invokes the command asynchronously.
        /// </summary>
        /// <param name="context"></param>
        /// <exception cref="Melmedex.Core.Commands.CommandException">Thrown when a failure occurs while invoking the command.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, int Component)
        {
            LaunchForteSessionFresh SC = new LaunchForteSessionFresh();
            SC.SetContainer(Container);
            SC.SetComponent(Component);
            return context.InvokeAsync(SC);
        }

        /// <summary>
        /// Invokes the command and waits for it to complete.
        /// </summary>
        /// <param name="context"></param>
        /// <exception cref="Melmedex.Core.Commands.CommandException">Thrown when a failure occurs while invoking the command.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(IProtectedContext context, DataContainerReference Container, int Component)
        {
            LaunchForteSessionFresh SC = new LaunchForteSessionFresh();
            SC.SetContainer(Container);
            SC.SetComponent(Component);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, SC).Wait();
        }

        /// <summary>
        /// Invokes the command asynchronously.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="progressMonitor"></param>
        /// <exception cref="Melmedex.Core.Commands.CommandException">Thrown when a failure occurs while invoking the command.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, int Component)
        {
            LaunchForteSessionFresh SC = new LaunchForteSessionFresh();
            SC.SetContainer(Container);
            SC.SetComponent(Component);
            return context.InvokeAsync(progressMonitor, SC);
        }

        /// <summary>
        /// Invokes the command and waits for it to complete.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="progressMonitor"></param>
        /// <exception cref="Melmedex.Core.Commands.CommandException">Thrown when a failure occurs while invoking the command.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, int Component)
        {
            LaunchForteSessionFresh SC = new LaunchForteSessionFresh();
            SC.SetContainer(Container);
            SC.SetComponent(Component);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, SC).Wait();
        }

        /// <summary>
        /// Invokes the command asynchronously.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="invokeConfiguration"></param>
        /// <exception cref="Melmedex.Core.Commands.CommandException">Thrown when a failure occurs while invoking the command.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, int Component)
        {
            LaunchForteSessionFresh SC = new LaunchForteSessionFresh();
            SC.SetContainer(Container);
            SC.SetComponent(Component);
            return context.InvokeAsync(invokeConfiguration, SC);
        }

        /// <summary>
        /// Invokes the command and waits for it to complete.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="invokeConfiguration"></param>
        /// <exception cref="Melmedex.Core.Commands.CommandException">Thrown when a failure occurs while invoking the command.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, int Component)
        {
            LaunchForteSessionFresh SC = new LaunchForteSessionFresh();
            SC.SetContainer(Container);
            SC.SetComponent(Component);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, SC).Wait();
        }

        /// <summary>
        /// Invokes the command asynchronously.
        /// </summary>
        /// <exception cref="Melmedex.Core.Commands.CommandException">Thrown when a failure occurs while invoking the command.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(DataContainerReference Container, int Component)
        {
            LaunchForteSessionFresh SC = new LaunchForteSessionFresh();
            SC.SetContainer(Container);
            SC.SetComponent(Component);
            return CurrentContext.AsCommandContext.InvokeAsync(SC);
        }

        /// <summary>
        /// Invokes the command and waits for it to complete.
        /// </summary>
        /// <exception cref="Melmedex.Core.Commands.CommandException">Thrown when a failure occurs while invoking the command.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(DataContainerReference Container, int Component)
        {
            LaunchForteSessionFresh SC = new LaunchForteSessionFresh();
            SC.SetContainer(Container);
            SC.SetComponent(Component);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, SC).Wait();
        }

        /// <summary>
        /// Invokes the command asynchronously.
        /// </summary>
        /// <param name="invokeConfiguration"></param>
        /// <exception cref="Melmedex.Core.Commands.CommandException">Thrown when a failure occurs while invoking the command.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, int Component)
        {
            LaunchForteSessionFresh SC = new LaunchForteSessionFresh();
            SC.SetContainer(Container);
            SC.SetComponent(Component);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, SC);
        }

        /// <summary>
        /// Invokes the command and waits for it to complete.
        /// </summary>
        /// <param name="invokeConfiguration"></param>
        /// <exception cref="Melmedex.Core.Commands.CommandException">Thrown when a failure occurs while invoking the command.</exception>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, int Component)
        {
            LaunchForteSessionFresh SC = new LaunchForteSessionFresh();
            SC.SetContainer(Container);
            SC.SetComponent(Component);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, SC).Wait();
        }

        #endregion InvokeMethods

        #region Create

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public LaunchForteSessionFresh Create()
        {
            return new LaunchForteSessionFresh();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public LaunchForteSessionFresh Create(DataContainerReference Container, int Component)
        {
            LaunchForteSessionFresh SC = new LaunchForteSessionFresh();
            SC.SetContainer(Container);
            SC.SetComponent(Component);
            return SC;
        }

        #endregion Create

        #region Setters

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public LaunchForteSessionFresh SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public LaunchForteSessionFresh SetComponent(Int32 new_Component)
        {
            this.Component = new_Component;
            this._arguments_.Add("Component");
            return this;
        }

        #endregion Setters

        #region Instance Versions of InvokeMethods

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
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        #endregion Instance Versions of InvokeMethods

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<String> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<String>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        static public String _GetDocumentation_(String paramName)
        {
            if (paramName.Length == 0)
                return 
@"<summary>
 Launching forte seesin
 </summary>";
            if (paramName == "Container")
                return 
@"The container for the setup component";
            if (paramName == "Component")
                return 
@"Component for launching the command";

            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<String>();
                }

                return _argumentsList_;
            }
        }
    }

}
