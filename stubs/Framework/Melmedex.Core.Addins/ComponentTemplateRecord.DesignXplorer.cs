// Stand-in of the host framework (see README): written from part 017's calls.
using System;

namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord
    {

    }
}
