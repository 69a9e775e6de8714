using System;

namespace Melmedex.EngineeringData.DataProvider.Attributes
{
    /// <summary>
    /// This attribute defines supported format for a reader/writer object. It has information needed
    /// for DataProvider to define the import wizard related features.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class SupportedFormatAttribute : Attribute
    {
        /// <summary>
        /// A class may carry one of these per format it reads or writes.
        /// </summary>
        public readonly string FormatName;
        public readonly string FileTypeName;
        public readonly string FileExtension;
        public readonly bool IsInternal=false;
        public readonly string Description;

        /// <summary>
        /// Formats declared with this overload are never internal.
        /// </summary>
        public SupportedFormatAttribute(string formatName, string fileTypeName, string fileExtension, string description)
            :this(formatName,fileTypeName,fileExtension,description,false)
        {
        }
        public SupportedFormatAttribute(string formatName, string fileTypeName, string fileExtension, string description, bool isInternal)
        {
            this.FormatName = formatName;
            this.FileTypeName = fileTypeName;
            this.FileExtension = fileExtension;
            this.IsInternal = isInternal;
            this.Description = description;
        }
    }
}
