/*
 * Releases a results data connection, identified by an entity reference and a connection key, by
 * passing both to a ReleaseDataConnectionHelper typed on ResultsDataTransfer. The static
 * InvokeAsync and InvokeAndWait overloads build an instance through Create and submit it either to
 * a context passed in or to CurrentContext.AsCommandContext. The instance overloads submit a
 * command that has already been built. Each setter adds its parameter's name to a lazily created
 * list that _SpecifiedArguments_ exposes, so the list records which parameters were set, not their
 * values.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.IcePak.Core;
using Melmedex.IcePak.DataModel;
using Melmedex.IceUtils;

namespace Melmedex.IcePak.Commands
{
    [Command("ReleaseIcePakResultsConnection", Exposure = ExposureLevel.Internal)]
    public class ReleaseIcePakResultsConnectionCommand : ICommand
    {
        /// <summary>
        /// Public fields can also be assigned directly, but a direct assignment does not add the
        /// name to the specified-argument list; only SetEntity does that.
        /// </summary>
        [Parameter()] public DataReference Entity;

        [Parameter()] public System.Guid ConnectionKey;

        public bool _IsArgListProcessed_;

        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            // All of the work is delegated to the helper; the generic argument chooses the results
            // transfer type.
            ReleaseDataConnectionHelper<ResultsDataTransfer> helper = new ReleaseDataConnectionHelper<ResultsDataTransfer>(Entity, ConnectionKey);
            // The container key is always Addin.IcepakContainerKey and never comes from the
            // caller.
            helper.Execute(context, Addin.IcepakContainerKey);
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, System.Guid ConnectionKey)
        {
            return context.InvokeAsync((ICommandBase)Create(Entity, ConnectionKey));
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Entity, System.Guid ConnectionKey)
        {
            ReleaseIcePakResultsConnectionCommand command = Create(Entity, ConnectionKey);
            // The blocking overloads build a configuration with WillBeWaitedFor set before calling
            // Wait, whereas the plain InvokeAsync overloads submit without setting this flag.
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, System.Guid ConnectionKey)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)Create(Entity, ConnectionKey));
        }

        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, System.Guid ConnectionKey)
        {
            ReleaseIcePakResultsConnectionCommand command = Create(Entity, ConnectionKey);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, System.Guid ConnectionKey)
        {
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)Create(Entity, ConnectionKey));
        }

        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, System.Guid ConnectionKey)
        {
            ReleaseIcePakResultsConnectionCommand command = Create(Entity, ConnectionKey);
            // WillBeWaitedFor is set on the object returned by Clone, not on the configuration the
            // caller passed in.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(DataReference Entity, System.Guid ConnectionKey)
        {
            // The overloads without a context argument submit through
            // CurrentContext.AsCommandContext.
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)Create(Entity, ConnectionKey));
        }

        public static void InvokeAndWait(DataReference Entity, System.Guid ConnectionKey)
        {
            ReleaseIcePakResultsConnectionCommand command = Create(Entity, ConnectionKey);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, System.Guid ConnectionKey)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)Create(Entity, ConnectionKey));
        }

        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, System.Guid ConnectionKey)
        {
            ReleaseIcePakResultsConnectionCommand command = Create(Entity, ConnectionKey);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        /// <summary>
        /// Both parameters stay unset, and the argument list stays null until a setter or
        /// _arguments_ creates it.
        /// </summary>
        public static ReleaseIcePakResultsConnectionCommand Create()
        {
            return new ReleaseIcePakResultsConnectionCommand();
        }

        public static ReleaseIcePakResultsConnectionCommand Create(DataReference Entity, System.Guid ConnectionKey)
        {
            ReleaseIcePakResultsConnectionCommand command = new ReleaseIcePakResultsConnectionCommand();
            // Both names are always recorded, even when ConnectionKey is the default all-zero
            // Guid.
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            return command;
        }

        public ReleaseIcePakResultsConnectionCommand SetEntity(DataReference new_Entity)
        {
            Entity = new_Entity;
            // Names are appended without any check, so calling SetEntity twice records "Entity"
            // twice.
            _arguments_.Add("Entity");
            return this;
        }

        public ReleaseIcePakResultsConnectionCommand SetConnectionKey(System.Guid new_ConnectionKey)
        {
            ConnectionKey = new_ConnectionKey;
            _arguments_.Add("ConnectionKey");
            return this;
        }

        /// <summary>
        /// Unlike the static InvokeAndWait overloads, this method does not set WillBeWaitedFor
        /// before it waits.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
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
            // Returns the raw field, so the result is null if no setter has run and nothing has
            // been assigned.
            get { return _argumentsList_; }
            // Copies the incoming sequence into a new list, so later changes to the source do not
            // reach this command. A null value throws ArgumentNullException from the List
            // constructor.
            set { _argumentsList_ = new List<string>(value); }
        }

        public static string _GetDocumentation_(string paramName)
        {
            // Returns null for every parameter name, including the empty name.
            return null;
        }

        private List<string> _arguments_
        {
            get
            {
                // Creates the list on first use, so setters can append without a prior null check.
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
