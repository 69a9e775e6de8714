using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Events;
using System.Threading;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Factory to handle weird specification of geometry transfer data from the Design Modeler transfer. 
    /// The "Geometry" transfer data type is not really an export, so it is grouped here.
    /// </summary>
    /// 
    class GeometryDataFactory : TransferDataFactory
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="context">Command context this factory is created in.</param>
        /// <param name="container">The data container (geometry in this case) that the new data will be located.</param>
        public GeometryDataFactory(IFullContext context, DataContainerReference container)
            : base(context, container)
        {
            // Identifies this factory's transfer type; subclasses and the Addin helpers key on
            // this string.
            _transferType = "Geometry";
        }

        /// <summary>
        /// Answers a question about the ability to create new data given the current state.
        /// </summary>
        /// <returns>true if this factory can create new data in the current state.</returns>
        public override bool CanCreateData()
        {
            //Check state of geometry, error if not at Design Modeler level
            if (!_bRunning && (_geometryFileSuffix == "BGD"))
            {
                // Only a BGD geometry with the modeler closed is refused, because that file must
                // be edited in the modeler before it can be used.
                StandardMessageEvent evt = new StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Information, 
                    "NeedsEditingInDM", "DMAddin", 
                    Melmedex.Core.Locale.Message.Format("EditNeededForExporting"), 
                    Melmedex.Core.Locale.Message.Format("EditNeededForExportingDetail"));
                // The pause must stay ahead of PublishAndWait, or the message is raised too early.
                Thread.Sleep(100); // sleep is required, bug in framework fires the event too early without it.
                EventManager.FrameworkInstance.PublishAndWait(evt);
                return false;
            }
            
            // Any other suffix, or a running modeler, lets creation proceed.
            return true;
        }

        /// <summary>
        /// Creates the new data for this factory.
        /// </summary>
        /// <returns>A data reference to the newly created transfer data.</returns>
        public override DataReference CreateData()
        {
            //We will take the geometry's address currently
            GenerateInvoker.InvokeAndWait(_context, _container);
            // The geometry is generated before the file is fetched, so the file reflects the
            // current model.
            GetGeometryFileInvoker.InvokeAndWait(_context, _container);

            // Returns the existing Geometry reference instead of a new object, which is why
            // DestroyData has nothing to release.
            return Addin.GetDataReferenceFromContainer(_context, _container, "Geometry");
        }

        /// <summary>
        /// Updates the current transfer data for a new transfer state.
        /// </summary>
        /// <param name="exportDataRef">The data to be updated.  This data was created by the CreateData method.</param>
        public override void UpdateData(DataReference exportDataRef)
        {
            // Update repeats the create steps but ignores exportDataRef, since the data lives on
            // the container's Geometry item.
            GenerateInvoker.InvokeAndWait(_context, _container);
            GetGeometryFileInvoker.InvokeAndWait(_context, _container);
        }

        /// <summary>
        /// Destroys the data.  Nothing to do here, overriding the default.
        /// </summary>
        /// <param name="data">The data to be destroyed.</param>
        public override void DestroyData(DataReference data)
        {
            // do nothing.
        }
    }
}
