/*
 * Supplies the legacy variant of the material-load factory: the shared load state works as in the
 * base class, and only the per-material object it creates differs.
 */
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    public class LegacySharedLoadData : SharedLoadData
    {
        internal LegacySharedLoadData(MatMLSaxData data) : base(data) { }

        public override MaterialLoadData NewMaterialLoadData(
            ThreadSafeWorkItem readFunction,
            ThreadSafeWorkItem finalizeFunction,
            CustomXmlTextReader reader)
        {
            LegacyMaterialLoadData mLD = new LegacyMaterialLoadData(this, readFunction, finalizeFunction, reader);
            // Registering it keeps the completion count comparable with the list size.
            AddMaterialLoadDataToList(mLD);

            return mLD;
        }
    }
}
