// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord
    {
        public bool DontShareByDefault { get; private set; }
        public bool ShowOptionToAlwaysBePartOfDpUpdate { get; private set; }
        public bool CreateAllProvidesConnectionsToNewSystem { get; private set; }

        public ComponentTemplateRecord SetDontShareByDefault(bool value) { DontShareByDefault = value; return this; }
        public ComponentTemplateRecord SetShowOptionToAlwaysBePartOfDpUpdate(bool value) { ShowOptionToAlwaysBePartOfDpUpdate = value; return this; }
        public ComponentTemplateRecord SetCreateAllProvidesConnectionsToNewSystem(bool value) { CreateAllProvidesConnectionsToNewSystem = value; return this; }

        /// <summary>No groups given: the component needs no input.</summary>
        public ComponentTemplateRecord SetRequiredInputTypes() { return SetRequiredInputTypes(new RequiredInput[0][]); }

        public ComponentTemplateRecord SetRequiredInputTypes(List<List<RequiredInput>> value) { return SetRequiredInputTypes(value.Select(g => g.ToArray()).ToArray()); }
    }
}
