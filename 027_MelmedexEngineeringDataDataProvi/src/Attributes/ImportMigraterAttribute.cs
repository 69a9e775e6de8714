/*
 * Tags a class with the version it migrates data to and, optionally, a format name and a test
 * flag; all three are read-only fields set by one of four constructors.
 */
using System;

namespace Melmedex.EngineeringData.DataProvider.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited = true)]
    public class ImportMigraterAttribute : Attribute
    {
        public readonly bool IsTestObject = false;
        public readonly string Format=string.Empty;
        public readonly string ToVersion = string.Empty;

        public ImportMigraterAttribute(string format, string toVersion)
			{
            Format = format;
            ToVersion = toVersion;
			}
        public ImportMigraterAttribute(string toVersion)
        {
            Format = string.Empty;
            ToVersion = toVersion;
        }

        public ImportMigraterAttribute(string format, string toVersion, bool isTestObject)
		{
            Format = format;
            ToVersion = toVersion;
            this.IsTestObject = isTestObject;
		}
        public ImportMigraterAttribute(string toVersion, bool isTestObject)
        {
            Format = string.Empty;
            ToVersion = toVersion;
            this.IsTestObject = isTestObject;
        }
    }
}
