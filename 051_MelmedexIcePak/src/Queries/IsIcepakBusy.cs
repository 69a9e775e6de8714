/*
 * Reports whether the Icepak connection tied to a given container is busy. The output starts as
 * false, and it stays false if there is no container or no setup data object. Otherwise the setup
 * object's connection GUID is read under a container read lock, and the busy state from
 * IceLauncher for that GUID becomes the result.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.IceUtils;
using Melmedex.IcePak.DataModel;
using System;
using System.Linq.Expressions;
using Melmedex.IcePak.Commands;

namespace Melmedex.IcePak.Queries
{
    [QueryAttribute("IsIcepakBusy",
        Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public partial class IsIcepakBusy : IQuery
    {
        [ParameterAttribute]
        public DataContainerReference Container;

        [ParameterAttribute(IsReturnValue = true)]
        public Output<bool> IcepakBusy;

        void IQuery.Execute(IQueryContext context)
        {
            // Setting false first means every early return below reports not busy.
            Output.SetIfNotNull<bool>(IcepakBusy, false);

            if (Container == null)
            {
                return;
            }

            var icepakContainer = context.Project.GetContainerObject(
               Container,
               Melmedex.IcePak.Core.Addin.IcepakContainerKey) as DataObjectContainer;

            // Without a setup data object there is no connection GUID to check.
            if (icepakContainer.HasDataObject<SetupDataObject>("SetupDataObject") == false)
            {
                return;
            }

            Guid IcepakConnectionGuid;
            SetupDataObject icepakDataObject = null;
            // The lock covers only the GUID read, so the busy check runs after it is released.
            using (context.ContainerReadLock(Container))
            {
                icepakDataObject = icepakContainer.GetDataObject<SetupDataObject>("SetupDataObject");
                IcepakConnectionGuid = icepakDataObject.ConnectionGuid;
            }

            bool busyState = IceLauncher.IsIcepakBusy(IcepakConnectionGuid);

            // This overwrites the earlier false default with the live state.
            Output.SetIfNotNull<bool>(IcepakBusy, busyState);
          
        }

    }
}
