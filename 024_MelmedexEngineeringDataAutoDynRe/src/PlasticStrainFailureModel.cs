using System.Collections.Generic;
using System.Xml;

using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class PlasticStrainFailureModel
    /// </summary>
    public class PlasticStrainFailureModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlasticStrainFailureModel"/> class.
        /// </summary>
        public PlasticStrainFailureModel()
            : base("Plastic Strain Failure")
        {
            // The map is set up, but FillData below reads nothing from the XML.
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Maximum Equivalent Plastic Strain EPS", "Plastic Strain");
        }       

        /// <summary>
        /// Fills the data.
        /// </summary>
        /// <param name="eqnNode">The EQN node.</param>
        /// <returns><c>true</c> if [success] [the specified EQN node]; otherwise, <c>false</c>.</returns>
        public override bool FillData(XmlNode eqnNode)
        {
            // Only a null node fails; any other node returns true without changing the property.
            if (eqnNode == null)
            {
                return false;
            }

            return true;
        }
    }
}
