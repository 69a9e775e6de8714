using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Principal;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.IcePak.Core;
using Melmedex.IcePak.DataModel;
using Melmedex.IceUtils;

namespace Melmedex.IcePak.Commands
{
    /// <summary>
    /// Command to delete the solution
    /// </summary>
    [Command("DeletingSolution", Exposure = ExposureLevel.ClientProxy)]
    public class DeletingSolutionCommand : ICommand
    {
        /// <summary>
        /// Solution container reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Execute DeletingSolutionCommand
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IFullContext context)
        {
            // The "as" cast yields null for a container of another type, which makes the
            // enumeration below throw outside the try block.
            var containerObj = context.Project.GetContainerObject(this.Container, Addin.IcepakContainerKey) as DataObjectContainer;

            // Delete all data objects related with this solution
            IEnumerable<DataObject> dataObjects = containerObj.GetAllDataObjects();

            // Use a copy of data objects, because the data objects' deleting process will delete sub data objects,
            // the iterator will have some problems if the collection is modified during iterating
            List<DataObject> dataObjeList = new List<DataObject>(dataObjects);
            // Exceptions are passed on, so a partial deletion is reported to the caller.
            try
            {
                // One write lock covers the whole loop, so no reader sees the container between
                // individual deletions.
                using (context.ContainerWriteLock(this.Container))
                {
                    foreach (var dataObject in dataObjeList)
                    {
                        containerObj.DeleteDataObject(dataObject);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
