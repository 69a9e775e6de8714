/*
 * Simulation entity carrying a DataType string; the XML constructor chains through the manager
 * constructor, which draws an id from ApplicationContext.NewId, and then hands the element to the
 * base reader.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core;

namespace Melmedex.ACT.WorkBench.Schematic
{
    public class DataEntity : SimEntity
    {
        [DataModelAttributeMap("DataType")]
        public string DataType { get; set; }

        public DataEntity(Extension extension, ACT.Core.XmlDataModel.DataEntity entity)
            : this(extension.SimulationDataManager)
        {
            // Reading happens after the chained constructors, once the manager and id are set.
            ReadDataModel(entity);
        }

        private void ReadDataModel(ACT.Core.XmlDataModel.DataEntity entity)
        {
            base.ReadDataModel(entity);
        }

        public DataEntity(SimDataManager manager)
            : this(manager, manager.Extension.ApplicationContext.NewId)
        {
        }

        public DataEntity(SimDataManager manager, int id)
            : base(manager, id)
        {
        }
    }
}
