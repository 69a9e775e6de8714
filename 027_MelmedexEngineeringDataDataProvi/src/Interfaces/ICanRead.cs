/*
 * Contract for testing raw text and reporting its detected format and version.
 */
namespace Melmedex.EngineeringData.DataProvider.Interfaces
{
    public interface ICanRead
    {
        bool CanRead(string rawData, out string format, out string version);
    }
}
