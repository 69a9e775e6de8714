/*
 * Declares an attribute for classes, allowed once per class and inherited by subclasses, whose
 * constructor takes two strings and which exposes two read-only string fields.
 */
using System;

namespace Melmedex.EngineeringData.DataProvider.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ActivateOnLoadAttribute : Attribute
    {
        public readonly string Username;
        public readonly string Password;

        public ActivateOnLoadAttribute(string username, string password)
        {
        }
    }
}
