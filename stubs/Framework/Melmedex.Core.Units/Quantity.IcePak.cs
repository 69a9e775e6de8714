// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        private static readonly Dictionary<string, double> seconds = new Dictionary<string, double> { { "s", 1 }, { "min", 60 }, { "h", 3600 } };

    }
}
