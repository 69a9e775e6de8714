/*
 * Declares a public data entity whose four read-only, private specs in the Inputs group hold a
 * process id, a port id, a saved-project flag and a mesh modification timestamp. The constructor
 * only forwards the name and container to the DataObject base.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ForteAddin.Data
{
    [DataEntity("ForteSMGData", Exposure = ExposureLevel.Public)]
    public class ForteSMGData : DataObject
    {
        [Spec(Label = "Process id", Group = "Inputs", Usage = SpecUsage.ReadOnly, Default = 0, IsPersistent = true, Exposure = ExposureLevel.Private)]
        public int ProcessId;

        /// <summary>
        /// This is the one spec here marked IsPersistent = false; the other three fields are
        /// flagged persistent.
        /// </summary>
        [Spec(Label = "Port id", Group = "Inputs", Usage = SpecUsage.ReadOnly, Default = 0, IsPersistent = false, Exposure = ExposureLevel.Private)]
        public int Portid;

        [Spec(Label = "Is Saved", Group = "Inputs", Usage = SpecUsage.ReadOnly, Default = 0, IsPersistent = true, Exposure = ExposureLevel.Private)]
        public bool IsSavedProject;

        [Spec(Label = "Mesh Last Modified Time", Group = "Inputs", Usage = SpecUsage.ReadOnly, Default = "", IsPersistent = true, Exposure = ExposureLevel.Private)]
        public string InputTimeStamp;

        public ForteSMGData(string name, DataObjectContainer Container) : base(name, Container) { }
    }
}
