// Missing from the first commit: the other piece of the partial reader, written from IReaderWriterItf and the
// MatML reader beside it (a reader: saving is not supported).
using System;
using System.IO;

namespace Melmedex.EngineeringData.Core
{
    public partial class MixtureXmlTextReader
    {
        /// <summary>Reads the mixture file at source into the target, like LoadXml on its text.</summary>
        public void Load(string source, object target, string name, bool ignoreErrors, object metaContainer)
        {
            if (String.IsNullOrEmpty(source))
                throw new ArgumentNullException("The source must be provided.");
            LoadXml(File.ReadAllText(source), target, null, name, metaContainer);
        }

        public void Save(object source, string destination, bool replaceEntries, bool overwriteDestination, bool applyScaleOffset, string unitSystem)
        {
            throw new NotSupportedException();
        }

        public string GetXMLAsString(object source, string unitSystem, bool applyScaleOffset)
        {
            throw new NotSupportedException();
        }
    }
}
