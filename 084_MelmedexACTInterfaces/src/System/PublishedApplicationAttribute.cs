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

        /// <summary>
        /// Applications of which the published item is hidden although it is published to all.
        /// </summary>
        public string[] ExcludedApplications { get; set; }

        /// <summary>
        /// The application names given to the attribute.
        /// </summary>
        public static class Applications
        {
            public const string All = "All";
            public const string Mechanical = "Mechanical";
            public const string Project = "Project";
            public const string Wizard = "Wizard";
        }
    }
}
