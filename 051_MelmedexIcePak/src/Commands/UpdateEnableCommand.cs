/*
 * Marks a Setup container as modified, but only when its data container holds a SetupDataObject
 * under the name "SetupDataObject". The container is looked up from Container with
 * Addin.IcepakContainerKey. The signal is sent while a write lock is held on the container; if the
 * object is absent, the command returns without locking or signalling. The static InvokeAsync and
 * InvokeAndWait overloads build an instance through Create and submit it to a given or current
 * context, and SetContainer records the parameter name for _SpecifiedArguments_.
 * _GetDocumentation_ returns text for the command itself and for Container.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.IcePak.Core;
using Melmedex.IcePak.DataModel;

namespace Melmedex.IcePak.Commands
{
    /// <summary>
    /// Enables Setup update
    /// </summary>
    [Command("EnableUpdate", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.IcePak.Core.Addin:SetupContainer", "EnableUpdate")]
    public class UpdateEnableCommand : ICommand
    {
        /// <summary>
        /// Assigning this field directly skips recording "Container" in the specified-argument
        /// list; only SetContainer records it.
        /// </summary>
        [Parameter()]
        public DataContainerReference Container;

        public bool _IsArgListProcessed_;

        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            // This is a direct cast, so an object that is not a DataObjectContainer throws
            // InvalidCastException here.
            var container = (DataObjectContainer)context.Project.GetContainerObject(Container, Addin.IcepakContainerKey);

            // Without the setup object the command does nothing: no lock is taken and nothing is
            // marked modified.
            if (!container.HasDataObject<SetupDataObject>("SetupDataObject"))
            {
                return;
            }

            // The write lock is held only around the signal and is released when the using block
            // exits, including when the call throws.
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                // Signalling that the container is modified is the command's only effect; it
                // writes no data itself.
                context.Project.SignalModified(Container);
            }
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            return context.InvokeAsync((ICommandBase)Create(Container));
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            UpdateEnableCommand command = Create(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            // WillBeWaitedFor is set only in the blocking overloads, ahead of the Wait call.
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)Create(Container));
        }

        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            UpdateEnableCommand command = Create(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)Create(Container));
        }

        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            UpdateEnableCommand command = Create(Container);
            // The flag is set on the clone, so the caller's configuration is not the object that
            // changes.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            // The overloads without a context argument use CurrentContext.AsCommandContext.
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)Create(Container));
        }

        public static void InvokeAndWait(DataContainerReference Container)
        {
            UpdateEnableCommand command = Create(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)Create(Container));
        }

        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            UpdateEnableCommand command = Create(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        public static UpdateEnableCommand Create()
        {
            // Container stays unset here, and the argument list stays null until a setter or
            // _arguments_ creates it.
            return new UpdateEnableCommand();
        }

        public static UpdateEnableCommand Create(DataContainerReference Container)
        {
            UpdateEnableCommand command = new UpdateEnableCommand();
            command.SetContainer(Container);
            return command;
        }

        public UpdateEnableCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            // Each call appends another "Container" entry; duplicates are not removed.
            _arguments_.Add("Container");
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            // This method waits without setting WillBeWaitedFor, unlike the static blocking
            // overloads.
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
        }

        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            // Copies the sequence into a new list; a null value throws ArgumentNullException from
            // the List constructor.
            set { _argumentsList_ = new List<string>(value); }
        }

        public static string _GetDocumentation_(string paramName)
        {
            // The empty name stands for the command itself. A null paramName throws
            // NullReferenceException on Length.
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Enables Setup update\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Specify the Setup container of the Icepak system to be closed";
            }
            // Any name other than "" and "Container" has no documentation and returns null.
            return null;
        }

        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    // Created on first access so that SetContainer can append safely.
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
