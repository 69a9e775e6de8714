// Stand-in of the host framework's Melmedex.Utilities.Sdk.PublishedAttribute: marks a type or
// member as visible to extension scripts.
using System;

namespace Melmedex.Utilities.Sdk
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public partial class PublishedAttribute : Attribute
    {
    }
}
