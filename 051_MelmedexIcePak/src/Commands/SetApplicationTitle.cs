using Melmedex.Core.Commands;
using Core = Melmedex.IcePak.Core;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.IcePak.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.IcePak.Core;
using Melmedex.IceUtils;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
using System.ComponentModel;
using System;
using System.Linq;
using Melmedex.Core.FileManagement.Queries;

namespace Melmedex.IcePak.Commands
{
    /// <summary>
    /// Command to set the application title.
    /// </summary>
    [SessionCommand("SetApplicationTitle", Exposure = ExposureLevel.Session)]
    public partial class SetApplicationTitle
    {
        /// <summary>
        /// Reference to the Project container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Formatted string that reflects the system's coordinate system.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string SystemCoordinate;

        /// <summary>
        /// System's name.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string SystemName;

        /// <summary>
        /// Execute the command's logic using the given <see cref="IFullContext"/>.
        /// </summary>
        /// <param name="context">Command context used to perform this command.</param>
        /// <exception cref="ArgumentNullException" />
        public void Execute(IFullContext context)
        {
            // A missing container is reported as an error, while a missing setup object below only
            // ends the command quietly.
            if (Container == null)
            {
                throw new ArgumentNullException("Container", Message.Format("Container cannot be null"));
            }

            // get the data object container from the given container.
            var dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, Core.Addin.IcepakContainerKey);
            // Without a setup object there is no solver session to retitle, so the command does
            // nothing.
            if (!dataObjectContainer.HasDataObject<SetupDataObject>("SetupDataObject"))
            {
                return;
            }

            // The setup object is only read under the lock; the title call itself runs outside it.
            SetupDataObject setupDataObject = null;
            using (context.ContainerReadLock(Container))
            {                
                setupDataObject = dataObjectContainer.GetDataObject<SetupDataObject>("SetupDataObject");
            }

            // SystemCoordinate and SystemName are optional parameters, so either may be null when
            // passed on together with the fixed application name.
            IceLauncher.SetApplicationTitle(context, setupDataObject.GetDataReference(), SystemCoordinate, SystemName, Core.Addin.IcepakApplicationName);
        }
    }
}
