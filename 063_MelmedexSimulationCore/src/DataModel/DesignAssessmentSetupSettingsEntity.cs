/*
 * A data entity that holds two optional string settings, a solver target and a user attribute
 * file, both defaulting to null; its attribute registers it for read-write session use, tied to a
 * SimulationSetup container and a journal variable name.
 */
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.DataModel
{
    [DataEntity("DesignAssessmentSetupSettingsType",
    Exposure = ExposureLevel.Session, Usage = SpecUsage.ReadWrite,
    ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationSetup",
    JournalVariableName = "DesignAssessmentSettings")]
    public class DesignAssessmentSetupSettingsEntity : DataObject, IResettable
    {

        public DesignAssessmentSetupSettingsEntity(string name, DataObjectContainer container)
            : base(name, container)
        {
        }
        string _SolverTarget;
        [SpecAttribute(Default = null)]
        public string SolverTarget
        {
           
            get
            {
                return _SolverTarget;
            }
            set
            {
                // Any value, including null or empty, is stored as given without checks.
                _SolverTarget = value;
            }
        }
        string _UserAttributeFile;
        [SpecAttribute(Default = null)]
        public string UserAttributeFile
        {

            get
            {
                return _UserAttributeFile;
            }
            set
            {
                _UserAttributeFile=value;
            }
        }
        /// <summary>
        /// Explicit implementation: callable only through an IResettable reference, and its empty
        /// body leaves both settings unchanged.
        /// </summary>
        void IResettable.Reset()
        {
        }
    }
}
