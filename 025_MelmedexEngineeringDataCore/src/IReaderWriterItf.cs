// Missing from the first commit: written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Core
{
    public partial interface IReaderWriterItf
    {
    }
}
