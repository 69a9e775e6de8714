/*
 * Carries the display name, description and engineering data type of a reader/writer class;
 * ReaderMetadata copies these fields when it records a reader.
 */
using System;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.DataProvider.Attributes
{
    /// <summary>
    /// This attribute defines a reader/writer object. It has information needed
    /// for DataProvider to define the on-load related features.
    /// </summary>
    [AttributeUsage( AttributeTargets.Class, AllowMultiple=false, Inherited = true)]
    public class ImportReaderAttribute : Attribute
    {
        public readonly string DisplayName;
        public readonly string Description;
        /// <summary>
        /// Unlike the other fields this one is not readonly, so it can be changed after
        /// construction.
        /// </summary>
        public EngineeringDataType EngDataType;
        public readonly bool IsTestObject;


        public ImportReaderAttribute(string displayName, string description, EngineeringDataType engDataType)
        :this(displayName,description,engDataType,false)
        {

        }
        /// <summary>
        /// Internal, so only this assembly can set IsTestObject; attributes applied from elsewhere
        /// go through the public constructor and get false.
        /// </summary>
        internal ImportReaderAttribute(string displayName, string description, EngineeringDataType engDataType, bool isTestObject)
		{
            this.DisplayName = displayName;
            this.Description = description;
            this.EngDataType = engDataType;
            this.IsTestObject = isTestObject;
		}
    }
}
