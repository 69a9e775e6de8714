/*
 * Declares a read-only data-transfer entity registered as ResultsDataTransfer. It adds no members
 * of its own, only a parameterless constructor and one that passes a name and container to the
 * base class.
 */
namespace Melmedex.IcePak.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.IceUtils;


    /// <summary>
    /// Defines the <see cref="ResultsDataTransfer"/> type.
    /// </summary>
    [DataEntity("ResultsDataTransfer", Usage = SpecUsage.ReadOnly, Exposure = ExposureLevel.Element)]
    internal class ResultsDataTransfer : DataTransfer
    {
        public ResultsDataTransfer()
            : base()
        {
        }

        public ResultsDataTransfer(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

    }
}
