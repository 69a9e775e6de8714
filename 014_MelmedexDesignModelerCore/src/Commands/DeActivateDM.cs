/*
 * Closes the geometry editor linked to a geometry container, but in batch mode it waits until
 * every downstream container has taken its turn. Execute reads a batch flag from the container's
 * Geometry data object. In batch mode it decrements a stored counter of downstream containers
 * still to update, writes it back, and exits the editor only when the counter reaches zero or
 * below. Outside batch mode it exits at once. The static Invoke helpers build the command through
 * Create, which records the container argument in the _SpecifiedArguments_ list.
 */
using Melmedex.ProjectSchematic.Data;

using Melmedex.Core;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.FileManagement;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.Collections.Generic;
using Melmedex.Core.Events;
using Melmedex.Core.Preference.Queries;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.DataModel;
using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;



namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// The journaling attribute ties the command to the Geometry container type identifier, the
    /// same identifier CreateUtilitySystem uses to find geometry containers.
    /// </summary>
    [Command("DeActivateDM", Namespace = "DesignModeler")]
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "DeActivateDM")]
    public class DeActivateDM : ICommand
    {
        /// <summary>
        /// Must be set before Execute runs, because the Geometry data object and the exit call both
        /// come from this container.
        /// </summary>
        [Parameter()]
        public DataContainerReference GeometryContainer;
        public bool _IsArgListProcessed_;
        private List<string> _argumentsList_;
        public void Execute(IFullContext context)
        {
            // Both the batch flag and the downstream counter are read from this one data object,
            // so each call works on shared per-container state.
            DataReference geomData = Addin.GetDataReferenceFromContainer(context, GeometryContainer, "Geometry");

            bool isInBatch = StaticHelpers.DataModelHelper.GetProperty<bool>(context, geomData, "IsDMRunningInBatchMode");
            bool isActive = false;
            if (isInBatch)
            {

                // we are in a batch.  Check to see if the data has been read by all downstream dependencies
                int remainingFiles = StaticHelpers.DataModelHelper.GetProperty<int>(context, geomData, "NumDownstreamContainersRemainingForUpdate");
                // Example: a stored count of 3 becomes 2, which keeps the editor open. A count of
                // 1 becomes 0 and leads to an exit. A count of 0 becomes -1 and also exits.
                remainingFiles--;
                isActive = (remainingFiles > 0);
                // The decremented value is saved whether or not the editor closes, so each call
                // uses up one downstream slot.
                StaticHelpers.DataModelHelper.SetProperty<int>(context, geomData, "NumDownstreamContainersRemainingForUpdate", remainingFiles);
            }

            // Outside batch mode isActive stays false, so every call closes the editor.
            if (false == isActive)
            {
                ExitInvoker.InvokeAndWait(context, GeometryContainer);
            }
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference GeometryContainer)
        {
            return context.InvokeAsync(Create(GeometryContainer));
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference GeometryContainer)
        {
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, Create(GeometryContainer)).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference GeometryContainer)
        {
            return context.InvokeAsync(progressMonitor, Create(GeometryContainer));
        }

        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference GeometryContainer)
        {
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, Create(GeometryContainer)).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer)
        {
            return context.InvokeAsync(invokeConfiguration, Create(GeometryContainer));
        }

        /// <summary>
        /// The configuration is cloned so that setting WillBeWaitedFor does not change the caller's
        /// object.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer)
        {
            DeActivateDM command = Create(GeometryContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Overloads without a context dispatch through CurrentContext.AsCommandContext instead.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(DataContainerReference GeometryContainer)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(Create(GeometryContainer));
        }

        public static void InvokeAndWait(DataContainerReference GeometryContainer)
        {
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, Create(GeometryContainer)).Wait();
        }

        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, Create(GeometryContainer));
        }

        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer)
        {
            DeActivateDM command = Create(GeometryContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        public static DeActivateDM Create()
        {
            return new DeActivateDM();
        }

        /// <summary>
        /// Goes through the setter so that "GeometryContainer" is recorded as an explicitly
        /// supplied argument.
        /// </summary>
        public static DeActivateDM Create(DataContainerReference GeometryContainer)
        {
            return new DeActivateDM().SetGeometryContainer(GeometryContainer);
        }

        public DeActivateDM SetGeometryContainer(DataContainerReference new_GeometryContainer)
        {
            GeometryContainer = new_GeometryContainer;
            // Each call appends the name again, so setting the container twice leaves a duplicate
            // entry.
            _arguments_.Add("GeometryContainer");
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// The getter returns null until a setter or this property's setter runs. The setter copies
        /// the sequence into a new list and throws ArgumentNullException on null.
        /// </summary>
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

        /// <summary>
        /// An empty name returns the command summary, "GeometryContainer" returns its text, and
        /// other names return null; a null name throws on the Length access.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n TO BE CALLED ONLY BY SIMULATION/MESH ADDIN!!!!\r\n \r\n DeActivateDM Command: Will close the linked editor session after the model transferred to Simulation/Meshing\r\n \r\n Does not shut down DM, if there are more downstream contaniers which need to read the geometry.\r\n </summary>";
            }
            if (paramName == "GeometryContainer")
            {
                return "The container for the DesignModeler geometry";
            }
            return null;
        }

        /// <summary>
        /// Creates the list lazily on first use, so the setter can always append to it.
        /// </summary>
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
