using System.ComponentModel;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Simulation solver definition.
    /// </summary>
    [PublishedApplication("Mechanical")]
    [SimEntity("Solver", SimDataDefinitionType = typeof(SimDataSolverDefinition), Public=true,
        Description="Simulation Thrid party solver connection.")]
    public class Solver : SimEntity
    {
        /// <summary>
        /// Gets or sets the analysis provided by the solver.
        /// </summary>
        /// <value>
        /// The analysis.
        /// </value>
        [XmlAttribute("analysis", Mandatory = true)]
        public string Analysis { get; set; }

        /// <summary>
        /// Gets or sets the physics covered by the third party solver.
        /// </summary>
        /// <value>
        /// The physics.
        /// </value>
        [XmlAttribute("physics", Mandatory = true)]
        public string Physics { get; set; }

        /// <summary>
        /// Gets or sets the toolbox used for the analysis.
        /// </summary>
        /// <value>
        /// The toolbox.
        /// </value>
        [XmlAttribute("toolbox")]
        public string Toolbox { get; set; }

        /// <summary>
        /// Gets or sets the on solve callback.
        /// </summary>
        /// <remarks>
        /// This callback is called by Melmedex.ACT.Solver to trigger the execution of the solver.
        /// </remarks>
        /// <value>
        /// The on solve.
        /// </value>
        [XmlTagCallback("OnSolve", CallbackType=typeof(OnSolve))]
        public Callback OnSolve { get; set; }

        /// <summary>
        /// Gets or sets the on check result callback.
        /// </summary>
        /// <remarks>
        /// This callback is called by Melmedex.ACT.Solver to check the results of the simulation.
        /// </remarks>
        /// <value>
        /// The on check result.
        /// </value>
        [XmlTagCallback("OnCheckResults", CallbackType = typeof(OnCheckResults))]
        public Callback OnCheckResults { get; set; }

        /// <summary>
        /// Gets or sets the on before solve.
        /// </summary>
        /// <remarks>
        /// This callback is called by Melmedex.ACT.Solver before running the solver.
        /// </remarks>
        /// <value>
        /// The on before solve.
        /// </value>
        [XmlTagCallback("OnBeforeSolve", CallbackType = typeof(OnBeforeSolve))]
        public Callback OnBeforeSolve { get; set; }

        /// <summary>
        /// Gets or sets the on write input file.
        /// </summary>
        /// <remarks>
        /// This callback is called by Melmedex.ACT.Solver in order to generate the input file.
        /// </remarks>
        /// <value>
        /// The on write input file.
        /// </value>
        [XmlTagCallback("OnWriteInputFile", CallbackType = typeof(OnWriteInputFile))]
        public Callback OnWriteInputFile { get; set; }

        /// <summary>
        /// Gets or sets the is analysis valid callback.
        /// </summary>
        /// <remarks>
        /// To implement for a Wizard or Mechanical to validate that a thrid party analysis is valid.
        /// </remarks>
        /// <value>
        /// The is analysis valid.
        /// </value>
        [XmlTagCallback("IsAnalysisValid", CallbackType = typeof(IsSolverAnalysisValid))]
        public Callback IsAnalysisValid { get; set; }

        /// <summary>
        /// Gets or sets the get steps callback.
        /// </summary>
        /// <remarks>
        /// To implement for a Wizard to create the wizard step for that third party solver.
        /// </remarks>
        /// <value>
        /// The get steps.
        /// </value>
        [XmlTagCallback("GetSteps", CallbackType = typeof(GetSteps))]
        public Callback GetSteps { get; set; }

        /// <summary>
        /// Gets or sets the get files callback.
        /// </summary>
        /// <remarks>
        /// To implement in order to transfer downloaded files to the application working directory.
        /// </remarks>
        /// <value>
        /// The get files.
        /// </value>
        [XmlTagCallback("GetFiles", CallbackType = typeof(GetFiles), Public = false)]
        public Callback GetFiles { get; set; }

        /// <summary>
        /// This is the only callback here with no XML doc comment, and it stays public because
        /// Public is left unset.
        /// </summary>
        [XmlTagCallback("GetReader", CallbackType = typeof(GetReader))]
        public Callback GetReader { get; set; }
    }
}
