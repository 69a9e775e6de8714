using System;

namespace Melmedex.EngineeringData.DataProvider.Attributes
{
    /// <summary>
    /// This class is attribute that defines DataProvider on-load workflow related
    /// data. Never use attribute on BX or FATX mainly because DataProvider will
    /// be used importing data from those file. This will cause massive confusion
    /// and unusable type defintions.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class DataProviderDefinitionAttribute : Attribute
    {
        /// <summary>
        /// Company and ProviderName are stored in the reverse order of the constructor parameters.
        /// </summary>
        public readonly string Company;
        public readonly string ProviderName;
        public readonly bool IsTestObject;

        /// <summary>
        /// Public callers always create a non-test definition; only this assembly can set the test
        /// flag.
        /// </summary>
        public DataProviderDefinitionAttribute(string company, string providerName)
        :this(company,providerName,false)
        { 
        }
        internal DataProviderDefinitionAttribute(string company, string providerName, bool isTestObject)
        {
            this.ProviderName = providerName;
            this.Company = company;
            this.IsTestObject = isTestObject;
        }
    }
}
