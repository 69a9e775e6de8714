/*
 * Output item built either empty from a manager or from an XML Output element, whose values are
 * filled in through XmlHelpers with this entity as the target.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Xml;

namespace Melmedex.ACT.WorkBench.Schematic
{
    public class Output : IOItem
    {
        public Output(Extension extension, ACT.Core.XmlDataModel.Output output) : this(extension.SimulationDataManager)
        {
            // Runs after the chained constructors have set the manager and id.
            ReadDataModel(output);
        }

        private void ReadDataModel(ACT.Core.XmlDataModel.Output output)
        {
            XmlHelpers.PopulatePropertiesFromDataModel(this, output);
        }

        public Output(SimDataManager manager) : this(manager, manager.Extension.ApplicationContext.NewId)
        {
        }

        public Output(SimDataManager manager, int id) : base(manager, id)
        {
        }
    }
}
