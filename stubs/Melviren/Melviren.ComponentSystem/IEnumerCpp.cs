// Stand-in of the host's Melviren.ComponentSystem interop type (not in the code base); written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Melviren.ComponentSystem
{
    public partial interface IEnumerCpp
    {
    }
}
