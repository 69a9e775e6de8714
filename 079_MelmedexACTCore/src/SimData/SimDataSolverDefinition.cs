namespace Melmedex.ACT.Core.SimData
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Core.XmlDataModel;


    #region SimDataSolverDefinition

    /// <summary>
    /// Solver definition filled from an XmlDataModel Solver entity, adding analysis, physics and
    /// toolbox text to the shared definition data.
    /// </summary>
    [Serializable]
    public class SimDataSolverDefinition : SimDataDefinition
    {
        public SimDataSolverDefinition(Type type, SimEntityAttribute attribute)
            : base(type, attribute)
        {

        }

        /// <summary>
        /// Supported analysis types, as read from the solver definition.
        /// </summary>
        public string Analysis { get; private set; }

        /// <summary>
        /// Physics types, as read from the solver definition.
        /// </summary>
        /// <value>The physics.</value>
        public string Physics { get; private set; }

        /// <summary>
        /// Toolbox. Falls back to the caption when not defined.
        /// </summary>
        public string ToolBox { get; private set; }

        /// <summary>
        /// Reads the solver data from the data model.
        /// </summary>
        /// <param name="dataModel"></param>
        public override void ReadDataModel(XmlDataModel.SimEntity dataModel)
        {
            base.ReadDataModel(dataModel);
            // This is a direct cast, so ReadDataModel throws InvalidCastException when given any
            // SimEntity other than a Solver.
            var solverDataModel = (Solver)dataModel;

            Analysis = solverDataModel.Analysis;
            Physics = solverDataModel.Physics;
            ToolBox = solverDataModel.Toolbox;

            // Null and empty both fall back to Caption, but a whitespace-only toolbox is kept as
            // given.
            if (string.IsNullOrEmpty(ToolBox))
            {
                ToolBox = this.Caption;
            }


        }

        #region Serialization

        /// <summary>
        /// Initializes a new instance from serialized data.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected SimDataSolverDefinition(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
        #endregion

    }
    #endregion
}
