/*
 * Marker attribute with no members; a class may carry it several times and subclasses inherit it.
 */
using System;

namespace Melmedex.EngineeringData.DataProvider.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class AuthUITableEntryAttribute : Attribute
    {
    }
}
