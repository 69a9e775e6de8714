/*
 * Checks DataProviderManager's source strings, which join company, provider and unique ID with
 * "::", along with its lookups of sources and Disk provider categories. Each test first calls
 * Initialize("en-us", true) and then uses the manager's static methods.
 */
using Melmedex.EngineeringData.DataProvider;
using Xunit;

namespace Melmedex.Tests.P027
{
    /// <summary>The company::provider::uniqueID source strings every Disk read goes through.</summary>
    public class DataSourceTests
    {
        [Fact]
        public void SourceStringSplitsIntoCompanyProviderAndId()
        {
            DataProviderManager.Initialize("en-us", true);
            // The unique ID "C:/lib/Steel.xml" contains a single colon. The split still returns it
            // whole, because only the double colon separates the parts.
            string source = DataProviderManager.CreateSourceString("MELMEDEX", "Disk", "C:/lib/Steel.xml");
            Assert.Equal("MELMEDEX::Disk::C:/lib/Steel.xml", source);
            Assert.Equal("MELMEDEX", DataProviderManager.GetCompanyFromSourceString(source));
            Assert.Equal("Disk", DataProviderManager.GetProviderNameFromSourceString(source));
            Assert.Equal("C:/lib/Steel.xml", DataProviderManager.GetUniqueIDFromDataSourceStr(source));
        }

        [Fact]
        public void MalformedOrMissingSourcesAreRejected()
        {
            DataProviderManager.Initialize("en-us", true);
            // A string with no "::" parts throws InvalidDataSourceException rather than returning
            // an empty company.
            Assert.Throws<InvalidDataSourceException>(() => DataProviderManager.GetCompanyFromSourceString("Steel.xml"));
            // DataSourceExists returns false rather than throwing, both for a well-formed string
            // naming a missing file and for an unknown company and provider.
            Assert.False(DataProviderManager.DataSourceExists("MELMEDEX::Disk::/no/such/library.xml"));
            Assert.False(DataProviderManager.DataSourceExists("NOBODY::Nothing::x"));
        }

        [Fact]
        public void DiskRootCategoryOpensItsSubCategories()
        {
            DataProviderManager.Initialize("en-us", true);
            var disk = DataProviderManager.GetActiveDataProvider("MELMEDEX", "Disk");
            Melmedex.EngineeringData.DataProvider.Interfaces.ICategory root, userFiles;
            Assert.True(disk.GetRootCategory(out root));
            // Both lookups report success as a bool and hand the category back through an out
            // parameter. "UserFiles" is found by name under the root.
            Assert.True(disk.GetCategory(root, "UserFiles", out userFiles));
            Assert.Equal("UserFiles", userFiles.DisplayName);
        }
    }
}
