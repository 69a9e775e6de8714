/*
 * Load data for the metadata pass: it has thread index -1 and no tasks, and it is not added to
 * SharedLoadData's thread list.
 */
namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    public class MetadataLoadData : MatMLThreadableDataBase
    {
        internal MetadataLoadData(
            SharedLoadData sharedData,
            Melmedex.Addins.Infrastructure.Threading.ThreadWrapper metaLoadThread,
            Core.CustomXmlTextReader reader) : base(sharedData, metaLoadThread, -1, reader, null, null)
        {
        }
    }
}
