using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

namespace Melmedex.IcePak.DataModel
{
    /// <summary>
    /// A variable Icepak publishes (PUBLISH_VAR): its name and value in the setup container, exposed
    /// as a parameter of the project through its Value.
    /// </summary>
    [DataEntity("ParameterAdapter", Exposure = ExposureLevel.Private)]
    public class ParameterAdapter : DynamicDataObject
    {
        [Spec(Label = "ParameterName", Usage = SpecUsage.Input)]
        public string ParameterName;

        [Spec(Label = "Value", Usage = SpecUsage.Parameter)]
        public Quantity Value;

        public ParameterAdapter(string name, DataObjectContainer container)
            : base(name, container)
        {
        }
    }
}
