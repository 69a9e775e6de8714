using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.DataModel
{
    public class DataContainerTypes
    {
        /// <summary>
        /// Geometry containers may come from either of two addins, so both type identifiers are
        /// kept.
        /// </summary>
        public const string GeometryContainerType = "Melmedex.Simulation.DataModel.Addin:Geometry";

        public const string AltGeometryContainerType = "Melmedex.DesignModeler.Core.Addin:Geometry";

        public const string BaseAqwaContainerType = "Melmedex.AQWA.CoreAddin:Aqwa";

        /// <summary>
        /// so all cells in DB can be searched, to delete cells
        /// </summary>
        public const string BaseCellType = "/";
        
        //Caution: need to check/modify DataModelHelper.cs
        //when add new type of container
        
        public const string ModelContainerType = "Melmedex.AQWA.CoreAddin:AqwaModel";

        /// <summary>
        /// Setup, solution and results containers share the same addin prefix as the model
        /// container.
        /// </summary>
        public const string SetupContainerType = "Melmedex.AQWA.CoreAddin:AqwaSetup";

        public const string AnalysisContainerType = "Melmedex.AQWA.CoreAddin:AqwaSolution";

        public const string ResultsContainerType = "Melmedex.AQWA.CoreAddin:AqwaResults";
    }
}
