/*
 * Holds three public string fields for a filter's name, file and content.
 */
namespace Melmedex.ACT.Core
{
    public class FilterDefinition
    {
        public string FilterName;
        public string FilterFile;
        public string FilterContent;
    }
}
