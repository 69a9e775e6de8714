using System;

namespace Melmedex.ACT.Interfaces.System
{
    /// <summary>
    /// Names an application (see <see cref="PublishedApplications"/>) whose scripts see the
    /// marked type or member; a type may carry several.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class PublishedApplicationAttribute : Attribute
    {
        public PublishedApplicationAttribute(string application)
        {
            Application = application;
        }

        public string Application { get; }
    }
}
