/*
 * Public data entity declaring no specs of its own; its constructor only forwards the name and
 * container to DataObject.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;


namespace Melmedex.ForteAddin.Data
{
    [DataEntity("ForteSolutionData", Exposure = ExposureLevel.Public)]
    public class ForteSolutionData : DataObject
    {
        public ForteSolutionData(string name, DataObjectContainer Container) : base(name, Container) { }
    }
}
