using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.JobManager.Data;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Utilities;
using System;
using System.Linq;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Singleton that monitor if design point solve settings were modified.
    /// </summary>
    public sealed class DesignPointSolveSettingsHelper : Singleton<DesignPointSolveSettingsHelper>, IEventObserver
    {
        /// <summary>
        /// The private constructor leaves the Singleton base as the only way to get an instance.
        /// </summary>
        private DesignPointSolveSettingsHelper()
        {
        }

        #region Public Event Impl

        /// <summary>
        /// Event raised when properties relates to solve change
        /// </summary>
        public event EventHandler OnDesignPointSolveSettingsPropertyModified
        {
            add
            {
                // Connect runs before the handler is stored and subscribes only once while
                // connected, so adding the same handler again only adds another delegate entry.
                Connect();
                _onDesignPointSolveSettingsPropertyModified += value;
            }
            remove
            {
                // Only a non-null delegate is touched; removing a handler that was never added
                // leaves the subscription as it is.
                if (null != _onDesignPointSolveSettingsPropertyModified)
                {
                    _onDesignPointSolveSettingsPropertyModified -= value;

                    // The last handler has just gone, so the event subscription is dropped; a
                    // later add reconnects through Connect.
                    if (null == _onDesignPointSolveSettingsPropertyModified)
                    {
                        Disconnect();
                    }
                }
            }
        }

        #endregion

        #region IEventObserver Impl.

        /// <summary>
        /// Function to listen for engine events.
        /// </summary>
        /// <param name="eventInformation">Interface for the eventInformation</param>
        public void Receive(IEvent eventInformation)
        {
            if (null != _onDesignPointSolveSettingsPropertyModified)
            {
                // Sender and arguments are always null, so listeners must re-read the settings
                // themselves.
                _onDesignPointSolveSettingsPropertyModified(null, null);
            }
        }

        #endregion

        static public bool IsDesignPointPartialUpdateEnabled(IQueryContext context)
        {
            bool result = false;

            var scDataContainer = context.Project.GetStaticContainer(Melmedex.ProjectSchematic.Commands.CreateSchematicCommand.StaticID);
            using (context.ContainerReadLock(scDataContainer))
            {
                // A project without solve settings reports false rather than failing.
                var dataReference = context.Project.GetDataReferencesByType(scDataContainer, "DesignPointSolveSettings").FirstOrDefault();
                if (dataReference != null)
                {
                    DesignPointSolveSettingsEntity dpSolveSettings = context.Project.Bind<DesignPointSolveSettingsEntity>(dataReference);
                    // this is true for update on demand and immediate update. It has no impact if false
                    result = ((dpSolveSettings.UpdateOption != JobRunMode.InTheBackground) && dpSolveSettings.PartialUpdate == PartialDesignPointUpdate.Yes);
                }
            }

            return result;
        }

        static public void DisablePartialUpdate(IProtectedContext context)
        {
            var scDataContainer = context.Project.GetStaticContainer(Melmedex.ProjectSchematic.Commands.CreateSchematicCommand.StaticID);
            DataReference dpSettingsDataReference = null;
            using (context.ContainerReadLock(scDataContainer))
            {
                //find the solve settings and modify the partial update
                dpSettingsDataReference = context.Project.GetDataReferencesByType(scDataContainer, "DesignPointSolveSettings").FirstOrDefault();
            }

            if (dpSettingsDataReference != null)
            {
                // The property is set after the read lock is released, through a command that is
                // waited on.
                Melmedex.Core.Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(context, dpSettingsDataReference, "PartialUpdate", PartialDesignPointUpdate.No);
            }
        }

        #region Private Implementation


        /// <summary>
        /// Create a connection to monitor what is happening in the design point solve settings
        /// </summary>
        private void Connect()
        {
            if (!_connected)
            {
                string currentProjectName = null;
                var queryContext = CurrentContext.AsQueryContext;
                // Without a query context the project name stays null and the subscription is made
                // with a null project filter.
                if (null != queryContext) //this helper should only live in the client
                {
                    currentProjectName = queryContext.Project.GetStaticContainer(CreateSchematicCommand.StaticID).Name;
                }

                //look onlyfor the DP Solve settings in the current project
                EventManager.FrameworkInstance.SubscribeData(this, "DesignPointSolveSettings", currentProjectName, null);

                _connected = true;
            }
        }

        /// <summary>
        /// Stop the connection and reset references to events.
        /// </summary>
        private void Disconnect()
        {
            if (_connected)
            {
                EventManager.FrameworkInstance.Unsubscribe(this);
                _connected = false;
            }
        }
        EventHandler _onDesignPointSolveSettingsPropertyModified = null;

        /// <summary>
        /// This flag keeps Connect and Disconnect from subscribing twice or unsubscribing when
        /// nothing is subscribed.
        /// </summary>
        bool _connected = false;
        #endregion
    }

}
