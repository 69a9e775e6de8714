using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignModeler.Core.Commands;
using Melviren.SpaceClaim.RemoteItf;

namespace Melmedex.DesignModeler.Core.DataModel
{
    [DataEntity("SpaceClaimCallBackData", IsParameterizable=false, Usage= SpecUsage.PlugIn )]
    public class SpaceClaimCallBackDataObject : DataObject
    {
        [Spec(Default = null, Access = SpecAccess.ReadOnly, Usage = SpecUsage.PlugIn, Exposure = ExposureLevel.NormalUser)]
        public string Guid;

        public SpaceClaimCallBackDataObject(string dataType, DataObjectContainer container)
          : base(dataType, container)
        {
        }

        public ISpaceClaimCallbackHelper SpaceClaimCallBackHelper
        {
            get
            {
                SpaceClaimCallbackHelper result = null;
                // The field name hides the type, hence System.Guid. Parsing fails when Guid is
                // still its null default or malformed, so the lookup never runs then.
                System.Guid guidKey;

                if (System.Guid.TryParse(Guid, out guidKey) && Addin.StaticHelper._SpaceClaimCallbackHelpers.TryGetValue(guidKey, out result))
                {
                    return result;
                }

                // No helper is registered under this session's key.
                return null;
            }
        }
    }
}
