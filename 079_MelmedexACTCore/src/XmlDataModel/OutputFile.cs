using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Definition of an output file of an rsm job.
    /// </summary>
    [XmlTag("outputfile")]
    public class OutputFile : File
    {
    }
}
