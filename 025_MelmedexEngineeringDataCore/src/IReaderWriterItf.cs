// Missing from the first commit: written from the readers and writers that implement it and their callers.

namespace Melmedex.EngineeringData.Core
{
    /// <summary>Reads Engineering Data from a file or text into a target collection, and writes it out.</summary>
    public partial interface IReaderWriterItf
    {
        void Load(string source, object target, string name, bool ignoreErrors, object metaContainer);
        void LoadXml(string source, object target, string type, string name, object metaContainer);
        void Save(object source, string destination, bool replaceEntries, bool overwriteDestination, bool applyScaleOffset, string unitSystem);
        string GetXMLAsString(object source, string unitSystem, bool applyScaleOffset);
    }
}
