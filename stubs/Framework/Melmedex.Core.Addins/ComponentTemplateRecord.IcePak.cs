// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord
    {
        public string DefaultTransferName { get; private set; }
        public Type WillBeUpdatedViaRsmQuery { get; private set; }

        /// <summary>Alternative sets of inputs, each a list.</summary>
        public ComponentTemplateRecord SetRequiredInputTypes(List<RequiredInput>[] value)
        {
            return SetRequiredInputTypes(value.Select(l => l.ToArray()).ToArray());
        }

        /// <summary>Alternative sets of input types, one of each type.</summary>
        public ComponentTemplateRecord SetRequiredInputTypes(IEnumerable<IEnumerable<string>> value)
        {
            return SetRequiredInputTypes(value.Select(types => types.Select(t => new RequiredInput(t, 1)).ToArray()).ToArray());
        }

        public ComponentTemplateRecord SetDefaultTransferName(string value) { DefaultTransferName = value; return this; }

        public ComponentTemplateRecord SetWillBeUpdatedViaRsmQueryName(Type value) { WillBeUpdatedViaRsmQuery = value; return this; }
    }
}
