/*
 * Shared base for the Input and Output entities, adding Type and Format strings to SimEntity; it
 * has no XML constructor, so each subclass reads its own data model.
 */
using System;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core;

namespace Melmedex.ACT.WorkBench.Schematic
{
    public class IOItem : SimEntity
    {
        [DataModelAttributeMap("Type")]
        public string Type { get; set; }

        [DataModelAttributeMap("Format")]
        public string Format { get; set; }

        public IOItem(SimDataManager manager)
            : this(manager, manager.Extension.ApplicationContext.NewId)
        {
        }

        public IOItem(SimDataManager manager, int id)
            : base(manager, id)
        {
        }
    }
}
