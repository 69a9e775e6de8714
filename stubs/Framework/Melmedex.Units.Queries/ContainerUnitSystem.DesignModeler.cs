// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

namespace Melmedex.Units.Queries
{
    public partial class ContainerUnitSystem
    {
        /// <summary>The quantities of the unit system, kept beside it in the unit systems' container.</summary>
        public IEnumerable<DataReference> Quantities
        {
            get
            {
                DataObjectContainer systems = ((DataObject)this).Container;
                foreach (var quantity in UnitsManager.GetQuantityUnitsForUnitSystem(UnitSystemName))
                {
                    UnitSystemQuantity entity = systems.GetDataObjectsByType<UnitSystemQuantity>()
                        .FirstOrDefault(q => q.UnitSystemName == UnitSystemName && q.QuantityName == quantity.Key)
                        ?? new UnitSystemQuantity("Quantity", systems) { UnitSystemName = UnitSystemName, QuantityName = quantity.Key };
                    entity.Unit = quantity.Value;
                    yield return entity.GetDataReference();
                }
            }
        }
    }

    [DataEntity("UnitSystemQuantity")]
    public partial class UnitSystemQuantity : DataObject, Melmedex.Units.DataModel.QuantityEntity
    {
        public UnitSystemQuantity(string name, DataObjectContainer container) : base(name, container) { }

        [Spec]
        public string UnitSystemName { get; set; }

        [Spec]
        public string QuantityName { get; set; }

        [Spec]
        public string Unit { get; set; }
    }
}
