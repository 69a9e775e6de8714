using System;
using System.Collections.Generic;
using Melviren.IPC.Remoting.Server;
using Melviren.IPC.Remoting.Client;
using Melmedex.Utilities;
using System.Runtime.Remoting;
using Melviren.AQWA.RemoteItf;
using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Addins;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Addins.Infrastructure;
using Melmedex.AQWA.Core.Migration;
using Melmedex.AQWA.Core;
using Melmedex.AQWA.DataModel;
using Melmedex.AQWA.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Preferences;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.ProjectSchematic;
using Melmedex.Core.Preference.Queries;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;


namespace Melmedex.AQWA
{
    /// <summary>
    /// API from Core for addin development.
    /// </summary>
    public partial class CoreAddin : PersistableAddinBase
    {
        /// <summary>
        /// Handler of framework events
        /// </summary>
        private FrameworkEventHandler m_FrameworkEventHandler;

        /// <summary>
        /// Global preference handler
        /// </summary>
        private static PreferenceHandler prefHandler;

        /// <summary>
        /// Design point file remap observer
        /// </summary>
        private DesignPointFileRemapObserver obs;

        /// <summary>
        /// Connection to the most recently started AQWA editor
        /// </summary>
        internal static ServerToClientConnection _AQWAConnection;

        /// <summary>
        /// Stores the state of a dictionary mapping a model hash to its corresponding object of type AddinConnectionManager
        /// </summary>
        internal static Dictionary<string, AddinConnectionManager> _addinConMgrDic = new Dictionary<string, AddinConnectionManager>();

        /// <summary>
        /// Global command context
        /// </summary>
        internal static IFullContext _commandContext = null;

        /// <summary>
        /// Global system handler for the core AddIn
        /// </summary>
        internal static TemplatesData _systemHandler = null;

        // Used to facilitate blocking events changing cell states during some state updates
        // i.e. while processing states.
        internal static Object _stateEventFlagLock = new Object();
        /// <summary>
        /// Both flags are read and written under their paired lock objects declared next to them.
        /// </summary>
        internal static bool _ignoreStateEvents = false;
        internal static Object _IsDPUpdateGoingOnFlagLock = new Object();
        internal static bool _IsDPUpdateGoingOn = false;
	}
}
