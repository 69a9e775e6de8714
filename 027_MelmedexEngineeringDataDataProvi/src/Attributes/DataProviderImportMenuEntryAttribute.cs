using System;

namespace Melmedex.EngineeringData.DataProvider.Attributes
{
    /// <summary>
    /// This attibute provides information denoting that, the attribute is intended
    /// to be ocurring in the importer menu. The menu text should not be intended
    /// to use silmiliar texts as FATX which is used supporting FATX transactions.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class DataProviderImportMenuEntryAttribute : Attribute
    {
        /// <summary>
        /// Empty when no image is given, never null from the parameterless constructor.
        /// </summary>
        public readonly string Image;

        public DataProviderImportMenuEntryAttribute()
        {
            this.Image = string.Empty;
        }
        public DataProviderImportMenuEntryAttribute(string image)
        {
            this.Image = image;
        }
    }
}
