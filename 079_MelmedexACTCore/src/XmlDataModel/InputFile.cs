using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Definition of an input file of an rsm job.
    /// </summary>
    [XmlTag("inputfile")]
    public class InputFile : File
    {
    }
}
