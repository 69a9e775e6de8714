namespace Melmedex.Simulation.Core.DataModel
{
    using System;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Utilities;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.UI.Toolkit.Base;
    using Melmedex.Core;
    using UG = Melmedex.Core.Units;

    /// <summary>
    /// Analysis type object.
    /// </summary>
    [DataEntity("MechanicalSystemType", Exposure=default(ExposureLevel), DeprecatedAlias="SimulationSystemType")]
    public class SystemTypeObject : DataObject, IResettable

    {
        /// <summary>
        /// PhysicsType.
        /// </summary>
        [Spec(Default=null, Access=SpecAccess.Read, Exposure=ExposureLevel.Advanced)]
        public string PhysicsType;
        
        /// <summary>
        /// AnalysisType.
        /// </summary>
        [Spec(Default=null, Access=SpecAccess.Read, Exposure=ExposureLevel.Advanced)]
        public string AnalysisType;

        /// <summary>
        /// SolverType.
        /// </summary>
        [Spec(Default=null, Access=SpecAccess.Read, Exposure=ExposureLevel.Advanced)]
        public string SolverType;

        /// <summary>
        /// PhysicsTypeDisplayString.
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Read, Label="Physics", Group="System Information")]
        public string PhysicsTypeDisplayString;

        /// <summary>
        /// AnalysisTypeDisplayString.
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Read, Label = "Analysis", Group = "System Information")]
        public string AnalysisTypeDisplayString;

        /// <summary>
        /// SolverTypeDisplayString.
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Read, Label = "Solver", Group = "System Information")]
        public string SolverTypeDisplayString;

        /// <summary>
        ///SystemTypeCombination 
        /// </summary>
        [Spec(Default=null, Access=SpecAccess.Read, Exposure=ExposureLevel.Advanced)]
        public string SystemTypeCombination;

        /// <summary>
        ///DelimitedSystemTypeCombination 
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Read, Exposure = ExposureLevel.Advanced)]
        public string DelimitedSystemTypeCominbation;

        /// <summary>
        ///SetupEntityType 
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Read, Exposure = ExposureLevel.Advanced)]
        public string SetupEntityType;

        /// <summary>
        ///SolutionEntityType 
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Read, Exposure = ExposureLevel.Advanced)]
        public string SolutionEntityType;

        /// <summary>
        ///ResultsEntityType 
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Read, Exposure = ExposureLevel.Advanced)]
        public string ResultsEntityType;

        /// <summary>
        ///SetupDataEntityType 
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Read, Exposure = ExposureLevel.Advanced)]
        public string SetupDataEntityType;

        /// <summary>
        ///SolutionDataEntityType 
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Read, Exposure = ExposureLevel.Advanced)]
        public string SolutionDataEntityType;

        /// <summary>
        ///ResultsDataEntityType 
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Read, Exposure = ExposureLevel.Advanced)]
        public string ResultsDataEntityType;

        /// <summary>
        ///Id
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Read, Exposure = ExposureLevel.Advanced)]
        public string Id;

        /// <summary>
        ///SystemName 
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Read, Exposure = ExposureLevel.Advanced)]
        public string SystemName;
        /// <summary>
        ///SystemID 
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Read, Exposure = ExposureLevel.Advanced)]
        public string SystemID;
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemTypeObject"/> class.
        /// </summary>
        /// <param name="name">Name of the object.</param>
        /// <param name="container">Data Object container.</param>
        public SystemTypeObject(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        #region IResettable Members

        /// <summary>
        /// Reset Analysis type state.
        /// </summary>
        void IResettable.Reset()
        {
        }
        #endregion
    }
}
